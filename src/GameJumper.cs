/*
 * Lets the player skip in-match presentation states with a left mouse click, but only after a
 * delay set for each state. Initialize creates the delay timer and must run before Update or
 * SetSkipDelayTime. SetSkipDelayTime reads the current state's delay from IngameDirectionInfoTBL
 * and starts the timer when that delay is positive. Update counts the time and, once it has
 * passed, turns each click into OnSkip. OnSkip picks the next state by play module: single modes
 * change state locally, network modes mostly report a match status to the server instead, and
 * highlight modes walk the highlight lineup states.
 */
using UnityEngine;

public class GameJumper
{
    /// <summary>
    /// Every OnSkip call sets this true, even when no state change follows; SetSkipState is the
    /// only other writer.
    /// </summary>
    public bool isSkip { get; private set; }
    /// <summary>
    /// Seconds the timer must exceed before clicks count; it stays 0 until SetSkipDelayTime first
    /// runs.
    /// </summary>
    public float delayTime { get; private set; }

    /// <summary>
    /// Created in Initialize. While Active, clicks are ignored, and Update clears Active once Time
    /// passes delayTime.
    /// </summary>
    private CustomTimer delayTimer { get; set; }

    /// <summary>
    /// Read through Match.Instance on every access, so it follows whatever game manager is current.
    /// </summary>
    private Match.GameManager gameMgr { get { return Match.Instance.gameMgr; } }
    private Match.MatchProtocol matchProtocol { get { return Match.Instance.matchProtocol; } }

    public void Initialize()
    {
        // delayTime is still 0 here, so the wait ends on the first Update where the timer's Time
        // is above 0.
        delayTimer = new CustomTimer();
        delayTimer.Active = true;
    }

    public void SetSkipDelayTime()
    {
        delayTime = GetDelayTime();

        // Only a positive delay reactivates the timer. States with no table entry give 0, which
        // leaves the timer's Active value as it was, so a skip may be accepted at once.
        if (0.0f < delayTime)
        {
            delayTimer.Active = true;
        }
    }

    public void Update()
    {
        // Two phases: while active, time accumulates and no input is read. Once inactive, every
        // left click calls OnSkip, so repeated clicks can step through several states in turn.
        if (delayTimer.Active)
        {
            delayTimer.AddDeltaTime();
            // The test is strictly greater. With delayTime 1.5, a Time of exactly 1.5 still
            // blocks, and the first frame past it unlocks.
            if (delayTimer.Time > delayTime)
            {
                delayTimer.Active = false;
            }
        }
        else
        {
            if (Input.GetMouseButtonDown(0))
            {
                OnSkip();
            }
        }
    }

    public void SetSkipState(bool bSkip)
    {
        isSkip = bSkip;
    }

    private bool OnSkip()
    {
        Match.GameStateType currState = gameMgr.GetGameState();
        // Max stands for no local transition here; it is replaced only when a module handler
        // returns a real state.
        Match.GameStateType nextState = Match.GameStateType.Max;

        isSkip = true;

        switch (gameMgr.curModuleType)
        {
            case Match.PlayModuleType.SinglePlay:
            case Match.PlayModuleType.SingleView:
            case Match.PlayModuleType.SingleDailyExInning:
            case Match.PlayModuleType.SingleWeeklyExInning:
                nextState = OnSingleSkip(currState);
                break;

            case Match.PlayModuleType.NetPlay:
            case Match.PlayModuleType.NetView:
                nextState = OnNetworkSkip(currState);
                break;

            case Match.PlayModuleType.SingleHighlight:
            case Match.PlayModuleType.NetHighlight:
                nextState = OnHighlightSkip(currState);
                break;

            // Home-run race modules, like any module not listed, keep Max, so only isSkip changes.
            case Match.PlayModuleType.SingleDailyHomerunRace:
            case Match.PlayModuleType.SingleWeeklyHomerunRace:
                break;
        }

        // Network handlers often return Max after sending a status message, so no local state is
        // set for them here.
        if (Match.GameStateType.Max != nextState)
        {
            gameMgr.SetGameState(nextState, false);
        }

        return true;
    }

    /// <summary>
    /// Maps each presentation state to its skip delay in IngameDirectionInfoTBL. Any other state,
    /// such as Ready2Hit, yields 0.
    /// </summary>
    private float GetDelayTime()
    {
        switch (gameMgr.GetGameState())
        {
            case Match.GameStateType.MatchInfo:
                return IngameDirectionInfoTBL.GetSkipDelayTime(IngameDirectionInfo.DirectionMatchInfoTime);

            case Match.GameStateType.StadiumInfo:
                return IngameDirectionInfoTBL.GetSkipDelayTime(IngameDirectionInfo.DirectionStadiumInfoTime);

            case Match.GameStateType.CasterInfo:
                return IngameDirectionInfoTBL.GetSkipDelayTime(IngameDirectionInfo.DirectionCasterInfoTime);

            case Match.GameStateType.WeatherInfo:
                return IngameDirectionInfoTBL.GetSkipDelayTime(IngameDirectionInfo.DirectionWeatherInfoTime);

            case Match.GameStateType.PreviousInfo:
                return IngameDirectionInfoTBL.GetSkipDelayTime(IngameDirectionInfo.DirectionPreviousInfoTime);

            case Match.GameStateType.DefenseLineupInfo:
                return IngameDirectionInfoTBL.GetSkipDelayTime(IngameDirectionInfo.DirectionDefenseLineupInfoTime);

            case Match.GameStateType.PitcherAdmission:
                return IngameDirectionInfoTBL.GetSkipDelayTime(IngameDirectionInfo.DirectionPitcherAdmissionTime);

            case Match.GameStateType.AttackLineupInfo:
                return IngameDirectionInfoTBL.GetSkipDelayTime(IngameDirectionInfo.DirectionAttackLineupInfoTime);

            case Match.GameStateType.BatterAdmission:
                return IngameDirectionInfoTBL.GetSkipDelayTime(IngameDirectionInfo.DirectionBatterAdmissionTime);

            case Match.GameStateType.HomeRun:
                return IngameDirectionInfoTBL.GetSkipDelayTime(IngameDirectionInfo.DirectionHomerunTime);

            case Match.GameStateType.Score:
                return IngameDirectionInfoTBL.GetSkipDelayTime(IngameDirectionInfo.DirectionScoreTime);

            case Match.GameStateType.ChangeInning:
                return IngameDirectionInfoTBL.GetSkipDelayTime(IngameDirectionInfo.DirectionChangeInningTime);

            case Match.GameStateType.ChangePlayer:
                return IngameDirectionInfoTBL.GetSkipDelayTime(IngameDirectionInfo.DirectionChangePlayerTime);

            case Match.GameStateType.Pause:
                return IngameDirectionInfoTBL.GetSkipDelayTime(IngameDirectionInfo.DirectionPauseTime);

            case Match.GameStateType.GameEnd:
                return IngameDirectionInfoTBL.GetSkipDelayTime(IngameDirectionInfo.DirectionGameEndTime);

            case Match.GameStateType.GameExit:
                return IngameDirectionInfoTBL.GetSkipDelayTime(IngameDirectionInfo.DirectionGameExitTime);
        }

        return 0.0f;
    }

    /// <summary>
    /// Returns the state a single-play skip jumps to. All five intro states go straight to
    /// DefenseLineupInfo, and the chain then runs through pitcher admission, attack lineup and
    /// batter admission to Ready2Hit. For example, skipping during WeatherInfo yields
    /// DefenseLineupInfo. States without a case, such as Score or MissionGamePlayInfo, return Max
    /// and cause no change.
    /// </summary>
    private Match.GameStateType OnSingleSkip(Match.GameStateType currState)
    {
        Match.GameStateType nextState = Match.GameStateType.Max;

        switch (currState)
        {
            case Match.GameStateType.MatchInfo:
            case Match.GameStateType.StadiumInfo:
            case Match.GameStateType.CasterInfo:
            case Match.GameStateType.WeatherInfo:
            case Match.GameStateType.PreviousInfo:
                nextState = Match.GameStateType.DefenseLineupInfo;
                break;

            case Match.GameStateType.DefenseLineupInfo:
                nextState = Match.GameStateType.PitcherAdmission;
                break;

            case Match.GameStateType.PitcherAdmission:
                nextState = Match.GameStateType.AttackLineupInfo;
                break;

            case Match.GameStateType.AttackLineupInfo:
                // The mission info state is inserted only when a mission exists and is in use; a
                // null gameMission falls through to BatterAdmission.
                if (Match.Instance.dataMgr.gameMission != null && Match.Instance.dataMgr.gameMission.isUseMission)
                    nextState = Match.GameStateType.MissionGamePlayInfo;
                else
                    nextState = Match.GameStateType.BatterAdmission;
                break;

            case Match.GameStateType.BatterAdmission:
                nextState = Match.GameStateType.Ready2Hit;
                break;

            case Match.GameStateType.ChangeInning:
                nextState = Match.GameStateType.ChangeInningEnd;
                break;

            case Match.GameStateType.ChangePlayer:
                nextState = Match.GameStateType.Ready2Hit;
                break;

            case Match.GameStateType.HomeRun:
                nextState = Match.GameStateType.Score;
                break;
        }

        return nextState;
    }

    /// <summary>
    /// Follows the same intro chain as OnSingleSkip up to AttackLineupInfo. Later steps send an
    /// N_MATCH_STATUS message through matchProtocol and return Max instead of setting a state. Only
    /// the intro states, the lineup and pitcher steps, the mission branch and ChangeInning produce
    /// a local transition.
    /// </summary>
    private Match.GameStateType OnNetworkSkip(Match.GameStateType currState)
    {
        Match.GameStateType nextState = Match.GameStateType.Max;

        switch (currState)
        {
            case Match.GameStateType.MatchInfo:
            case Match.GameStateType.StadiumInfo:
            case Match.GameStateType.CasterInfo:
            case Match.GameStateType.WeatherInfo:
            case Match.GameStateType.PreviousInfo:
                nextState = Match.GameStateType.DefenseLineupInfo;
                break;

            case Match.GameStateType.DefenseLineupInfo:
                nextState = Match.GameStateType.PitcherAdmission;
                break;

            case Match.GameStateType.PitcherAdmission:
                nextState = Match.GameStateType.AttackLineupInfo;
                break;

            case Match.GameStateType.AttackLineupInfo:
                // Without an active mission the intro is reported complete here. With one, the
                // mission info state runs first, and skipping that state reports IntroComplete.
                if (Match.Instance.dataMgr.gameMission != null && Match.Instance.dataMgr.gameMission.isUseMission)
                    nextState = Match.GameStateType.MissionGamePlayInfo;
                else
                    matchProtocol.OnSend_N_MATCH_STATUS(Match.MatchStatus.IntroComplete);
                break;

            case Match.GameStateType.MissionGamePlayInfo:
                matchProtocol.OnSend_N_MATCH_STATUS(Match.MatchStatus.IntroComplete);
                break;

            case Match.GameStateType.BatterAdmission:
                matchProtocol.OnSend_N_MATCH_STATUS(Match.MatchStatus.BatterAdmissionComplete);
                break;

            case Match.GameStateType.ChangeInning:
                nextState = Match.GameStateType.ChangeInningEnd;
                break;

            case Match.GameStateType.ChangePlayer:
                matchProtocol.OnSend_N_MATCH_STATUS(Match.MatchStatus.ChangePlayerComplete);
                break;

            case Match.GameStateType.HomeRun:
                // A skipped home run reports InPlayEnd, rather than moving to Score as single play
                // does.
                matchProtocol.OnSend_N_MATCH_STATUS(Match.MatchStatus.InPlayEnd);
                break;
        }

        return nextState;
    }

    /// <summary>
    /// Highlight modes replace the lineup and admission chain with four highlight states. An intro
    /// state goes to HighlightAwayLineup, then HighlightAwayPitcher, HighlightHomeLineup,
    /// HighlightHomePitcher and finally BatterAdmission. Any other state returns Max.
    /// </summary>
    private Match.GameStateType OnHighlightSkip(Match.GameStateType currState)
    {
        Match.GameStateType nextState = Match.GameStateType.Max;

        switch (currState)
        {
            case Match.GameStateType.MatchInfo:
            case Match.GameStateType.StadiumInfo:
            case Match.GameStateType.CasterInfo:
            case Match.GameStateType.WeatherInfo:
            case Match.GameStateType.PreviousInfo:
                nextState = Match.GameStateType.HighlightAwayLineup;
                break;

            case Match.GameStateType.HighlightAwayLineup:
                nextState = Match.GameStateType.HighlightAwayPitcher;
                break;

            case Match.GameStateType.HighlightAwayPitcher:
                nextState = Match.GameStateType.HighlightHomeLineup;
                break;

            case Match.GameStateType.HighlightHomeLineup:
                nextState = Match.GameStateType.HighlightHomePitcher;
                break;

            case Match.GameStateType.HighlightHomePitcher:
                nextState = Match.GameStateType.BatterAdmission;
                break;
        }

        return nextState;
    }
}
