/*
 * Shows the main lineup as a snap-scrolling list of cards, each with an optional stat bar graph
 * and stamina gauge. Apply rebuilds every row from a SetInfo sorted by slot, then jumps to the
 * first page and clears any selection. RefreshGraph, SetActiveGraph, SetActiveStamina,
 * SetSelectCard and PlayGraphAnimation then adjust the rows already built. Card taps and long
 * presses are passed out through onSelectPlayer and onLongPress. Update shows or hides the two
 * arrow hints every frame from the scroll position.
 */
using DG.Tweening;
using System;
using Unit;
using UnityEngine;
using UnityEngine.Events;

public class LineupManageListUI : UIBase
{
	public Action<PlayerBase> onSelectPlayer {
		get; set;
	}

	public Action<PlayerBase> onLongPress {
		get; set;
	}

	[SerializeField]
	UnitScrollRectUI unitScroll;
	[SerializeField]
	UnityEngine.UI.Extensions.ScrollSnap scrollSnap;
	[SerializeField]
	GameObject goStartArrow;
	[SerializeField]
	GameObject goEndArrow;

	public override void Init()
	{
		base.Init();

		if (unitScroll != null) {
			unitScroll.Init();
		}
	}

	public override void Clear()
	{
		if (unitScroll != null) {
			unitScroll.Clear();
		}

		base.Clear();
	}

	/// <summary>
	/// Each arrow is visible while the list can still scroll toward that end. activeSelf is
	/// compared first, so SetActive is called only when the state actually flips.
	/// </summary>
	void Update()
	{
		var isStart = unitScroll.IsStartPosition();

		if (goStartArrow.activeSelf != !isStart) {
			UIUtil.SetActive(goStartArrow, !isStart);
		}

		var isEnd = unitScroll.IsEndPosition();

		if (goEndArrow.activeSelf != !isEnd) {
			UIUtil.SetActive(goEndArrow, !isEnd);
		}

	}

	public void Apply(LineupManageUI.SetInfo setInfo, bool isPlayAni = true)
	{
		if (unitScroll == null) {
			return;
		}

		var lineups = setInfo.mainLineups;
		var gType = setInfo.graphType;
		var bIsBatter = setInfo.isBatter;
		var isGraph = setInfo.isGraph;
		var isStamina = setInfo.isShowStamina;
		var gAverage = setInfo.GetGraphAverage(lineups, bIsBatter);

		// Sorts the caller's list in place, ascending by slotIndex, so setInfo.mainLineups keeps
		// this order after the call.
		if (lineups != null) {
			lineups.Sort(SortSlotIndex);
		}

		// Existing rows are dropped and rebuilt, one per lineup entry; a null list leaves the
		// scroll empty.
		unitScroll.RemoveAll();

		for (int i = 0; lineups != null && i < lineups.Count; ++i) {
			var item = unitScroll.AddItem<LineupManageListItemUI>();
			if (item != null) {
				if (item.cardUI != null) {
					item.cardUI.Apply(setInfo, lineups[i]);
					item.cardUI.onSelectPlayer = OnClickCard;
					item.cardUI.onLongClick = OnLongClickCard;
				}


				if (item.graphUI != null) {
					// 그래프
					int gStat = GetGraphStat(gType, lineups[i], bIsBatter);
					// The graph animation plays only when the graph is shown; a hidden graph is
					// applied with animation off.
					item.graphUI.SetActive(isGraph);
					item.graphUI.Apply(gStat, gAverage, bIsBatter, isGraph ? isPlayAni : false);
				}

				if (item.staminaUI != null) {
					// 스태미나
					item.staminaUI.Apply(lineups[i]);
					item.staminaUI.SetActive(isStamina);
				}
			}
		}

		// scroll Reset 제일앞으로
		scrollSnap.ChangePage(0);
		// 스크롤후 셀 초기화  - 데이터 일치화
		ResetItems();
	}

	public void RefreshGraph(LineupManageUI.SetInfo setInfo)
	{
		var lineups = setInfo.mainLineups;
		var gType = setInfo.graphType;
		var bIsBatter = setInfo.isBatter;
		var isGraph = setInfo.isGraph;
		var gAverage = setInfo.GetGraphAverage(lineups, bIsBatter);

		// Reads each row's stat from the player already bound to its card. Row order is kept, and
		// only the graph values, the shared average and visibility change. The tween plays
		// whenever the graph is shown.
		for (int i = 0; i < unitScroll.count; ++i) {
			var item = unitScroll.FindItem<LineupManageListItemUI>(i);

			if (item != null && item.graphUI != null && item.cardUI != null) {
				// 그래프
				int gStat = GetGraphStat(gType, item.cardUI.playerBase, bIsBatter);
				item.graphUI.SetActive(isGraph);
				item.graphUI.Apply(gStat, gAverage, bIsBatter, isGraph);
			}
		}
	}

	void ResetItems()
	{
		for (int i=0;i< unitScroll.count;++i) {
			var item = unitScroll.FindItem<LineupManageListItemUI>(i);
			if (item != null && item.cardUI != null) {
				item.cardUI.SetSelect(false);
			}
		}
	}

	/// <summary>
	/// A card is highlighted when its cardUID equals either ID, so a swap marks both its source and
	/// its target. Every other card is cleared.
	/// </summary>
	public void SetSelectCard(int srcCardTID, int dstCardTID)
	{
		for (int i = 0; i < unitScroll.count; ++i) {
			var item = unitScroll.FindItem<LineupManageListItemUI>(i);
			if (item != null && item.cardUI != null) {
				item.cardUI.SetSelect(srcCardTID == item.cardUI.cardUID || dstCardTID == item.cardUI.cardUID);
			}
		}
	}

	public void PlayGraphAnimation()
	{
		for (int i=0;i<unitScroll.count;++i) {
			var item = unitScroll.FindItem<LineupManageListItemUI>(i);

			if (item != null && item.graphUI != null) {
				item.graphUI.PlayTween();
			}
		}
	}

	public void SetActiveGraph(bool bActive)
	{
		for (int i = 0; i < unitScroll.count; ++i) {
			var item = unitScroll.FindItem<LineupManageListItemUI>(i);

			if (item != null && item.graphUI != null) {
				item.graphUI.SetActive(bActive);
			}
		}
	}

	public void SetActiveStamina(bool bActive)
	{
		for (int i = 0; i < unitScroll.count; ++i) {
			var item = unitScroll.FindItem<LineupManageListItemUI>(i);

			if (item != null && item.staminaUI != null) {
				item.staminaUI.SetActive(bActive);
			}
		}
	}

	/// <summary>
	/// Ascending comparer on slotIndex: slots 3 and 1 give 1, so slot 1 comes first. Equal slots
	/// give 0, and List.Sort does not keep their earlier order.
	/// </summary>
	int SortSlotIndex(PlayerBase lpb, PlayerBase rpb)
	{
		if (lpb.slotIndex < rpb.slotIndex) {
			return -1;
		} else if (lpb.slotIndex > rpb.slotIndex) {
			return 1;
		}
		return 0;
	}

	/// <summary>
	/// Maps the graph type to one stat, using the batter or the pitcher stat for the same column.
	/// For example, Stat_2 reads B_Power for batters and P_Stamina for pitchers. A null player or
	/// an unlisted type yields 0.
	/// </summary>
	private int GetGraphStat(Lineup.GraphType graphType, PlayerBase playerBase, bool bBatter)
	{
		if (playerBase != null) {
			switch (graphType) {
				case Lineup.GraphType.Overall: return playerBase.overall;
				case Lineup.GraphType.Stat_1: return playerBase.GetStat(bBatter ? PlayerStat.B_Contact : PlayerStat.P_Control);
				case Lineup.GraphType.Stat_2: return playerBase.GetStat(bBatter ? PlayerStat.B_Power : PlayerStat.P_Stamina);
				case Lineup.GraphType.Stat_3: return playerBase.GetStat(bBatter ? PlayerStat.R_Sense : PlayerStat.P_BallPower);
				case Lineup.GraphType.Stat_4: return playerBase.GetStat(bBatter ? PlayerStat.D_Defense : PlayerStat.P_Mental);
			}
		}
		return 0;
	}

	public void OnClickCard(PlayerBase playerBase)
	{
		if (onSelectPlayer != null) {
			onSelectPlayer(playerBase);
		}
	}

	public void OnLongClickCard(PlayerBase playerBase)
	{
		if (onLongPress != null) {
			onLongPress(playerBase);
		}
	}
}
