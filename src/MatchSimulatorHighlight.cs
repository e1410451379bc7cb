/*
 * Runs the match simulation in a mode that buffers each play of a half-inning and can hand those
 * plays back one at a time as a highlight. OnSituation appends a HighlightSimulData per play and,
 * until one qualifies, asks OnHighlight whether the half-inning deserves a replay. With a
 * qualifying buffer, CalcOffence returns _HIGHLIGHT at three outs or game end, GameUpdate calls
 * PlayHighlight on that result, and each later GameUpdate call drops the entry GetSimulationData
 * exposed. At inning change RecordingSituationData writes the buffer into the game record and
 * EndHighlight closes the replay.
 */
using Gong.Mechanism;
using Mechanism = Gong.Mechanism;
using Match;
using System;
using System.Collections.Generic;
using UnityEngine;

public class MatchSimulatorHighlight : MatchSimulator
{
    /// <summary>
    /// Buffered plays of the current half-inning in call order; index 0 is the entry
    /// GetSimulationData returns.
    /// </summary>
    List<HighlightSimulData> lstHighlightData;
    /// <summary>
    /// True from PlayHighlight or ContinueHighlight until EndHighlight; while set, steals and
    /// runner outs are skipped and CalcOffence returns _HIGHLIGHT after each play.
    /// </summary>
    bool playingHighlight = false;
    /// <summary>
    /// Set once OnHighlight accepts a play and cleared by PlayHighlight; lets CalcOffence return
    /// _HIGHLIGHT at three outs or game end.
    /// </summary>
    bool playableHighlight = false;

    public override void Initialize(GameManager gm, SimulatorType type)
    {
        base.Initialize(gm, type);
        // OnSituation, ExceptHighLightScene and RecordingSituationData use this list without a
        // null check, so Initialize must run before them.
        lstHighlightData = new List<HighlightSimulData>();
    }

    public override SimulationTurnResult GameUpdate()
    {
        if (null != lstHighlightData && 0 < lstHighlightData.Count)
        {
            //이닝이 끝나지 않았으면 하이라이트 데이터를 지움
            if(gameInfo.outCount < 3)
            {
                // Example: with 3 entries, the next two calls return _HIGHLIGHT with 2 then 1
                // left, and the third empties the list and goes on simulating.
                lstHighlightData.RemoveAt(0);

                if (0 < lstHighlightData.Count)
                {
                    return SimulationTurnResult._HIGHLIGHT;
                }
            }
            else
            {
                lstHighlightData.Clear();
            }
        }

        if (!playingHighlight)
        {
            // Refreshed only outside a replay, so the value RecordingSituationData writes back is
            // the score from before PlayHighlight reset the state.
            inningScore = gameInfo.inningScore;
        }

        SimulationTurnResult result = SimulationTurnResult._NONE;

        // Steps at most 1000 turns, stopping early on _HIGHLIGHT, _GAME_END or _INNING_CHANGE;
        // otherwise the last step's result is returned.
        for (int i = 0; i < 1000; i++)
        {
            GameUpdate(out result);

            if (result == SimulationTurnResult._HIGHLIGHT)
            {
                PlayHighlight();
                break;
            }
            else if (result == SimulationTurnResult._GAME_END || result == SimulationTurnResult._INNING_CHANGE)
            {
                break;
            }
        }

        return result;
    }

    public override HighlightSimulData GetSimulationData()
    {
        // Null when nothing is buffered, otherwise the head entry without removing it.
        if (null == lstHighlightData || 0 >= lstHighlightData.Count)
        {
            return null;
        }

        return lstHighlightData[0];
    }

    protected override void PlayHighlight()
    {
        // The guard keeps a second _HIGHLIGHT result from resetting counts and filtering the
        // buffer again mid-replay.
        if (playingHighlight)
        {
            return;
        }

        playingHighlight = true;
        playableHighlight = false;

        addRunnerOutCount = 0;
        consecutiveSO = 0;

        outRunnerList.Clear();
        Mechanism.Instance.EVENT_MANAGER.OnEvent_Offense(OFFENSE_EVENT_TYPE.ClearRunner, -1);
        gameInfo.SetOutCount(0);
        // The strike and ball counts are reset for the replay.
        gameInfo.SetStrikeCount(0);
        gameInfo.SetBallCount(0);

        ExceptHighLightScene();
    }

    void ExceptHighLightScene()
    {
        for (int i = 0; i < lstHighlightData.Count; i++)
        {
            switch (lstHighlightData[i].situation)
            {
                case GameSituationType.SB:
                case GameSituationType.PKO:
                case GameSituationType.CS:
                case GameSituationType.OOB:
                case GameSituationType.E:
                    // Decrementing i re-checks the index the next element shifts into: [SB, CS, H]
                    // removes SB, then CS at index 0, and keeps H.
                    lstHighlightData.RemoveAt(i--);
                    continue;
            }
        }
    }

	public override void ContinueHighlight()
    {
        playingHighlight = true;
    }

    protected override void EndHighlight()
    {
        playingHighlight = false;
    }

    protected override void SetRunnerOut(E_PLAYER_POSITION role)
    {
        if (playingHighlight)
        {
            return;
        }

        // During a replay no runner out is applied; otherwise the base behavior runs.
        base.SetRunnerOut(role);
    }

    protected override SimulationTurnResult CalcOffence()
    {
        ++turnCount;
        simResult = SimulationResult._NONE;

        SimulationTurnResult simulationResult = SimulationTurnResult._NONE;

        if (gameInfo.IsGameEnd())
        {
            // Returning before CalcError and the game-end log defers them to a later call once the
            // buffer is empty or playableHighlight is cleared.
            if (playableHighlight && null != lstHighlightData && 0 < lstHighlightData.Count)
            {
                return SimulationTurnResult._HIGHLIGHT;
            }

            CalcError();

            SimulationLog(SimulationTurnResult._GAME_END);
            return SimulationTurnResult._GAME_END;
        }

        if (3 <= gameInfo.outCount)
        {
            if (playableHighlight && null != lstHighlightData && 0 < lstHighlightData.Count)
            {
                return SimulationTurnResult._HIGHLIGHT;
            }

            SimulationLog(SimulationTurnResult._INNING_CHANGE);
            return SimulationTurnResult._INNING_CHANGE;
        }

        CalcPlayerChange();
        ResetTurn();

        batter.playerAttribute.RefreshAttributes();
        pitcher.playerAttribute.RefreshAttributes();

        runner1B = gameMgr.playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_1B);
        runner2B = gameMgr.playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_2B);
        runner3B = gameMgr.playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_3B);

        // A steal attempt replaces Execute for this turn, and bSteal then passes false to
        // CalcAITurnEnd.
        if (OnStealBase())
        {
            bSteal = true;
        }
        else
        {
            Execute();
        }

        OnSituation(simResult);

        // In Highlight mode recording is deferred to RecordingSituationData.
        if (simulatorType != SimulatorType.Highlight)
        {
            Recording(simResult);
        }

        // During a replay the turn ends here, skipping CalcAITurnEnd.
        if (playingHighlight)
        {
            return SimulationTurnResult._HIGHLIGHT;
        }

        simulationResult = CalcAITurnEnd(!bSteal);
        SimulationLog(simulationResult);
        return simulationResult;
    }

    protected override void OnSimulationTurnResult_InningChange()
    {
        // Buffered plays are written and the replay closed before the base handler runs, so they
        // use the team and inning state as it stands before that handler.
        RecordingSituationData();
        EndHighlight();
        base.OnSimulationTurnResult_InningChange();
    }

    protected override bool OnStealBase()
    {
        if (playingHighlight)
        {
            return false;
        }

        return base.OnStealBase();
    }

    /// <summary>
    /// Checks run in order and the first that passes wins; each table value of 1 enables its rule,
    /// and during a replay every play qualifies.
    /// </summary>
    protected bool OnHighlight(GameSituationType type)
    {
        if (playingHighlight)
        {
            return true;
        }

        //Scoring
        if (HighlightDefineTBL.GetData(HighlightDefineType.Scoring) == 1)
        {
            if (0 < GetScore() || 0 < gameInfo.inningScore)
            {
                return true;
            }
        }

        //ScoringPosition
        if (HighlightDefineTBL.GetData(HighlightDefineType.ScoringPosition) == 1)
        {
            if (null != runner2B || null != runner3B)
            {
                return true;
            }
        }

        //MatchEndInning
        if (HighlightDefineTBL.GetData(HighlightDefineType.MatchEndInning) == 1 && gameInfo.gameScore.IsGameEnd(3))
        {
            return true;
        }

        //ConsecutiveSO
        if (type == GameSituationType.SO)
        {
            // Strikeouts are counted only when no earlier check returned; PlayHighlight and
            // RecordingSituationData reset the count.
            consecutiveSO += 1;
        }

        // This threshold has no enable flag; a table value of 0 or less passes on every call that
        // reaches it.
        if (HighlightDefineTBL.GetData(HighlightDefineType.ConsecutiveSO) <= consecutiveSO)
        {
            return true;
        }

        //DoublePlay
        if (type == GameSituationType.GDP)
        {
            int score = 0;

            // score is the batting side's lead: Top with away 2, home 5 gives -3, which meets a
            // DoublePlayLosingScore of 3 through -score.
            if (gameInfo.inningType == Match.InningType.Top)
            {
                score = gameInfo.gameScore.awayScore - gameInfo.gameScore.homeScore;
            }
            else
            {
                score = gameInfo.gameScore.homeScore - gameInfo.gameScore.awayScore;
            }

            if (HighlightDefineTBL.GetData(HighlightDefineType.DoublePlayWinningScore) <= score)
            {
                return true;
            }

            if (HighlightDefineTBL.GetData(HighlightDefineType.DoublePlayLosingScore) <= -score)
            {
                return true;
            }
        }

        //DefaultHightlight
        if (3 <= (gameInfo.outCount + outRunnerList.Count))
        {
            // Once outs plus pending runner outs reach three, the batting team's Overall scales
            // DefaultHighlightPer: Overall 80 with a value of 50 gives 40, passed to
            // CheckRandomPer100.
            float teamValue = (gameInfo.inningType == Match.InningType.Top ? gameMgr.awayTeam.Overall : gameMgr.homeTeam.Overall);
            float per = (teamValue / 100) * HighlightDefineTBL.GetData(HighlightDefineType.DefaultHighlightPer);

            if(MatchUtility.CheckRandomPer100(per))
            {
                return true;
            }
        }

        return false;
    }

    protected override void OnSituation(GameSituationType type, Player player, int extraValue = 0)
    {
        // The pitch count is computed in both modes. Highlight mode stores it and applies the
        // stored pitch count when recording later.
        int pitchingCount = CalcPitchCount(type);

        if (simulatorType == SimulatorType.Highlight)
        {
            // Once a play qualifies, the rest of the half-inning is buffered without further
            // checks.
            if (!playingHighlight && !playableHighlight)
            {
                playableHighlight = OnHighlight(type);
            }

            HighlightSimulData data = new HighlightSimulData();
            data.batterIndex = player.slotIndex;
            data.extraValue = extraValue;
            data.simResult = simResult;
            data.situation = type;
            data.pitchingCount = pitchingCount;
            data.strikeCount = gameInfo.strikeCount;
            data.ballCount = gameInfo.ballCount;
            data.outCount = gameInfo.outCount;
            lstHighlightData.Add(data);
        }
        else
        {
            // Outside Highlight mode the pitch count is applied at once, and GameRecorder is told
            // only when the user's team is attacking or defending.
            pitcher.IncPitchCount(pitchingCount);

            if (attackTeam.isMyTeam || defenseTeam.isMyTeam)
            {
                GameRecorder.OnSituation(type, player, extraValue);
            }
        }
    }

    public void RecordingSituationData()
    {
        // An empty buffer returns early, also skipping the runner-out flush and the inning score
        // write.
        if (0 >= lstHighlightData.Count)
        {
            return;
        }

        // Runner outs counted during buffering are credited to the defending pitcher here, then
        // the counters reset.
        for (int i = 0; i < addRunnerOutCount; i++)
        {
            GameRecorder.OnRunnerOut(defenseTeam.pitcher);
        }

        addRunnerOutCount = 0;
        consecutiveSO = 0;

        gameInfo.gameScore.SetInningScore(gameInfo.inning, gameInfo.inningType, inningScore);
        inningScore = 0;

        int curBattingOrder = attackTeam.curBattingOrder;

        for (int i = 0; i < lstHighlightData.Count; ++i)
        {
            // Each entry's batterIndex becomes the batting order so Recording sees that batter;
            // the saved order is restored afterwards.
            attackTeam.SetBattingOrder(lstHighlightData[i].batterIndex);

            Recording(lstHighlightData[i].simResult);
            // The pitch count is taken from the pitchingCount field stored with each play.
            pitcher.IncPitchCount(lstHighlightData[i].pitchingCount);

			if (attackTeam.isMyTeam || defenseTeam.isMyTeam)
			{
                GameRecorder.OnSituation(lstHighlightData[i].situation, attackTeam.FindBatterByIndex(lstHighlightData[i].batterIndex), lstHighlightData[i].extraValue);
			}
        }

        attackTeam.SetBattingOrder(curBattingOrder);

        lstHighlightData.Clear();
    }
}
