/*
 * Shows a player's records in two tabs, real-game stats and club stats, each split into pitcher
 * and batter views by the player's position. Apply fills the tab named in the SetInfo, and the tab
 * buttons switch which group is visible. Tab switches are reported through onClickTab.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Net;

public class PlayerDetailRecordUI : UIBase
{
	[SerializeField]
	private Unit.UnitStringUI				stringUIs;
	[SerializeField]
	private Button[]						button_Tabs;

	[SerializeField]
	private GameObject						go_Base;
	[SerializeField]
	private Unit.UnitRecordUI				uiBasePitcher;
	[SerializeField]
	private Unit.UnitRecordUI				uiBaseBatter;

	[SerializeField]
	private MyClubRecordUI					uiMyClub;
	
	public Action<PlayerDetailBoxUI.UIRecordTab> onClickTab;
	public Action<PlayerBase> onClickMyClubRec;

	public enum Tab
	{
		Base,
		MyClub
	}

	[Serializable]
	public class PersonalRecordUI
	{
		public Text								text_Action;
		public Text								text_Highlight;
		public Unit.UnitRecordUI				uiAction;
		public Unit.UnitRecordUI				uiHighlight;
		public GameObject						go_This;
		
		public void Apply(IRecord action, IRecord Highlight)
		{
			SetStaticUIs();

			if (null != uiAction)
			{
				UIUtil.SetActive(uiAction, true);
				uiAction.Apply(action);
			}
			if (null != uiHighlight)
			{
				UIUtil.SetActive(uiHighlight, true);
				uiHighlight.Apply(Highlight);
			}
		}

		private void SetStaticUIs()
		{
			UIUtil.SetText(text_Action, 929113);
			UIUtil.SetText(text_Highlight, 929114);
		}

		public void SetActive(bool isActive)
		{
			UIUtil.SetActive(go_This, isActive);
		}
	}

	[Serializable]
	public class MyClubRecordUI
	{
		public PersonalRecordUI					uiPitcher;
		public PersonalRecordUI					uiBatter;
		public GameObject						go_This;

		/// <summary>
		/// Only the view matching the position is filled; the other is just hidden.
		/// </summary>
		public void Apply(bool isPitcher, DetailMyClubRecord rec0, DetailMyClubRecord rec1)
		{
			SetActivePitcher(isPitcher);
			if (null != uiPitcher && null != uiBatter)
			{
				if (isPitcher)
					uiPitcher.Apply(rec0.pitRec, rec1.pitRec);
				else
					uiBatter.Apply(rec0.batRec, rec1.batRec);
			}
		}

		private void SetActivePitcher(bool isPitcher)
		{
			if (null != uiPitcher)
				uiPitcher.SetActive(isPitcher);
			if (null != uiBatter)
				uiBatter.SetActive(!isPitcher);
		}

		public void SetActive(bool isActive)
		{
			UIUtil.SetActive(go_This, isActive);
		}
	}

	#region Interface UIBase
	public override void Init()
	{
		base.Init();
		// Needs at least two tab buttons; index 0 is the base tab and index 1 is the club tab,
		// matching the Tab enum values.
		UIUtil.SetButtonName(button_Tabs[0], 930231);
		UIUtil.SetButtonName(button_Tabs[1], 930232);
		Unit.UnitStringUI.Set(stringUIs, 0, 930650);
		Unit.UnitStringUI.Set(stringUIs, 1, 930650);
	}

	public override void Clear()
	{
		// Leaves the base group visible for the next use.
		SetActiveBase(true);
		base.Clear();
	}
	#endregion
	
	#region public
	public void Apply(PlayerDetailBoxUI.SetInfo setInfo)
	{
		switch (setInfo.recordTab)
		{
		// The Real path also selects the base tab and raises onClickTab. The MyClub path only
		// fills data and does not switch tabs.
		case PlayerDetailBoxUI.UIRecordTab.Real:
			SetBaseRecord(setInfo.pBase);
			OnClickBaseRecord();
			break;
		case PlayerDetailBoxUI.UIRecordTab.MyClub:
			SetMyClubRecord(setInfo);
			break;
		}
	}
	#endregion

	#region private
	private void SetBaseRecord(PlayerBase pBsae)
	{
		if (null != uiBasePitcher && null != uiBasePitcher)
		{
			var data = pBsae.realRecord;
			// With no real record, neither view is filled and visibility stays as it was.
			if (data != null)
			{
				if (pBsae.isPitcher)
					uiBasePitcher.Apply(data);
				else
					uiBaseBatter.Apply(data);
				SetActiveBasePitcher(pBsae.isPitcher);
			}
		}
	}

	private void SetMyClubRecord(PlayerDetailBoxUI.SetInfo setInfo)
	{
		if (null != uiMyClub)
		{
			// Expects lstMyClubRec to hold at least two entries. Entry 0 becomes the action record
			// and entry 1 the highlight record.
			uiMyClub.Apply(setInfo.pBase.isPitcher, setInfo.lstMyClubRec[0], setInfo.lstMyClubRec[1]);
		}
	}

	private void SetActiveBase(bool isBase)
	{
		UIUtil.SetActive(go_Base, isBase);
		if (null != uiMyClub)
			uiMyClub.SetActive(!isBase);
		
	}

	private void SetActiveBasePitcher(bool isPitcher)
	{
		UIUtil.SetActive(uiBasePitcher, isPitcher);
		UIUtil.SetActive(uiBaseBatter, !isPitcher);
	}
	

	public void OnClickBaseRecord()
	{
		OnClickTab(Tab.Base);
		if (null != onClickTab)
			onClickTab(PlayerDetailBoxUI.UIRecordTab.Real);
	}

	public void OnClickMyClubRecord()
	{
		OnClickTab(Tab.MyClub);
		if (null != onClickTab)
			onClickTab(PlayerDetailBoxUI.UIRecordTab.MyClub);
	}

	private void OnClickTab(Tab tab)
	{
		// Every tab is first reset to Custom0, then the chosen one gets Custom1, so exactly one
		// tab looks selected.
		for (int i = 0; i < button_Tabs.Length; i++)
			SetTabState(i, ColorSetter.State.Custom0);
		// The enum value is used directly as the button index.
		SetTabState((int)tab, ColorSetter.State.Custom1);

		switch (tab)
		{
		case Tab.Base:
			SetActiveBase(true);
			break;
		case Tab.MyClub:
			SetActiveBase(false);
			break;
		}
	}

	private void SetTabState(int idx, ColorSetter.State state)
	{
		// Out-of-range indexes are ignored, so a shorter button array does not throw here.
		if (button_Tabs.Length <= idx || idx < 0)
			return;
		ColorSetterUtil.SetColorSetter_Graphics(button_Tabs[idx], state);
	}
	#endregion
}
