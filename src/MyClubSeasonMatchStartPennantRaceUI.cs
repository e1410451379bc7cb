/*
 * Pre-match screen for a regular-season game that shows the away and home teams side by side.
 * Apply asks the schedule manager for the user's current match, looks up both teams by ID in the
 * team manager and passes each to a TeamUI panel. Each TeamUI shows the team's name, mark and
 * color, its starting pitcher's card and record, the win/draw/loss line and rank, and the team's
 * batting and pitching figures. It also marks the user's team. The start button label follows the
 * season's match state, and the buttons forward to onMatchStart and onViewSchedule.
 */
using UnityEngine;
using UnityEngine.UI;
using Unit;

public class MyClubSeasonMatchStartPennantRaceUI : UIBase {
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
        /// Created on the first Apply that finds a starter while a card root is set, then reused by
        /// later Applies.
        /// </summary>
        private PlayerCard_Normal uiCard;
        /// <summary>
        /// rankInfo and recordInfo may still be null; the parts that need them are skipped or fall
        /// back to defaults.
        /// </summary>
        public void Apply(LeagueSeason.Team team) {
            if (team == null) { return; }
            ApplyTeam(team.teamTID);
            ApplyStarter(team.teamRoster, team.starter, team.recordInfo);
            if (team.rankInfo != null) {
                // Without rankInfo the win/draw/loss text keeps its previous value.
                ApplyWLD(team.rankInfo.winCount, team.rankInfo.loseCount, team.rankInfo.drawCount);
            }
            // The total record is optional; ApplyRecord shows zero texts when it is null.
            ApplyRecord(team.recordInfo != null ? team.recordInfo.totalRecord : null, team.rankInfo);
            ApplyMyTeam(team.isUserTeam);
        }

        private void ApplyTeam(int teamTID) {
            if (null == unit_Team) { return; }
            unit_Team.SetTeamNameByTeamTID(teamTID);
            unit_Team.SetTeamMarkByTeamTID(teamTID);
            TeamListData teamData = TeamListTBL.GetData(teamTID);
            // Name and mark are set before the table lookup, so they still show when no
            // TeamListData exists; only the color is skipped.
            if (teamData == null) { return; }
            // Teams in the five listed groups are tinted with their sub color and all others with
            // their main color, both with the same 0.235 value.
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
            // The starter index is resolved against the roster lineup; with no card found, the
            // starter's card, record and name all keep their previous contents.
            PlayerBase myStarterCard = teamRoster.FindCardByLineupIndex(starterIdx, true);
            if (myStarterCard == null) { return; }
            int myStarterWin = 0, myStarterLose = 0;
            float myStarterERA = 0f;
            // The record line is written only when record info exists; a starter with no pitcher
            // record shows 0 wins, 0 losses and 0.00 ERA.
            if (recInfo != null) {
                PitcherRecord item = recInfo.FindPitcherRecord(myStarterCard.cardUID);
                myStarterWin = item == null ? 0 : item.GetRecord(PitcherRecord.Type.Win);
                myStarterLose = item == null ? 0 : item.GetRecord(PitcherRecord.Type.Lose);
                myStarterERA = item == null ? 0f : item.ERA;
                UIUtil.SetText(text_StarterRec, Manage.Utility.GetStringFormat(932019, myStarterWin, myStarterLose, myStarterERA.ToString("0.00")));
            }
            // The small player card prefab is instantiated once under the card root, at its origin
            // with unit scale.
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
            // The starter line reads the position name, a space, then the player name.
            UIUtil.SetText(text_Stater, string.Format("{0} {1}", posName, myStarterCard.name));
        }
        private void ApplyRecord(TeamTotalRecord teamRec, LeagueSeason.TeamRankInfo rankInfo) {
            // A missing rank becomes -1 and shows as a dash; rank 0 and above show as the number.
            int ranking = rankInfo != null ? rankInfo.ranking : -1;
            UIUtil.SetText(text_Rank, Manage.Utility.GetStringFormat(932020, ranking >= 0 ? ranking.ToString() : "-"));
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
        // With no user match nothing is updated, so the previous contents stay.
        LeagueSeason.MatchPlay userRound = seasonMgr.scheduleMgr.GetUserMatchPlay();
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
        if (ui_AwayTeam != null) {
            int awayID = userRound.awayTeamTID;
            // FindTeam may give null, in which case TeamUI.Apply returns at once.
            LeagueSeason.Team awayTeam = seasonMgr.teamMgr.FindTeam(awayID);
            ui_AwayTeam.Apply(awayTeam);
        }
        if (ui_HomeTeam != null) {
            int homeID = userRound.homeTeamTID;
            LeagueSeason.Team homeTeam = seasonMgr.teamMgr.FindTeam(homeID);
            ui_HomeTeam.Apply(homeTeam);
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
