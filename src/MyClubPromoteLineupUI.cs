/*
 * Builds the selectable player-card list for the promotion screens. SetInfo holds the list state:
 * roster, roster section, position filter, stat sort, extra filters and the current selection. Its
 * GetPlayerList turns that state into a sorted, filtered list. The outer UI connects a top bar and
 * a card list to that shared SetInfo. Init must run before Apply, since Init creates the SetInfo.
 * Apply restarts the state, stores the roster and flags, and pushes everything to both children.
 * User actions then update SetInfo, clear the selection when the visible set changes, re-apply the
 * card list, and raise onSelectPlayer, onChangeRoster or onFilterPlayer.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

public class MyClubPromoteLineupUI : UIBase 
{
	/// <summary>
	/// Each value is a bit index in SetInfo.addFilter. Max bounds the loop in Filtering and is
	/// never set as a filter.
	/// </summary>
	public enum AddFilter
	{
		IsAbleTraining,
		IsHaveSkill,
		Max,
	}

	/// <summary>
	/// The same instance is handed to the card list through Apply, so both read one state.
	/// </summary>
	public class SetInfo
	{
		public Roster				teamRoster {get; set;}
		public RosterType			curRosterType {get; set;}
		public Lineup.InvenFilter	posFilter {get; set;}
		public int					statSort {get; set;}

		public List<PlayerBase>		selPlayers {get; set;}
		public bool					isMultySelect {get; set;}
		/// <summary>
		/// cardCount is the number of cards in the current section and slotCount is its capacity.
		/// Both need teamRoster set first, since GetCardCount does not check it.
		/// </summary>
		public int					cardCount {
			get
			{
				return GetCardCount(true);
			}
		}
		public int					slotCount {
			get
			{
				return GetCardCount(false);
			}
		}
		/// <summary>
		/// Bit set of the active AddFilter values. Both Reset and Restart clear it.
		/// </summary>
		Bit32Flag			addFilter = new Bit32Flag();
			
		public SetInfo()
		{
			this.selPlayers = new List<PlayerBase>();
			Reset();
		}

		/// <summary>
		/// Reset also drops teamRoster, while Restart keeps it and restores only the section,
		/// filters, sort and selection.
		/// </summary>
		public void Reset()
		{
			this.teamRoster = null;
			this.curRosterType = RosterType.Lineup;
			this.posFilter = Lineup.InvenFilter.None;
			this.statSort = 0;

			this.selPlayers.Clear();
			
			this.addFilter.Clear();
		}

		public void Restart()
		{
			this.curRosterType	= RosterType.Lineup;
			this.posFilter		= Lineup.InvenFilter.None;
			this.statSort		= 0;

			this.selPlayers.Clear();
			
			this.addFilter.Clear();
		}

		/// <summary>
		/// Returns null when there is no roster, the section is unknown, or the roster returns no
		/// list. The roster's list is sorted in place before being filtered.
		/// </summary>
		public List<PlayerBase> GetPlayerList()
		{
			if(null == this.teamRoster)
				return null;
			List<PlayerBase> cardList = null;
			switch(this.curRosterType)
			{
			case RosterType.Inven:		cardList = this.teamRoster.GetInvenPlayers(); break;
			case RosterType.Lineup:		cardList = this.teamRoster.GetMainRosterPlayers(); break;
			case RosterType.Storage:	cardList = this.teamRoster.GetSubRosterPlayers(); break;
			}
			if(null == cardList)
				return null;

			cardList.Sort((x, y) => Sorting(x, y));
			return Manage.Utility.Filter(cardList, Filtering);
		}

		/// <summary>
		/// Toggles by cardUID. A card that is already selected is removed when bRelease is true and
		/// left alone otherwise. In single-select mode a new pick replaces the old one. The method
		/// returns the live list, not a copy.
		/// </summary>
		public List<PlayerBase> SelectPlayer(PlayerBase pBase, bool bRelease = true)
		{
			if(null != pBase)
			{
				foreach(PlayerBase basePb in this.selPlayers)
				{
					if(pBase.cardUID == basePb.cardUID)
					{
						// Returning right after Remove keeps the foreach from moving on over a
						// list that has just changed.
						if(true == bRelease)
							this.selPlayers.Remove(basePb);
						return this.selPlayers;
					}
				}
				if(false == this.isMultySelect)
					ClearSelectPlayer();
				this.selPlayers.Add(pBase);
			}
			return this.selPlayers;
		}
		/// <summary>
		/// Removes the first card with a matching cardUID. The break stops the enumeration once the
		/// list has changed.
		/// </summary>
		public List<PlayerBase> ReleasePlayer(PlayerBase pBase)
		{
			if(null != pBase)
			{
				foreach(PlayerBase basePb in this.selPlayers)
				{
					if(pBase.cardUID == basePb.cardUID)
					{
						this.selPlayers.Remove(basePb);
						break;
					}
				}
			}
			return this.selPlayers;
		}
		public void ClearSelectPlayer()
		{
			this.selPlayers.Clear();
		}

		public void AddFilterType(AddFilter filter)
		{
			this.addFilter.Active((int)filter);
		}

		int GetCardCount(bool isCard)
		{
			switch(this.curRosterType)
			{
			case RosterType.Inven:		return (false == isCard)? this.teamRoster.invenMaxCount : this.teamRoster.invenCount;
			case RosterType.Lineup:		return (false == isCard)? this.teamRoster.lineupMaxCount : this.teamRoster.lineupCount;
			case RosterType.Storage:	return (false == isCard)? this.teamRoster.storageMaxCount : this.teamRoster.storageCount;
			}
			return 0;
		}

		/// <summary>
		/// Sorts descending by the chosen stat, then by cardTID, then by cardUID. For example,
		/// stats 80 and 75 put the 80 first, and two cards at 80 with TIDs 12 and 9 put TID 12
		/// first.
		/// </summary>
		int Sorting(PlayerBase lpb, PlayerBase rpb)
		{
			int lStat = GetStat(lpb);
			int rStat = GetStat(rpb);

			if(lStat > rStat) return -1;
			if(lStat < rStat) return 1;
			if(lpb.cardTID > rpb.cardTID) return -1;
			if(lpb.cardTID < rpb.cardTID) return 1;
			if(lpb.cardUID > rpb.cardUID) return -1;
			if(lpb.cardUID < rpb.cardUID) return 1;
			return 0;
		}

		/// <summary>
		/// A card must match the position, unless ConvertPosition gives Max, meaning no position
		/// filter. It must then pass every AddFilter in order, and checking stops at the first
		/// failure.
		/// </summary>
		bool Filtering(PlayerBase pb)
		{
			if(null == pb)
				return false;
			PlayerPosition curPos = ConvertPosition();
			bool ret = (curPos == PlayerPosition.Max || curPos == pb.mainPosition);
			if(true == ret)
			{
				for(int i = 0; i < (int)AddFilter.Max; i++)
				{
					ret = AddFiltering(pb, (AddFilter)i);
					if(false == ret)
						break;
				}
			}
			return ret;
		}

		/// <summary>
		/// iPos groups the position filter: 2 for SP, RP and CP, 1 for C through DH, and 0 for any
		/// other filter. statSort 1 to 4 pick a B_ or R_ stat for groups 0 and 1 and a P_ stat for
		/// group 2. statSort 5 to 8 give a P_ stat only for group 0 and 0 otherwise. For example,
		/// statSort 2 yields B_Power with no filter and P_BallPower with SP. An unknown statSort
		/// yields 0.
		/// </summary>
		int GetStat(PlayerBase playerBase)
		{
			if(null == playerBase)
				return 0;

			int iPos = 0;
			switch(this.posFilter)
			{
			case Lineup.InvenFilter.SP:
			case Lineup.InvenFilter.RP:
			case Lineup.InvenFilter.CP:
				iPos = 2;
				break;

			case Lineup.InvenFilter.C:
			case Lineup.InvenFilter.FB:
			case Lineup.InvenFilter.SB:
			case Lineup.InvenFilter.TB:
			case Lineup.InvenFilter.SS:
			case Lineup.InvenFilter.LF:
			case Lineup.InvenFilter.CF:
			case Lineup.InvenFilter.RF:
			case Lineup.InvenFilter.DH:
				iPos = 1;
				break;
			}

			switch(this.statSort)
			{
			case 0://종합
				return playerBase.overall;

			case 1:
				switch(iPos)
				{
				case 0:
				case 1: return playerBase.GetStat(PlayerStat.B_Contact);
				case 2: return playerBase.GetStat(PlayerStat.P_Control);
				}
				break;

			case 2:
				switch(iPos)
				{
				case 0:
				case 1: return playerBase.GetStat(PlayerStat.B_Power);
				case 2: return playerBase.GetStat(PlayerStat.P_BallPower);
				}
				break;

			case 3:
				switch(iPos)
				{
				case 0:
				case 1: return playerBase.GetStat(PlayerStat.B_BattingEye);
				case 2: return playerBase.GetStat(PlayerStat.P_Stamina);
				}
				break;

			case 4:
				switch(iPos)
				{
				case 0:
				case 1: return playerBase.GetStat(PlayerStat.R_Sense);
				case 2: return playerBase.GetStat(PlayerStat.P_Mental);
				}
				break;

			case 5:
				switch(iPos)
				{
				case 0: return playerBase.GetStat(PlayerStat.P_Control);
				case 1: return 0;
				case 2: return 0;
				}
				break;

			case 6://구속
				switch(iPos)
				{
				case 0: return playerBase.GetStat(PlayerStat.P_BallPower);
				case 1: return 0;
				case 2: return 0;
				}
				break;

			case 7://체력
				switch(iPos)
				{
				case 0: return playerBase.GetStat(PlayerStat.P_Stamina);
				case 1: return 0;
				case 2: return 0;
				}
				break;

			case 8://멘탈
				switch(iPos)
				{
				case 0: return playerBase.GetStat(PlayerStat.P_Mental);
				case 1: return 0;
				case 2: return 0;
				}
				break;
			}
			return 0;
		}

		/// <summary>
		/// Max stands for "no position filter" and is the result for None or any unlisted filter.
		/// </summary>
		PlayerPosition ConvertPosition()
		{
			switch(this.posFilter)
			{
			case Lineup.InvenFilter.SP: return PlayerPosition.SP;
			case Lineup.InvenFilter.RP: return PlayerPosition.RP;
			case Lineup.InvenFilter.CP: return PlayerPosition.CP;

			case Lineup.InvenFilter.C:	return PlayerPosition.C;
			case Lineup.InvenFilter.FB:	return PlayerPosition.FB;
			case Lineup.InvenFilter.SB:	return PlayerPosition.SB;
			case Lineup.InvenFilter.TB:	return PlayerPosition.TB;
			case Lineup.InvenFilter.SS:	return PlayerPosition.SS;
			case Lineup.InvenFilter.LF:	return PlayerPosition.LF;
			case Lineup.InvenFilter.CF:	return PlayerPosition.CF;
			case Lineup.InvenFilter.RF:	return PlayerPosition.RF;
			case Lineup.InvenFilter.DH:	return PlayerPosition.DH;
			}
			return PlayerPosition.Max;
		}

		/// <summary>
		/// Inactive filters always pass. IsAbleTraining passes when training or upgrade is
		/// possible, and IsHaveSkill passes when attribute.isAttribute is set.
		/// </summary>
		bool AddFiltering(PlayerBase pb, AddFilter filter)
		{
			if(true == this.addFilter.IsActive((int)filter))
			{
				switch(filter)
				{
				case AddFilter.IsAbleTraining:
					return (false != pb.myClubInfo.training.isAbleTraining ||
							false != pb.myClubInfo.training.isAbleUpgrade);
				case AddFilter.IsHaveSkill:
					return pb.myClubInfo.attribute.isAttribute;
				}
			}
			return true;
		}
	}

	[SerializeField] Unit.UnitStringUI unit_Strings;
	[SerializeField] InvenLineupTopUI uiTop;
	[SerializeField] MyClubPromoteCardListUI uiCardList;


	public SetInfo						setInfo		{get; private set;}

	public Action<List<PlayerBase>>	onSelectPlayer		{get; set;}
	public Action						onChangeRoster		{get; set;}
	public Action						onFilterPlayer		{get; set;}

	/// <summary>
	/// Creates SetInfo only once, so later Init calls just reset it. A long press is routed to the
	/// same handler as a tap.
	/// </summary>
	public override void Init()
	{
		base.Init();
		if(null == this.setInfo)
			this.setInfo = new SetInfo();
		if(null != this.setInfo)
			this.setInfo.Reset();
		if(null != this.uiTop)
		{
			this.uiTop.Init();
			this.uiTop.onFilter = OnPosSortList;
			this.uiTop.onStatSort = OnStatSortList;
		}
		if(null != this.uiCardList)
		{
			this.uiCardList.Init();
			this.uiCardList.onSelectPlayer = OnSelectPlayer;
			this.uiCardList.onLongPress = OnSelectPlayer;
			this.uiCardList.onChangeRoster = OnChangeRoster;

		}
		InitString();
	}

	public override void Clear()
	{
		base.Clear();
	}


	void InitString()
	{
		Unit.UnitStringUI.Set(unit_Strings, 0, 930942);
		Unit.UnitStringUI.Set(unit_Strings, 1, 930943);
		Unit.UnitStringUI.Set(unit_Strings, 2, 930944);
	}

	/// <summary>
	/// Leaves the section at Lineup, because Restart sets it. A null roster is ignored without any
	/// change. Filters given here are added after Restart has cleared the old ones.
	/// </summary>
	public void Apply(Roster teamRoster, bool bMulty, params AddFilter[] filter)
	{
		if( null == this.setInfo ||
			null == teamRoster)
			return;
		this.setInfo.Restart();
		this.setInfo.teamRoster = teamRoster;
		this.setInfo.isMultySelect = bMulty;
		if(null != filter)
		{
			for(int i = 0; i < filter.Length; i++)
			{
				this.setInfo.AddFilterType(filter[i]);
			}
		}
		SetTop();
		SetLineup();
	}
	/// <summary>
	/// Same as the overload above, but starts in the given roster section.
	/// </summary>
	public void Apply(Roster teamRoster, RosterType startRoster, bool bMulty, params AddFilter[] filter)
	{
		if( null == this.setInfo ||
			null == teamRoster)
			return;
		this.setInfo.Restart();
		this.setInfo.teamRoster = teamRoster;
		this.setInfo.curRosterType = startRoster;
		this.setInfo.isMultySelect = bMulty;
		if(null != filter)
		{
			for(int i = 0; i < filter.Length; i++)
			{
				this.setInfo.AddFilterType(filter[i]);
			}
		}
		SetTop();
		SetLineup();
	}

	/// <summary>
	/// Only refreshes the scroll view. The list is not rebuilt from SetInfo.
	/// </summary>
	public void Refresh()
	{
		if(null != this.uiCardList)
			this.uiCardList.RefreshScroll();
	}

	/// <summary>
	/// Returns SetInfo's live list, so later selections show through it.
	/// </summary>
	public List<PlayerBase> GetSelectList()
	{
		return this.setInfo.selPlayers;
	}

	void SetTop()
	{
		if(null != this.uiTop)
			this.uiTop.Apply(this.setInfo.posFilter, this.setInfo.statSort);
	}

	void SetLineup()
	{
		if(null == this.uiCardList)
			return;
		this.uiCardList.Apply(this.setInfo);
	}

	/// <summary>
	/// A new position filter resets the stat sort to 0 and clears the selection, since the visible
	/// cards change. The top bar is re-applied so it shows the reset sort.
	/// </summary>
	void OnPosSortList(Lineup.InvenFilter posSort)
	{
		this.setInfo.posFilter = posSort;
		this.setInfo.statSort = 0;
		this.setInfo.ClearSelectPlayer();
		SetLineup();
		SetTop();

		if(null != this.onFilterPlayer)
			this.onFilterPlayer();
	}

	/// <summary>
	/// Only reorders the list, so the selection is kept.
	/// </summary>
	void OnStatSortList(int statSort)
	{
		this.setInfo.statSort = statSort;
		if(null != this.uiCardList)
			this.uiCardList.Apply(this.setInfo);
	}
	/// <summary>
	/// Each tap toggles the card through SelectPlayer. The list highlight is updated before the
	/// outward callback fires.
	/// </summary>
	void OnSelectPlayer(PlayerBase pBase)
	{
		if( null == this.setInfo ||
			null == pBase)
			return;
		this.setInfo.SelectPlayer(pBase);
		if(null != this.uiCardList)
			this.uiCardList.SetSelect(this.setInfo.selPlayers);
		if(null != this.onSelectPlayer)
			this.onSelectPlayer(this.setInfo.selPlayers);
	}
	/// <summary>
	/// Picking the section already shown does nothing. Any other section clears the selection,
	/// because those cards are no longer listed.
	/// </summary>
	void OnChangeRoster(RosterType rosterType)
	{
		if(this.setInfo.curRosterType == rosterType)
			return;
		this.setInfo.curRosterType = rosterType;
		this.setInfo.ClearSelectPlayer();
		SetLineup();

		if(null != this.onChangeRoster)
			this.onChangeRoster();
	}

}
