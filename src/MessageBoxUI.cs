/*
 * Drives one shared modal message box reached through the static main, which MainUI.SettingUI
 * assigns. Every Open overload forwards to Apply when main exists and returns main either way.
 * Apply first settles any box still pending through OnBreak, then shows the box at once or after a
 * delay, stores the new type and callback, and fills the icon slots with items followed by cash,
 * gold and mileage. It then sets the message, buttons and title. Button handlers, Break and Shuts
 * all end in OnMessage, which hides the box and calls the stored callback at most once.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

// ******************************************************************************************
public class MessageBoxUI : UIBase
{
	// ******************************************************************************************
	// 필드
	[SerializeField] private PopupFrameUI frameUI			= null;
	/// <summary>
	/// ApplyButton toggles visibility and labels of these three per message type.
	/// </summary>
	[SerializeField] private ButtonItem btnOK				= null;
	[SerializeField] private ButtonItem btnCancel			= null;
	[SerializeField] private ButtonItem btnAction			= null;
	/// <summary>
	/// ApplyMessage shows txtMessage for text-only boxes and txtImageMsg when any icon slot was
	/// used.
	/// </summary>
	[SerializeField] private Text txtMessage				= null;
	/// <summary>
	/// Filled in order: items first, then one slot each for cash, gold and mileage, in that order.
	/// </summary>
	[SerializeField] private IconItem[] uiIcons				= null;
	[SerializeField] private Text txtImageMsg				= null;

	// ******************************************************************************************
	// 프로퍼티
	public static MessageBoxUI		main					{ get; set; }
	/// <summary>
	/// The pending answer callback; OnMessage clears it before calling it.
	/// </summary>
	private dgMsgInvoke onMessage	{ get; set; }
	/// <summary>
	/// Chooses visible buttons and the answer OnBreak reports; it keeps the previous box's value
	/// until the next Apply.
	/// </summary>
	private MsgType currType		{ get; set; }

	// ******************************************************************************************
	// Base
	public override void Init()
	{
		base.Init();
		// No callback survives Init, so nothing from an earlier use can be answered.
		onMessage				= null;
		if (frameUI != null)
		{
			frameUI.Init();
		}
	}

	// ******************************************************************************************
	public override void Clear()
	{
		base.Clear();
	}
	
	// ******************************************************************************************
	// 메세지 받는 것 없이 영구 멈추는 현상이 있음. 이 경우 뭔가 이상함. 그래서 무조껀 YES 처리함.  
	public override bool Shuts()
	{
		// Break reports the default answer for currType, for example Cancel for an OkCancel box,
		// rather than leaving the caller waiting.
		AppSound.PlayUISound(UIEffectSound.Cancel);

		Break();
		return true;
	}

	// ******************************************************************************************
	// 멤버
	public static MessageBoxUI Open(MsgType msgType, int msgNo, float delayTime=0f)
	{
		if (main != null)
		{
			// Passing -1 for cash, gold and mileage keeps those icons off, since Apply only places
			// amounts of 0 or more.
			main.Apply(msgType, null, null, Manage.Utility.GetString(msgNo), null, null, null, null, -1, -1, -1, delayTime);
		}

		return main;
	}

	public static MessageBoxUI Open(MsgType msgType, string msg, float delayTime=0f)
	{
		if (main != null)
		{
			main.Apply(msgType, null, null, msg, null, null, null, null, -1, -1, -1, delayTime);
		}

		return main;
	}

	// ******************************************************************************************
	// 멤버
	public static MessageBoxUI Open(MsgType msgType, dgMsgInvoke onMsg, string msg, string title=null, string ok=null, string cancel=null, string action=null, float delayTime=0f)
	{
		if (main != null)
		{
			main.Apply(msgType, onMsg, title, msg, ok, cancel, action, null, -1, -1, -1, delayTime);
		}
		
		return main;
	}

	// ******************************************************************************************
	// 멤버
	public static MessageBoxUI Open(MsgType msgType, dgMsgInvoke onMsg, ItemUnitEx itemUnit, string msg, string title = null, string ok = null, string cancel = null, string action = null, float delayTime=0f)
	{
		if (main != null)
		{
			// A single item is wrapped in a one-element ItemUnits so the shared Apply path handles
			// it.
			ItemUnits ItemUnits = new ItemUnits();
			ItemUnits.Add(itemUnit);

			main.Apply(msgType, onMsg, title, msg, ok, cancel, action, ItemUnits, -1, -1, -1, delayTime);
		}
		
		return main;
	}

	// ******************************************************************************************
	// 멤버
	public static MessageBoxUI Open(MsgType msgType, dgMsgInvoke onMsg, ItemUnits itemUnits, string msg, string title = null, string ok = null, string cancel = null, string action = null, float delayTime=0f)
	{
		if (main != null)
		{
			main.Apply(msgType, onMsg, title, msg, ok, cancel, action, itemUnits, -1, -1, -1, delayTime);
		}
		
		return main;
	}

	// ******************************************************************************************
	// 멤버
	public static MessageBoxUI Open(MsgType msgType, dgMsgInvoke onMsg, string msg, long gold, long cash, long mileage, string title=null, string ok=null, string cancel=null, string action=null, float delayTime=0f)
	{
		if (main != null)
		{
			// Open takes gold, cash, mileage but Apply takes cash, gold, mileage, so the two are
			// swapped here to match.
			main.Apply(msgType, onMsg, title, msg, ok, cancel, action, null, cash, gold, mileage, delayTime);
		}
		
		return main;
	}

	// ******************************************************************************************
	// 멤버
	public static MessageBoxUI Open(MsgType msgType, dgMsgInvoke onMsg, ItemUnits itemUnits, string msg, long gold, long cash, long mileage, string title = null, string ok = null, string cancel = null, string action = null, float delayTime=0f)
	{
		if (main != null)
		{
			main.Apply(msgType, onMsg, title, msg, ok, cancel, action, itemUnits, cash, gold, mileage, delayTime);
		}
		
		return main;
	}

	// ******************************************************************************************
	// 멤버
	public static MessageBoxUI Open(MsgType msgType, dgMsgInvoke onMsg, string msg, bool activeCloseButton, string title = null, string ok = null, string cancel = null, string action = null, float delayTime = 0f)
	{
		if (main != null)
		{
			main.Apply(msgType, onMsg, title, msg, ok, cancel, action, null, -1, -1, -1, delayTime);

			// Must come after Apply, because ApplyButton always turns the close button back on.
			main.SetActiveCloseButton(activeCloseButton);
		}

		return main;
	}

	// ******************************************************************************************
	public static void Close(bool isForce = false)
	{
		if (null == main)
			return;		
		// A forced close only hides the box and reports no answer; the normal path reports
		// currType's default answer.
		if (isForce)
		{ 
			main.SetActive(false);
		}
		else
		{ 
			main.Break();
		}
		// After Break the callback is already null; on the forced path this drops it without
		// calling it.
		main.onMessage = null;
	}

	// ******************************************************************************************
	// 멤버
	public void Apply(MsgType msgType, dgMsgInvoke onMsg, string title, string msg, string ok, string cancel, string action, ItemUnits itemUnits, long nCash, long nGold, long nMileage, float delayTime)
	{
		// If a previous box still holds a callback, that callback is answered with its default ID
		// before this box reuses the fields.
		OnBreak();

		// Show
		Show(delayTime);

		// 버튼 타입별로 버튼 활성화
		currType						= msgType;

		// Message Process
		if (onMessage != null)
		{
			onMessage = null;
		}
		onMessage = onMsg;

		// Icon 넣고 없으면 제거.
		int i;
        // Every slot is hidden first so icons from the previous box do not carry over, and
        // isActive then means "taken in this Apply".
        for (i=0; i<uiIcons.Length; i++) 
		{
			uiIcons[i].SetActive(false);
		}

		bool bImageBox = false;
		if (itemUnits != null)
		{
			for (int j = 0; j < uiIcons.Length; j++)
			{
				// Items beyond uiIcons.Length are dropped; with 2 items and 4 slots, slots 0 and 1
				// take items and cash goes to slot 2.
				if (itemUnits.count <= j)
					continue;

				uiIcons[j].SetActive(true);
				uiIcons[j].Apply(itemUnits[j]);
				bImageBox = true;
			}
		}

		// Each amount takes the first free slot; if all slots are taken it is not shown.
		if (0 <= nCash)
		{
			for (int j = 0; j < uiIcons.Length; j++)
			{
				if (uiIcons[j].isActive)
					continue;

				uiIcons[j].SetActive(true);
				uiIcons[j].Apply(MoneyType.Cash, nCash);
				// The slot counts as used even for an amount of 0, though IconItem.Apply leaves
				// the icon unchanged for 0.
				bImageBox = true;
				break;
			}
		}

		if (0 <= nGold)
		{
			for (int j = 0; j < uiIcons.Length; j++)
			{
				if (uiIcons[j].isActive)
					continue;

				uiIcons[j].SetActive(true);
				uiIcons[j].Apply(MoneyType.Gold, nGold);
				bImageBox = true;
				break;
			}
		}

		if (0 <= nMileage)
		{
			for (int j = 0; j < uiIcons.Length; j++)
			{
				if (uiIcons[j].isActive)
					continue;

				uiIcons[j].SetActive(true);
				uiIcons[j].Apply(MoneyType.Mileage, nMileage);
				bImageBox = true;
				break;
			}
		}

		// Run in this order: message, then buttons, then title.
		ApplyMessage(msg, bImageBox);
		ApplyButton(ok, cancel, action);
		ApplyFrame(title);
	}
	
	private void ApplyMessage(string msg, bool isImageBox)
	{
		UIUtil.SetActive(txtMessage, !isImageBox);
		UIUtil.SetActive(txtImageMsg, isImageBox);

		// Both texts receive the message; only their visibility differs.
		UIUtil.SetText(txtMessage, msg);
		UIUtil.SetText(txtImageMsg, msg);
	}
	
	// ******************************************************************************************
	private void ApplyFrame(string title)
	{
		string msg			= title;
		// A null or empty title falls back to a localized string.
		if (string.IsNullOrEmpty(msg))
			msg				= Manage.Utility.GetString(900086);		// Caution

		if(frameUI != null)
			frameUI.SetTitle(msg);
	}
	
	// ******************************************************************************************
	private void ApplyButton(string ok, string cancel, string action)
	{
		// OK shows for every type except Cancel, Cancel for OkCancel and Cancel, and Action only
		// for OkAction; an OkAction box thus shows OK and Action.
		if (btnOK != null)
			btnOK.SetActive(!(currType == MsgType.Cancel));
		if (btnCancel != null)
			btnCancel.SetActive(currType == MsgType.OkCancel || currType == MsgType.Cancel);
		if(btnAction != null)
			btnAction.SetActive(currType == MsgType.OkAction);

		// An empty label falls back to the localized default text for that button.
		UIUtil.SetText(btnOK.txtName, !string.IsNullOrEmpty(ok) ? ok : Manage.Utility.GetString(900501) );
		UIUtil.SetText(btnCancel.txtName, !string.IsNullOrEmpty(cancel) ? cancel : Manage.Utility.GetString(900502) );
		UIUtil.SetText(btnAction.txtName, !string.IsNullOrEmpty(action) ? action : Manage.Utility.GetString(900503) );

		// Re-enabled on every Apply so an earlier box's setting does not persist.
		if(btnCancel != null)
			btnCancel.button.interactable = true;

		SetActiveCloseButton(true);
	}
	
	// ******************************************************************************************
	public void Break()
	{
		OnBreak();	
	}

	// ******************************************************************************************
	private void Show(float delayTime)
	{
		if (delayTime <= 0f)
		{
			SetActive(true);
		}
		else
		{
			// Invoke finds the method by name after delayTime seconds, so the string must match
			// the DelayShow method name.
			Invoke("DelayShow", delayTime);
		}
	}

	// ******************************************************************************************
	private void DelayShow()
	{
		SetActive(true);
	}

	// ******************************************************************************************
	private void OnMessage(MsgID msgID)
	{
		// The box is hidden before the callback runs, so a callback that opens another box is not
		// hidden afterwards.
		SetActive(false);
		if (onMessage != null)
		{
			// Copy, clear, then call: if the callback opens a new box, Apply stores a new callback
			// that clearing afterwards would wipe out.
			dgMsgInvoke invoke		= onMessage;
			onMessage				= null;
			invoke(msgID);
		}
	}

	// ******************************************************************************************
	public void OnOk()
	{
		OnMessage(MsgID.Ok);
		
		AppSound.PlayUISound(UIEffectSound.Ok);
	}

	// ******************************************************************************************
	public void OnAction()
	{
		OnMessage(MsgID.Action);
		
		AppSound.PlayUISound(UIEffectSound.Ok);
	}

	// ******************************************************************************************
	public void OnCancel()
	{
		OnMessage(MsgID.Cancel);
		
		AppSound.PlayUISound(UIEffectSound.Cancel);
	}

	// ******************************************************************************************
	public void OnBreak()
	{
		// Only an Ok box answers Ok; OkCancel, OkAction and Cancel all answer Cancel. Any other
		// type value answers nothing and leaves the box as it is.
		switch (currType)
		{
		case MsgType.Ok:
			OnMessage(MsgID.Ok);
			break;
		case MsgType.OkCancel:
			OnMessage(MsgID.Cancel);
			break;
		case MsgType.OkAction:
			OnMessage(MsgID.Cancel);
			break;
		case MsgType.Cancel:
			OnMessage(MsgID.Cancel);
			break;
		}
	}

	// ******************************************************************************************
	private void SetActiveCloseButton(bool active)
	{
		if (null != frameUI)
			frameUI.SetCloseButton(active);
	}

	// ******************************************************************************************
	// 애니메이션
	private void StopAnimation()
	{
		if (GetComponent<Animation>() == null)
			return;

		GetComponent<Animation>().Stop();
		// Setting time to the clip length leaves the stopped animation at its final pose.
		GetComponent<Animation>()[GetComponent<Animation>().clip.name].time = GetComponent<Animation>()[GetComponent<Animation>().clip.name].length;
	}

	// ******************************************************************************************
	// 애니메이션
	private void PlayAnimation()
	{
		// Rewind and Sample apply the first frame right away, before playback restarts from time
		// 0.
		GetComponent<Animation>().Rewind();
		GetComponent<Animation>().Sample();
		GetComponent<Animation>()[GetComponent<Animation>().clip.name].time = 0f;
		GetComponent<Animation>().Play();
	}

	// ******************************************************************************************
	[Serializable]
	public class ButtonItem
	{
		/// <summary>
		/// A serializable pair set in the Inspector; SetActive toggles only the button, with the
		/// label following as a child if it is one.
		/// </summary>
		public Button				button;
		public Text					txtName;

		public void SetActive(bool bActive)
		{
			UIUtil.SetActive(button, bActive);
		}
	}
	
	// ******************************************************************************************
	[Serializable]
	public class IconItem
	{       
		public GameObject	gameObject;
		public Unit.UnitItemUI			unitIcon;

		public bool isActive
		{
			get
			{
				// A slot with no object is never active, so the money loops can never claim it.
				return gameObject != null && gameObject.activeSelf;
			}
		}

		public void Apply(ItemUnitEx itemUnit)
        {
			// A null item leaves the icon as it was, though Apply has already activated the slot.
			if (itemUnit == null)
				return;

			if (unitIcon != null)
				unitIcon.Apply(itemUnit, Unit.UnitItemUI.NameType.xCOUNT);
		}

		public void Apply(MoneyType moneyType, long moneyCount)
		{
			// Zero or negative amounts are not drawn.
			if (moneyCount <= 0)
				return;

			if (unitIcon != null)
				unitIcon.Apply(moneyType, moneyCount, Unit.UnitItemUI.NameType.COUNT);
		}

		public void SetActive(bool bActive)
		{
			UIUtil.SetActive(gameObject, bActive);
		}
	}
}
