/*
 * Standings screen. Init fills the fixed header slots. Apply clears the scroll list, takes the
 * ranking from teamRankingEx.GetRanking(1, 0), sets the title slots for the pennant race or the
 * post season, and adds a row for each non-null entry. The row matching the user's team also fills
 * the left panel with the large emblem, the rank text and the reward for seasonLevel and rank. If
 * the user's team is not in the list, the left panel keeps its previous contents.
 */
using Manage;
using Unit;
using UnityEngine;
using UnityEngine.U2D;
using UnityEngine.UI;

public class LeagueSeasonTeamRankUI : UIBase
{
    [Header("COMMON"), SerializeField]
    private UnitStringUI unit_Strings;

    [Header("LEFT GROUP"), SerializeField]
    private Image image_TeamMark430;
    [SerializeField]
    private Text text_MyRank;
    [SerializeField]
    private UnitItemUI unit_RewardItem;

    [Header("RIGHT GROUP"), SerializeField]
    private UnitScrollRectUI unit_Scroll;

    public LeagueSeasonTeamRankUI()
    {
    }

    public static LeagueSeasonTeamRankUI Load(UIManager uiMgr, int index)
    {
        if(null == uiMgr) return null;

        LeagueSeasonTeamRankUI ui = uiMgr.Active<LeagueSeasonTeamRankUI>(index, new UIResc("LeagueSeason", string.Empty, "LeagueSeasonTeamRankUI"));
        if(null == ui)
        {
            Debug.LogErrorFormat("[LEAGUES || SEASON] {0} active is failed!", typeof(LeagueSeasonTeamRankUI).Name);
        }
        return ui;
    }

    public override void Init()
    {
        base.Init();
        InitString();
    }

    private void InitString()
    {
        // Slots 1 and 2 are left out here because Apply sets them according to the season phase.
        UnitStringUI.Set(unit_Strings, 0, StringTBL.ID.UI_LEAGUESEASON__팀순위_01_상시개인시즌_우승랭킹);
        UnitStringUI.Set(unit_Strings, 3, StringTBL.ID.UI_LEAGUESEASON__팀순위_02_팀순위테이블_팀);
        UnitStringUI.Set(unit_Strings, 4, StringTBL.ID.UI_LEAGUESEASON__팀순위_02_팀순위테이블_승);
        UnitStringUI.Set(unit_Strings, 5, StringTBL.ID.UI_LEAGUESEASON__팀순위_02_팀순위테이블_무);
        UnitStringUI.Set(unit_Strings, 6, StringTBL.ID.UI_LEAGUESEASON__팀순위_02_팀순위테이블_패);
        UnitStringUI.Set(unit_Strings, 7, StringTBL.ID.UI_LEAGUESEASON__팀순위_02_팀순위테이블_승률);
        UnitStringUI.Set(unit_Strings, 8, StringTBL.ID.UI_LEAGUESEASON__팀순위_02_팀순위테이블_승차);
        UnitStringUI.Set(unit_Strings, 9, StringTBL.ID.UI_LEAGUESEASON__팀순위_02_팀순위테이블_보상_수치);
        UnitStringUI.Set(unit_Strings, 10, StringTBL.ID.UI_LEAGUESEASON__팀순위_02_팀순위테이블_보상);
    }

    public void Apply(int seasonLevel, LeagueSeason.TeamRankingEx teamRankingEx, bool isPennantRace)
    {
        if(null == unit_Scroll)
        {
            return;
        }

        // The list is cleared before the ranking check, so a missing ranking leaves an empty list
        // and the title slots unchanged.
        unit_Scroll.RemoveAll();

        // teamRankingEx is used without a null check.
        LeagueSeason.TeamRanking teamRanking = teamRankingEx.GetRanking(1, 0);
        if(null == teamRanking)
        {
            return;
        }

        if(isPennantRace)
        {
            UnitStringUI.Set(unit_Strings, 1, StringTBL.ID.UI_LEAGUESEASON__팀순위_01_상시개인시즌);
            UnitStringUI.Set(unit_Strings, 2, StringTBL.ID.UI_LEAGUESEASON__팀순위_01_상시개인시즌_시즌타이틀);
        }
        else
        {
            UnitStringUI.Set(unit_Strings, 1, StringTBL.ID.UI_LEAGUESEASON__팀순위_01_포스트시즌);
            UnitStringUI.Set(unit_Strings, 2, StringTBL.ID.UI_LEAGUESEASON__팀순위_01_포스트시즌_시즌타이틀);
        }

        int myTeamTID = Singleton<MyClubManager>.Inst.season.userTeamTID;
        for( int ii = 0; ii < teamRanking.teamRanks.Count; ii++ )
        {
            LeagueSeason.TeamRankInfo teamRank = teamRanking.teamRanks[ii];
            if(null == teamRank)
            {
                continue;
            }

            // The loop index, which also counts skipped null entries, is passed on, so the
            // background alternation follows the position in the list.
            AddItem(teamRank, ii);
            if(teamRank.teamID == myTeamTID)
            {
                SetMyTeamInfo(teamRank);
                // The reward is looked up only for the user's row; the other rows never touch the
                // left panel.
                ApplyReward(seasonLevel, teamRank.ranking);
            }
        }
    }

    private void ApplyReward(int seasonLevel, int ranking)
    {
        // Ranks of 0 or below are looked up as rank 1; for example, ranking 0 gives the rank-1
        // reward. unit_RewardItem is used without a null check.
        ranking = (ranking>0) ? ranking : 1;
        SeasonPennantRaceRewardData data = SeasonPennantRaceRewardTBL.GetData(seasonLevel, ranking);
        if(null == data)
        {
            return;
        }

        unit_RewardItem.Apply(data.rewardItem.itemTID, data.rewardItem.itemCount, UnitItemUI.NameType.NAMExCOUNT);
    }

    private void SetMyTeamInfo(LeagueSeason.TeamRankInfo teamRank)
    {
        if(null != image_TeamMark430)
        {
            TeamResourceData resData = TeamResourceTBL.GetData(teamRank.teamID);
            SpriteAtlas atlasTeamMark = Utility.GetAtlasTeamMark430();
            if(null != atlasTeamMark && null != resData)
            {
                UIUtil.SetImageWithAtlas(image_TeamMark430, atlasTeamMark, resData.emblem_430);
            }
        }

        if(null != text_MyRank)
        {
            int myRank = teamRank.ranking;
            // A rank of 0 or above uses the numbered season title; only a negative rank falls back
            // to the unnumbered post-season title.
            UIUtil.SetText(text_MyRank, myRank >= 0 ? Utility.GetStringFormat(StringTBL.ID.UI_LEAGUESEASON__팀순위_01_상시개인시즌_시즌타이틀_T, myRank) : Utility.GetString(StringTBL.ID.UI_LEAGUESEASON__팀순위_01_포스트시즌_시즌타이틀_T));
        }
    }

    private LeagueSeasonTeamRankItemUI AddItem(LeagueSeason.TeamRankInfo teamRank, int index)
    {
        if(null == unit_Scroll)
        {
            return null;
        }

        LeagueSeasonTeamRankItemUI item = unit_Scroll.AddItem<LeagueSeasonTeamRankItemUI>();
        if(null != item)
        {
            item.Apply(teamRank, index);
        }
        // Reposition is called after every added row, so the layout is recomputed once per row.
        unit_Scroll.Reposition();

        return item;
    }
}
