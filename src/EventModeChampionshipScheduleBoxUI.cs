/*
 * Popup that holds the championship schedule bracket and routes its buttons to callbacks supplied
 * by the caller. Open activates it through MainUI, stores the SetInfo and refreshes the embedded
 * schedule view, which fills the bracket and then scrolls it toward the user's match. The static
 * helpers look up the same instance by its UI id, so RefreshUI and Close do nothing and IsActive
 * returns false when the popup has not been created. Closing only deactivates the object, so the
 * stored SetInfo stays and GetSetInfo can hand it back.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using Unit;

public class EventModeChampionshipScheduleBoxUI : UIBase
{
	/// <summary>
	/// Callbacks for the lineup, rule and reward buttons. A button whose callback is unset does
	/// nothing when clicked.
	/// </summary>
	public class SetInfo
	{
		public Action onLineupView { get; set; }
		public Action onRuleView { get; set; }
		public Action onRewardView { get; set; }
		
		public void Reset()
		{
			onLineupView = null;
		}
	}
	
	[SerializeField] UnitStringUI unit_Strings;
	[SerializeField] PopupFrameUI ui_frame;
	[SerializeField] EventModeChampionshipScheduleUI ui_Scehdule;
	SetInfo setInfo = null;
			
	/// <summary>
	/// Returns the SetInfo held by the existing popup. When the popup or its SetInfo does not
	/// exist, it returns a new empty one, so callers never get null.
	/// </summary>
	public static SetInfo GetSetInfo()
	{
		EventModeChampionshipScheduleBoxUI findUI = MainUI.GetUI<EventModeChampionshipScheduleBoxUI>(UI.EventModeChampionshipScheduleBoxUI);
		if (null != findUI)
		{
			SetInfo setInfo = findUI.setInfo;
			return (null == setInfo ? new SetInfo() : setInfo);
		}
		
		return new SetInfo();
	}

	public static EventModeChampionshipScheduleBoxUI Open(SetInfo setInfo)
	{
		// A null SetInfo returns null before the popup is activated.
		if (null == setInfo)
			return null;
		
		EventModeChampionshipScheduleBoxUI ui = MainUI.ActiveUI<EventModeChampionshipScheduleBoxUI>(UI.EventModeChampionshipScheduleBoxUI, new UIResc("EventMode", "Championship", "EventModeChampionshipScheduleBoxUI"), 920, true);
		if (null != ui)
			ui.Apply(setInfo);

		return ui;
	}

	public static void RefreshUI()
	{
		EventModeChampionshipScheduleBoxUI ui = MainUI.GetUI<EventModeChampionshipScheduleBoxUI>(UI.EventModeChampionshipScheduleBoxUI);
		if (null != ui)
			ui.Refresh();
	}

	public static bool IsActive()
	{
		EventModeChampionshipScheduleBoxUI ui = MainUI.GetUI<EventModeChampionshipScheduleBoxUI>(UI.EventModeChampionshipScheduleBoxUI);
		return (null != ui && ui.isActive);
	}

	public static void Close()
	{
		EventModeChampionshipScheduleBoxUI ui = MainUI.GetUI<EventModeChampionshipScheduleBoxUI>(UI.EventModeChampionshipScheduleBoxUI);
		if (null != ui)
			ui.ClosePopup();
	}

	EventMode.ChampionshipManager champMgr { get { return Singleton<EventModeManager>.Inst.champMgr; } }

	public override void Init()
	{
		base.Init();
		InitString();
		
		if (null != ui_frame)
			ui_frame.Init();
		
		if (null != ui_Scehdule)
			ui_Scehdule.Init();
	}

	public override void Clear()
	{
		base.Clear();
	}
	
	/// <summary>
	/// Handles a shut request by hiding the popup and returning true.
	/// </summary>
	public override bool Shuts()
	{
		ClosePopup();
		return true;
	}
	
	public void Apply(SetInfo setInfo)
	{
		this.setInfo = setInfo;
		if (null != ui_frame)
			ui_frame.Apply(950098);

		Refresh();
	}
	
	public void Refresh()
	{
		if (null != ui_Scehdule)
		{
			// Apply runs before SetStartPosition because the scroll offset is computed from the
			// content width after the bracket has been filled and rebuilt.
			ui_Scehdule.Apply();
			ui_Scehdule.SetStartPosition();
		}
	}

	void InitString()
	{
		UnitStringUI.Set(unit_Strings, 0, 950035);
		UnitStringUI.Set(unit_Strings, 1, 950062);
		UnitStringUI.Set(unit_Strings, 2, 950037);
		UnitStringUI.Set(unit_Strings, 3, 950038);
		UnitStringUI.Set(unit_Strings, 4, 950081);
	}
	
	void ClosePopup()
	{
		SetActive(false);
	}

	public void OnClickLineup()
	{
		if (null != setInfo && null != setInfo.onLineupView)
			setInfo.onLineupView.Invoke();
	}

	/// <summary>
	/// Only hides the popup and invokes no callback.
	/// </summary>
	public void OnClickRoom()
	{
		ClosePopup();
	}

	public void OnClickReward()
	{
		if (null != setInfo && null != setInfo.onRewardView)
			setInfo.onRewardView.Invoke();
	}

	public void OnClickInvite()
	{
	}

	public void OnClickRuleView()
	{
		if (null != setInfo && null != setInfo.onRuleView)
			setInfo.onRuleView.Invoke();
	}
	
	public void OnClickClose()
	{
		ClosePopup();
	}
	
	public void OnOKSound()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);
	}
}
