using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A message box that counts down: it shows the message and the seconds left, lets the cancel
/// button work only after cancelDelay seconds, and when the time runs out answers Cancel.
/// </summary>
public class TimerBoxUI : UIBase
{
	[SerializeField] Text text_Title = null;
	[SerializeField] Text text_Message = null;
	[SerializeField] Text text_Time = null;
	[SerializeField] Button button_Cancel = null;
	[SerializeField] Text text_Cancel = null;

	public static TimerBoxUI main { get; set; }

	dgMsgInvoke onMessage;
	float endTime;
	float cancelTime;

	public override void Init()
	{
		base.Init();
		if (null != button_Cancel)
			button_Cancel.onClick.AddListener(OnClickCancel);
	}

	public override bool Shuts()
	{
		OnClickCancel();
		return true;
	}

	public static TimerBoxUI Open(MsgType msgType, dgMsgInvoke onMsg, string title, string msg, string cancel, int time, int cancelDelay)
	{
		if (null == main)
			return null;

		main.onMessage = onMsg;
		main.endTime = Time.time + time;
		main.cancelTime = Time.time + cancelDelay;
		if (null != main.text_Title)
			main.text_Title.text = title ?? string.Empty;
		if (null != main.text_Message)
			main.text_Message.text = msg ?? string.Empty;
		if (null != main.text_Cancel)
			main.text_Cancel.text = cancel ?? string.Empty;
		main.SetActive(true);
		main.Refresh();
		return main;
	}

	/// <summary>Closes the box; with clear the waiting answer is dropped, else it is answered None.</summary>
	public static void Close(bool clear)
	{
		if (null == main)
			return;
		main.Answer(clear ? (MsgID?)null : MsgID.None);
	}

	void Update()
	{
		Refresh();
		if (Time.time >= endTime)
			Answer(MsgID.Cancel);
	}

	void Refresh()
	{
		if (null != text_Time)
			text_Time.text = Mathf.CeilToInt(Mathf.Max(0f, endTime - Time.time)).ToString();
		if (null != button_Cancel)
			button_Cancel.interactable = Time.time >= cancelTime;
	}

	void OnClickCancel()
	{
		if (Time.time >= cancelTime)
			Answer(MsgID.Cancel);
	}

	void Answer(MsgID? msgID)
	{
		dgMsgInvoke invoke = onMessage;
		onMessage = null;
		SetActive(false);
		if (null != invoke && msgID.HasValue)
			invoke(msgID.Value);
	}
}
