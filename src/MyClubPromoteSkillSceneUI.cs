/*
 * Screen that combines a single-select card list, limited to cards with a skill attribute, with a
 * skill panel showing the first selected card and a sub-tab bar. Init wires the children and loads
 * the tab UI only once. It also registers Apply under key 0 and Refresh_Point under key 1 with
 * RefreshUI, and Clear removes those keys. A level-up click is forwarded with the selected card
 * and the slot index.
 */
using System.Collections.Generic;
using System;

using UnityEngine;

public class MyClubPromoteSkillSceneUI : UIBase 
{
	[SerializeField] Unit.UnitStringUI unit_Strings;
	[SerializeField] MyClubPromoteLineupUI uiLineup;
	[SerializeField] PlayerDetailMentoringUI uiSkill;
	[SerializeField] GameObject go_TabRoot;

	MyClubSubTabUI uiTab;

	bool			isExpireStaff;

	public Action<MyClubSubScene.Type>				onSelectTab;
	public Action<PlayerBase, int>					onSkillLevelUp;

	MyClubManager myClubMgr {get {return Singleton<MyClubManager>.Inst;}}

	public override void Init()
	{
		base.Init();
		if(null != this.uiLineup)
		{
			this.uiLineup.Init();
			this.uiLineup.onSelectPlayer = OnSelectPlayer;
			this.uiLineup.onChangeRoster = OnChangeRoster;
		}
		if(null != this.uiSkill)
		{
			this.uiSkill.Init();
			this.uiSkill.onClickSkillLevelUp = OnSkillLevelUp;
		}
		if(null == this.uiTab)
			this.uiTab = MyClubSubTabUI.Load(this.go_TabRoot, new UIResc("MyClub", "Contents/MyClubPromote", "MyClubPromoteSubTabUI"));
		if(null != this.uiTab)
		{
			this.uiTab.onClickTab = OnSelectTab;
		}

		RefreshUI.Add(Apply, 0, 0);
		RefreshUI.Add(Refresh_Point, 1, 0);
		Unit.UnitStringUI.Set(this.unit_Strings, 0, 930947); //특수 능력치
		Unit.UnitStringUI.Set(this.unit_Strings, 1, 930948); // 개조 포인트
		Unit.UnitStringUI.Set(this.unit_Strings, 2, 930032); // 보유
	}

	public override void Clear()
	{
		if(null != this.uiLineup)
			this.uiLineup.Clear();
		if(null != this.uiSkill)
			this.uiSkill.Clear();

		RefreshUI.Remove(0);
		RefreshUI.Remove(1);

		base.Clear();
	}

	/// <summary>
	/// Rebuilding the list restarts its selection, so the skill panel is reset to show no player.
	/// </summary>
	public void Apply()
	{
		ApplyCards();
		RefreshSkillUI();
		ApplyTab();
	}

	/// <summary>
	/// The selection is read before the list refreshes, so the skill panel stays on the same
	/// player.
	/// </summary>
	public void Refresh()
	{
		PlayerBase pBase = null;
		if (null != this.uiLineup) 
		{
			List<PlayerBase> selPlayer = this.uiLineup.GetSelectList ();
			this.uiLineup.Refresh ();
			pBase = (null != selPlayer && 0 < selPlayer.Count) ? selPlayer [0] : null; 
		}
		RefreshSkillUI(pBase);
	}

	public void Refresh_Point()
	{
		long curPoint = Singleton<UserInfo>.Inst.GetMoney(MoneyType.MyClubTP);
		if(null != this.uiSkill)
			this.uiSkill.RefreshSP(true);
	}

	void ApplyCards()
	{
		if(null == this.uiLineup || 
			null == myClubMgr.roster)
			return;

		// false makes the list single-select, so selPlayers[0] is the only pick.
		this.uiLineup.Apply(myClubMgr.roster , false, MyClubPromoteLineupUI.AddFilter.IsHaveSkill);
	}

	void RefreshSkillUI(PlayerBase pBase = null)
	{
		if(null == this.uiSkill)
			return;
		this.uiSkill.Apply(pBase, true);

	}

	void ApplyTab()
	{
		if(null != this.uiTab)
			this.uiTab.Apply(MyClub.Utility.GetSubSceneTypeList(MyClubSubScene.Type.PromoteSkill), MyClubSubScene.Type.PromoteSkill);
	}
	void OnSelectPlayer(List<PlayerBase> selPlayers)
	{
		if(null == this.uiSkill)
			return;
		RefreshSkillUI((null == selPlayers || 0 >= selPlayers.Count)? null : selPlayers[0]);
	}

	void OnChangeRoster()
	{
		RefreshSkillUI();
	}

	/// <summary>
	/// Ignored when nothing is selected.
	/// </summary>
	void OnSkillLevelUp(int slotIdx)
	{
		List<PlayerBase> selPlayer = (null != this.uiLineup)? this.uiLineup.GetSelectList() : null;
		PlayerBase pBase = (null != selPlayer && 0 < selPlayer.Count)? selPlayer[0] : null; 
		if(null != pBase && null != this.onSkillLevelUp)
			this.onSkillLevelUp(pBase, slotIdx);
	}

	void OnSelectTab(MyClubSubScene.Type type)
	{
		if(null != this.onSelectTab)
			this.onSelectTab(type);
	}
}
