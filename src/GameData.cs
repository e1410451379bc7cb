/*
 * Holds the current match mode, its submode and the DataManager owned by that mode's manager
 * singleton. OnMatchMode must be called whenever the mode changes; it stores both modes and picks
 * the data manager from the matching singleton, then logs an error if none was set.
 */
using UnityEngine;

using Match;

/// <summary>
/// 게임 정보를  관리하는 클래스.
/// </summary>
public static class GameData
{
    /// <summary>
    /// 경기 모드 설정
    /// </summary>
    public static GameMode matchMode
    {
        get;
        private set;
    }

    /// <summary>
    /// 경기 서브 모드 설정
    /// </summary>
    public static Match.GameSubMode matchSubMode
    {
        get;
        private set;
    }

    /// <summary>
    /// 매치 데이터 관리자
    /// </summary>
    public static DataManager matchDataMgr
    {
        get;
        private set;
    }

    /// <summary>
    /// 게임 모드가 바뀌면 호출해주어야 한다.
    /// </summary>
    public static void OnMatchMode(GameMode gMode, GameSubMode sMode = GameSubMode.None)
    {
        // Logs the old mode before the assignments below overwrite it.
        Debug.LogFormat("[GAME MODE] Match.GameMode change! ({0} > {1}-{2})", matchMode, gMode, sMode);

        matchMode = gMode;
        matchSubMode = sMode;

        // Mode and submode pairs without a case leave matchDataMgr at its previous value rather
        // than clearing it. For example, MyClub with a submode other than Versus or Season keeps
        // the manager from the earlier mode.
        switch (matchMode)
        {
            case Match.GameMode.QuickMatch:
                {
                    matchDataMgr = Singleton<QuickMatchManager>.Inst.matchDataMgr;
                }
                break;
            case Match.GameMode.MyClub:
                {
                    switch (sMode)
                    {
                        case GameSubMode.MyClub_Versus: matchDataMgr = Singleton<MyClubManager>.Inst.versus.matchDataMgr; break;
                        case GameSubMode.MyClub_Season: matchDataMgr = Singleton<MyClubManager>.Inst.season.scheduleMgr.matchDataMgr; break;
                    }
                }
                break;
            case Match.GameMode.League:
                {
                    matchDataMgr = Singleton<LeagueManager>.Inst.scheduleMgr.matchDataMgr;
                }
                break;
            case Match.GameMode.EventMatch:
                {
                    // EventMatch sets a manager only for the champ submode; any other submode
                    // keeps the previous one.
                    if (sMode == GameSubMode.EventMatch_Champ)
                    {
                        matchDataMgr = Singleton<EventModeManager>.Inst.champMgr.matchMgr;
                    }
                }
                break;
            case Match.GameMode.Challenge:
                {
                    switch (sMode)
                    {
                        // Homerun race assigns nothing, so the previous manager remains and the
                        // null check below may not fire.
                        case GameSubMode.Challenge_Daily_HomerunRace: break;
                        case GameSubMode.Challenge_Daily_ExInning:
                            matchDataMgr = Singleton<ChallengeManager>.Inst.exInningMgr.matchDataMgr;
                            break;
                        case GameSubMode.Challenge_Weekly_ExInning:
                            matchDataMgr = Singleton<ChallengeManager>.Inst.exInningMgr.matchDataMgr;
                            break;
                    }
                }
                break;
            case Match.GameMode.Editor:
                {
                    // Editor clears the manager explicitly, so the check below always logs for
                    // Editor.
                    matchDataMgr = null;
                }
                break;
        }

        // The check only logs; the null stays assigned and is what callers read.
        if (matchDataMgr == null)
        {
            Debug.LogErrorFormat("[GAME MODE] Match.DataManager({0}) is null pointer.", matchMode);
        }
    }
}
