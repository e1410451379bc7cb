/*
 * Fills a post-match result screen from a GameResult: each team's identity, the per-inning
 * scoreboard, total runs, win/loss pitchers with hold and save lines, and bar graphs of hits, home
 * runs, steals, strikeouts, double plays and errors for each side. Init must run first because it
 * creates the record sub-panel, wires its close callback and hides it again. The open-record
 * handlers then reuse that reference. Both SetResult paths and SetResultChamp store the result and
 * run the same chain of team, pitcher, score, graph and run setters. Away batting is read from Top
 * innings and home batting from Bottom innings.
 */
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using UnityEngine.U2D;

using Unit;
using Match;
using Items;
using Manage.Emblem;

public class MatchResultUI : UIManager
{
    [SerializeField]
    public UnitStringUI stringUIs;

    /* AwayTeam */
    [SerializeField]
    Text[] text_AwayScore;
    [SerializeField]
    Text text_AwayRuns;

    /* AwayTeam Records */
    [SerializeField]
    BarGraph graph_Hits_A;
    [SerializeField]
    BarGraph graph_Homeruns_A;
    [SerializeField]
    BarGraph graph_Steals_A;
    [SerializeField]
    BarGraph graph_StrikeOut_A;
    [SerializeField]
    BarGraph graph_DoublePlay_A;
    [SerializeField]
    BarGraph graph_Errors_A;

    /* HomeTeam */
    [SerializeField]
    Text[] text_HomeScore;
    [SerializeField]
    Text text_HomeRuns;

    /* HomeTeam */
    [SerializeField]
    BarGraph graph_Hits_H;
    [SerializeField]
    BarGraph graph_Homeruns_H;
    [SerializeField]
    BarGraph graph_Steals_H;
    [SerializeField]
    BarGraph graph_StrikeOut_H;
    [SerializeField]
    BarGraph graph_DoublePlay_H;
    [SerializeField]
    BarGraph graph_Errors_H;

    /// <summary>
    /// Every entry is rebuilt from the same team TID in SetAwayTeam.
    /// </summary>
    [SerializeField]
    UnitTeamUI[] unit_TeamA;
    [SerializeField]
    UnitTeamUI[] unit_TeamH;
    [SerializeField]
    Text text_UserName_A;
    [SerializeField]
    Text text_UserName_H;

    /// <summary>
    /// Toggled together, shown only when the away side is the local user's team; go_MY_H does the
    /// same for home.
    /// </summary>
    [SerializeField]
    GameObject[] go_MY_A;
    [SerializeField]
    GameObject[] go_MY_H;

    [SerializeField]
    Image image_AwayMyTeam;
    [SerializeField]
    Image image_HomeMyTeam;
    [SerializeField]
    Image image_AwayEmblem;
    [SerializeField]
    Image image_HomeEmblem;

    /* PitcherRecord */
    [SerializeField]
    Text text_PitcherW;
    [SerializeField]
    Text text_PitcherL;

    [SerializeField]
    Text text_HoldSave_Win;
    [SerializeField]
    Text text_HoldSave_Lose;

    [SerializeField]
    Image image_Win;
    [SerializeField]
    Image image_Lose;
    [SerializeField]
    Image image_Draw;

    /// <summary>
    /// Reset to its first page whenever the scoreboard is refilled; SetScore skips it when
    /// unassigned.
    /// </summary>
    [SerializeField]
    HorizontalScrollSnap scrollSnap;

    /// <summary>
    /// Kept from the last SetResult or SetResultChamp call so the record buttons can fill the
    /// sub-panel later; null when that call received no result.
    /// </summary>
    GameResult gameResult;

    /// <summary>
    /// Shared range passed to every one of the twelve bar graphs, so both sides use one scale.
    /// </summary>
    float graphMin = -2.0f;
    float graphMax = 30.0f;

    /// <summary>
    /// Set once in Init and kept while the panel itself is switched active and inactive.
    /// </summary>
    public MatchResult_RecordUI matchResult_RecordUI { get; set; }

    public override void Init()
    {
        // 고정 베이스(inactive 되지 않아야 하는) uiPair 등록.
        this.NewBases((int)UIType.Max);

        // Activating once creates the record panel so its close callback can be hooked up; it is
        // hidden right after, and the stored reference stays valid for the open handlers.
        this.matchResult_RecordUI = this.ActiveMatchResult_RecordUI();
        this.matchResult_RecordUI.onClickClose = this.OnClickCloseRecordUI;
        this.InactiveMatchResult_RecordUI();

        // The seven header labels are filled by slot index from string table IDs; the indexes must
        // match the slots in stringUIs.
        UnitStringUI.Set(this.stringUIs, 0, 920103); // result
        UnitStringUI.Set(this.stringUIs, 1, 900114); // hit
        UnitStringUI.Set(this.stringUIs, 2, 900106); // hr
        UnitStringUI.Set(this.stringUIs, 3, 900112); // sb
        UnitStringUI.Set(this.stringUIs, 4, 900109); // sr
        UnitStringUI.Set(this.stringUIs, 5, 900378); // 900378 Earned run error 
        UnitStringUI.Set(this.stringUIs, 6, 900368); // 900368 Double play
    }

    public override void Clear()
    {
        this.RemoveUI((int)UIType.ResultRecord);
        base.Clear();
    }

    /// <summary>
    /// Returns true only when the record sub-panel exists, is active and its own Shuts reports
    /// true; otherwise returns false.
    /// </summary>
    public override bool Shuts()
    {
        if (null != this.matchResult_RecordUI &&
            this.matchResult_RecordUI.isActive &&
            this.matchResult_RecordUI.Shuts())
        {
            return true;
        }
        return false;
    }

    MatchResult_RecordUI ActiveMatchResult_RecordUI()
    {
        // Uses the Bases group and the ResultRecord slot. On failure an error is logged and null
        // is returned.
        var ui = this.Active<MatchResult_RecordUI>((int)UIGroup.Bases, (int)UIType.ResultRecord,
            new UIResc("Match", "MatchResult_RecordUI"));
        if (null == ui)
        {
            Debug.LogErrorFormat("MatchResult_RecordUI active is failed!");
        }
        return ui;
    }

    MatchResult_RecordUI InactiveMatchResult_RecordUI()
    {
        var ui = this.Inactive<MatchResult_RecordUI>((int)UIType.ResultRecord);
        return ui;
    }

    /// <summary>
    /// A null result is stored as-is and nothing is drawn. Each side counts as the user's when its
    /// record's userID equals the current account ID.
    /// </summary>
    public void SetResult(GameResult matchGameResult, string awayName,string homeName,int awayEmblemTID,int homeEmblemTID)
    {
        this.gameResult = matchGameResult;
        if (null == this.gameResult)
        {
            return;
        }

        this.SetAwayTeam(this.gameResult.awayTeamRecord.userID == Singleton<UserInfo>.Inst.accountID,
            this.gameResult.awayTeamRecord.teamTID, awayName, awayEmblemTID);

        this.SetHomeTeam(this.gameResult.homeTeamRecord.userID == Singleton<UserInfo>.Inst.accountID,
            this.gameResult.homeTeamRecord.teamTID, homeName, homeEmblemTID);

        List<int> holdAway = new List<int>();
        List<int> holdHome = new List<int>();
        this.gameResult.awayTeamRecord.GatherHoldPitcherIDs(ref holdAway);
        this.gameResult.homeTeamRecord.GatherHoldPitcherIDs(ref holdHome);

        // Draw when awayDeltaScore is zero, Lose when the loser ID is the current account,
        // otherwise Win; so the Win/Lose choice follows the current account rather than which side
        // it played.
        MatchResult awayResult = MatchResult.Win;
        if (0 == this.gameResult.awayDeltaScore)
        {
            awayResult = MatchResult.Draw;
        }
        else if (this.gameResult.loseUserID == Singleton<UserInfo>.Inst.accountID)
        {
            awayResult = MatchResult.Lose;
        }

        // A negative awayDeltaScore sends the away hold list to the winning line and the home list
        // to the losing line; a positive value swaps them; a tie leaves both lines empty.
        List<int> holdW, holdL;
        if (0 > this.gameResult.awayDeltaScore)
        {
            holdW = holdAway;
            holdL = holdHome;
        }
        else if (0 < this.gameResult.awayDeltaScore)
        {
            holdW = holdHome;
            holdL = holdAway;
        }
        else
        {
            holdW = new List<int>();
            holdL = new List<int>();
        }

        this.SetPitcher(awayResult, this.gameResult.winPitcherTID,
            this.gameResult.losePitcherTID);
        // The losing line never lists a save, so it passes win false and saveID 0.
        UIUtil.SetText(this.text_HoldSave_Win,
            this.GetTextHoldSave(true, this.gameResult.savePitcherTID, ref holdW));
        UIUtil.SetText(this.text_HoldSave_Lose,
            this.GetTextHoldSave(false, 0, ref holdL));

        // Scoreboard first, then both stat graphs from the same situation log, then the run
        // totals.
        this.SetScore(this.gameResult.gameScore);
        this.SetAwayRecord(this.gameResult.gameSituation);
        this.SetHomeRecord(this.gameResult.gameSituation);

        this.SetRuns(this.gameResult.gameScore.awayRecord.runs,
            this.gameResult.gameScore.homeRecord.runs);
    }

    /// <summary>
    /// Forwards team names and emblem TIDs from the team manager; each side's ownership is still
    /// decided by comparing user IDs.
    /// </summary>
    public void SetResult(DataManager dataMgr)
    {
        SetResult(dataMgr.gameResult, dataMgr.teamMgr.awayTeam.teamName, dataMgr.teamMgr.homeTeam.teamName, dataMgr.teamMgr.awayTeam.userEmblemTID, dataMgr.teamMgr.homeTeam.userEmblemTID);
    }

    /// <summary>
    /// Ownership comes from each TeamInfo's isUserTeam flag instead of user IDs, and a tied score
    /// is broken by GetWinner_Champ, so this path never selects Draw.
    /// </summary>
    public void SetResultChamp(DataManager dataMgr)
    {
        this.gameResult = dataMgr.gameResult;
        if (null == this.gameResult)
        {
            return;
        }

        TeamInfo awayTeamInfo = dataMgr.teamMgr.awayTeam;
        TeamInfo homeTeamInfo = dataMgr.teamMgr.homeTeam;

        this.SetAwayTeam(awayTeamInfo.isUserTeam, awayTeamInfo.teamTID, awayTeamInfo.teamName, awayTeamInfo.userEmblemTID);

        this.SetHomeTeam(homeTeamInfo.isUserTeam, homeTeamInfo.teamTID, homeTeamInfo.teamName, homeTeamInfo.userEmblemTID);

        List<int> holdAway = new List<int>();
        List<int> holdHome = new List<int>();
        this.gameResult.awayTeamRecord.GatherHoldPitcherIDs(ref holdAway);
        this.gameResult.homeTeamRecord.GatherHoldPitcherIDs(ref holdHome);

        MatchResult awayResult = MatchResult.Win;
        if (0 == this.gameResult.awayDeltaScore)
        {
            // On a tie the result is Lose only when the tiebreak winner is the side opposite the
            // user's team; otherwise it stays Win. Example: HR 1-1 and hits 6-8 make Home the
            // winner, so an away user sees Lose.
            FieldType type = GetWinner_Champ(this.gameResult.gameSituation);
            if (type == FieldType.Away && homeTeamInfo.isUserTeam)
            {
                awayResult = MatchResult.Lose;
            }
            else if (type == FieldType.Home && awayTeamInfo.isUserTeam)
            {
                awayResult = MatchResult.Lose;
            }
        }
        else if (this.gameResult.loseUserID == Singleton<UserInfo>.Inst.accountID)
        {
            awayResult = MatchResult.Lose;
        }

        // As in SetResult, a tie leaves both hold lines empty even though the tiebreak picked a
        // winner.
        List<int> holdW, holdL;
        if (0 > this.gameResult.awayDeltaScore)
        {
            holdW = holdAway;
            holdL = holdHome;
        }
        else if (0 < this.gameResult.awayDeltaScore)
        {
            holdW = holdHome;
            holdL = holdAway;
        }
        else
        {
            holdW = new List<int>();
            holdL = new List<int>();
        }

        this.SetPitcher(awayResult, this.gameResult.winPitcherTID,
            this.gameResult.losePitcherTID);
        UIUtil.SetText(this.text_HoldSave_Win,
            this.GetTextHoldSave(true, this.gameResult.savePitcherTID, ref holdW));
        UIUtil.SetText(this.text_HoldSave_Lose,
            this.GetTextHoldSave(false, 0, ref holdL));

        this.SetScore(this.gameResult.gameScore);
        this.SetAwayRecord(this.gameResult.gameSituation);
        this.SetHomeRecord(this.gameResult.gameSituation);

        this.SetRuns(this.gameResult.gameScore.awayRecord.runs,
            this.gameResult.gameScore.homeRecord.runs);
    }

    /// <summary>
    /// Applies one side's identity: ownership markers, team unit visuals, name, mode-specific
    /// my-team tag and emblem. SetHomeTeam mirrors it for the home fields.
    /// </summary>
    void SetAwayTeam(bool myTeam, int teamTID, string name, int emblemTID)
    {
        for (int i = 0; i < this.go_MY_A.Length; i++)
        {
            UIUtil.SetActive(this.go_MY_A[i], myTeam);
        }

        for (int i = 0; i < this.unit_TeamA.Length; i++)
        {
            this.unit_TeamA[i].Apply(TeamUnit.Build(teamTID));
        }

        UIUtil.SetText(this.text_UserName_A, name);

        SetImageMyTeam(image_AwayMyTeam, myTeam);
        SetUserEmblem(image_AwayEmblem, emblemTID);
    }

    void SetHomeTeam(bool myTeam, int teamTID, string name, int emblemTID)
    {
        for (int i = 0; i < this.go_MY_H.Length; i++)
        {
            UIUtil.SetActive(this.go_MY_H[i], myTeam);
        }

        for (int i = 0; i < this.unit_TeamH.Length; i++)
        {
            this.unit_TeamH[i].Apply(TeamUnit.Build(teamTID));
        }

        UIUtil.SetText(this.text_UserName_H, name);

        SetImageMyTeam(image_HomeMyTeam, myTeam);
        SetUserEmblem(image_HomeEmblem, emblemTID);
    }

    /// <summary>
    /// Exactly one of the Win, Lose and Draw images is shown. On Draw both pitcher names become a
    /// dash; otherwise each TID is turned into a player name.
    /// </summary>
    void SetPitcher(MatchResult state, int winID, int loseID)
    {
        UIUtil.SetActive(this.image_Win, state == MatchResult.Win);
        UIUtil.SetActive(this.image_Lose, state == MatchResult.Lose);
        UIUtil.SetActive(this.image_Draw, state == MatchResult.Draw);
        if (MatchResult.Draw == state)
        {
            UIUtil.SetText(this.text_PitcherW, "-");
            UIUtil.SetText(this.text_PitcherL, "-");
        }
        else
        {
            UIUtil.SetText(this.text_PitcherW, Manage.Utility.GetPlayerNameText(winID));
            UIUtil.SetText(this.text_PitcherL, Manage.Utility.GetPlayerNameText(loseID));
        }
    }

    /// <summary>
    /// The format is chosen by hold count (several, one, none) and by whether a save is shown,
    /// which needs win true and a positive saveID. With several holds only the first is named and
    /// the rest are passed as a count: holds {7,9,12} with save 30 give format 920145 with name(7),
    /// 2, name(30). No holds and no save give an empty string. The list is only read.
    /// </summary>
    string GetTextHoldSave(bool win, int saveID, ref List<int> listHold)
    {
        string ret;

        if (1 < listHold.Count)
        {
            if (win && 0 < saveID)
            {
                ret = Manage.Utility.GetStringFormat(920145, Manage.Utility.GetPlayerNameText(listHold[0]),
                    listHold.Count - 1, Manage.Utility.GetPlayerNameText(saveID));
            }
            else
            {
                ret = Manage.Utility.GetStringFormat(920146, Manage.Utility.GetPlayerNameText(listHold[0]),
                    listHold.Count - 1);
            }
        }
        else if (1 == listHold.Count)
        {
            if (win && 0 < saveID)
            {
                ret = Manage.Utility.GetStringFormat(920147, Manage.Utility.GetPlayerNameText(listHold[0]),
                    Manage.Utility.GetPlayerNameText(saveID));
            }
            else
            {
                ret = Manage.Utility.GetStringFormat(920148, Manage.Utility.GetPlayerNameText(listHold[0]));
            }
        }
        else
        {
            if (win && 0 < saveID)
            {
                ret = Manage.Utility.GetStringFormat(920149, Manage.Utility.GetPlayerNameText(saveID));
            }
            else
            {
                ret = string.Empty;
            }
        }

        return ret;
    }

    /// <summary>
    /// Away cells fill for every inning up to the current one, since the away side bats in the Top
    /// half; home cells fill for earlier innings, and for the current one only in its Bottom half.
    /// Example: inning 9, Top half shows away innings 1-9 but home 1-8, with a dash in home's
    /// ninth. Later cells up to Config.gameMaxInning show a dash.
    /// </summary>
    void SetScore(GameScoreboard gameScore)
    {
        for (int i = 0; i < Config.gameMaxInning; i++)
        {
            if (1 + i <= gameScore.inning)
            {
                UIUtil.SetText(this.text_AwayScore[i], gameScore.GetInningScore(1 + i, true).ToString());
            }
            else
            {
                UIUtil.SetText(this.text_AwayScore[i], "-");
            }
        }
        for (int i = 0; i < Config.gameMaxInning; i++)
        {
            if (1 + i < gameScore.inning ||
                (1 + i == gameScore.inning && gameScore.inningType == InningType.Bottom))
            {
                UIUtil.SetText(this.text_HomeScore[i], gameScore.GetInningScore(1 + i, false).ToString());
            }
            else
            {
                UIUtil.SetText(this.text_HomeScore[i], "-");
            }
        }

        if (null != this.scrollSnap)
        {
            this.scrollSnap.ChangePage(0);
        }
    }

    void SetRuns(int scoreA, int scoreH)
    {
        UIUtil.SetText(this.text_AwayRuns, scoreA.ToString());
        UIUtil.SetText(this.text_HomeRuns, scoreH.ToString());
    }

    /// <summary>
    /// Away batting events come from Top innings. Hits add up the HIT, HIT_2B, HIT_3B and HR
    /// entries, so a home run counts in both the hit bar and the home-run bar. The strikeout bar
    /// reads Bottom innings, so it counts strikeouts recorded while the home side batted.
    /// </summary>
    void SetAwayRecord(GameSituation situation)
    {
        int hitCount = 0;
        List<GameSituationInfo> records = situation.GetListByType(GameSituationType.HIT, InningType.Top);
        hitCount = hitCount + records.Count;
        records = situation.GetListByType(GameSituationType.HIT_2B, InningType.Top);
        hitCount = hitCount + records.Count;
        records = situation.GetListByType(GameSituationType.HIT_3B, InningType.Top);
        hitCount = hitCount + records.Count;
        records = situation.GetListByType(GameSituationType.HR, InningType.Top);
        hitCount = hitCount + records.Count;
        this.graph_Hits_A.SetValue(this.graphMin, this.graphMax, hitCount);

        records.Clear();
        records = situation.GetListByType(GameSituationType.HR, InningType.Top);
        this.graph_Homeruns_A.SetValue(this.graphMin, this.graphMax, records.Count);

        records.Clear();
        records = situation.GetListByType(GameSituationType.SB, InningType.Top);
        this.graph_Steals_A.SetValue(this.graphMin, this.graphMax, records.Count);

        records.Clear();
        records = situation.GetListByType(GameSituationType.SO, InningType.Bottom);
        this.graph_StrikeOut_A.SetValue(this.graphMin, this.graphMax, records.Count);

        records.Clear();
        records = situation.GetListByType(GameSituationType.GDP, InningType.Top);
        this.graph_DoublePlay_A.SetValue(this.graphMin, this.graphMax, records.Count);

        records.Clear();
        records = situation.GetListByType(GameSituationType.E, InningType.Top);
        this.graph_Errors_A.SetValue(this.graphMin, this.graphMax, records.Count);
    }

    /// <summary>
    /// Mirrors SetAwayRecord with the inning halves swapped; the home strikeout bar reads Top
    /// innings.
    /// </summary>
    void SetHomeRecord(GameSituation situation)
    {
        int hitCount = 0;
        List<GameSituationInfo> records = situation.GetListByType(GameSituationType.HIT, InningType.Bottom);
        hitCount = hitCount + records.Count;
        records = situation.GetListByType(GameSituationType.HIT_2B, InningType.Bottom);
        hitCount = hitCount + records.Count;
        records = situation.GetListByType(GameSituationType.HIT_3B, InningType.Bottom);
        hitCount = hitCount + records.Count;
        records = situation.GetListByType(GameSituationType.HR, InningType.Bottom);
        hitCount = hitCount + records.Count;
        this.graph_Hits_H.SetValue(this.graphMin, this.graphMax, hitCount);

        records.Clear();
        records = situation.GetListByType(GameSituationType.HR, InningType.Bottom);
        this.graph_Homeruns_H.SetValue(this.graphMin, this.graphMax, records.Count);

        records.Clear();
        records = situation.GetListByType(GameSituationType.SB, InningType.Bottom);
        this.graph_Steals_H.SetValue(this.graphMin, this.graphMax, records.Count);

        records.Clear();
        records = situation.GetListByType(GameSituationType.SO, InningType.Top);
        this.graph_StrikeOut_H.SetValue(this.graphMin, this.graphMax, records.Count);

        records.Clear();
        records = situation.GetListByType(GameSituationType.GDP, InningType.Bottom);
        this.graph_DoublePlay_H.SetValue(this.graphMin, this.graphMax, records.Count);

        records.Clear();
        records = situation.GetListByType(GameSituationType.E, InningType.Bottom);
        this.graph_Errors_H.SetValue(this.graphMin, this.graphMax, records.Count);
    }

    public void OnClickSNS()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
        MessageBoxUI.Open(MsgType.Ok, 900200);
    }

    /// <summary>
    /// The panel is activated before the null check, so with no stored result it opens unfilled.
    /// Otherwise it gets the away record; SetMainRecord receives true here and false from the home
    /// handler.
    /// </summary>
    public void OnClickOpenAwayRecordUI()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
        this.ActiveMatchResult_RecordUI();
        if (null == this.gameResult)
        {
            return;
        }
        this.matchResult_RecordUI.SetMainRecord(true, this.gameResult.gameSituation, this.gameResult.awayTeamRecord);
        this.matchResult_RecordUI.Apply(this.gameResult, this.gameResult.awayTeamRecord);
    }

    public void OnClickOpenHomeRecordUI()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
        this.ActiveMatchResult_RecordUI();
        if (null == this.gameResult)
        {
            return;
        }
        this.matchResult_RecordUI.SetMainRecord(false, this.gameResult.gameSituation, this.gameResult.homeTeamRecord);
        this.matchResult_RecordUI.Apply(this.gameResult, this.gameResult.homeTeamRecord);
    }

    /// <summary>
    /// Only hides the panel; the reference from Init is kept for the next open.
    /// </summary>
    public void OnClickCloseRecordUI()
    {
        this.InactiveMatchResult_RecordUI();
    }

    /// <summary>
    /// A null image is ignored and a non-user side hides the tag. Otherwise GameData.matchMode
    /// picks the sprite: MyClub uses the club-season atlas, every other mode the quick-match atlas,
    /// and the image is hidden if the atlas fails to load.
    /// </summary>
    void SetImageMyTeam(Image image, bool isMyTeam)
    {
        if (null == image)
        {
            return;
        }

        if (false == isMyTeam)
        {
            UIUtil.SetActive(image, false);
            return;
        }

        var gameMode = GameData.matchMode;
        switch (gameMode)
        {
            case GameMode.MyClub:
                SpriteAtlas atlasMyClub = Singleton<AssetManager>.Inst.LoadAssetRes<SpriteAtlas>(
                    RESOURCE_TYPE.UI, "UIAtlas", string.Empty, "MyClubSeason");
                if (null != atlasMyClub)
                {
                    UIUtil.SetActive(image, true);
                    UIUtil.SetImage(image, atlasMyClub, "MC_SS_MARK_CLUB");
                }
                else
                {
                    UIUtil.SetActive(image, false);
                }
                break;
            default:
                SpriteAtlas atlasQuickMatch = Singleton<AssetManager>.Inst.LoadAssetRes<SpriteAtlas>(
                    RESOURCE_TYPE.UI, "UIAtlas", string.Empty, "QuickMatch");
                if (null != atlasQuickMatch)
                {
                    UIUtil.SetActive(image, true);
                    UIUtil.SetImage(image, atlasQuickMatch, "S_TAG_002");
                }
                else
                {
                    UIUtil.SetActive(image, false);
                }
                break;
        }
    }

    void SetUserEmblem(Image image, int emblemTID)
    {
        UIUtil.SetImage(image, Manage.Emblem.Utility.GetUserEmblem(emblemTID));
    }

    /// <summary>
    /// Champ 모드에서 홈 or 어웨이 승자를 얻는다.(홈런 숫자 -> 안타 숫자 -> 승부를 결정할 경우 어웨이 팀 승리)
    /// </summary>
    FieldType GetWinner_Champ(GameSituation situation)
    {
        // HR체크
        int hr_A = GetHRCount(FieldType.Away, situation);
        int hr_H = GetHRCount(FieldType.Home, situation);

        if (hr_A != hr_H)
            return (hr_A > hr_H ? FieldType.Away : FieldType.Home);

        // HIT체크
        int hit_A = GetHITCount(FieldType.Away, situation);
        int hit_H = GetHITCount(FieldType.Home, situation);

        if (hit_A != hit_H)
            return (hit_A > hit_H ? FieldType.Away : FieldType.Home);

        // SO체크
        int so_A = GetSOCount(FieldType.Away, situation);
        int so_H = GetSOCount(FieldType.Home, situation);

        // The last step compares strikeouts recorded in each side's own batting half; fewer wins
        // and a tie goes to Away. Example: HR 2-2, hits 8-8, strikeouts 5-4 gives Home.
        return (so_A <= so_H ? FieldType.Away : FieldType.Home);
    }

    //
    // 홈런 카운트
    //
    int GetHRCount(FieldType field, GameSituation situation)
    {
        // The Top half is away batting and the Bottom half home batting; a null list counts as
        // zero.
        InningType innType = (FieldType.Away == field ? InningType.Top : InningType.Bottom);

        List<GameSituationInfo> records = situation.GetListByType(GameSituationType.HR, innType);

        return (null == records ? 0 : records.Count);
    }

    //
    // HIT 카운트 (HIT  + HIT_2B + HIT_3B + HR)
    //
    int GetHITCount(FieldType field, GameSituation situation)
    {
        // This is the same total the hit bars show, so the tiebreak agrees with the graphs.
        InningType innType = (FieldType.Away == field ? InningType.Top : InningType.Bottom);

        List<GameSituationInfo> records;
        int hitCount = 0;

        records = situation.GetListByType(GameSituationType.HIT, innType);
        hitCount = hitCount + records.Count;

        records = situation.GetListByType(GameSituationType.HIT_2B, innType);
        hitCount = hitCount + records.Count;

        records = situation.GetListByType(GameSituationType.HIT_3B, innType);
        hitCount = hitCount + records.Count;

        records = situation.GetListByType(GameSituationType.HR, innType);
        hitCount = hitCount + records.Count;

        return hitCount;
    }

    //
    // SO 카운트
    //
    int GetSOCount(FieldType field, GameSituation situation)
    {
        // Reads the side's own batting half, unlike the strikeout bars, which read the opposite
        // half.
        InningType innType = (FieldType.Away == field ? InningType.Top : InningType.Bottom);

        List<GameSituationInfo> records = situation.GetListByType(GameSituationType.SO, innType);

        return (null == records ? 0 : records.Count);
    }

    /// <summary>
    /// Slot indexes for the UI manager; Max sets how many base slots Init registers.
    /// </summary>
    public enum UIType
    {
        ResultRecord = 0,
        Max = 1,
    }
}
