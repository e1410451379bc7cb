/*
 * Lists the stored players that can be put into the lineup, with filter and sort dropdowns above
 * the list. Apply keeps the SetInfo, then builds the recycled list, the filter options and the
 * sort options. Refresh also runs on the storage-expiry refresh event registered in Init, and it
 * repeats only the list and filter steps using the kept SetInfo. The list creates only as many
 * card cells as the infinite scroll shows, and UpdateItems rebinds them to filteredList as they
 * scroll. Dropdown changes and card taps are not applied here; they are passed out through
 * onFiltering, onSorting and onSelectPlayer.
 */
using DG.Tweening;
using Manage;
using System;
using System.Collections.Generic;
using Unit;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;

public class LineupManageSubLitUI : UIBase
{
	public Action<PlayerBase> onSelectPlayer {
		get; set;
	}

	/// <summary>
	/// Receives the raw dropdown index. Filtering later reads setInfo.currentFilter as a batter or
	/// pitcher filter enum value.
	/// </summary>
	public Action<int> onFiltering {
		get; set;
	}

	public Action<Lineup.PlayerSort> onSorting {
		get; set;
	}

	[SerializeField]
	UnitScrollRectUI unitScroll;
	[SerializeField]
	InfiniteScrollRect infiniteScroll;
	[SerializeField]
	Text txtNoneDesc;
	[SerializeField]
	DropdownEx dropdownFilter;
	[SerializeField]
	DropdownEx dropdownSorter;

	/// <summary>
	/// Players that passed Filtering, in display order. UpdateItems indexes it with the scroll's
	/// realIndex, so it must match the count given to the infinite scroll.
	/// </summary>
	private List<PlayerBase> filteredList;

	/// <summary>
	/// Stored by Apply. Refresh, Filtering, GetStat and UpdateItems read it here instead of taking
	/// it as a parameter.
	/// </summary>
	private LineupManageUI.SetInfo setInfo
	{
		get; set;
	}

	public override void Init()
	{
		base.Init();

		if (unitScroll != null) {
			unitScroll.Init();
		}

		if (dropdownFilter != null) {
			dropdownFilter.onValueChanged.RemoveAllListeners();
			dropdownFilter.onValueChanged.AddListener(OnDropdownFiltering);
		}

		if (dropdownSorter != null) {
			dropdownSorter.onValueChanged.RemoveAllListeners();
			dropdownSorter.onValueChanged.AddListener(OnDropdownSorting);
		}

		// Removing first keeps a single registration when Init runs again. Clear removes it, so
		// Refresh is no longer called once the UI is torn down.
		RefreshUI.Remove((int)RefreshUI.Type.StorageUnitExpire);
		RefreshUI.Add(Refresh, (int)RefreshUI.Type.StorageUnitExpire, (int)RefreshUI.Type.StorageUnitExpire);
	}

	public override void Clear()
	{
		RefreshUI.Remove((int)RefreshUI.Type.StorageUnitExpire);

		if (unitScroll != null) {
			unitScroll.Clear();
		}

		base.Clear();
	}

	public void Apply(LineupManageUI.SetInfo setInfo)
	{
		if (unitScroll == null) {
			return;
		}

		// Must be stored before ApplyScroll, because Filtering and Sorting read this.setInfo
		// rather than the argument.
		this.setInfo = setInfo;

		ApplyScroll(setInfo);
		ApplyFilter(setInfo);
		ApplySorter(setInfo);
	}

	public void Refresh()
	{
		// Rebuilds the list and the filter options only; the sort dropdown stays as it was.
		ApplyScroll(setInfo);
		ApplyFilter(setInfo);
	}

	void ApplyScroll(LineupManageUI.SetInfo setInfo)
	{
		unitScroll.RemoveAll();
		filteredList = setInfo.storageLineups;

		// A null result shows the empty-state text and returns before the infinite scroll is
		// restarted, leaving the scroll with no cards.
		filteredList = Utility.Filter(filteredList, Filtering);

		if(filteredList == null) {
			UIUtil.SetActive(txtNoneDesc, true);
			return;
		}

		filteredList.Sort(Sorting);
		UIUtil.SetActive(txtNoneDesc, false);
		// Only the visible cells are created. With viewCount 8 and 30 players, 8 cards are built,
		// the scroll is told the full 30, and it asks UpdateItems to rebind cells by their real
		// index as they recycle.
		var viewCount = Mathf.Min(infiniteScroll.viewCount, filteredList.Count);

		infiniteScroll.OnStart(infiniteScroll.viewCount, filteredList.Count);
		// Listeners are reset so that repeated builds don't bind UpdateItems more than once.
		infiniteScroll.onItemUpdated.RemoveAllListeners();
		infiniteScroll.onItemUpdated.AddListener(UpdateItems);

		for (int i = 0; i < viewCount; ++i) {
			var item = unitScroll.AddItem<LineupManageCardUI>();
			if (item != null) {
				item.Apply(setInfo, filteredList[i]);
				item.onSelectPlayer = OnClickCard;
			}
		}

		// Forces the layout to rebuild now, so the new cards have their sizes in this frame.
		LayoutRebuilder.ForceRebuildLayoutImmediate(unitScroll.content);
	}

	void ApplyFilter(LineupManageUI.SetInfo setInfo)
	{

		if (dropdownFilter == null) {
			return;
		}

		dropdownFilter.ClearOptions();
		List<string> options = new List<string>();
		int filterIndex = setInfo.currentFilter;

		// Switching mode applies when the player being replaced is a fielder other than DH. The
		// options then come from SelectedFilter, the selection is forced to Able, and the dropdown
		// is locked below.
		if(setInfo.changeSrcPlayer != null && !setInfo.changeSrcPlayer.isPitcher && setInfo.changeSrcPlayer.position != PlayerPosition.DH) {
			for (int i = (int)Lineup.SelectedFilter.Able; i < (int)Lineup.SelectedFilter.Max; ++i) {
				options.Add(GetFilterName((Lineup.SelectedFilter)i));
			}
			filterIndex = (int)Lineup.SelectedFilter.Able;
		} else if (setInfo.isBatter) {
			for (int i = (int)Lineup.BatterFilter.All; i < (int)Lineup.BatterFilter.Max; ++i) {
				options.Add(GetFilterName((Lineup.BatterFilter)i));
			}
		} else {
			for (int i = (int)Lineup.PitcherFilter.All; i < (int)Lineup.PitcherFilter.Max; ++i) {
				options.Add(GetFilterName((Lineup.PitcherFilter)i));
			}
		}

		dropdownFilter.AddOptions(options);
		dropdownFilter.value = filterIndex;

		dropdownFilter.interactable = (setInfo.changeSrcPlayer != null && !setInfo.changeSrcPlayer.isPitcher && setInfo.changeSrcPlayer.position != PlayerPosition.DH) ? false : true;
	}

	void ApplySorter(LineupManageUI.SetInfo setInfo)
	{
		if (dropdownSorter == null) {
			return;
		}

		dropdownSorter.ClearOptions();
		List<string> options = new List<string>();

		// Builds one option per sort from Overall up to Max, so the dropdown index lines up with
		// the Lineup.PlayerSort value that OnDropdownSorting casts it to.
		for (int i = (int)Lineup.PlayerSort.Overall; i < (int)Lineup.PlayerSort.Max; ++i) {
			options.Add(GetSortName((Lineup.PlayerSort)i, setInfo.isBatter));
		}

		dropdownSorter.AddOptions(options);
		dropdownSorter.value = (int)setInfo.currentSort;
	}

	string GetFilterName(Lineup.BatterFilter filter)
	{
		switch (filter) {
			case Lineup.BatterFilter.All: return Utility.GetString(990120);
			case Lineup.BatterFilter.C: return Utility.GetString(900065);
			case Lineup.BatterFilter.FB: return Utility.GetString(900066);
			case Lineup.BatterFilter.SB: return Utility.GetString(900067);
			case Lineup.BatterFilter.TB: return Utility.GetString(900068);
			case Lineup.BatterFilter.SS: return Utility.GetString(900069);
			case Lineup.BatterFilter.LF: return Utility.GetString(900070);
			case Lineup.BatterFilter.CF: return Utility.GetString(900071);
			case Lineup.BatterFilter.RF: return Utility.GetString(900072);
			case Lineup.BatterFilter.DH: return Utility.GetString(900064);
		}
		return "-";
	}

	string GetFilterName(Lineup.PitcherFilter filter)
	{
		switch (filter) {
			case Lineup.PitcherFilter.All: return Utility.GetString(990121);
			case Lineup.PitcherFilter.SP: return Utility.GetString(900039);
			case Lineup.PitcherFilter.RP: return Utility.GetString(900040);
			case Lineup.PitcherFilter.CP: return Utility.GetString(900041);
		}
		return "-";
	}

	string GetFilterName(Lineup.SelectedFilter filter)
	{
		switch (filter) {
			case Lineup.SelectedFilter.Able: return Utility.GetString(990124);
		}
		return "-";
	}

	/// <summary>
	/// Picks the stat name by sort type and role, then inserts it into a shared format string; an
	/// unlisted sort leaves the index at 0.
	/// </summary>
	string GetSortName(Lineup.PlayerSort sortType, bool bBatter)
	{
		int stringIndex = 0;
		switch (sortType) {
			case Lineup.PlayerSort.Overall: stringIndex = 990119; break;
			case Lineup.PlayerSort.Stat_1: stringIndex = bBatter ? 900000 : 900006; break;
			case Lineup.PlayerSort.Stat_2: stringIndex = bBatter ? 900001 : 900007; break;
			case Lineup.PlayerSort.Stat_3: stringIndex = bBatter ? 900002 : 900008; break;
			case Lineup.PlayerSort.Stat_4: stringIndex = bBatter ? 900003 : 900009; break;
		}
		return Utility.GetStringFormat(990122, Utility.GetString(stringIndex));
	}

	/// <summary>
	/// Predicate for Utility.Filter. In switching mode, only players who can play the replaced
	/// player's position pass, whatever filter is selected. Batter filters test playable positions,
	/// while pitcher filters compare mainPosition exactly, so a pitcher whose main position is RP
	/// passes only RP and All. Unmatched values fail.
	/// </summary>
	private bool Filtering(PlayerBase playerBase)
	{
		// 스위칭 모드
		if (setInfo.changeSrcPlayer != null && !setInfo.changeSrcPlayer.isPitcher && setInfo.changeSrcPlayer.position != PlayerPosition.DH) {
			return playerBase.IsPlayerablePosition(setInfo.changeSrcPlayer.position);
		}

		// 일반 타자, 투수 목록
		if (setInfo.isBatter) {
			switch ((Lineup.BatterFilter)setInfo.currentFilter) {
				case Lineup.BatterFilter.All: return true;
				case Lineup.BatterFilter.C: return playerBase.IsPlayerablePosition(PlayerPosition.C);
				case Lineup.BatterFilter.FB: return playerBase.IsPlayerablePosition(PlayerPosition.FB);
				case Lineup.BatterFilter.SB: return playerBase.IsPlayerablePosition(PlayerPosition.SB);
				case Lineup.BatterFilter.TB: return playerBase.IsPlayerablePosition(PlayerPosition.TB);
				case Lineup.BatterFilter.SS: return playerBase.IsPlayerablePosition(PlayerPosition.SS);
				case Lineup.BatterFilter.LF: return playerBase.IsPlayerablePosition(PlayerPosition.LF);
				case Lineup.BatterFilter.CF: return playerBase.IsPlayerablePosition(PlayerPosition.CF);
				case Lineup.BatterFilter.RF: return playerBase.IsPlayerablePosition(PlayerPosition.RF);
				case Lineup.BatterFilter.DH: return playerBase.IsPlayerablePosition(PlayerPosition.DH);
			}
		} else {
			switch ((Lineup.PitcherFilter)setInfo.currentFilter) {
				case Lineup.PitcherFilter.All: return true;
				case Lineup.PitcherFilter.SP: return (playerBase.mainPosition == PlayerPosition.SP);
				case Lineup.PitcherFilter.RP: return (playerBase.mainPosition == PlayerPosition.RP);
				case Lineup.PitcherFilter.CP: return (playerBase.mainPosition == PlayerPosition.CP);
			}
		}
		return false;
	}

	/// <summary>
	/// Sorts by the chosen stat, highest first, and breaks ties by cardUID, highest first. Stats 80
	/// and 75 put the 80 first; with equal stats, cardUID 12 comes before 7.
	/// </summary>
	private int Sorting(PlayerBase lpb, PlayerBase rpb)
	{
		int l = GetStat(lpb);
		int r = GetStat(rpb);

		if (l < r) {
			return 1;
		} else if (l > r) {
			return -1;
		}

		if (lpb.cardUID > rpb.cardUID) {
			return -1;
		} else if (lpb.cardUID < rpb.cardUID) {
			return 1;
		}
		return 0;
	}

	/// <summary>
	/// Each column reads a batter or pitcher stat depending on setInfo.isBatter. Null players and
	/// unlisted sorts count as 0.
	/// </summary>
	private int GetStat(PlayerBase playerBase)
	{
		if (playerBase != null) {
			switch (setInfo.currentSort) {
				case Lineup.PlayerSort.Overall: return playerBase.overall;
				case Lineup.PlayerSort.Stat_1: return playerBase.GetStat(setInfo.isBatter ? PlayerStat.B_Contact : PlayerStat.P_Control);
				case Lineup.PlayerSort.Stat_2: return playerBase.GetStat(setInfo.isBatter ? PlayerStat.B_Power : PlayerStat.P_Stamina);
				case Lineup.PlayerSort.Stat_3: return playerBase.GetStat(setInfo.isBatter ? PlayerStat.R_Sense : PlayerStat.P_BallPower);
				case Lineup.PlayerSort.Stat_4: return playerBase.GetStat(setInfo.isBatter ? PlayerStat.D_Defense : PlayerStat.P_Mental);
			}
		}
		return 0;
	}

	/// <summary>
	/// The source card gets the Main highlight and the target gets the Sub highlight; if both IDs
	/// match one card, Main wins. Every other built card clears both highlights.
	/// </summary>
	public void SetSelectCard(int srcCardTID, int dstCardTID)
	{
		for (int i = 0; i < unitScroll.count; ++i) {
			var item = unitScroll.FindItem<LineupManageCardUI>(i);
			if(item != null) {
				if(srcCardTID == item.cardUID) {
					item.SetSelect(true, Lineup.CardSelect.Main);
				} else if(dstCardTID == item.cardUID) {
					item.SetSelect(true, Lineup.CardSelect.Sub);
				} else {
					item.SetSelect(false, Lineup.CardSelect.Main);
					item.SetSelect(false, Lineup.CardSelect.Sub);
				}
			}
		}
	}

	public void OnClickCard(PlayerBase playerBase)
	{
		if (onSelectPlayer != null) {
			onSelectPlayer(playerBase);
		}
	}

	public void OnDropdownFiltering(int index)
	{
		if (onFiltering != null) {
			onFiltering(index);
		}
	}

	public void OnDropdownSorting(int index)
	{
		if (onSorting != null) {
			onSorting((Lineup.PlayerSort)index);
		}
	}

	/// <summary>
	/// Called by the infinite scroll when a recycled cell moves to a new position. realIndex is the
	/// player's index in filteredList, not the cell's index.
	/// </summary>
	private void UpdateItems(RectTransform item, int realIndex)
	{
		var cardUI = item.GetComponent<LineupManageCardUI>();
		if (cardUI != null) {
			cardUI.Apply(setInfo, filteredList[realIndex]);
			cardUI.onSelectPlayer = OnClickCard;
		}
	}
}
