/*
 * Shows the detail of a single match. Init writes the fixed labels into string slots 0 to 2. Apply
 * shows either the before-match group or the after-match group, marks which side is the user's
 * team, sets both team marks, and writes the score into slot 3 and the round number into
 * text_Round. Apply reads matchInfo without a null check, so the caller must pass a match.
 */
using UnityEngine;
using UnityEngine.UI;
using Unit;

public class LeagueSeasonScheduleMatchUI : UIBase
{
    [SerializeField]
    private UnitStringUI unit_Strings;
    [SerializeField]
    private UnitTeamUI unit_Away;
    [SerializeField]
    private UnitTeamUI unit_Home;
    [SerializeField]
    private GameObject go_MatchBefore;
    [SerializeField]
    private GameObject go_MatchAfter;
    [SerializeField]
    private GameObject go_AwayUserTeam;
    [SerializeField]
    private GameObject go_HomeUserTeam;
    [SerializeField]
    private Text text_Round;

    public LeagueSeasonScheduleMatchUI()
    {
    }

    public override void Init()
    {
        base.Init();
        InitString();
    }

    private void InitString()
    {
        UnitStringUI.Set(unit_Strings, 0, StringTBL.ID.UI_LEAGUESEASON__대전일정_01_상세);
        UnitStringUI.Set(unit_Strings, 1, StringTBL.ID.UI_LEAGUESEASON__대전일정_01_상세_VS);
        UnitStringUI.Set(unit_Strings, 2, StringTBL.ID.UI_LEAGUESEASON__대전일정_01_상세_라운드);
    }

    public void Apply(LeagueSeason.MatchInfo matchInfo, int userTeamTID)
    {
        // Exactly one of the before and after groups is active, chosen by isMatchEnd.
        UIUtil.SetActive(go_MatchBefore, !matchInfo.isMatchEnd);
        UIUtil.SetActive(go_MatchAfter, matchInfo.isMatchEnd);

        // The two user markers are checked separately, so if the user's ID matches neither side,
        // neither marker is shown.
        UIUtil.SetActive(go_AwayUserTeam, matchInfo.awayTeamID == userTeamTID);
        UIUtil.SetActive(go_HomeUserTeam, matchInfo.homeTeamID == userTeamTID);

        if(null != unit_Away) unit_Away.SetTeamMarkByTeamTID(matchInfo.awayTeamID);
        if(null != unit_Home) unit_Home.SetTeamMarkByTeamTID(matchInfo.homeTeamID);

        // The score is passed away first, then home. For example, away 2 and home 4 gives the
        // format arguments (2, 4).
        UnitStringUI.Set(unit_Strings, 3, StringTBL.ID.UI_LEAGUESEASON__대전일정_01_상세_스코어, matchInfo.awayTeamScore, matchInfo.homeTeamScore);
        UIUtil.SetText(text_Round, StringTBL.ID.UI_LEAGUESEASON__대전일정_01_상세_라운드_수치, matchInfo.roundNumber);
    }
}
