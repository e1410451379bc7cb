/*
 * Pre-match screen for a post-season game, laid out like the pennant race version with away and
 * home TeamUI panels. Apply gets the user's current match from the schedule manager and does
 * nothing without one. Each team's win, loss and draw counts come from the post-season schedule
 * entry found for the current series type and the two team IDs. With no entry, all counts are 0.
 * Rank and stats still come from each team's own data. The start button label follows the season's
 * match state, and the buttons forward to onMatchStart and onViewSchedule.
 */
using UnityEngine;
using UnityEngine.UI;
using Unit;

public class MyClubSeasonMatchStartPostSeasonUI : UIBase {
    [System.Serializable]
    public class TeamUI {
        public UnitTeamUI unit_Team;
        public Text text_WLD;
        public Text text_Rank;
        public GameObject go_CardRoot;
        public Text text_Stater;
        public Text text_StarterRec;
        public Text text_AVG;
        public Text text_Homerun;
        public Text text_ERA;
        public Image image_MyTeam;

        /// <summary>
        /// Created on the first Apply that finds a starter while a card root is set, then reused.
        /// </summary>
        private PlayerCard_Normal uiCard;
        /// <summary>
        /// The caller supplies the win, loss and draw counts; rank still comes from the team's
        /// rankInfo.
        /// </summary>
        public void Apply(LeagueSeason.Team team, int win, int lose, int draw) {
            if (team == null) { return; }
            ApplyTeam(team.teamTID);
            ApplyStarter(team.teamRoster, team.starter, team.recordInfo);
            ApplyWLD(win, lose, draw);
            ApplyRecord(team.recordInfo.totalRecord, team.rankInfo);
            ApplyMyTeam(team.isUserTeam);
        }
        private void ApplyTeam(int teamTID) {
            if (null == unit_Team) { return; }
            unit_Team.SetTeamNameByTeamTID(teamTID);
            unit_Team.SetTeamMarkByTeamTID(teamTID);
            TeamListData teamData = TeamListTBL.GetData(teamTID);
            // Name and mark are already set, so a missing table row only skips the color.
            if (teamData == null) { return; }
            // The five listed groups get their sub color and all other teams their main color,
            // both with value 0.235.
            switch (teamData.teamGroupTID) {
                case (int)TeamGroupTID.DisposeJoon:
                case (int)TeamGroupTID.KIA:
                case (int)TeamGroupTID.Samsung:
                case (int)TeamGroupTID.NPB_PaulBikkuri:
                case (int)TeamGroupTID.NPB_YomiGiants: {
                        unit_Team.SetTeamSubColorByTeamTID(teamTID, 0.235f);
                    }
                    break;
                default: {
                        unit_Team.SetTeamColorByTeamTID(teamTID, 0.235f);
                    }
                    break;
            }
        }
        private void ApplyWLD(int win, int lose, int draw) {
            if (null == text_WLD) { return; }
            // Format arguments go as win, draw, lose.
            UIUtil.SetText(text_WLD, Manage.Utility.GetStringFormat(932018, win, draw, lose));
        }
        private void ApplyStarter(Roster teamRoster, int starterIdx, LeagueSeason.TeamRecordInfo recInfo) {
            if (teamRoster == null) { return; }
            // With no card at the starter's lineup index, the starter's card, record and name keep
            // their previous contents.
            PlayerBase myStarterCard = teamRoster.FindCardByLineupIndex(starterIdx, true);
            if (myStarterCard == null) { return; }
            int myStarterWin = 0, myStarterLose = 0;
            float myStarterERA = 0f;
            // The record line is written only with record info; a starter without a pitcher record
            // shows 0, 0 and 0.00.
            if (recInfo != null) {
                PitcherRecord item = recInfo.FindPitcherRecord(myStarterCard.cardUID);
                myStarterWin = item == null ? 0 : item.GetRecord(PitcherRecord.Type.Win);
                myStarterLose = item == null ? 0 : item.GetRecord(PitcherRecord.Type.Lose);
                myStarterERA = item == null ? 0f : item.ERA;
                UIUtil.SetText(text_StarterRec, Manage.Utility.GetStringFormat(932019, myStarterWin, myStarterLose, myStarterERA.ToString("0.00")));
            }
            // The small card prefab is instantiated once under the card root, at its origin with
            // unit scale.
            if (null == uiCard && null != go_CardRoot) {
                uiCard = GameObject.Instantiate<PlayerCard_Normal>(AppResc.playerCard_Small);
                uiCard.rectTransform.SetParent(go_CardRoot.transform);
                uiCard.rectTransform.localScale = Vector3.one;
                uiCard.rectTransform.anchoredPosition = Vector3.zero;
            }
            if (null != uiCard) {
                uiCard.SetPlayer(myStarterCard);
            }
            string posName = Manage.Utility.GetPositionName(myStarterCard.position);
            UIUtil.SetText(text_Stater, string.Format("{0} {1}", posName, myStarterCard.name));
        }
        private void ApplyRecord(TeamTotalRecord teamRec, LeagueSeason.TeamRankInfo rankInfo) {
            // A missing rank becomes -1 and shows as a dash.
            int ranking = rankInfo != null ? rankInfo.ranking : -1;
            UIUtil.SetText(text_Rank, Manage.Utility.GetStringFormat(932020, ranking >= 0 ? ranking.ToString() : "-"));
            // Without a team record the figures show zero texts.
            UIUtil.SetText(text_AVG, teamRec != null ? teamRec.batterRecords.AVG.ToString("0.000") : "0.000");
            UIUtil.SetText(text_Homerun, teamRec != null ? teamRec.batterRecords.GetRecord(BatterRecord.Type.Homerun).ToString() : "0");
            UIUtil.SetText(text_ERA, teamRec != null ? teamRec.pitcherRecords.ERA.ToString("0.00") : "0.000");
        }
        private void ApplyMyTeam(bool bMyTeam) {
            UIUtil.SetActive(image_MyTeam, bMyTeam);
        }
    }

    [SerializeField] private TeamUI ui_AwayTeam;
    [SerializeField] private TeamUI ui_HomeTeam;
    [SerializeField] private Text text_StartButton;
    [SerializeField] private Unit.UnitStringUI unit_String;

    public System.Action onMatchStart { get; set; }
    public System.Action onViewSchedule { get; set; }
    private MyClub.Season seasonMgr { get { return Singleton<MyClubManager>.Inst.season; } }

    public override void Init() {
        base.Init();
        InitString();
    }
    public void Apply() {
        LeagueSeason.MatchPlay userRound = seasonMgr.scheduleMgr.GetUserMatchPlay();
        // With no user match nothing is updated.
        if (userRound == null) { return; }
        ApplyTeam(userRound);
        ApplyStartButton();  
    }
    private void InitString() {
        Unit.UnitStringUI.Set(unit_String, 0, 932011);
        Unit.UnitStringUI.Set(unit_String, 1, 932012);
        Unit.UnitStringUI.Set(unit_String, 2, 932013);
        Unit.UnitStringUI.Set(unit_String, 3, 932014);
        Unit.UnitStringUI.Set(unit_String, 4, 932015);
        Unit.UnitStringUI.Set(unit_String, 5, 932016);
        Unit.UnitStringUI.Set(unit_String, 6, 932017);
    }
    private void ApplyTeam(LeagueSeason.MatchPlay userRound) {
        int awayID = userRound.awayTeamTID;
        int homeID = userRound.homeTeamTID;
        // The series entry is looked up once and shared by both sides; each side's counts are read
        // by its own team ID, and a null entry gives 0 for all.
        LeagueSeason.PostSeasonSchedule scheduleInfo = seasonMgr.scheduleMgr.postSeason.FindScheduleByMatchTeam(seasonMgr.scheduleMgr.seriesType, awayID, homeID);
        if (ui_AwayTeam != null) {
            LeagueSeason.Team awayTeam = seasonMgr.teamMgr.FindTeam(awayID);
            int win = scheduleInfo != null ? scheduleInfo.GetTeamWinCount(awayID) : 0;
            int lose = scheduleInfo != null ? scheduleInfo.GetTeamLoseCount(awayID) : 0;
            int draw = scheduleInfo != null ? scheduleInfo.GetTeamDrawCount(awayID) : 0;
            ui_AwayTeam.Apply(awayTeam, win, lose, draw);
        }
        if (ui_HomeTeam != null) {
            LeagueSeason.Team homeTeam = seasonMgr.teamMgr.FindTeam(homeID);
            int win = scheduleInfo != null ? scheduleInfo.GetTeamWinCount(homeID) : 0;
            int lose = scheduleInfo != null ? scheduleInfo.GetTeamLoseCount(homeID) : 0;
            int draw = scheduleInfo != null ? scheduleInfo.GetTeamDrawCount(homeID) : 0;
            ui_HomeTeam.Apply(homeTeam, win, lose, draw);
        }
    }
    private void ApplyStartButton() {
        // A nonzero matchState picks label 932022, zero picks 932021.
        int uiStringID = 0 != seasonMgr.matchState ? 932022 : 932021;
        UIUtil.SetText(text_StartButton, uiStringID);
    }

    public void OnClickMatchStart() {
        if (onMatchStart != null) {
            onMatchStart();
        }
    }
    public void OnClickViewSchedule() {
        if (onViewSchedule != null) {
            onViewSchedule();
        }
    }

    public void OnOKSound() {
        AppSound.PlayUISound(UIEffectSound.Ok);
    }
}
