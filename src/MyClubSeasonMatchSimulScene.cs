/*
 * Simulates the rest of the current postseason series locally when the sub-scene is entered, then
 * reports the series and its starting round to the server. If the simulation is refused or any
 * step fails, Enter logs an error and pauses the editor.
 */
using UnityEngine;
using LeagueSeason;

public class MyClubSeasonMatchSimulScene : MyClubSubScene
{
    public MyClubSeasonMatchSimulScene(MyClubScene root, MyClubSubScene.Type type, bool bRootScene, bool bBackScene) : base(root, type, bRootScene, bBackScene) { }


    private LeagueSeason.ScheduleManager scheduleMgr { get { return seasonMgr.scheduleMgr; } }

    public override void Enter()
    {
        base.Enter();

        if (!OnFinishPostSeasonSeries(scheduleMgr.seriesType))
        {
            Debug.LogErrorFormat("!!!--ERROR--!!! {0}", scheduleMgr.seriesType);
            Debug.Break();
        }
    }

    public override void Exit()
    {
        base.Exit();

    }

    /// <summary>
    /// Returns true without changing scenes.
    /// </summary>
    public override bool Back()
    {
        return true;
    }


    public void Refresh()
    {
    }

    #region >> Finish
    /// <summary>
    /// Refuses when the postseason is invalid, already ended for this series, or the series is not
    /// enabled. Otherwise it plays round after round, with an increasing round number passed to
    /// Reset, until the series ends. Any failed step returns false without contacting the server.
    /// The round number from before the loop is what gets sent.
    /// </summary>
    private bool OnFinishPostSeasonSeries(SeriesType seriesType)
    {
        if (!scheduleMgr.postSeason.isValid)
            return false;

        if (scheduleMgr.postSeason.IsSeriesEnding(seriesType))
            return false;

        if (!scheduleMgr.postSeason.IsSeriesEnable(seriesType))
            return false;

        int originRoundNumber = scheduleMgr.scheduleInfo.roundNumber;
        int applyRoundNumber = scheduleMgr.scheduleInfo.roundNumber;
        while (!scheduleMgr.postSeason.IsSeriesEnding(seriesType))
        {
            scheduleMgr.Reset(seriesType, applyRoundNumber++);

            if (!scheduleMgr.ApplyNextRound())
                return false;

            if (!scheduleMgr.ApplyRoundFinish(false, true))
                return false;

            if (!scheduleMgr.ApplyRoundResult())
                return false;
        }

        sceneProtocol.OnSend_R_SEASON_POSTSEASON_SIMULATION(seriesType, originRoundNumber);


        return true;
    }
    #endregion
}
