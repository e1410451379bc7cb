/*
 * One row of the standings table. Apply tints the row when it belongs to the user's team, which it
 * reads from MyClubManager's season. It then alternates the background by row index and writes the
 * rank, the 64-size team emblem and the record columns.
 */
using Manage;
using UnityEngine;
using UnityEngine.U2D;
using UnityEngine.UI;

public class LeagueSeasonTeamRankItemUI : UIBase
{
    [SerializeField]
    private Image image_BG_01;
    [SerializeField]
    private Image image_BG_02;
    [SerializeField]
    private Text text_Rank;
    [SerializeField]
    private Image image_TeamMark64;
    [SerializeField]
    private Text text_Win;
    [SerializeField]
    private Text text_Lose;
    [SerializeField]
    private Text text_Draw;
    [SerializeField]
    private Text text_WinRate;
    [SerializeField]
    private Text text_GameBehind;

    public LeagueSeasonTeamRankItemUI()
    {
    }

    public void Apply(LeagueSeason.TeamRankInfo teamRankInfo, int index)
    {
        int myTeamTID = Singleton<MyClubManager>.Inst.season.userTeamTID;

        SetColor(myTeamTID == teamRankInfo.teamID);
        SetBackGround(index);
        SetRank(teamRankInfo.ranking);
        SetTeamMark(teamRankInfo.teamID);
        SetWLD(teamRankInfo.winCount, teamRankInfo.loseCount, teamRankInfo.drawCount, teamRankInfo.winRate, teamRankInfo.gameBehind);
    }

    private void SetColor(bool bMyTeam)
    {
        ColorSetterUtil.SetColorSetter(gameObject, bMyTeam ? ColorSetter.State.Custom1 : ColorSetter.State.Custom0);
    }

    private void SetBackGround(int index)
    {
        // Odd indexes show the second background and even indexes the first; for example, index 0
        // shows BG_01 and index 1 shows BG_02.
        bool activeEvenBG = (index % 2 == 1);

        UIUtil.SetActive(image_BG_01, !activeEvenBG);
        UIUtil.SetActive(image_BG_02,  activeEvenBG);
    }

    private void SetRank(int ranking)
    {
        // A rank of 0 or below shows "-".
        UIUtil.SetText(text_Rank, ranking > 0 ? string.Format("{0}", ranking) : "-"); 
    }

    private void SetTeamMark(int teamTID)
    {
        // The emblem is hidden first, so a missing atlas, missing resource data or missing image
        // leaves it hidden instead of showing the sprite from an earlier row.
        UIUtil.SetActive(image_TeamMark64, false);

        SpriteAtlas atlasTeamMark = Utility.GetAtlasTeamMark64();
        if(null == atlasTeamMark)
        {
            return;
        }

        TeamResourceData data = TeamResourceTBL.GetData(teamTID);
        if(null == data)
        {
            return;
        }

        if(null == image_TeamMark64)
        {
            return;
        }

        UIUtil.SetActive(image_TeamMark64, true);
        UIUtil.SetImageWithAtlas(image_TeamMark64, atlasTeamMark, data.emblem_64);
    }

    private void SetWLD(int win, int lose, int draw, float winRate, float gameBehind)
    {
        // When no games have been played, every column shows "-". Otherwise, winRate 0.5 shows
        // "0.500" and gameBehind 1.5 shows "1.5".
        int count = win + lose + draw;
        UIUtil.SetText(text_Win, count > 0 ? win.ToString() : "-");
        UIUtil.SetText(text_Lose, count > 0 ? lose.ToString() : "-");
        UIUtil.SetText(text_Draw, count > 0 ? draw.ToString() : "-");
        UIUtil.SetText(text_WinRate, count > 0 ? winRate.ToString("0.000") : "-");
        UIUtil.SetText(text_GameBehind, count > 0 ? gameBehind.ToString("0.0") : "-");
    }
}
