/*
 * Sums up the reward the user's team gets from season player awards in one category. ApplyPitcher
 * and ApplyBatter gather the team's award entries for that category's award types, and
 * ApplyGoldenGloves uses a separate golden glove call with an argument of 1. Apply then shows how
 * many awards there are and one reward line. The schedule manager is read through MyClubManager's
 * season on each access instead of being stored.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// 하단 리워드..
/// -> SeasonPlayerRewardTBL 테이블의 rewardItem 아이템 관련
/// </summary>
public class LeagueSeasonPlayerRankRewardUI : UIBase
{
    [SerializeField]
    private Unit.UnitStringUI unit_Strings;
    [SerializeField]
    private Text text_Count;
    [SerializeField]
    private Text text_Reward;

    [SerializeField]
    private RectTransform layoutGroup;

    private MyClub.Season seasonMgr { get { return Singleton<MyClubManager>.Inst.season; } }

    private LeagueSeason.ScheduleManager scheduleMgr
    {
        get { return seasonMgr.scheduleMgr; }
    }

    public void ApplyPitcher()
    {
        List<LeagueSeason.PlayerAwardInfo> awardPlayers = null;
        scheduleMgr.playerAwardMgr.GatherAwardTopPlayersOfTeam(scheduleMgr.userTeamTID, out awardPlayers,
            LeagueSeason.PlayerAwardType.Pitcher_Win, LeagueSeason.PlayerAwardType.Pitcher_Save, LeagueSeason.PlayerAwardType.Pitcher_Innings,
            LeagueSeason.PlayerAwardType.Pitcher_SO, LeagueSeason.PlayerAwardType.Pitcher_ERA, LeagueSeason.PlayerAwardType.Pitcher_Hold);

        Apply(awardPlayers);
    }

    public void ApplyBatter()
    {
        List<LeagueSeason.PlayerAwardInfo> awardPlayers = null;
        scheduleMgr.playerAwardMgr.GatherAwardTopPlayersOfTeam(scheduleMgr.userTeamTID, out awardPlayers,
            LeagueSeason.PlayerAwardType.Batter_AVG, LeagueSeason.PlayerAwardType.Batter_Hits, LeagueSeason.PlayerAwardType.Batter_Homerun,
            LeagueSeason.PlayerAwardType.Batter_Steal, LeagueSeason.PlayerAwardType.Batter_RBI, LeagueSeason.PlayerAwardType.Batter_Runs,
            LeagueSeason.PlayerAwardType.Batter_SLG);

        Apply(awardPlayers);
    }

    public void ApplyGoldenGloves()
    {
        List<LeagueSeason.PlayerAwardInfo> awardPlayers = null;
        scheduleMgr.playerAwardMgr.GatherGoldenGloveOfTeam(scheduleMgr.userTeamTID, out awardPlayers, 1);

        Apply(awardPlayers);
    }

    /// <summary>
    /// Returns without touching the texts when the list is null.
    /// </summary>
    public void Apply(List<LeagueSeason.PlayerAwardInfo> awardPlayers)
    {
        if (awardPlayers == null)
            return;

        // The count includes every award entry, even those that have no reward data.
        UIUtil.SetText(text_Count, 939027, awardPlayers.Count); // %s명 수령!

        int level = scheduleMgr.level;

        ItemUnit discRewardItem = null;

        if (awardPlayers != null)
        {
            foreach (LeagueSeason.PlayerAwardInfo awardInfo in awardPlayers)
            {
                // Reward data is looked up by the schedule's level, the award type and the
                // ranking; entries without data are skipped.
                SeasonPlayerRewardData discRewardData = SeasonPlayerRewardTBL.GetData(level, awardInfo.type, awardInfo.ranking);
                if (discRewardData == null)
                    continue;

                // The first reward found is cloned and becomes the running total. Later rewards
                // add their count only when they have the same item TID, and rewards for any other
                // item are not added. Example: rewards of 100 of item A, 30 of item B and 50 of
                // item A show 150 of item A.
                if (discRewardItem == null)
                {
                    discRewardItem = discRewardData.rewardItem.Clone();
                }
                else
                {
                    if (discRewardItem.itemTID == discRewardData.rewardItem.itemTID)
                        discRewardItem.AddCount(discRewardData.rewardItem.itemCount);
                }
            }
        }

        if (discRewardItem != null)
        {
            UIUtil.SetText(text_Reward, Items.Utility.GetItemNameWithCount(discRewardItem.itemTID, discRewardItem.itemCount));
        }
        else
        {
            UIUtil.SetText(text_Reward, 939062); // 없음
        }

        // Rebuilds the layout right away so the layout group resizes to the new text widths in
        // this frame.
        UnityEngine.UI.LayoutRebuilder.ForceRebuildLayoutImmediate(layoutGroup);
    }

    private void ApplyString()
    {
        // The string in slot 0 depends on whether the schedule is in the pennant race.
        Unit.UnitStringUI.Set(unit_Strings, 0, (scheduleMgr.scheduleInfo.isPennantRace ? 939063 : 939067)); // 최고의 투수, 타자로 선정된 선수 보상< | NO.1 투수, 타자 나와라!
    }
}
