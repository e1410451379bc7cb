/*
 * Shows a team's pitcher records as a sortable, ranked list built on MyClubVersusRecordSortUI.
 * Apply takes the pitcher list from a TeamRecord. RefreshRecordTitle then labels sixteen sort
 * columns and calls the base SortList with the current type, which defaults to ERA.
 * RefreshRecordList sorts the records with the matching PitcherRecord comparer, reverses them when
 * sortLesser is set, and passes each entry to ApplyRecord with a rank counting from 1. Sorting
 * happens in place, so the TeamRecord's own list is reordered as well.
 */
using Manage;
using System;
using System.Collections.Generic;

public class MyClubVersusRecordPitcherUI : MyClubVersusRecordSortUI
{
	/// <summary>
	/// Refers to the same list object as the last TeamRecord given to Apply, not a copy.
	/// </summary>
	public List<PitcherRecord> records
	{
		get;
		private set;
	}

	public override void Init()
	{
		base.Init();
	}

	public override void Clear()
	{
		base.Clear();
	}

	/// <summary>
	/// With a null TeamRecord or a null pitcher list, the rows are cleared but the column labels
	/// are still set.
	/// </summary>
	public void Apply(TeamRecord teamRecord)
	{
		this.SetTitle(900038);
		this.OnClickPrev();
		if (teamRecord == null || teamRecord.pitcherRecords == null)
		{
			this.ClearRecords();
			this.RefreshRecordTitle();
			return;
		}
		this.records = teamRecord.pitcherRecords;
		// The title is refreshed before the list so that a sortType of None is replaced by ERA
		// before RefreshRecordList picks a comparer; otherwise no case in SortRecordList would
		// match and the list would stay unsorted.
		this.RefreshRecordTitle();
		this.RefreshRecordList();
		this.OnClickPrev();
	}

	/// <summary>
	/// Tags slots 0 to 15, each with a sort type and a localized string id, then re-sorts by the
	/// current choice.
	/// </summary>
	protected override void RefreshRecordTitle()
	{
		base.SetSortTag(0, UnitEnum.PlayerRecord.P_ERA, Utility.GetString(900136));
		base.SetSortTag(1, UnitEnum.PlayerRecord.P_Game, Utility.GetString(900148));
		base.SetSortTag(2, UnitEnum.PlayerRecord.P_Win, Utility.GetString(900120));
		base.SetSortTag(3, UnitEnum.PlayerRecord.P_Lose, Utility.GetString(900122));
		base.SetSortTag(4, UnitEnum.PlayerRecord.P_Hold, Utility.GetString(900149));
		base.SetSortTag(5, UnitEnum.PlayerRecord.P_Save, Utility.GetString(900125));
		base.SetSortTag(6, UnitEnum.PlayerRecord.P_Inning, Utility.GetString(900134));
		base.SetSortTag(7, UnitEnum.PlayerRecord.P_PHit, Utility.GetString(900127));
		base.SetSortTag(8, UnitEnum.PlayerRecord.P_PHomerun, Utility.GetString(900128));
		base.SetSortTag(9, UnitEnum.PlayerRecord.P_PStrikeOut, Utility.GetString(900130));
		base.SetSortTag(10, UnitEnum.PlayerRecord.P_Balls, Utility.GetString(900110));
		base.SetSortTag(11, UnitEnum.PlayerRecord.P_BallD, Utility.GetString(900111));
		base.SetSortTag(12, UnitEnum.PlayerRecord.P_CG, Utility.GetString(900132));
		base.SetSortTag(13, UnitEnum.PlayerRecord.P_SHO, Utility.GetString(900133));
		base.SetSortTag(14, UnitEnum.PlayerRecord.P_OBA, Utility.GetString(900137));
		base.SetSortTag(15, UnitEnum.PlayerRecord.P_WHIP, Utility.GetString(900138));
		// When no sort has been chosen yet, ERA is used with sortLesser false, so the comparer's
		// order is kept as it is.
		if (this.sortType == UnitEnum.PlayerRecord.None)
		{
			base.sortType = UnitEnum.PlayerRecord.P_ERA;
			base.sortLesser = false;
		}
		base.SortList(this.sortType, this.sortLesser);
	}

	/// <summary>
	/// Rebuilds the rows from scratch: old rows are cleared first, and a null list leaves the view
	/// empty.
	/// </summary>
	protected override void RefreshRecordList()
	{
		this.ClearRecords();
		if (this.records == null)
		{
			return;
		}
		this.SortRecordList();
		// sortLesser reverses whatever order the comparer produced; for example, records ordered
		// A, B, C by the comparer are shown as C, B, A.
		if (base.sortLesser)
		{
			this.records.Reverse();
		}
		// The pre-increment gives the first record rank 1, the second rank 2, and so on.
		int order = 0;
		foreach (PitcherRecord rec in this.records)
		{
			this.ApplyRecord(++order, rec, true);
		}
		this.RefreshUI();
	}

	/// <summary>
	/// Picks the comparer for sortType. A type with no case here, such as None, leaves the current
	/// order untouched. Several cases, including P_Outs, P_QS, P_BSD and P_PRuns, have no column
	/// tag set in RefreshRecordTitle.
	/// </summary>
	private void SortRecordList()
	{
		switch (this.sortType)
		{
		case UnitEnum.PlayerRecord.P_Game:
			this.records.Sort(new Comparison<PitcherRecord>(PitcherRecord.CompareByGame));
			break;
		case UnitEnum.PlayerRecord.P_Outs:
			this.records.Sort(new Comparison<PitcherRecord>(PitcherRecord.CompareByOuts));
			break;
		case UnitEnum.PlayerRecord.P_Win:
			this.records.Sort(new Comparison<PitcherRecord>(PitcherRecord.CompareByWin));
			break;
		case UnitEnum.PlayerRecord.P_Lose:
			this.records.Sort(new Comparison<PitcherRecord>(PitcherRecord.CompareByLose));
			break;
		case UnitEnum.PlayerRecord.P_Hold:
			this.records.Sort(new Comparison<PitcherRecord>(PitcherRecord.CompareByHold));
			break;
		case UnitEnum.PlayerRecord.P_Save:
			this.records.Sort(new Comparison<PitcherRecord>(PitcherRecord.CompareBySave));
			break;
		case UnitEnum.PlayerRecord.P_OpponentBat:
			this.records.Sort(new Comparison<PitcherRecord>(PitcherRecord.CompareByOpponentBat));
			break;
		case UnitEnum.PlayerRecord.P_SacrificeHit:
			this.records.Sort(new Comparison<PitcherRecord>(PitcherRecord.CompareBySacrificeHit));
			break;
		case UnitEnum.PlayerRecord.P_PHit:
			this.records.Sort(new Comparison<PitcherRecord>(PitcherRecord.CompareByPHit));
			break;
		case UnitEnum.PlayerRecord.P_PHomerun:
			this.records.Sort(new Comparison<PitcherRecord>(PitcherRecord.CompareByPHomerun));
			break;
		case UnitEnum.PlayerRecord.P_PRuns:
			this.records.Sort(new Comparison<PitcherRecord>(PitcherRecord.CompareByPRuns));
			break;
		case UnitEnum.PlayerRecord.P_PStrikeOut:
			this.records.Sort(new Comparison<PitcherRecord>(PitcherRecord.CompareByPStrikeOut));
			break;
		case UnitEnum.PlayerRecord.P_Balls:
			this.records.Sort(new Comparison<PitcherRecord>(PitcherRecord.CompareByBalls));
			break;
		case UnitEnum.PlayerRecord.P_BallD:
			this.records.Sort(new Comparison<PitcherRecord>(PitcherRecord.CompareByBallD));
			break;
		case UnitEnum.PlayerRecord.P_QS:
			this.records.Sort(new Comparison<PitcherRecord>(PitcherRecord.CompareByQS));
			break;
		case UnitEnum.PlayerRecord.P_CG:
			this.records.Sort(new Comparison<PitcherRecord>(PitcherRecord.CompareByCG));
			break;
		case UnitEnum.PlayerRecord.P_SHO:
			this.records.Sort(new Comparison<PitcherRecord>(PitcherRecord.CompareBySHO));
			break;
		case UnitEnum.PlayerRecord.P_Inning:
			this.records.Sort(new Comparison<PitcherRecord>(PitcherRecord.CompareByInning));
			break;
		case UnitEnum.PlayerRecord.P_BSD:
			this.records.Sort(new Comparison<PitcherRecord>(PitcherRecord.CompareByBSD));
			break;
		case UnitEnum.PlayerRecord.P_ERA:
			this.records.Sort(new Comparison<PitcherRecord>(PitcherRecord.CompareByERA));
			break;
		case UnitEnum.PlayerRecord.P_OBA:
			this.records.Sort(new Comparison<PitcherRecord>(PitcherRecord.CompareByOBA));
			break;
		case UnitEnum.PlayerRecord.P_WHIP:
			this.records.Sort(new Comparison<PitcherRecord>(PitcherRecord.CompareByWHIP));
			break;
		}
	}
}
