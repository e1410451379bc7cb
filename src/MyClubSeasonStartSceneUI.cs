/*
 * Builds the difficulty list and reward preview for the season-start screen. Apply resets the
 * selection to level 1, rebuilds the scroll of level items, and then marks the selection, which
 * also refreshes both reward panels. The select button opens the confirmation popup with the
 * current level and a callback. Confirming there flows back through OnSeasonStart to the owning
 * scene's onSeasonStart.
 */
using UnityEngine;
using MyClub;
using Unit;
using System.Collections.Generic;
using System;
using UnityEngine.UI;

public class MyClubSeasonStartSceneUI : UIBase
{
	[SerializeField]
	private UnitStringUI				unit_Strings				= null;
	[SerializeField]
	private UnitScrollRectUI			unit_LVScroll				= null;
	[SerializeField]
	private MyClubSeasonStartRewardUI	prRewardUI					= null;
	[SerializeField]
	private MyClubSeasonStartRewardUI	psRewardUI					= null;

	public Action<int> onSelectLevel { get; set; }
	public Action<int> onSeasonStart { get; set; }

	/// <summary>
	/// Stays 0 until Apply sets it to 1; after that it changes only through OnSelectItem.
	/// </summary>
	private int selectLevel { get; set; }
	
	private Season seasonMgr					{ get { return Singleton<MyClubManager>.Inst.season; } }
	
	public override void Init()
	{
		base.Init();

		InitString();
	}
	
	private void InitString()
	{
		UnitStringUI.Set(unit_Strings, 0, 932002); // 난이도를 선택하시면 감독 목표가 갱신됩니다.
		UnitStringUI.Set(unit_Strings, 1, 932003); // 시즌 목표
		UnitStringUI.Set(unit_Strings, 2, 932006); // 달성 시 보상
	}
	
	public void Apply()
	{
		// 디폴트로 선택은 1
		selectLevel = 1;

		// 선택 목록 적용
		ApplyLevelScroll();

		// 디폴트로 선택 적용
		OnSelectItem(selectLevel);
	}

	private void ApplyLevelScroll()
	{
		if(null == unit_LVScroll)
			return;

		unit_LVScroll.RemoveAll();

		// Holds the previous row so each level can read the championship count of the level before
		// it.
		SeasonSettingDifficult beforeLvSeasonSD	= null;
		List<SeasonSettingDifficult> seasonSDList = SeasonSettingDifficultTBL.GetList();
		for(int i = 0; i < seasonSDList.Count; ++i)
		{
			// 오픈조건 완화
			bool hasPreClear = false;
			if(null != beforeLvSeasonSD)
			{
				int championshipCounter = seasonMgr.levelMgr.GetChampionshipCount(beforeLvSeasonSD.level);
				hasPreClear = 0 < championshipCounter ? false : true;
			}

			MyClubSeasonStartSelectLevelItemUI item = unit_LVScroll.AddItem<MyClubSeasonStartSelectLevelItemUI>();
			if(null != item)
			{
				item.Apply(seasonSDList[i]);
				item.onSelectItem = OnSelectItem;
				// Every item starts unselected; the OnSelectItem call in Apply then marks the
				// matching one.
				item.SetSelect(false);
			}

			beforeLvSeasonSD = seasonSDList[i];
		}
	}
	
	private void ApplyReward()
	{
		// 페넌트레이스 보상 적용
		if(null != prRewardUI)
			prRewardUI.Apply(selectLevel, MyClubSeasonStartRewardUI.Series.PennantRace);

		// 포스트시즌 보상 적용
		if(null != psRewardUI)
			psRewardUI.Apply(selectLevel, MyClubSeasonStartRewardUI.Series.PostSeason);
	}

	private void OnSelectItem(int selLevel)
	{
		if(null == unit_LVScroll)
			return;

		// Example: with levels 1 to 4 listed and selLevel 2, only the item whose level is 2 shows
		// its selection group. A level missing from the list leaves no item selected, but
		// selectLevel and the rewards are still updated.
		for(int i = 0; i < unit_LVScroll.count; ++i)
		{
			MyClubSeasonStartSelectLevelItemUI levelItem = unit_LVScroll.FindItem<MyClubSeasonStartSelectLevelItemUI>(i);
			if(null != levelItem)
				levelItem.SetSelect(levelItem.level == selLevel);
		}
		
		selectLevel = selLevel;

		// 보상 적용
		ApplyReward();
	}

	public void OnClickSelectLevel()
	{
		// If the popup already holds a SetInfo, it is reused, and its level and callback are
		// overwritten here before Open.
		MyClubSeasonStartOkBoxUI.SetInfo okBoxSetInfo = MyClubSeasonStartOkBoxUI.GetSetInfo();
		if(null == okBoxSetInfo)
			return;

		okBoxSetInfo.selectLevel = selectLevel;
		okBoxSetInfo.onSeasonStart = OnSeasonStart;

		MyClubSeasonStartOkBoxUI.Open(okBoxSetInfo);
	}

	private void OnSeasonStart(int selectLevel)
	{
		// With no callback set, the confirmation goes no further.
		if(null != onSeasonStart)
			onSeasonStart(selectLevel);
	}

	public void OnOKSound()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);
	}
}
