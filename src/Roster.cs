/*
 * Keeps a player's cards in one list for each RosterType value below Max, plus a capacity for each
 * list, and moves cards between those lists. The Move methods add a card to the target list first,
 * which rewrites its rosterNO, and remove it from the source only if the add succeeded. Lookups by
 * UID or TID search the lists in RosterType order and return the first hit. The group getters
 * build a new list by running an IsPlayer, IsBatter or IsPitcher predicate over one list, all
 * lists, or all but one. Capacities other than the lineup's stay zero until the ResetInvenMaxCount
 * and ResetStorageMaxCount methods set them.
 */
using System;
using System.Collections.Generic;

using Manage.Player;

public class Roster
{
    /// <summary>
    /// Indexed by (int)RosterType. The constructor fills every slot, so the per-list methods index
    /// into it without null checks.
    /// </summary>
    private PlayerBaseList[] mCardLists = null;
    /// <summary>
    /// Capacity per roster, using the same indexing; IsValid treats 0 as no room at all.
    /// </summary>
    private int[] maxCounts = null;

	public Roster()
	{
		// One list per RosterType value below Max, which is what lets (int)RosterType serve as an
		// index everywhere in this class.
		mCardLists = new PlayerBaseList[(int)RosterType.Max];
		for (int i = 0; i < mCardLists.Length; i++)
		{
			mCardLists[i] = new PlayerBaseList(50);
			mCardLists[i].Cleanup();
		}

		maxCounts = new int[mCardLists.Length];
		for (int i = 0; i < maxCounts.Length; i++)
		{
			maxCounts[i] = 0;
		}
        
        // Only the lineup gets a fixed capacity here. Until the Reset methods run, isValidStorage
        // and isValidInventory are false and the remain counts are zero or negative.
        maxCounts[(int)RosterType.Lineup] = 25;
    }

    public int lineupCount {get { return mCardLists[(int)RosterType.Lineup].cardCount; }}
    public int storageCount { get { return mCardLists[(int)RosterType.Storage].cardCount; } }
    public int invenCount { get { return mCardLists[(int)RosterType.Inven].cardCount; } }
    
    public int lineupMaxCount { get { return maxCounts[(int)RosterType.Lineup]; } }
    public int storageMaxCount { get { return maxCounts[(int)RosterType.Storage]; } }
    public int invenMaxCount { get { return maxCounts[(int)RosterType.Inven]; } }

    // 공간이 남아 있는 갯수
    public int remainStorageCount { get { return GetRemainCount(RosterType.Storage); } }
    public int remainInvenCount { get { return GetRemainCount(RosterType.Inven);  } }

    // 카드가 풀인지 여부
    public bool isValidStorage { get { return IsValid(RosterType.Storage); } }
    public bool isValidInventory { get { return IsValid(RosterType.Inven); } }

    // 로스터 삭제
	public void Destroy()
	{
		for (int i = 0; i < mCardLists.Length; i++)
		{
			mCardLists[i].Cleanup();
		}
	}

    // 로스터 리셋
    public void Cleanup()
    {
        for (int i = 0; i < mCardLists.Length; i++)
        {
            mCardLists[i].Cleanup();
        }
    }

    // 카드가 추가되면서, 카드가 가지고 있는 로스터 번호는 입력된 로스터 번호로 변경된다.
	public bool AddCard(PlayerBase card, RosterType roster)
	{
		// Rejects Max and anything above it. rosterNO changes only when the list accepted the
		// card, so after a failed add the card still points at its old roster.
		if (roster >= RosterType.Max)
		{
			return false;
		}

		bool bAdd = mCardLists[(int)roster].AddCard(card);
		if (bAdd)
		{
			card.rosterNO = (int)roster;
		}

		return bAdd;
	}

    // 인벤에 선수 생성하기
	public PlayerBase BuildToInven(int UID, int TID)
	{
		// Inventory and storage cards are built with index -1 and PlayerPosition.Max; only
		// BuildToLineup passes a real index and position.
		return mCardLists[(int)RosterType.Inven].BuildCard(UID, TID, (int)RosterType.Inven, -1, PlayerPosition.Max);
	}

    // 스토리지에 선수 생성하기
	public PlayerBase BuildToStorage(int UID, int TID)
	{
		return mCardLists[(int)RosterType.Storage].BuildCard(UID, TID, (int)RosterType.Storage, -1, PlayerPosition.Max);
	}

    // 로스터에 선수 생성하기
	public PlayerBase BuildToLineup(int UID, int TID, int idx, PlayerPosition pos)
	{
		return mCardLists[(int)RosterType.Lineup].BuildCard(UID, TID, (int)RosterType.Lineup, idx, pos);
	}

    // 선수 삭제하기 : 선수가 있는 리스트를 3개 다 검색해서 삭제한다
	public PlayerBase RemoveCard(int UID)
	{
		// Stops at the first list that removes the UID, so a UID held in two lists is removed only
		// from the earlier one in RosterType order.
		foreach (PlayerBaseList list in mCardLists) 
		{
			PlayerBase playerBase = list.RemoveCard(UID);
			if (playerBase != null)
			{
				return playerBase;
			}
		}

		return null;
	}

    // 선수 삭제하기
	public PlayerBase RemoveCard(int UID, RosterType roster)
	{
		if (roster >= RosterType.Max)
		{
            return null;
		}

		return mCardLists[(int)roster].RemoveCard(UID);
	}

    // 선수 찾기
	public PlayerBase FindCard(int UID)
	{
		foreach (PlayerBaseList list in mCardLists)
		{
			PlayerBase playerBase = list.FindCard(UID);
			if (playerBase != null)
			{
				return playerBase;
			}
		}
		return null;
	}

	public PlayerBase FindCard(int UID, RosterType roster)
	{
		return mCardLists[(int)roster].FindCard(UID);
	}

	
    // 선수 찾기
	public PlayerBase FindCardByTID(int TID)
	{
		foreach (PlayerBaseList list in mCardLists)
		{
			PlayerBase playerBase = list.FindCardByTID(TID);
			if (playerBase != null)
			{
				return playerBase;
			}
		}

		return null;
	}

	public PlayerBase FindCardByTID(int TID, RosterType roster)
	{
		return mCardLists[(int)roster].FindCardByTID(TID);
	}

    // 로스터에서 찾기
	public PlayerBase FindCardByLineupIndex(int lineupIndex, bool isPitcher)
	{
		return mCardLists[(int)RosterType.Lineup].FindCardByLineupIndex(lineupIndex, isPitcher);
	}

	public void MoveInvenAll()
	{
		PlayerBaseList pls = mCardLists[(int)RosterType.Lineup];

        // The index advances only when a card stays behind; after a successful move, the same
        // index is read again against the updated cardCount. A card that the inventory list
        // refuses is skipped and stays in the lineup.
        int i = 0;
        while (i < pls.cardCount)
		{
			PlayerBase playerBase = pls[i];
			if (playerBase != null && AddCard(playerBase, RosterType.Inven))
			{
				RemoveCard(playerBase.cardUID, RosterType.Lineup);
			}
			else
			{
				i++;
			}
		}
		
        // The same loop runs over the storage list once the lineup pass has finished.
        pls = mCardLists[(int)RosterType.Storage];
        int j = 0;
        while (j < pls.cardCount)
        {
            PlayerBase playerBase = pls[j];
            if (playerBase != null && AddCard(playerBase, RosterType.Inven))
            {
                RemoveCard(playerBase.cardUID, RosterType.Storage);
            }
            else
            {
                j++;
            }
        }
	}

    // 로스터로 이동
	public PlayerBase MoveInvenToLineup(int UID, int index, PlayerPosition position)
	{
		return MoveToLineup(UID, RosterType.Inven, index, position);
	}

    // 인벤->스토리지
	public PlayerBase MoveInvenToStorage(int UID)
	{
		return MovePlayer(UID, RosterType.Inven, RosterType.Storage);
	}

    // 로스터로 이동
	public PlayerBase MoveStorageToLineup(int UID, int index, PlayerPosition position)
	{
		return MoveToLineup(UID, RosterType.Storage, index, position);
	}

    // 스토리지->인벤
	public PlayerBase MoveStorageToInven(int UID)
	{
		return MovePlayer(UID, RosterType.Storage, RosterType.Inven);
	}

    /// <summary>
    /// Only the two batterPosition fields trade places; indexes, pitcher fields and list membership
    /// are unchanged. Returns false unless both UIDs are in the lineup.
    /// </summary>
    public bool SwapPosition(int srcUID, int dstUID)
    {
		// 양쪽 카드가 다 로스터에 있어야 함
		PlayerBase srcCard = FindCard(srcUID, RosterType.Lineup);
		PlayerBase dstCard = FindCard(dstUID, RosterType.Lineup);
		if (srcCard == null || dstCard == null)
		{
			return false;
		}

		Swap(ref srcCard.batterPosition, ref dstCard.batterPosition);

        return true;
    }

	public bool SwapPlayer(int srcUID, RosterType srcRoster, int dstUID, RosterType dstRoster)
	{
		// 양쪽 카드가 다 있으면서
		PlayerBase srcPlayer = FindCard(srcUID, srcRoster);
		PlayerBase dstPlayer = FindCard(dstUID, dstRoster);
		if (srcPlayer == null || dstPlayer == null)
		{
			return false;
		}

		// 로스터에서 변경 시 : 인덱스만 바꾸면 된다
		if (srcRoster == RosterType.Lineup &&
			dstRoster == RosterType.Lineup)
		{
			// 선발/중계/마무리도 바꿔줘야 한다
			if (srcPlayer.isPitcher)
			{
				Swap(ref srcPlayer.pitcherIndex, ref dstPlayer.pitcherIndex);
				Swap(ref srcPlayer.pitcherPosition, ref dstPlayer.pitcherPosition);
			}
			else
			{
                // A batter's position is swapped only when at least one of the two has slotIndex 9
                // or more. Example: slots 2 and 10 swap both position and batterIndex, while slots
                // 2 and 5 swap only batterIndex.
                if (9 <= srcPlayer.slotIndex || 
                    9 <= dstPlayer.slotIndex)
                {
					Swap(ref srcPlayer.batterPosition, ref dstPlayer.batterPosition);
                }

				Swap(ref srcPlayer.batterIndex, ref dstPlayer.batterIndex);
			}
		}
		// 양쪽 로스터가 다르면 : 스왑한다
		else
		{
			// Across rosters, both index and position are swapped before the lists change. As in
			// the lineup branch, only the source card's isPitcher decides whether pitcher or
			// batter fields are swapped.
			if (srcPlayer.isPitcher)
			{
				Swap(ref srcPlayer.pitcherIndex, ref dstPlayer.pitcherIndex);
				Swap(ref srcPlayer.pitcherPosition, ref dstPlayer.pitcherPosition);
			}
			else
			{
				Swap(ref srcPlayer.batterIndex, ref dstPlayer.batterIndex);
				Swap(ref srcPlayer.batterPosition, ref dstPlayer.batterPosition);
			}

			// Both cards are re-added only if both removals succeed; if the second removal fails
			// the source card is put back in its own list.
			if (RemoveCard(srcPlayer.cardUID, srcRoster) != null)
			{
				if (RemoveCard(dstPlayer.cardUID, dstRoster) != null)
				{
					// AddCard also rewrites each card's rosterNO to the list it now sits in.
					AddCard(dstPlayer, srcRoster);
					AddCard(srcPlayer, dstRoster);
				}
				else
				{
					AddCard(srcPlayer, srcRoster);
				}
			}
		}

		// The return value only reports that both cards were found.
		return true;
    }

	private void Swap<T>(ref T lT, ref T rT)
	{
		T temp = lT;
		lT = rT;
		rT = temp;
	}

	// 인벤에서 스토리지 혹은 스토리지에서 인벤으로 이동한다
	private PlayerBase MovePlayer(int uID, RosterType fromRoster, RosterType toRoster)
	{
		// The lineup is refused as a source, and null is returned.
		if (fromRoster == RosterType.Lineup)
		{
			return null;
		}

		PlayerBase playerBase = FindCard(uID, fromRoster);
		if (playerBase == null)
		{
			return null;
		}

		// The found card is returned even when the target list refused it, in which case it stays
		// in fromRoster; check its rosterNO to see where it ended up.
		if (AddCard(playerBase, toRoster))
		{
			RemoveCard(playerBase.cardUID, fromRoster);
		}
		return playerBase;
	}

	// 로스터에서 카드 이동할 때 하는 작업들
	private PlayerBase MoveToLineup(int UID, RosterType fromRoster, int index, PlayerPosition position)
	{
		// 카드 종류가 정확한지 찾는다
		PlayerBase playerBase = FindCard(UID, fromRoster);
		if (playerBase == null)
		{
			return null;
		}

		// When the lineup list's IsLineup check is true for this index, position and pitcher flag,
		// the move is refused and the card stays untouched in fromRoster.
		if (mCardLists[(int)RosterType.Lineup].IsLineup(index, position, playerBase.isPitcher) == true)
		{
			return null;
		}
            

		// 라인업에 추가한다
		if (AddCard(playerBase, RosterType.Lineup))
		{
			// Index and position are applied only after the lineup accepted the card. As in
			// MovePlayer, a refused add still returns the card, left in fromRoster.
			playerBase.SetIndex(index);
			playerBase.SetPosition(position);
            RemoveCard(playerBase.cardUID, fromRoster);            
		}

		return playerBase;
	}
	
    // 해당 로스터에 넣을 수 있는 지 여부
	private int GetRemainCount(RosterType rosterType)
	{
		// Plain capacity minus count, with no clamping: capacity 30 with 28 cards gives 2, and
		// capacity 0 with 3 cards gives -3.
		return maxCounts[(int)rosterType] - mCardLists[(int)rosterType].cardCount;
	}

	private bool IsValid(RosterType rosterType)
	{
		// Needs a positive capacity and at least one free slot. Capacity 25 with 24 cards is
		// valid, 25 with 25 is not, and capacity 0 is never valid.
		if (0 < maxCounts[(int)rosterType] &&
			mCardLists[(int)rosterType].cardCount < maxCounts[(int)rosterType])
		{
			return true;
		}

		return false;
	}

	public void ResetInvenMaxCount(int invenMaxCount)
	{
		maxCounts[(int)RosterType.Inven] = invenMaxCount;
	}

	public void ResetStorageMaxCount(int storageMaxCount)
	{
		maxCounts[(int)RosterType.Storage] = storageMaxCount;
	}

    // 중복된 선수가 있는지 체크
    public bool IsDuplicate(int playerTID)
    {
        // Only the lineup and storage lists are searched, lineup first. A TID held only in the
        // inventory counts as not duplicate.
        bool isDuplicate = mCardLists[(int)RosterType.Lineup].IsDuplicate(playerTID);

        if (isDuplicate == false)
        {
            isDuplicate = mCardLists[(int)RosterType.Storage].IsDuplicate(playerTID);
        }

        return isDuplicate;
    }

    #region 그룹별 리스트 얻어오기 -----------------------------
    // 로스터 사용가능 조건
    public List<PlayerBase> GetPlayers(Func<PlayerBase, bool> isEqualCard)
    {
        // Matches are appended list by list in RosterType order, into a new list on every call.
        List<PlayerBase> playerList = new List<PlayerBase>();

        for (int i = 0; i < mCardLists.Length; i++)
        {
            mCardLists[i].GetPlayers(isEqualCard, ref playerList);
        }

        return playerList;
    }

    // 해당 로스터 사용가능 조건
    public List<PlayerBase> GetPlayers(Func<PlayerBase, bool> isEqualCard, RosterType roster)
    {
        List<PlayerBase> playerList = new List<PlayerBase>();

        // A roster index outside the array yields an empty list instead of an exception.
        if ((int)roster < mCardLists.Length)
        {
            mCardLists[(int)roster].GetPlayers(isEqualCard, ref playerList);
        }

        return playerList;
    }

    // 해당 로스터 사용불가능 조건
    public List<PlayerBase> GetNonRosterPlayers(Func<PlayerBase, bool> isEqualCard, RosterType roster)
    {
        List<PlayerBase> playerList = new List<PlayerBase>();

        for (int i = 0; i < mCardLists.Length; i++)
        {
            // Skips only the named roster and gathers matches from every other list; for example,
            // Lineup returns the matching storage and inventory cards.
            if (i == (int)roster)
            {
                continue;
            }

            mCardLists[i].GetPlayers(isEqualCard, ref playerList);
        }

        return playerList;
    }

    // 전체
    public List<PlayerBase> GetPlayers()
    {
        // Each shortcut below pairs IsPlayer, IsBatter or IsPitcher with a roster choice;
        // MainRoster means Lineup, SubRoster means Storage, and Inven means the inventory list.
        return GetPlayers(Manage.Player.Utility.IsPlayer);
    }

    // 전체 타자
    public List<PlayerBase> GetBatters()
    {
        return GetPlayers(Manage.Player.Utility.IsBatter);
    }

    // 전체 투수
    public List<PlayerBase> GetPitchers()
    {
        return GetPlayers(Manage.Player.Utility.IsPitcher);
    }

    // 해당 로스터
    public List<PlayerBase> GetPlayers(RosterType roster)
    {
        return GetPlayers(Manage.Player.Utility.IsPlayer, roster);
    }

    // 해당 로스터 타자
    public List<PlayerBase> GetBatters(RosterType roster)
    {
        return GetPlayers(Manage.Player.Utility.IsBatter, roster);
    }

    // 해당 로스터 투수
    public List<PlayerBase> GetPitchers(RosterType roster)
    {
        return GetPlayers(Manage.Player.Utility.IsPitcher, roster);
    }

    // 전체 로스터
    public List<PlayerBase> GetMainRosterPlayers()
    {
        return GetPlayers(RosterType.Lineup);
    }

    // 전체 로스터 타자
    public List<PlayerBase> GetMainRosterBatters()
    {
        return GetBatters(RosterType.Lineup);
    }

    // 전체 로스터 투수
    public List<PlayerBase> GetMainRosterPitchers()
    {
        return GetPitchers(RosterType.Lineup);
    }

    // 전체 대기
    public List<PlayerBase> GetSubRosterPlayers()
    {
        return GetPlayers(RosterType.Storage);
    }

    // 전체 대기 타자
    public List<PlayerBase> GetSubRosterBatters()
    {
        return GetBatters(RosterType.Storage);
    }

    // 전체 대기 투수
    public List<PlayerBase> GetSubRosterPitchers()
    {
        return GetPitchers(RosterType.Storage);
    }

    // 전체 인벤 
    public List<PlayerBase> GetInvenPlayers()
    {
        return GetPlayers(RosterType.Inven);
    }

    // 전체 인벤 타자
    public List<PlayerBase> GetInvenBatters()
    {
        return GetBatters(RosterType.Inven);
    }

    // 전체 인벤 투수
    public List<PlayerBase> GetInvenPitchers()
    {
        return GetPitchers(RosterType.Inven);
    }

    // 해당 로스터 사용불가능 조건
    public List<PlayerBase> GetNonRosterPlayers(RosterType roster)
    {
        return GetNonRosterPlayers(Manage.Player.Utility.IsPlayer, roster);
    }

    // 해당 로스터 사용불가능 타자
    public List<PlayerBase> GetNonRosterBatters(RosterType roster)
    {
        return GetNonRosterPlayers(Manage.Player.Utility.IsBatter, roster);
    }

    // 해당 로스터 사용불가능 투수
    public List<PlayerBase> GetNonRosterPitchers(RosterType roster)
    {
        return GetNonRosterPlayers(Manage.Player.Utility.IsPitcher, roster);
    } 
    #endregion 그룹별 리스트 얻어오기
}
