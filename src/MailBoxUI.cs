using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The mail tab: the loaded mails a page at a time (SetInfo.viewMailCount a page), receiving one
/// or all of them, and asking the server for more when the next page is not loaded yet.
/// </summary>
public class MailBoxUI : UIBase
{
	[SerializeField] private Text text_Mails = null;
	[SerializeField] private Text text_Page = null;

	private MailInvenBox.SetInfo setInfo = null;

	public void Apply(MailInvenBox.SetInfo setInfo)
	{
		this.setInfo = setInfo;
		setInfo.curMailPage = 1;
		Refresh();
	}

	public void Refresh()
	{
		if (null == setInfo) return;

		int view = setInfo.viewMailCount;
		setInfo.maxMailPage = Mathf.Max(1, (setInfo.maxMailCount + view - 1) / view);
		setInfo.curMailPage = Mathf.Clamp(setInfo.curMailPage, 1, setInfo.maxMailPage);

		var sb = new System.Text.StringBuilder();
		List<MailBox.MailData> page = GetPage();
		for (int i = 0; i < page.Count; ++i)
		{
			MailBox.MailData mail = page[i];
			string name = null == mail.item || null == mail.item.itemData ? string.Empty : mail.item.itemData.itemName;
			sb.AppendLine(string.Format("{0}. {1} x{2}", i, name, null == mail.item ? 0 : mail.item.itemCount));
		}
		UIUtil.SetText(text_Mails, sb.ToString());
		UIUtil.SetText(text_Page, string.Format("{0}/{1}", setInfo.curMailPage, setInfo.maxMailPage));
	}

	private List<MailBox.MailData> GetPage()
	{
		int start = (setInfo.curMailPage - 1) * setInfo.viewMailCount;
		int count = Mathf.Clamp(setInfo.lstMail.Count - start, 0, setInfo.viewMailCount);
		return setInfo.lstMail.GetRange(Mathf.Min(start, setInfo.lstMail.Count), count);
	}

	public void OnClickRecv(int index)
	{
		List<MailBox.MailData> page = GetPage();
		if (index < 0 || index >= page.Count) return;
		Singleton<DataGlobalProtocol>.Inst.OnSend_R_MAILITEM_RECV(page[index].mailUID);
	}

	public void OnClickRecvAll()
	{
		if (null == setInfo || setInfo.lstMail.Count <= 0) return;
		Singleton<DataGlobalProtocol>.Inst.OnSend_R_MAILITEM_RECV_ALL(setInfo.lstMail.ConvertAll(m => m.mailUID));
	}

	public void OnClickPrev()
	{
		setInfo.curMailPage -= 1;
		Refresh();
	}

	public void OnClickNext()
	{
		setInfo.curMailPage += 1;
		// The next page's mails are not loaded yet: ask for more, and the answer reopens the box.
		if (setInfo.lstMail.Count < setInfo.curMailPage * setInfo.viewMailCount && false == setInfo.isLastMail)
		{
			Singleton<DataGlobalProtocol>.Inst.OnSend_R_MAILITEM_LIST(setInfo.lastMailIndex, setInfo.reqMailCount);
			return;
		}
		Refresh();
	}
}
