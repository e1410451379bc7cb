/*
 * Fills the shared match-start panel for a championship match. Both teams' emblems and two lineup
 * totals each are read through the championship match data. The panel's start button is relayed to
 * onMatchStart, which the owning scene assigns. Init must run before Apply, because Apply does
 * nothing until the panel exists.
 */
using System;
using UnityEngine;

public class EventModeChampionshipMatchStartSceneUI : UIBase
{
    private MatchStartUI matchStartUI { get; set; } = null;

    private EventModeManager eventModeMgr { get { return EventModeManager.Inst; } }
    private EventMode.ChampionshipManager champMgr { get { return EventModeManager.Inst.champMgr; } }
    /// <summary>
    /// Each access goes through EventModeManager.Inst, so the match data always comes from the
    /// current championship manager.
    /// </summary>
    private Match.DataManager matchMgr { get { return EventModeManager.Inst.champMgr.matchMgr; } }

    public Action onMatchStart { get; set; } = null;

    //----------------------------------------------------------

    public override void Init()
    {
        base.Init();

        // The start UI is loaded only once per instance and reused on later Init calls; Load leaves
        // its Init to the caller (its set-up info is made there).
        if (null == matchStartUI) { matchStartUI = MatchStartUI.Load(gameObject); }
        if (null != matchStartUI) { matchStartUI.Init(); }
    }

	public void Apply()
	{
        if (null != matchStartUI)
        {
            // The set-info object comes from the panel itself, is filled here, then passed back in
            // to Apply.
            MatchStartUI.SetInfo setInfoData = matchStartUI.GetSetInfo();
            Match.TeamInfo awayInfo = matchMgr.teamMgr.awayTeam;
            Match.TeamInfo homeInfo = matchMgr.teamMgr.homeTeam;

            setInfoData.topDataTitle = Manage.Utility.GetString(950058);
            setInfoData.botDataTitle = Manage.Utility.GetString(950059);
            // GetLineupTotalOverall(true) fills the top row (title 950058) and
            // GetLineupTotalOverall(false) the bottom row (title 950059).
            int overall = awayInfo.GetLineupTotalOverall(true);
            int Potential = awayInfo.GetLineupTotalOverall(false);
            setInfoData.awayEmblem = Manage.Emblem.Utility.GetUserEmblem(awayInfo.userEmblemTID);
            setInfoData.awayTopData = overall.ToString();
            setInfoData.awayBotData = Potential.ToString();

            // The same two locals are reused for the home team once the away values have been
            // turned into strings.
            overall = homeInfo.GetLineupTotalOverall(true);
            Potential = homeInfo.GetLineupTotalOverall(false);
            setInfoData.homeEmblem = Manage.Emblem.Utility.GetUserEmblem(homeInfo.userEmblemTID);
            setInfoData.homeTopData = overall.ToString();
            setInfoData.homeBotData = Potential.ToString();
            // The panel calls this class's handler, which in turn calls the scene's onMatchStart.
            setInfoData.onMatchStart = OnMatchStart;

            matchStartUI.Apply(matchMgr, setInfoData);
        }
	}

    #region EventHandler : UI -----------------------

    private void OnMatchStart()
    {
        // If the scene has not assigned a callback, the start press does nothing.
        if (onMatchStart != null)
        {
            onMatchStart();
        }
    }
    #endregion
}
