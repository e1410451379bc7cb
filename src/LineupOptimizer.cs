/*
 * Builds an automatic lineup from a roster of PlayerBase cards: a nine-man batting order with
 * bench batters, and a pitching staff of up to eleven slots, each entry returned as OptimizerData.
 * BatterOptimize splits out the non-pitchers, fills positions in MainBatterOptimize, orders them
 * with BatterOrderOptimize and appends bench players through SubBatterOptimize. PitcherOptimize
 * fills SP, RP and CP slots in three passes whose criteria widen each time. Every pass is greedy:
 * it sorts candidates best-first with the comparators at the bottom, takes the first whose
 * playerTID is not yet in playerUniqueIds, and drops each inspected candidate from the working
 * list. Each static entry point makes its own instance, so playerUniqueIds starts empty for every
 * call.
 */
using Manage;
using Manage.Player;
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 라인업 최적화 
/// </summary>
public class LineupOptimizer
{
    /// <summary>
    /// Bench sizes handed to SubBatterOptimize; with a DH one fewer bench batter is taken, since
    /// the DH already uses a real batter from the pool, while without one the DH entry holds no
    /// player.
    /// </summary>
    private enum OptimizeConst
    {
        WithDH_SubBatterCount       = 5,
        WithoutDH_SubBatterCount    = 6        
    }

	/// <summary>
	/// One static flag object is passed to every GetStat and overall call in this class, so all
	/// comparisons read stats under the same selection.
	/// </summary>
	private static Bit32Flag statFlag = new Bit32Flag(new int[]
	{
		PlayerBase.Status.Table,
		3,
		4
	});

    #region Constructor

    /// <summary>
    /// playerUniqueIds must exist before any optimize step, because every pass both checks it and
    /// appends to it.
    /// </summary>
    public LineupOptimizer()
    {
        playerUniqueIds = new List<int>();
    }

    // \param baseList 사용할 기본 리스트.
    // \returns 리스트.
    public static List<OptimizerData> AllOptimize(List<PlayerBase> baseList, bool isWithDH = true)
    {
        // for batter
        List<OptimizerData> postListBatter = BatterOptimize(baseList, isWithDH);
        // A failure in either the batter half or the pitcher half makes the whole result null
        // rather than a partial lineup.
        if (postListBatter == null || postListBatter.Count <= 0)
            return null;

        // for pitcher
        var postListPitcher = PitcherOptimize(baseList);
        if (postListPitcher == null || postListPitcher.Count <= 0)
            return null;
        
        // The result holds the batters first (starting nine in batting order, then the bench),
        // followed by the pitcher entries.
        List<OptimizerData> lastList = new List<OptimizerData>();
        foreach(var item in postListBatter)
        {
            lastList.Add(item);
        }
        foreach(var item in postListPitcher)
        {
            lastList.Add(item);
        }

        return lastList;
    }

    // \param baseList 사용할 기본 리스트.
    // \returns 1군 리스트.
    public static List<OptimizerData> BatterOptimize(List<PlayerBase> baseList, bool isWithDH = true)
    {
        // 하나의 팀 로스터(스트링)에서 1군, 2군, 퓨처스 스쿼드를 만들 때 같은 데이터를 참조하면 안되자나?(ex. 1군에 치려는 캐릭터가 퓨처스에도 들어가는 경우)
        // 그래서 순서대로 만들어지면서 만들어진 캐릭터는 다른 스쿼드에서 빼야되는데 인스턴스가 static으로 되어 있으면 여러개 돌릴 때 이전값을 참조해서 문제가 생길 수 있어서 인스턴스를 새로 생성함.
        LineupOptimizer instance = new LineupOptimizer();
        // Batters go into a new list, so the removals done by the steps below touch this copy and
        // not the caller's baseList.
        List<PlayerBase> batterList = new List<PlayerBase>();
        foreach(var item in baseList)
        {
            if (!item.IsPitcher())
                batterList.Add(item);
        }

        // 메인 포지션이 타자인 선수들을 포지션별로 정렬해 9명을 뽑아낸다.
        List<OptimizerData> output = null;
        // batterList is passed by ref and shrinks as players are placed or skipped; what remains
        // afterwards is the pool for the bench step.
        output = instance.MainBatterOptimize(ref batterList, isWithDH);
        if (output == null || output.Count == 0)
            return null;

        // 1군의 타자 타순 설정. 
        output = instance.BatterOrderOptimize(output);
        if (output == null || output.Count == 0)
            return null;

        // 2군 타자 설정.
        if (false == instance.SubBatterOptimize(ref batterList, ref output, isWithDH))
            return null;

        instance = null;
        return (output != null && output.Count > 0 ? output : null);
    }


    // \param baseList 사용할 기본 리스트.
    // \returns 투수 리스트.
    public static List<OptimizerData> PitcherOptimize(List<PlayerBase> baseList)
    {
        // 하나의 팀 로스터(스트링)에서 1군, 2군, 퓨처스 스쿼드를 만들 때 같은 데이터를 참조하면 안되자나?(ex. 1군에 치려는 캐릭터가 퓨처스에도 들어가는 경우)
        // 그래서 순서대로 만들어지면서 만들어진 캐릭터는 다른 스쿼드에서 빼야되는데 인스턴스가 static으로 되어 있으면 여러개 돌릴 때 이전값을 참조해서 문제가 생길 수 있어서 인스턴스를 새로 생성함.
        LineupOptimizer instance = new LineupOptimizer();
        // Only pass 3 draws from this pitcher-only list; passes 1 and 2 filter baseList directly.
        List<PlayerBase> pitcherList = new List<PlayerBase>();
        foreach(var item in baseList)
        {
            if (item.IsPitcher())
                pitcherList.Add(item);
        }

        List<OptimizerData> outputList = new List<OptimizerData>();

        // The index i into this array picks the role (in passes 1 and 2, i 0-4 is SP, 5-9 is RP,
        // 10 is CP) while the value is the slot number stored; for example i = 7 places an RP into
        // slot 9.
        int[] targetSlotIndexArr = new int[]
        {
            0,
            1,
            2,
            3,
            4,
            5,
            6,
            9,
            7,
            8,
            10,
        };

        // Keyed by slot number so the later passes can tell which slots are still empty; adding
        // the same slot twice would throw.
        Dictionary<int, OptimizerData> newDic = new Dictionary<int, OptimizerData>();
        OptimizerData optimizerData = null;

        // 1차 - 포지션으로 시도
        // 2차 - Available포지션으로 시도 
        // 3차 - 아무거나
        List<PlayerBase> filteredPlayers = null;

        // 1차
        for (int i = 0; i < targetSlotIndexArr.Length; ++i)
        {
            PlayerPosition targetPosition = PlayerPosition.SP;
            // 타겟 슬롯에 따라 기준 포지션을 결정합니다.
            if(i < 5)
            {
                targetPosition = PlayerPosition.SP;
            }
            else if(i < 10)   // RP
            {
                targetPosition = PlayerPosition.RP;
            }
            else //                                                    // CP
            {
                targetPosition = PlayerPosition.CP;
            }

            // Candidates whose mainPosition matches the role, sorted best-first by
            // CompareForPitcher.
            filteredPlayers = instance.FilterByPosition(baseList, targetPosition);
            filteredPlayers.Sort(CompareForPitcher);
            if (filteredPlayers.Count <= 0)
                continue;

            for (int j = 0; j < filteredPlayers.Count; ++j)
            {
                // A candidate whose playerTID is already placed is skipped and also removed from
                // baseList, so it is not offered again to later slots.
                if (!instance.playerUniqueIds.Contains(filteredPlayers[j].playerTID))
                {
                    optimizerData = new OptimizerData(filteredPlayers[j], targetPosition, targetSlotIndexArr[i]);
                    instance.playerUniqueIds.Add(filteredPlayers[j].playerTID);
                    newDic.Add(targetSlotIndexArr[i], optimizerData);
                    baseList.Remove(filteredPlayers[j]);
                    break;
                }
                baseList.Remove(filteredPlayers[j]);
            }
        }

        // 2차
        // 위에서 처리되지 않은 슬롯들만 남긴다.
        for(int i = 0; i < targetSlotIndexArr.Length; ++i)
        {
            // 이미 배치된 슬롯은 제거합니다.
            if (newDic.ContainsKey(targetSlotIndexArr[i]))
                continue;

            PlayerPosition targetPosition = PlayerPosition.SP;
            // 타겟 슬롯에 따라 기준 포지션을 결정합니다.
            if(i < 5)
            {
                targetPosition = PlayerPosition.SP;
            }
            else if(i < 10)   // RP
            {
                targetPosition = PlayerPosition.RP;
            }
            else //                                                    // CP
            {
                targetPosition = PlayerPosition.CP;
            }

            // Pass 2 widens the pool to anyone with a positive position stat for the role, and
            // only for slots that pass 1 left empty.
            filteredPlayers = instance.FilterByAvailablePosition(baseList, targetPosition);
            filteredPlayers.Sort(CompareForPitcher);
            if (filteredPlayers.Count <= 0)
                continue;

            for (int j = 0; j < filteredPlayers.Count; ++j)
            {
                if (!instance.playerUniqueIds.Contains(filteredPlayers[j].playerTID))
                {
                    optimizerData = new OptimizerData(filteredPlayers[j], targetPosition, targetSlotIndexArr[i]);
                    instance.playerUniqueIds.Add(filteredPlayers[j].playerTID);
                    newDic.Add(targetSlotIndexArr[i], optimizerData);
                    baseList.Remove(filteredPlayers[j]);
                    break;
                }
                baseList.Remove(filteredPlayers[j]);
            }
        }

        // 3차
        // 위에서 처리되지 않은 슬롯들만 남긴다.
        for(int i = 0; i < targetSlotIndexArr.Length; ++i)
        {
            // 이미 배치된 슬롯은 제거합니다.
            if (newDic.ContainsKey(targetSlotIndexArr[i]))
                continue;

            PlayerPosition targetPosition = PlayerPosition.SP;
            // 타겟 슬롯에 따라 기준 포지션을 결정합니다.
            if(i < 5)
            {
                targetPosition = PlayerPosition.SP;
            }
            else if(i < 9)   // RP
            {
                targetPosition = PlayerPosition.RP;
            }
            else //                                                    // CP
            {
                targetPosition = PlayerPosition.CP;
            }

            // Pass 3 ignores position skill: the best remaining pitcher by overall, then control,
            // goes into each empty slot. Pitchers placed earlier are still in pitcherList but fail
            // the playerUniqueIds check and are dropped.
            pitcherList.Sort(CompareForPitcher);

            // If pitcherList runs out, the slot stays empty and the staff comes back with fewer than
            // 11 entries. This is not treated as a failure.
            while (pitcherList.Count > 0)
            {
                if (!instance.playerUniqueIds.Contains(pitcherList[0].playerTID))
                {
                    optimizerData = new OptimizerData(pitcherList[0], targetPosition, targetSlotIndexArr[i]);
                    instance.playerUniqueIds.Add(pitcherList[0].playerTID);
                    newDic.Add(targetSlotIndexArr[i], optimizerData);
                    baseList.Remove(pitcherList[0]);
                    pitcherList.RemoveAt(0);
                    break;
                }
                baseList.Remove(pitcherList[0]);
                pitcherList.RemoveAt(0);
            }
        }

        // Only filled slots are copied out; the result is null only when no slot was filled at
        // all.
        foreach (var item in newDic)
        {
            outputList.Add(item.Value);
        }

        instance = null;
        return (outputList != null && outputList.Count > 0 ? outputList : null);
    }
    #endregion

    /// <summary>
    /// Returns cardUIDs of players missing from optimizeList: first every such card in
    /// secondBaseList, then cards from firstBaseList until the list is as long as secondBaseList.
    /// Example: secondBaseList has 6 cards and 2 of them are in optimizeList, so 4 UIDs come from
    /// it and up to 2 more from firstBaseList. Membership is matched by cardUID, not playerTID.
    /// </summary>
    public static List<int> SecondOptimize (List<OptimizerData> optimizeList, List<PlayerBase> firstBaseList, List<PlayerBase> secondBaseList)
    {
        List<int> optimizeListToList = new List<int>();

        // Only a null second list ends early; optimizeList is read by the loop below and
        // firstBaseList only when a shortfall remains, so both must be non-null when reached.
        if (null == secondBaseList)
            return null;

        foreach (var secondbase in secondBaseList)
        {
            bool isJoin = false;

            foreach (var optimize in optimizeList)
            {
                if (secondbase.cardUID == optimize.playerBase.cardUID)
                {
                    isJoin = true;
                    break;
                }
            }

            if (!isJoin)
                optimizeListToList.Add(secondbase.cardUID);
        }

        if (optimizeListToList.Count < secondBaseList.Count)
        {
            foreach (var firstbase in firstBaseList)
            {
                bool isJoin = false;

                // Stops topping up as soon as the count reaches the size of secondBaseList.
                if (secondBaseList.Count <= optimizeListToList.Count)
                    break;

                foreach (var optimize in optimizeList)
                {
                    if (firstbase.cardUID == optimize.playerBase.cardUID)
                    {
                        isJoin = true;
                        break;
                    }
                }
                if (!isJoin)
                    optimizeListToList.Add(firstbase.cardUID);
            }
        }
        // An empty result comes back as null.
        return (optimizeListToList != null && optimizeListToList.Count > 0 ? optimizeListToList : null);
    }

    /// <summary>
    /// playerTIDs already placed by this instance; checked before every placement so the same
    /// player cannot fill two starting positions, bench slots or pitching slots within one call.
    /// </summary>
    List<int> playerUniqueIds { get; set; }

    #region Batter Optimize

    // \param baseList 최적화에서 사용할 리스트.
    // \returns 포지션 별 선수의 정렬 리스트. (Start: C, SS, 2B, LF, CF, RF, 3B, 1B, DH)
    private List<OptimizerData> MainBatterOptimize(ref List<PlayerBase> baseList, bool isWithDH)
    {
        // Keyed by position so passes 2 and 3 fill only the positions still missing.
        Dictionary<PlayerPosition, OptimizerData> newDic = new Dictionary<PlayerPosition, OptimizerData>();
        OptimizerData optimizerData = null;

        // 1차
        // 포지션 포지션으로 검색
		for (PlayerPosition position = PlayerPosition.C; (int)position <= 9; position++)
		{
			// Pass 1 considers only players whose main position is this one, best-first by
			// CompareForBatterPosition; the loop covers enum values from C up to 9.
			List<PlayerBase> output = FilterByPosition(baseList, position);
            if (output.Count == 0)
                continue;

            output.Sort(CompareForBatterPosition);

			for (int i = 0; i < output.Count; ++i)
            {
                if (!playerUniqueIds.Contains(output[i].playerTID))
                {
                    optimizerData = new OptimizerData(output[i], position);
                    playerUniqueIds.Add(output[i].playerTID);
                    newDic.Add(position, optimizerData);
                    baseList.Remove(output[i]);
                    break;
                }
                // Skipped duplicates are removed as well, which shrinks the pool seen by later
                // passes and by the bench step.
                baseList.Remove(output[i]);
            }
        }


        // 2차
        // 비어있는 포지션을 만들 수 있는 포지션으로 검색
		for (PlayerPosition position = PlayerPosition.C; (int)position <= 9; position++)
		{
			// 이미 생성되지 않은 포지션만 확인합니다.
			if (newDic.ContainsKey(position))
				continue;

			// Pass 2 accepts anyone with a positive stat for this position, drawn from the players
			// pass 1 left.
			List<PlayerBase> output = FilterByAvailablePosition(baseList, position);
            if (output.Count == 0)
                continue;

            output.Sort(CompareForBatterPosition);

            for (int i = 0; i < output.Count; ++i)
            {
                if (!playerUniqueIds.Contains(output[i].playerTID))
                {
                    optimizerData = new OptimizerData(output[i], position);
                    playerUniqueIds.Add(output[i].playerTID);
                    newDic.Add(position, optimizerData);
                    baseList.Remove(output[i]);
                    break;
                }
                baseList.Remove(output[i]);
            }
        }


        // 3차
        // 리스트 전체에서 검색하여 비어있는 포지션을 채운다.
        baseList.Sort(CompareForBatterPosition);
		// Pass 3 fills each still-empty position with the best remaining player from the list
		// sorted once just above, whatever their position skill.
		for (PlayerPosition position = PlayerPosition.C; (int)position <= 9; position++)
		{
			// 이미 생성되지 않은 포지션만 확인합니다.
			if (newDic.ContainsKey(position))
				continue;

            while (baseList.Count > 0)
            {
                if (!playerUniqueIds.Contains(baseList[0].playerTID))
                {
                    optimizerData = new OptimizerData(baseList[0], position);
                    playerUniqueIds.Add(baseList[0].playerTID);
                    newDic.Add(position, optimizerData);
                    baseList.RemoveAt(0);
                    break;
                }
                baseList.RemoveAt(0);
            }
        }
        // With a DH the next best remaining player takes the DH spot; without one a placeholder
        // with a null player keeps the count at 9.
        if(isWithDH)
        {
            // DH를 채워준다.
            while (baseList.Count > 0)
            {
                if (!playerUniqueIds.Contains(baseList[0].playerTID))
                {
                    optimizerData = new OptimizerData(baseList[0], PlayerPosition.DH);
                    playerUniqueIds.Add(baseList[0].playerTID);
                    newDic.Add(PlayerPosition.DH, optimizerData);
                    baseList.RemoveAt(0);
                    break;
                }
                baseList.RemoveAt(0);
            }
        }
        else
        {
            // The batting-order comparators push this null-player entry to the end, so it is
            // always chosen last and lands at index 8.
            newDic.Add(PlayerPosition.DH, new OptimizerData(null, PlayerPosition.DH));
        }


        // 출력리스트 생성.
        List<OptimizerData> outputList = new List<OptimizerData>();
        foreach (var item in newDic)
        {
            outputList.Add(item.Value);
        }
        // Fewer than 9 entries means the pool ran out before every spot was filled; the caller
        // then returns null.
        if (outputList.Count != 9)
            return null;


        return outputList;
    }


    // \param baseList 최적화에서 사용할 리스트.
    // \returns 타순이 정렬된 리스트.
    private List<OptimizerData> BatterOrderOptimize(List<OptimizerData> baseList)
    {
        // 만들어질 타순. (0:CF, 1:SS, 2:2B, 3:3B, 4:C, 5:1B, 6:LF, 7:RF, 8:DH)
        OptimizerData[] outputOrderDic = new OptimizerData[9];

        // Each spot is chosen by re-sorting what remains with a stat mix and taking the front, so
        // earlier choices get first pick: index 3, then 2, 4, 0 and 1, 5, and finally 6 to 8.
        if (baseList.Count < 9)
            return null;

        // 4번 타자.
        baseList.Sort(ComparePowerX2Contact);
        // ComparePowerX2Contact scores power*2+contact: power 80 with contact 60 gives 220 and
        // beats power 70 with contact 70 at 210.
        outputOrderDic[3] = baseList[0];
        outputOrderDic[3].lineupIndex = 3;
        baseList.RemoveAt(0);

        // 3번 타자.
        baseList.Sort(CompareContactX2Power);
        outputOrderDic[2] = baseList[0];
        outputOrderDic[2].lineupIndex = 2;
        baseList.RemoveAt(0);

        // 5번 타자.
        baseList.Sort(ComparePowerX2Contact);
        outputOrderDic[4] = baseList[0];
        outputOrderDic[4].lineupIndex = 4;
        baseList.RemoveAt(0);

        // 1, 2번 타자.
        for (int i = 0; i < 2; ++i)
        {
            // Re-sorted on each iteration so that index 0 gets the best speed*2+contact and index
            // 1 the next best among those left.
            baseList.Sort(CompareSpeedX2Contact);
            outputOrderDic[i] = baseList[0];
            outputOrderDic[i].lineupIndex = i;
            baseList.RemoveAt(0);
        }

        // 6번 타자.
        baseList.Sort(ComparePower);
        outputOrderDic[5] = baseList[0];
        outputOrderDic[5].lineupIndex = 5;
        baseList.RemoveAt(0);

        // 7, 8, 9번 타자.
        for (int i = 6; i < 9; ++i)
        {
            baseList.Sort(CompareContactX2Power);
            outputOrderDic[i] = baseList[0];
            outputOrderDic[i].lineupIndex = i;
            baseList.RemoveAt(0);
        }


        // 결과물 리스트 확인.
        if (baseList.Count > 0)
            return null;

        // baseList has been emptied by the picks and is refilled in batting order, so the list
        // object the caller passed in is the one returned.
        for (int i = 0; i < outputOrderDic.Length; ++i)
        {
            baseList.Add(outputOrderDic[i]);
        }

        return (baseList.Count == 9 ? baseList : null);
    }


    // \param baseList 최적화에서 사용할 리스트.
    // \param optimizedList  최적화된 리스트.
    // \returns 2군 타자가 정렬된 리스트.
    private bool SubBatterOptimize(ref List<PlayerBase> baseList, ref List<OptimizerData> optimizedList, bool isWithDH)
    {
        // 2군 채워줌.
        if (baseList == null || baseList.Count < 5)
            return false;

        if (optimizedList == null)
            return false;

        // Bench players are ranked best-first like starters, drawn from batters not placed in the
        // starting nine.
        baseList.Sort(CompareForBatterPosition);

		// bat_C, bat_IF, bat_OF, bat_H1, bat_H2, bat_H3 6개
		int listCount = (isWithDH ? (int)OptimizeConst.WithDH_SubBatterCount : (int)OptimizeConst.WithoutDH_SubBatterCount);
		// 6개가 안채워질 수 도 있으므로 카운트해서 6개가 찼는지 채크해준다.
		int filledCount = 0;
		// Bench slot numbers start at 9 and the position is Max: with a DH, 5 players take slots
		// 9-13; without one, 6 players take slots 9-14.
		for (int i = 0; i < listCount; ++i)
        {
            while (baseList.Count > 0)
            {
                if (!playerUniqueIds.Contains(baseList[0].playerTID))
                {
	                OptimizerData newData = new OptimizerData(baseList[0], PlayerPosition.Max, 9 + i);
                    playerUniqueIds.Add(baseList[0].playerTID);
                    optimizedList.Add(newData);
					filledCount++;

					baseList.RemoveAt(0);
                    break;
                }
                baseList.RemoveAt(0);
            }
        }
		// Returns false if the pool ran out before all bench slots were filled; entries already
		// added stay in optimizedList.
		return (filledCount == listCount ? true : false);
    }
    #endregion


    #region Pitcher Optimize

    /// <summary>
    /// Higher overall first, then higher control, then the unique-ID comparison with its arguments
    /// swapped to settle remaining ties.
    /// </summary>
    private static int CompareForPitcher(PlayerBase left, PlayerBase right)
    {
        int result = CompareByOverRall(left, right);

        if (result == 0)
            result = ComparePitcherControl(left, right);

        if (result == 0)
            result = Manage.Utility.CompareByUniqueID(right, left);

        return result;
    }

    /// <summary>
    /// Matches mainPosition only; returns a new list, empty when none match.
    /// </summary>
    private List<PlayerBase> FilterByPosition(List<PlayerBase> baseList, PlayerPosition position)
    {
        List<PlayerBase> outputList = new List<PlayerBase>();
        foreach (var data in baseList)
        {
            if (data.mainPosition == position)
                outputList.Add(data);
        }

        return outputList;
    }

    /// <summary>
    /// Returns null for Max; otherwise returns every player with a positive stat for that position,
    /// even if it is not their main one.
    /// </summary>
    private List<PlayerBase> FilterByAvailablePosition(List<PlayerBase> baseList, PlayerPosition position)
    {
        if (position == PlayerPosition.Max)
            return null;

        List<PlayerBase> outputList = new List<PlayerBase>();

        foreach (var data in baseList)
        {
            if (data.GetPositionStat(position) > 0)
                outputList.Add(data);
        }

        return outputList;
    }

    /// <summary>
    /// Descending order: the higher control value sorts first, equal values give 0.
    /// </summary>
    private static int ComparePitcherControl(PlayerBase left, PlayerBase right)
    {
        if (left.GetStat(PlayerStat.P_Control, statFlag) > right.GetStat(PlayerStat.P_Control, statFlag)) return -1;
        if (left.GetStat(PlayerStat.P_Control, statFlag) < right.GetStat(PlayerStat.P_Control, statFlag)) return +1;
        else return 0;
    }
    #endregion

    #region Comparator
    /// <summary>
    /// Each side uses its batter or pitcher overall according to its own isPitcher, and the higher
    /// value sorts first.
    /// </summary>
    private static int CompareByOverRall(PlayerBase left, PlayerBase right)
    {
        // 오버롤로 비교합니다.
        int leftOps = (!left.isPitcher ? left.playerStatus.GetBatterOverall(statFlag) : left.playerStatus.GetPitcherOverall(statFlag));
        int rightOps = (!right.isPitcher ? right.playerStatus.GetBatterOverall(statFlag) : right.playerStatus.GetPitcherOverall(statFlag));

        if (leftOps > rightOps) return -1;
        if (leftOps < rightOps) return +1;
        else return 0;
    }

    private static int CompareBatterContact(PlayerBase left, PlayerBase right)
    {
        if (left.GetStat(PlayerStat.B_Contact, statFlag) > right.GetStat(PlayerStat.B_Contact, statFlag)) return -1;
        if (left.GetStat(PlayerStat.B_Contact, statFlag) < right.GetStat(PlayerStat.B_Contact, statFlag)) return +1;
        else return 0;
    }

    private static int CompareBatterPower(PlayerBase left, PlayerBase right)
    {
        if (left.GetStat(PlayerStat.B_Power, statFlag) > right.GetStat(PlayerStat.B_Power, statFlag)) return -1;
        if (left.GetStat(PlayerStat.B_Power, statFlag) < right.GetStat(PlayerStat.B_Power, statFlag)) return +1;
        else return 0;
    }

    private static int CompareBatterSpeed(PlayerBase left, PlayerBase right)
    {
        if (left.GetStat(PlayerStat.R_Sense, statFlag) > right.GetStat(PlayerStat.R_Sense, statFlag)) return -1;
        if (left.GetStat(PlayerStat.R_Sense, statFlag) < right.GetStat(PlayerStat.R_Sense, statFlag)) return +1;
        else return 0;
    }

    /// <summary>
    /// Null players sort last; ties on overall fall through contact, power and speed (R_Sense),
    /// then the unique-ID comparison.
    /// </summary>
    private static int CompareForBatterPosition(PlayerBase left, PlayerBase right)
    {
        if (left == null) return 1;
        if (right == null) return -1;

        int result = CompareByOverRall(left, right);

        if (result == 0)
            result = CompareBatterContact(left, right);

        if (result == 0)
            result = CompareBatterPower(left, right);

        if (result == 0)
            result = CompareBatterSpeed(left, right);

        if (result == 0)
            return Manage.Utility.CompareByUniqueID(right, left);

        return result;
    }

    /// <summary>
    /// A null playerBase sorts last, so the DH placeholder is never picked while real players
    /// remain.
    /// </summary>
    private static int ComparePowerX2Contact(OptimizerData left, OptimizerData right)
    {
        if (left.playerBase == null) return 1;
        if (right.playerBase == null) return -1;

        int leftValue = left.playerBase.GetStat(PlayerStat.B_Power, statFlag) * 2 + left.playerBase.GetStat(PlayerStat.B_Contact, statFlag);
        int rightValue = right.playerBase.GetStat(PlayerStat.B_Power, statFlag) * 2 + right.playerBase.GetStat(PlayerStat.B_Contact, statFlag);

        if (leftValue > rightValue) return -1;
        if (leftValue < rightValue) return +1;
        else return 0;
    }

    /// <summary>
    /// Scores contact*2+power, higher first: contact 90 with power 50 gives 230.
    /// </summary>
    private static int CompareContactX2Power(OptimizerData left, OptimizerData right)
    {
        if (left.playerBase == null) return 1;
        if (right.playerBase == null) return -1;

        int leftValue = left.playerBase.GetStat(PlayerStat.B_Contact, statFlag) * 2 + left.playerBase.GetStat(PlayerStat.B_Power, statFlag);
        int rightValue = right.playerBase.GetStat(PlayerStat.B_Contact, statFlag) * 2 + right.playerBase.GetStat(PlayerStat.B_Power, statFlag);

        if (leftValue > rightValue) return -1;
        if (leftValue < rightValue) return +1;
        else return 0;
    }

    /// <summary>
    /// Scores speed*2+contact, with R_Sense read as the speed stat.
    /// </summary>
    private static int CompareSpeedX2Contact(OptimizerData left, OptimizerData right)
    {
        if (left.playerBase == null) return 1;
        if (right.playerBase == null) return -1;

        int leftValue = left.playerBase.GetStat(PlayerStat.R_Sense, statFlag) * 2 + left.playerBase.GetStat(PlayerStat.B_Contact, statFlag);
        int rightValue = right.playerBase.GetStat(PlayerStat.R_Sense, statFlag) * 2 + right.playerBase.GetStat(PlayerStat.B_Contact, statFlag);

        if (leftValue > rightValue) return -1;
        if (leftValue < rightValue) return +1;
        else return 0;
    }

    /// <summary>
    /// Power alone, with nulls last like the other OptimizerData comparators.
    /// </summary>
    private static int ComparePower(OptimizerData left, OptimizerData right)
    {
        if (left.playerBase == null) return 1;
        if (right.playerBase == null) return -1;

        return LineupOptimizer.CompareBatterPower(left.playerBase, right.playerBase);
    }
    #endregion
}
