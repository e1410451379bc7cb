using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The ticker over the screens that shows the server's broadcast messages (queued by
/// BroadCastManager), one at a time, each for showTime seconds.
/// </summary>
public class BroadcastUI : UIBase
{
	[SerializeField] Text text_Message = null;
	[SerializeField] GameObject go_Message = null;
	[SerializeField] float showTime = 5f;

	public static BroadcastUI instance { get; set; }

	float hideAt;

	/// <summary>Shows or hides the ticker (hidden during a match).</summary>
	public static void Active(bool value)
	{
		if (null != instance)
			instance.SetActive(value);
	}

	public override void Init()
	{
		base.Init();
		if (null != go_Message)
			go_Message.SetActive(false);
	}

	void Update()
	{
		if (null != go_Message && go_Message.activeSelf && Time.time >= hideAt)
			go_Message.SetActive(false);

		if ((null == go_Message || !go_Message.activeSelf) && Singleton<BroadCastManager>.Inst.isUpdate)
			Show(Singleton<BroadCastManager>.Inst.Pop());
	}

	void Show(BroadCastBase broadCast)
	{
		CommonBroadCastData data = CommonBroadCastTBL.GetData(broadCast.broadcastType);
		if (null == data)
			return;
		if (null != text_Message)
			text_Message.text = Manage.Utility.GetStringFormat(data.stringNo, broadCast.extraValues.ToArray());
		if (null != go_Message)
			go_Message.SetActive(true);
		hideAt = Time.time + showTime;
	}
}
