/*
 * A singleton that owns league-mode state: the league settings, fame info and a schedule manager,
 * through which team, schedule, progress and match state are read. Initialize creates each part
 * only if it is missing and marks creation as in progress. CleanUp clears the parts but keeps
 * them, while Destroy clears and drops them. After Destroy, Initialize must run again before any
 * property backed by scheduleMgr is read. League money is read and written through the UserInfo
 * singleton. LeaguePlayerSelecter is a static stub whose SelectPlayer returns null.
 */
using System;
using UnityEngine;

using Manage;

using Match;
using LeagueSeason;
using League;
using SetInfo = League.SetInfo;
using Team = LeagueSeason.Team;
using TeamManager = LeagueSeason.TeamManager;

public class LeagueManager : Singleton<LeagueManager>
{
    #region Properties
    public SetInfo leagueInfo { get; private set; }
    public FameInfo fameInfo { get; private set; }

    /// <summary>
    /// Properties that forward to scheduleMgr throw a NullReferenceException while it is null, as
    /// before Initialize or after Destroy.
    /// </summary>
    public ScheduleInfo scheduleInfo { get { return ( scheduleMgr.scheduleInfo ); } }
    public ScheduleManager scheduleMgr { get; private set; }

    public TeamManager teamMgr { get { return ( scheduleMgr.teamMgr ); } }

    public long leagueMoney { get { return( Singleton<UserInfo>.Inst.GetMoney(MoneyType.League) ); } }

    public CreateState createState { get; private set; }
    public LoadState   loadState   { get; private set; }
    public ProgressState leagueState { get { return (scheduleMgr.progressState); } }
    public MatchState    matchState  { get { return (scheduleMgr.matchState); } }
    public bool isCreate { get { return (createState != CreateState.NotCreate); } }
    public bool isLoadComplete { get; private set; }

    public Team userTeam   { get { return (scheduleMgr.userTeam); } }
    public Roster userRoster { get { return (scheduleMgr.userRoster); } }
    /// <summary>
    /// Reads 0 when there is no league info, unlike the properties backed by scheduleMgr.
    /// </summary>
    public int userTeamTID  { get { return (leagueInfo == null ? 0 : leagueInfo.leagueTeamTID); } }
    #endregion

    #region Manager Control
    /// <summary>
    /// Sets creation to NowCreate and load to BaseInfo and clears the load-complete flag on every
    /// call. Existing league info, schedule manager and fame info are kept, so a repeated call does
    /// not reset them.
    /// </summary>
    public void Initialize()
    {
        createState = CreateState.NowCreate;
        loadState   = LoadState.BaseInfo;
        isLoadComplete = false;

        if (leagueInfo == null) {
            leagueInfo = new SetInfo(LeagueType.Normal, 0, 0 );
        }
        if (scheduleMgr == null) {
            scheduleMgr = new ScheduleManager();
            // Sets up the schedule manager for league mode with a new scheduler and point
            // calculator.
            scheduleMgr.Initialize(GameMode.League, new Scheduler(), new PosPointCalculator());
        }
        if( fameInfo == null ) {
            fameInfo = new FameInfo();
            fameInfo.Initialize();
        }

        Log("Complete initialize !!");
        return;
    }
    /// <summary>
    /// Leaves isLoadComplete as it was, unlike Initialize and CleanUp.
    /// </summary>
    public void Destroy()
    {
        createState = CreateState.NotCreate;
        loadState   = LoadState.BaseInfo;
        if (leagueInfo != null) {
            leagueInfo.Clear();
            leagueInfo = null;
        }
        if (scheduleMgr != null) {
            scheduleMgr.Destroy();
            scheduleMgr = null;
        }
        if (fameInfo != null) {
            fameInfo.Destroy();
            fameInfo = null;
        }
        return;
    }
    /// <summary>
    /// Unlike Destroy, this keeps createState, loadState and every object reference.
    /// </summary>
    public void CleanUp()
    {
        isLoadComplete = false;
        if (leagueInfo != null) {
            leagueInfo.Clear();
        }
        if (scheduleMgr != null) {
            scheduleMgr.CleanUp();
        }
        if (fameInfo != null) {
            fameInfo.Clear();
        }
        return;
    }

    public void OnState(ProgressState _state)
    {
        // leagueState is read before the change, so the log shows old and new progress states.
        Log("Change league state. {0} -> {1}", leagueState, _state);
        scheduleMgr.OnProgressState(_state);
        return;
    }
    public void OnLoadState(LoadState _state)
    {
        Log("Change league state. {0} -> {1}", leagueState, _state);
        loadState = _state;
        return;
    }
    public void OnMatchState(MatchState _state)
    {
        scheduleMgr.OnMatchState(_state);
        return;
    }

    /// <summary>
    /// NowCreate and WasCreated both record in game settings that a league was started; any other
    /// state only stores the value.
    /// </summary>
    public void OnCreateState(CreateState state)
    {
        createState = state;
        switch(createState)
        {
            case CreateState.NowCreate:
            case CreateState.WasCreated:
                GameSetting.UpdateSetting(SettingType.LeagueStart, true);
                break;
        }
        return;
    }
    public void SetLoadComplete(bool bComplete) { isLoadComplete = bComplete; }
    #endregion

    #region Convert
    /// <summary>
    /// Unknown play types map to 0, the same byte as Play. View (a game switched to watching) is 3,
    /// so a continued game comes back watching.
    /// </summary>
    public static byte ConvertPlayTypeToByte(PlayType pType)
    {
        switch (pType) {
        case PlayType.Play:         return 0;
        case PlayType.Highlight:    return 1;
        case PlayType.Quick:        return 2;
        case PlayType.View:         return 3;
        }
        return 0;
    }
    /// <summary>
    /// Bytes other than 0-3 fall back to Play, so a round trip through ConvertPlayTypeToByte is
    /// stable for the four known types.
    /// </summary>
    public static PlayType ConvertByteToPlayType(byte btType)
    {
        switch (btType) {
        case 0: return PlayType.Play;
        case 1: return PlayType.Highlight;
        case 2: return PlayType.Quick;
        case 3: return PlayType.View;
        }
        return PlayType.Play;
    }
    #endregion

    #region League Money
    /// <summary>
    /// Replaces the league money balance outright, while AddLeagueMoney passes the given amount to
    /// AddMoney.
    /// </summary>
    public void SetLeagueMoney(long value)
    {
        Singleton<UserInfo>.Inst.SetMoney(MoneyType.League, value);
    }

    public void AddLeagueMoney(long value)
    {
        Singleton<UserInfo>.Inst.AddMoney(MoneyType.League, value);
    }
    #endregion

    #region Log
    /// <summary>
    /// Tags each message with the manager's name; the warning and error variants differ only in log
    /// level.
    /// </summary>
    private void Log(string logMsg, params object[] args)
    {
        Debug.LogFormat("[League::LeagueManager] {0}", string.Format(logMsg, args));
        return;
    }
    private void LogWarning(string logMsg, params object[] args)
    {
        Debug.LogWarningFormat("[League::LeagueManager] {0}", string.Format(logMsg, args));
        return;
    }
    private void LogError(string logMsg, params object[] args)
    {
        Debug.LogErrorFormat("[League::LeagueManager] {0}", string.Format(logMsg, args));
        return;
    }
    #endregion
}

public static class LeaguePlayerSelecter
{
    public static void Start() { return; }
    public static void End() { return; }
    public static PlayerBase SelectPlayer()
    {
        return null;
    }
}
