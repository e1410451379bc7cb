/*
 * Fills a match-start screen for the user's scheduled match, with away and home team panels built
 * from the LeagueManager singleton. Apply fetches the user's match from the schedule, resolves
 * each team by TID, and lets the nested TeamUI write identity, starting pitcher, W/D/L, rank and
 * season totals. Init sets the fixed labels once, and the start-button label depends on the
 * manager's match state. Button clicks only invoke the onMatchStart and onViewSchedule callbacks
 * supplied by the owner.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class LeagueMatchStartPostSeasonUI : UIBase
{
  [SerializeField]
  private LeagueMatchStartPostSeasonUI.TeamUI ui_AwayTeam;
  [SerializeField]
  private LeagueMatchStartPostSeasonUI.TeamUI ui_HomeTeam;
  [SerializeField]
  private Text text_StartButton;
  [SerializeField]
  private Unit.UnitStringUI unit_String;

  /// <summary>
  /// Looks up the singleton on every access; no reference is cached.
  /// </summary>
  private LeagueManager leagueMgr
  {
    get
    {
      return Singleton<LeagueManager>.Inst;
    }
  }

  public System.Action onMatchStart { get; set; }

  public System.Action onViewSchedule { get; set; }

  public override void Init()
  {
    base.Init();
    this.InitString();
  }

  /// <summary>
  /// Returns early when the schedule reports no user match, which leaves earlier content on screen;
  /// otherwise the teams are applied before the button label.
  /// </summary>
  public void Apply()
  {
    LeagueSeason.MatchPlay userMatchPlay = this.leagueMgr.scheduleMgr.GetUserMatchPlay();
    if (userMatchPlay == null)
      return;
    this.ApplyTeam(userMatchPlay);
    this.ApplyStartButton();
  }

  /// <summary>
  /// Writes seven fixed string IDs into unit_String slots 0 to 6, with an empty argument array.
  /// </summary>
  private void InitString()
  {
    Unit.UnitStringUI.Set(this.unit_String, 0, 940023, new object[0]);
    Unit.UnitStringUI.Set(this.unit_String, 1, 940024, new object[0]);
    Unit.UnitStringUI.Set(this.unit_String, 2, 940025, new object[0]);
    Unit.UnitStringUI.Set(this.unit_String, 3, 940026, new object[0]);
    Unit.UnitStringUI.Set(this.unit_String, 4, 940027, new object[0]);
    Unit.UnitStringUI.Set(this.unit_String, 5, 940029, new object[0]);
    Unit.UnitStringUI.Set(this.unit_String, 6, 940055, new object[0]);
  }

  /// <summary>
  /// Each side is skipped on its own if its panel is null; a team that FindTeam does not resolve
  /// reaches TeamUI.Apply, which returns on null.
  /// </summary>
  private void ApplyTeam(LeagueSeason.MatchPlay userRound)
  {
    if (this.ui_AwayTeam != null)
    {
      int awayTeamTid = userRound.awayTeamTID;
      LeagueSeason.Team team = this.leagueMgr.teamMgr.FindTeam(awayTeamTid);
      this.ui_AwayTeam.Apply(team);
    }
    if (this.ui_HomeTeam == null)
      return;
    int homeTeamTid = userRound.homeTeamTID;
    LeagueSeason.Team team1 = this.leagueMgr.teamMgr.FindTeam(homeTeamTid);
    this.ui_HomeTeam.Apply(team1);
  }

  /// <summary>
  /// Waiting selects 940028; every other match state selects 940056.
  /// </summary>
  private void ApplyStartButton()
  {
    int stringID = this.leagueMgr.matchState != LeagueSeason.MatchState.Waiting ? 940056 : 940028;
    UIUtil.SetText(this.text_StartButton, stringID);
  }

  public void OnClickMatchStart()
  {
    if (this.onMatchStart == null)
      return;
    this.onMatchStart();
  }

  public void OnClickViewSchedule()
  {
    if (this.onViewSchedule == null)
      return;
    this.onViewSchedule();
  }

  public void OnOKSound()
  {
    AppSound.PlayUISound(UIEffectSound.Ok, true, 0.0f, 0.0f);
  }

  /// <summary>
  /// Inline-serialized set of one team's widgets; uiCard stays unserialized and is built lazily.
  /// </summary>
  [Serializable]
  public class TeamUI
  {
    public Unit.UnitTeamUI unit_Team;
    public Text text_WLD;
    public Text text_Rank;
    public GameObject go_CardRoot;
    public Text text_Stater;
    public Text text_StarterRec;
    public Text text_AVG;
    public Text text_Homerun;
    public Text text_ERA;
    public Image image_MyTeam;
    private PlayerCard_Normal uiCard;

    /// <summary>
    /// A null team changes nothing. Otherwise identity, starter, W/D/L, totals and the user-team
    /// marker are filled in that order.
    /// </summary>
    public void Apply(LeagueSeason.Team team)
    {
      if (team == null)
        return;
      this.ApplyTeam(team.teamTID);
      this.ApplyStarter(team.teamRoster, team.starter, team.recordInfo);
      this.ApplyWLD(team.rankInfo.winCount, team.rankInfo.loseCount, team.rankInfo.drawCount);
      this.ApplyRecord(team.recordInfo.totalRecord, team.rankInfo);
      this.ApplyMyTeam(team.isUserTeam);
    }

    /// <summary>
    /// With no team widget, nothing happens. Name and mark are set first; the colour needs a
    /// TeamListTBL row and stays as it was without one. Groups 1, 3, 7, 9 and 10 use the sub colour
    /// and others the main colour, both at 0.235f. For example, group 9 goes to
    /// SetTeamSubColorByTeamTID and group 4 to SetTeamColorByTeamTID.
    /// </summary>
    private void ApplyTeam(int teamTID)
    {
      if ((UnityEngine.Object) null == (UnityEngine.Object) this.unit_Team)
        return;
      this.unit_Team.SetTeamNameByTeamTID(teamTID, 0);
      this.unit_Team.SetTeamMarkByTeamTID(teamTID);
      TeamListData data = TeamListTBL.GetData(teamTID);
      if (data == null)
        return;
      switch (data.teamGroupTID)
      {
        case 1:
        case 3:
        case 7:
        case 9:
        case 10:
          this.unit_Team.SetTeamSubColorByTeamTID(teamTID, 0.235f);
          break;
        default:
          this.unit_Team.SetTeamColorByTeamTID(teamTID, 0.235f);
          break;
      }
    }

    /// <summary>
    /// Format 940030 gets its arguments as win, draw, lose, so 8 wins, 5 losses and 1 draw are
    /// passed as 8, 1, 5.
    /// </summary>
    private void ApplyWLD(int win, int lose, int draw)
    {
      if ((UnityEngine.Object) null == (UnityEngine.Object) this.text_WLD)
        return;
      UIUtil.SetText(this.text_WLD, Manage.Utility.GetStringFormat(940030, (object) win, (object) draw, (object) lose));
    }

    /// <summary>
    /// The starter is found by lineup index; a null roster or an empty index leaves card, name and
    /// record untouched.
    /// </summary>
    private void ApplyStarter(Roster teamRoster, int starterIdx, LeagueSeason.TeamRecordInfo recInfo)
    {
      if (teamRoster == null)
        return;
      PlayerBase byLineupIndex = teamRoster.FindCardByLineupIndex(starterIdx, true);
      if (byLineupIndex == null)
        return;
      // Without recInfo the record label is not touched. A missing pitcher record gives 0 wins, 0
      // losses and 0.00 ERA, and ERA 2.5 prints as 2.50.
      if (recInfo != null)
      {
        PitcherRecord pitcherRecord = recInfo.FindPitcherRecord(byLineupIndex.cardUID, 0);
        int wins = pitcherRecord == null ? 0 : pitcherRecord.GetRecord(PitcherRecord.Type.Win);
        int losses = pitcherRecord == null ? 0 : pitcherRecord.GetRecord(PitcherRecord.Type.Lose);
        float era = pitcherRecord == null ? 0.0f : pitcherRecord.ERA;
        UIUtil.SetText(this.text_StarterRec, Manage.Utility.GetStringFormat(940031, (object) wins, (object) losses, (object) era.ToString("0.00")));
      }
      // Created only once per panel and only when go_CardRoot exists. It is placed under the root
      // at scale one and zero anchored offset, then reused on each Apply.
      if ((UnityEngine.Object) null == (UnityEngine.Object) this.uiCard && (UnityEngine.Object) null != (UnityEngine.Object) this.go_CardRoot)
      {
        this.uiCard = UnityEngine.Object.Instantiate<PlayerCard_Normal>(AppResc.playerCard_Small);
        this.uiCard.rectTransform.SetParent(this.go_CardRoot.transform);
        this.uiCard.rectTransform.localScale = Vector3.one;
        this.uiCard.rectTransform.anchoredPosition = (Vector2) Vector3.zero;
      }
      if ((UnityEngine.Object) null != (UnityEngine.Object) this.uiCard)
        this.uiCard.SetPlayer(byLineupIndex);
      // The label is the position name, a space, then the player's name.
      string positionName = Manage.Utility.GetPositionName(byLineupIndex.position);
      UIUtil.SetText(this.text_Stater, string.Format("{0} {1}", (object) positionName, (object) byLineupIndex.name));
    }

    /// <summary>
    /// A null rankInfo gives ranking -1, shown as "-". A null teamRec falls back to fixed zero
    /// strings; otherwise AVG has three decimals, ERA two, and home runs are an integer count.
    /// </summary>
    private void ApplyRecord(TeamTotalRecord teamRec, LeagueSeason.TeamRankInfo rankInfo)
    {
      int ranking = rankInfo != null ? rankInfo.ranking : -1;
      UIUtil.SetText(this.text_Rank, Manage.Utility.GetStringFormat(940032, ranking >= 0 ? (object) ranking.ToString() : (object) "-"));
      UIUtil.SetText(this.text_AVG, teamRec != null ? teamRec.batterRecords.AVG.ToString("0.000") : "0.000");
      UIUtil.SetText(this.text_Homerun, teamRec != null ? teamRec.batterRecords.GetRecord(BatterRecord.Type.Homerun).ToString() : "0");
      UIUtil.SetText(this.text_ERA, teamRec != null ? teamRec.pitcherRecords.ERA.ToString("0.00") : "0.000");
    }

    /// <summary>
    /// Toggles the user-team image on for the user's team and off for every other team.
    /// </summary>
    private void ApplyMyTeam(bool bMyTeam)
    {
      UIUtil.SetActive((MonoBehaviour) this.image_MyTeam, bMyTeam);
    }
  }
}
