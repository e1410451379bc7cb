/*
 * Plays out a baseball game as a chain of dice-rolled turns instead of pitch-by-pitch play. Each
 * CalcOffence call either reports game end or inning change, or applies substitutions, sets up the
 * batter's actor, snapshots the runners, then resolves a steal attempt or an at-bat through
 * Execute. Every chance comes from LerpByStatGap, which turns a weighted stat gap into a rate
 * between two table values. Outcomes land in simResult, runner moves become AI target bases, and
 * outs wait in outRunnerList until CalcAITurnEnd applies them and adds the score. Initialize must
 * run first, and SimulatorType decides whether actors, runs and records are handled here or left
 * to the highlight path.
 */
using System.Collections.Generic;
using UnityEngine;
using Match;

public class MatchSimulator
{
    /// <summary>
    /// All team, player and game state is reached through this manager. The getters below read it
    /// again on every access, so after a substitution or a batting-order change, batter and pitcher
    /// already name the new players.
    /// </summary>
    protected GameManager gameMgr { get; set; }
    protected GameInfo gameInfo { get { return gameMgr.gameInfo; } }
    protected Team attackTeam { get { return gameMgr.attackTeam; } }
    protected Team defenseTeam { get { return gameMgr.defenseTeam; } }
    protected Player batter { get { return attackTeam.curBatter; } }
    protected Player pitcher { get { return defenseTeam.pitcher; } }
    protected Player catcher { get { return defenseTeam.catcher; } }
    /// <summary>
    /// The three runner fields are a snapshot taken at the start of each CalcOffence turn from the
    /// player manager. They keep naming the pre-play runners for the whole turn, which is why
    /// OnSituation, Recording and RecoredRuns can credit a runner who has just scored or been put
    /// out.
    /// </summary>
    protected Player runner1B { get; set; }
    protected Player runner2B { get; set; }
    protected Player runner3B { get; set; }
    /// <summary>
    /// Set when the current turn resolved a steal attempt instead of an at-bat. It survives until
    /// the next ResetTurn, which then skips the batter setup and the OnEnterAtBat record, so the
    /// same batter keeps his plate appearance. The inning change also clears it.
    /// </summary>
    protected bool bSteal;
    /// <summary>
    /// Outcome of the current turn. CalcOffence and ResetTurn set it to _NONE, the steal or at-bat
    /// code overwrites it, and GetScore, OnSituation and Recording all read it afterwards. A result
    /// left at _NONE scores nothing and records nothing.
    /// </summary>
    protected SimulationResult simResult;
    /// <summary>
    /// Counts CalcOffence calls, including the ones that only report game end or inning change.
    /// GameEndLog prints it.
    /// </summary>
    protected int turnCount;
    /// <summary>
    /// Players queued to be put out this turn. SetRunnerOut(role) fills it during the play and
    /// SetRunnerOut() drains it at turn end, so gameInfo.outCount does not change mid-play. It is
    /// created in Initialize, so every path needs Initialize to have run.
    /// </summary>
    protected List<Player> outRunnerList;
    /// <summary>
    /// Only incremented in highlight mode, once per non-batter out.
    /// </summary>
    protected int addRunnerOutCount;
    /// <summary>
    /// Highlight-mode run total for the inning. GameUpdate() loads it from gameInfo, and
    /// CalcAITurnEnd adds runs here instead of calling gameInfo.AddScore.
    /// </summary>
    protected int inningScore;
    protected int consecutiveSO;
    /// <summary>
    /// Stays Max until Initialize sets it. Max matches none of the Highlight, Quick or Replay cases
    /// in InitBatter or SetRunnerOut(), so in that state no batter actor is created and no runner
    /// out is recorded.
    /// </summary>
    protected SimulatorType simulatorType = SimulatorType.Max;
    public MatchSimulator() { }

    /// <summary>
    /// Snapshot a subclass can return from GetSimulationData. A batterIndex of -1 and a situation
    /// of Max are the unset defaults.
    /// </summary>
    public class HighlightSimulData
    {
        public SimulationResult simResult;
        public int pitchingCount;
        public int strikeCount;
        public int ballCount;
        public int outCount;
        public int extraValue;
        public int batterIndex = -1;
        public GameSituationType situation = GameSituationType.Max;
    }

    /// <summary>
    /// Generic form of the stat holders below, indexed by an enum. The constructor leaves stats
    /// null, so a caller must assign the array before calling GetStat or CalcStat. For a non-enum
    /// T, both return 0.
    /// </summary>
    public class SimulatorStat<T> where T : struct, System.IComparable, System.IConvertible, System.IFormattable
    {
        public float[] stats;
        public SimulatorStat()
        {

        }

        public float GetStat(T type)
        {
            // (int)(object) unboxes the enum to int, which only succeeds for an int-backed enum.
            return typeof(T).IsEnum ? stats[(int)(object)type] : 0f;
        }

        public float CalcStat(T type, float offset)
        {
            return typeof(T).IsEnum ? stats[(int)(object)type] * offset : 0f;
        }
    }

    /// <summary>
    /// Nine batter stats in the fixed order GetBatterStat writes them by raw index. The SimStat_B
    /// values that Execute and the hit code read must line up with that order. CalcStat scales one
    /// stat by a weight; for example, contact 70 with weight 0.6 gives 42.
    /// </summary>
    public class SimulatorStat_B
    {
        public float[] stats;
        public SimulatorStat_B()
        {
            stats = new float[9];
        }

        public float GetStat(SimStat_B type)
        {
            return stats[(int)type];
        }

        public float CalcStat(SimStat_B type, float offset)
        {
            return stats[(int)type] * offset;
        }
    }

    /// <summary>
    /// Seven pitcher stats in the order GetPitcherStat writes them, read back through SimStat_P.
    /// </summary>
    public class SimulatorStat_P
    {
        public float[] stats;
        /// <summary>
        /// The one pitch drawn at random for this at-bat. Slots 5 and 6 hold that pitch's velocity
        /// and movement.
        /// </summary>
        public int pitchTID;
        public SimulatorStat_P()
        {
            stats = new float[7];
        }

        public float GetStat(SimStat_P type)
        {
            return stats[(int)type];
        }

        public float CalcStat(SimStat_P type, float offset)
        {
            return stats[(int)type] * offset;
        }
    }

    /// <summary>
    /// Six fielding averages in the order GetDefenderStat writes them, read back through SimStat_D.
    /// </summary>
    public class SimulatorStat_D
    {
        public float[] stats;
        public SimulatorStat_D()
        {
            stats = new float[6];
        }

        public float GetStat(SimStat_D type)
        {
            return stats[(int)type];
        }

        public float CalcStat(SimStat_D type, float offset)
        {
            return stats[(int)type] * offset;
        }
    }


    /// <summary>
    /// Must run before Play, GameStart or any turn. It binds the game manager that every getter
    /// reads, fixes the simulator mode and creates the out queue.
    /// </summary>
    public virtual void Initialize(GameManager gm, SimulatorType type)
    {
        gameMgr = gm;
        simulatorType = type;
        outRunnerList = new List<Player>();
    }


    /// <summary>
    /// Runs a whole game. Each GameUpdate is one turn, and the loop stops on _GAME_END or after
    /// 1000 turns, whichever comes first. GameFinish runs in both cases.
    /// </summary>
    public virtual void Play()
    {
        GameStart();

        SimulationTurnResult nTurnResult = SimulationTurnResult._NONE;
        for (int index = 0; index < 1000; ++index)
        {
            GameUpdate(out nTurnResult);
            
            if (nTurnResult == SimulationTurnResult._GAME_END)
            {
                break;
            }
        }

        GameFinish();
    }


    /// <summary>
    /// Builds fielder actors for both teams (skipped in highlight mode) before the recorder is told
    /// the game has started.
    /// </summary>
    public virtual void GameStart()
    {
        InitDefender();
        GameRecorder.OnGameStart();
    }

    /// <summary>
    /// Runs turns until the inning changes, the game ends or a turn reports _HIGHLIGHT, capped at
    /// 1000 turns. It returns the turn result that stopped it. The CalcOffence shown here never
    /// returns _HIGHLIGHT.
    /// </summary>
    public virtual SimulationTurnResult GameUpdate()
    {
        // Reloads the highlight-mode run tally from gameInfo, so CalcAITurnEnd adds to the stored
        // inning total.
        inningScore = gameInfo.inningScore;

        SimulationTurnResult result = SimulationTurnResult._NONE;
        for (int index = 0; index < 1000; ++index)
        {
            GameUpdate(out result);

            if (result == SimulationTurnResult._GAME_END || result == SimulationTurnResult._INNING_CHANGE || result == SimulationTurnResult._HIGHLIGHT)
            {
                break;
            }
        }

        return result;
    }

    /// <summary>
    /// One turn: CalcOffence decides the play, then the result picks the follow-up. _STEAL_BASE and
    /// _GAME_END have no case, so after a steal no batting-order step happens and the same batter
    /// stays up.
    /// </summary>
    public virtual void GameUpdate(out SimulationTurnResult result)
    {
        result = CalcOffence();
        switch (result)
        {
            case SimulationTurnResult._INNING_CHANGE:
                OnSimulationTurnResult_InningChange();
                break;
            // A scoring at-bat also ends the plate appearance, so _SCORE advances the batting
            // order just like _NEXT_BATTER.
            case SimulationTurnResult._NEXT_BATTER:
            case SimulationTurnResult._SCORE:
                OnSimulationTurnResult_NextBatter();
                break;
        }

		// Besides the static GameRecorder calls, the game manager's own gameRecorder, when set, is
		// told to update the score after each turn.
		if (gameMgr.gameRecorder != null) {
			gameMgr.gameRecorder.ChangeScore ();
		}

    }

    /// <summary>
    /// Closes the record first, then lets the match data manager gather the final result from the
    /// game manager.
    /// </summary>
    public virtual void GameFinish()
    {
        GameRecorder.OnGameEnd();		
		Match.Instance.dataMgr.gameResult.GatherBy (gameMgr);
    }
    
    //재생 작업 처리부
    protected virtual void PlayHighlight() { }

    /// <summary>
    /// These hooks and GetSimulationData are empty here and only act if overridden.
    /// </summary>
    public virtual void ContinueHighlight() { }

    protected virtual void EndHighlight() { }

    /// <summary>
    /// 이벤트 타이밍 시점에 등장한 플레이어 정보(시뮬 처리 결과로 플레이어 정보나 하이라이트 액터가 재셋팅될 수 있으니 주의)
    /// </summary>
    public virtual HighlightSimulData GetSimulationData() { return null; }

    /// <summary>
    /// Outside highlight mode, creates an actor for every fielder of both teams. The attacking
    /// side's fielders get actors too, and the inning change calls this again after the sides
    /// switch.
    /// </summary>
    protected void InitDefender()
    {
        // In highlight mode the player manager builds the actors instead (see CalcPlayerChange),
        // so nothing is created here.
        if (simulatorType == SimulatorType.Highlight)
        {
            return;
        }

        _InitDefender(this.defenseTeam);
        _InitDefender(this.attackTeam);
    }

    /// <summary>
    /// For each filled defensive slot, creates an actor at the converted position, binds it to the
    /// player and starts its AI. Empty slots are skipped, and a null team does nothing.
    /// </summary>
    protected void _InitDefender(Team team)
    {
        if (team == null)
        {
            return;
        }

        foreach (var elem in team.defender)
        {
            Player player = elem.Value;
            E_PLAYER_POSITION actorPosType = MatchUtility.ConvertPositionType(elem.Key);
            if (player == null)
            {
                continue;
            }

            // The pitcher's actor handedness comes from his pitching hand; every other fielder's
            // comes from his batting hand.
            bool usePitcherHand = elem.Key == PlayerPosition.P ? MatchUtility.IsLeftPitch(elem.Value.playerBase.pitcherHand) : MatchUtility.IsLeftHand(true, elem.Value.playerBase.batterHand);
            Gong.Mechanism.Actor actor = Gong.Mechanism.Instance.CreateActor(player.isHomeTeam, player.uniqueId, null, actorPosType, usePitcherHand, player.playerBase.pitcherHand, player.GetSpecialMotionName(actorPosType), player.uniformTID, player.playerBase.playerTID, player.playerBase.cardTID);
            elem.Value.Initialize(MatchUtility.ConvertPositionType(elem.Key), usePitcherHand, actor);
            Gong.Mechanism.Instance.SetupAI(actor);
        }
    }

    /// <summary>
    /// Creates the current batter's actor. Highlight mode hands this to the player manager, while
    /// Quick and Replay build it directly with batting handedness. Max creates nothing.
    /// </summary>
    protected void InitBatter()
    {
        switch (simulatorType)
        {
            case SimulatorType.Highlight:
                gameMgr.playerMgr.CreateBatter();
                break;
            case SimulatorType.Quick:
            case SimulatorType.Replay:
                {
                    bool isLeftHand = MatchUtility.IsLeftHand(false, batter.playerBase.batterHand);
                    Gong.Mechanism.Actor actor = Gong.Mechanism.Instance.CreateActor(batter.isHomeTeam, batter.uniqueId, null, E_PLAYER_POSITION.ePP_BATTER, isLeftHand, batter.playerBase.pitcherHand, batter.GetSpecialMotionName(E_PLAYER_POSITION.ePP_BATTER), batter.uniformTID, batter.playerBase.playerTID, batter.playerBase.cardTID);
                    Gong.Mechanism.Instance.SetupAI(actor);
                    batter.Initialize(E_PLAYER_POSITION.ePP_BATTER, isLeftHand, actor);
                    break;
                }
        }
    }

    /// <summary>
    /// Prepares the turn's batter unless the previous turn was a steal, then clears the per-turn
    /// state. bSteal is read before it is cleared, so a steal turn's flag is what keeps the batter
    /// setup and OnEnterAtBat from repeating.
    /// </summary>
    protected void ResetTurn()
    {
        if (bSteal == false)
        {
            // The first appearance of this player's actor builds it. Otherwise the existing actor
            // is moved back to the batter slot if it sits elsewhere, and its batting side is set
            // again.
            if (batter.isActorSetupDone() == false)
            {
                InitBatter();
            }
            else
            {
                if (batter.actorPosition != E_PLAYER_POSITION.ePP_BATTER)
                {
                    batter.SetActorPosition(E_PLAYER_POSITION.ePP_BATTER);
                }

                batter.SetupActorBatter(); //우타, 좌타 변경
            }

            Gong.Mechanism.Actor actor = Gong.Mechanism.Instance.GetActor(E_PLAYER_POSITION.ePP_BATTER);
            Gong.Mechanism.Instance.SetupAI(actor);
            // Without a model SetupAI resets no runner state: the batter starts at no base, so the turn's
            // end (a steal's, an out's) does not move him to the base he last ran to and his out counts once.
            actor.aiRunner.SetTargetBase(Gong.Mechanism.MBaseType.None, true);
            // Recorded once per plate appearance, since steal turns skip this block.
            GameRecorder.OnEnterAtBat(batter, pitcher);
        }

        simResult = SimulationResult._NONE;
        bSteal = false;
    }

    /// <summary>
    /// Queues the player in the given role to be put out at turn end. An empty base gives a null
    /// player and nothing is queued.
    /// </summary>
    protected virtual void SetRunnerOut(E_PLAYER_POSITION role)
    {
        Player player = null;
        switch (role)
        {
            case E_PLAYER_POSITION.ePP_BATTER:
                player = batter;
                break;
            case E_PLAYER_POSITION.ePP_RUNNER_1B:
                player = runner1B;
                break;
            case E_PLAYER_POSITION.ePP_RUNNER_2B:
                player = runner2B;
                break;
            case E_PLAYER_POSITION.ePP_RUNNER_3B:
                player = runner3B;
                break;
        }

        if (player == null)
        {
            return;
        }

        this.outRunnerList.Add(player);
    }

    /// <summary>
    /// Applies the queue: each entry adds one out to gameInfo, so a double play adds two. Runner
    /// outs (not the batter) are also counted or recorded according to the mode, and their AI
    /// target base is set to BaseH. Clearing the list keeps an out from being applied again next
    /// turn.
    /// </summary>
    protected void SetRunnerOut()
    {
        for (int index = 0; index < outRunnerList.Count; index++)
        {
            gameInfo.IncOutCount();

            // The batter's actor sits at ePP_BATTER during his own at-bat, so his out only adds to
            // the count.
            if (outRunnerList[index].actorPosition != E_PLAYER_POSITION.ePP_BATTER)
            {
                switch (this.simulatorType)
                {
                    case SimulatorType.Highlight:
                        addRunnerOutCount++;
                        break;
                    case SimulatorType.Quick:
                    case SimulatorType.Replay:
                        GameRecorder.OnRunnerOut(defenseTeam.pitcher);
                        break;
                }


                Gong.Mechanism.RunnerAI runner = Gong.Mechanism.Instance.GetRunner(outRunnerList[index].actorPosition);

                if (runner != null)
                {
                    runner.SetTargetBase(Gong.Mechanism.MBaseType.BaseH, false);
                }
            }
        }

        outRunnerList.Clear();
    }

    /// <summary>
    /// Turns base occupancy into one of eight states; for example, runners on first and third only
    /// give _13B_RUNNER. The branches cover all eight combinations, so the final return is only a
    /// fallback.
    /// </summary>
    protected SimulationRunnerInfo GetBaseOnRunnerState()
    {
        if (runner1B == null && runner2B == null && runner3B == null)
        {
            return SimulationRunnerInfo._NB_RUNNER;
        }
        else if (runner1B != null && runner2B == null && runner3B == null)
        {
            return SimulationRunnerInfo._1B_RUNNER;
        }
        else if (runner1B == null && runner2B != null && runner3B == null)
        {
            return SimulationRunnerInfo._2B_RUNNER;
        }
        else if (runner1B == null && runner2B == null && runner3B != null)
        {
            return SimulationRunnerInfo._3B_RUNNER;
        }
        else if (runner1B != null && runner2B != null && runner3B == null)
        {
            return SimulationRunnerInfo._12B_RUNNER;
        }
        else if (runner1B != null && runner2B == null && runner3B != null)
        {
            return SimulationRunnerInfo._13B_RUNNER;
        }
        else if (runner1B == null && runner2B != null && runner3B != null)
        {
            return SimulationRunnerInfo._23B_RUNNER;
        }
        else if (runner1B != null && runner2B != null && runner3B != null)
        {
            return SimulationRunnerInfo._AB_RUNNER;
        }

        return SimulationRunnerInfo._NB_RUNNER;
    }

    /// <summary>
    /// Runs scored this turn, read only from simResult; CalcAITurnEnd adds this to the score. The
    /// run-scoring double plays and the home steal count one, a grand slam counts four, and every
    /// result not listed scores 0.
    /// </summary>
    protected int GetScore()
    {
        switch (simResult)
        {
            case SimulationResult._BALLS_1POINT:
            case SimulationResult._HIT_1POINT:
            case SimulationResult._HIT_2BASE_1POINT:
            case SimulationResult._HIT_3BASE_1POINT:
            case SimulationResult._OUTFIELD_F_OUT_3BASE_2_HOME_1POINT:
            case SimulationResult._OUTFIELD_F_OUT_23BASE_2_3HOME_1POINT:
            case SimulationResult._INFIELD_B_OUT_3BASE_2_HOME_1POINT:
            case SimulationResult._INFIELD_B_2OUT_3BASE_2_HOME_1POINT:
            case SimulationResult._INFIELD_B_2OUT_23BASE_2_3HOME_1POINT:
            case SimulationResult._INFIELD_B_2OUT_13BASE_2_2HOME_1POINT:
            case SimulationResult._STEAL_3HBASE:
            case SimulationResult._HOMERUN_1RUNNER:
                return 1;
            case SimulationResult._HIT_2POINT:
            case SimulationResult._HIT_2BASE_2POINT:
            case SimulationResult._HIT_3BASE_2POINT:
            case SimulationResult._HOMERUN_2RUNNER:
                return 2;
            case SimulationResult._HIT_2BASE_3POINT:
            case SimulationResult._HIT_3BASE_3POINT:
            case SimulationResult._HOMERUN_3RUNNER:
                return 3;
            case SimulationResult._HOMERUN_4RUNNER:
                return 4;
        }

        return 0;
    }

    #region Function : Calc
    /// <summary>
    /// Runs when CalcOffence finds the game over and sets each team's error total. Each side's six
    /// listed fielders' D_STABILITY is averaged and passed, with the table's min and max, to
    /// MatchUtility.LerpByStat. The int cast drops the fraction, so 1.8 becomes 1 error, and a null
    /// fielder reads as minStatusLimit through GetStat.
    /// </summary>
    protected void CalcError()
    {
        float min = AISimulationDataTBL.GetData(AISimulationDataType.APM_ERROR_COUNT_MIN);
        float max = AISimulationDataTBL.GetData(AISimulationDataType.APM_ERROR_COUNT_MAX);
        PlayerPosition[] positions = { PlayerPosition.SS, PlayerPosition.SB, PlayerPosition.TB, PlayerPosition.LF, PlayerPosition.CF, PlayerPosition.RF };

        //원정팀 실책 수
        Team team = gameMgr.awayTeam;
        float stability = 0f;
        foreach (PlayerPosition position in positions)
        {
            stability += GetStat(team.defender[position], PlayerDetailStat.D_STABILITY);
        }
        stability /= positions.Length;
        int errors = (int)MatchUtility.LerpByStat(min, max, stability);
        gameInfo.gameScore.awayRecord.SetErrors(errors);

        //홈팀 실책 수
        team = gameMgr.homeTeam;
        stability = 0f;
        foreach (PlayerPosition position in positions)
        {
            stability += GetStat(team.defender[position], PlayerDetailStat.D_STABILITY);
        }
        stability /= positions.Length;
        errors = (int)MatchUtility.LerpByStat(min, max, stability);
        gameInfo.gameScore.homeRecord.SetErrors(errors);
    }

    /// <summary>
    /// 도루 시도 및 성공 여부 계산
    /// </summary>
    protected SimulationResult CalcStealBase()
    {
        // Picks at most one runner to attempt a steal, leading runner first: third if occupied,
        // else second when third is empty, else first when second is empty. Each attempt is two
        // rolls. The try chance uses the catcher's D_Throw minus the runner's running sense. The
        // success chance uses the catcher's D_Throw minus the average of the runner's running
        // sense and speed; for example, throw 70, sense 60 and speed 80 give a gap of 0. If a
        // runner on third does not try, first can still go when second is empty.
        float catcherThrow = GetStat(catcher, PlayerStat.D_Throw);

        if (runner3B != null) //3루 주자 홈스틸
        {
            float per = LerpByStatGap(AISimulationDataType.APM_STEAL_3BR_TRY_PER_MIN, AISimulationDataType.APM_STEAL_3BR_TRY_PER_MAX, catcherThrow - GetStat(runner3B, PlayerDetailStat.R_RunningSense));
            if (MatchUtility.CheckRandomPer100(per))
            {
                per = LerpByStatGap(AISimulationDataType.APM_STEAL_3BR_SUC_PER_MIN, AISimulationDataType.APM_STEAL_3BR_SUC_PER_MAX, catcherThrow - (GetStat(runner3B, PlayerDetailStat.R_RunningSense) * 0.5f + GetStat(runner3B, PlayerDetailStat.R_Speed) * 0.5f));
                if (MatchUtility.CheckRandomPer100(per))
                {
                    return SimulationResult._STEAL_3HBASE;
                }
                return SimulationResult._STEAL_3HBASE_FAIL;
            }
        }

        if (runner3B == null && runner2B != null) //2루 주자 3루 도루
        {
            float per = LerpByStatGap(AISimulationDataType.APM_STEAL_2BR_TRY_PER_MIN, AISimulationDataType.APM_STEAL_2BR_TRY_PER_MAX, catcherThrow - GetStat(runner2B, PlayerDetailStat.R_RunningSense));
            if (MatchUtility.CheckRandomPer100(per))
            {
                per = LerpByStatGap(AISimulationDataType.APM_STEAL_2BR_SUC_PER_MIN, AISimulationDataType.APM_STEAL_2BR_SUC_PER_MAX, catcherThrow - (GetStat(runner2B, PlayerDetailStat.R_RunningSense) * 0.5f + GetStat(runner2B, PlayerDetailStat.R_Speed) * 0.5f));
                if (MatchUtility.CheckRandomPer100(per))
                {
                    return SimulationResult._STEAL_23BASE;
                }
                return SimulationResult._STEAL_23BASE_FAIL;
            }
        }

        if (runner2B == null && runner1B != null) //1루 주자 2루 도루
        {
            float per = LerpByStatGap(AISimulationDataType.APM_STEAL_1BR_TRY_PER_MIN, AISimulationDataType.APM_STEAL_1BR_TRY_PER_MAX, catcherThrow - GetStat(runner1B, PlayerDetailStat.R_RunningSense));
            if (MatchUtility.CheckRandomPer100(per))
            {
                per = LerpByStatGap(AISimulationDataType.APM_STEAL_1BR_SUC_PER_MIN, AISimulationDataType.APM_STEAL_1BR_SUC_PER_MAX, catcherThrow - (GetStat(runner1B, PlayerDetailStat.R_RunningSense) * 0.5f + GetStat(runner1B, PlayerDetailStat.R_Speed) * 0.5f));
                if (MatchUtility.CheckRandomPer100(per))
                {
                    return SimulationResult._STEAL_12BASE;
                }
                return SimulationResult._STEAL_12BASE_FAIL;
            }
        }

        // No attempt: CalcOffence goes on to a normal at-bat.
        return SimulationResult._NONE;
    }

    protected virtual SimulationTurnResult CalcOffence()
    {
        turnCount++;
        simResult = SimulationResult._NONE;

        // Game end is checked before outs, so a turn that finishes the game reports _GAME_END and
        // computes errors instead of changing the inning.
        if (gameInfo.IsGameEnd())
        {
            CalcError();
            SimulationLog(SimulationTurnResult._GAME_END);
            return SimulationTurnResult._GAME_END;
        }

        // Outs queued by the previous turn were already applied in its CalcAITurnEnd, so three
        // outs here means the inning just ended. The inning change itself happens in GameUpdate.
        if (gameInfo.outCount >= 3)
        {
            SimulationLog(SimulationTurnResult._INNING_CHANGE);
            return SimulationTurnResult._INNING_CHANGE;
        }

        // Substitutions run before ResetTurn and the runner snapshot, so both read the teams after
        // any change.
        CalcPlayerChange();
        ResetTurn();
        batter.playerAttribute.RefreshAttributes();
        pitcher.playerAttribute.RefreshAttributes();

        // Snapshot of who is on base before the play. Everything later in the turn uses these
        // fields, not the live player manager.
        runner1B = gameMgr.playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_1B);
        runner2B = gameMgr.playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_2B);
        runner3B = gameMgr.playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_3B);

        // A steal attempt replaces the at-bat for this turn, and the batter's plate appearance
        // goes on next turn.
        if (OnStealBase())
        {
            bSteal = true;
        }
        else
        {
            Execute();
        }

        // Reporting comes before CalcAITurnEnd, so the batter and runner fields still name this
        // turn's players, and gameInfo's out count does not yet include this play's outs.
        OnSituation(simResult);
        Recording(simResult);

        // !bSteal tells CalcAITurnEnd whether this turn was an at-bat.
        SimulationTurnResult result = CalcAITurnEnd(!bSteal);
        SimulationLog(result);
        return result;
    }

    /// <summary>
    /// Closes a turn. Queued outs are applied first so outCount is current for the next turn. Runs
    /// are added to the game score except in highlight mode, where they build up in inningScore; a
    /// home steal's run too (GetScore gives it, Recording credits it to the runner). A steal turn
    /// always returns _STEAL_BASE, even when a home steal scores.
    /// </summary>
    protected SimulationTurnResult CalcAITurnEnd(bool bIncBatting)
    {
        SetRunnerOut();
        Gong.Mechanism.Instance.EVENT_MANAGER.OnEvent_Offense(Gong.Mechanism.OFFENSE_EVENT_TYPE.TurnEnd, -1);

        SimulationTurnResult result = SimulationTurnResult._NONE;
        int score = GetScore();
        // An at-bat always yields _SCORE or _NEXT_BATTER. For example, a bases-loaded walk gives
        // bIncBatting true and score 1, so the result is _SCORE.
        if (bIncBatting || score > 0)
        {
            if (score > 0)
            {
                if (simulatorType == SimulatorType.Highlight)
                {
                    inningScore += score;
                }
                else
                {
                    gameInfo.AddScore(score, InningType.Max);
                }
                result = SimulationTurnResult._SCORE;
            }
            else
            {
                result = SimulationTurnResult._NEXT_BATTER;
            }
        }
        if (!bIncBatting)
        {
            result = SimulationTurnResult._STEAL_BASE;
        }

        return result;
    }

    /// <summary>
    /// Asks GameAct for up to four substitutions in order (pitcher, pinch hitter, pinch runner,
    /// fielder) and applies each through ChangePlayer by card id. A change only counts when
    /// ChangePlayer accepts it. Only the batter and runner swaps are reported to GameRecorder.
    /// </summary>
    protected bool CalcPlayerChange()
    {
        bool isChanged = false;
        Player inPlayer = null;
        Player outPlayer = null;

        //투수 교체
        if (gameMgr.isAllStar)
        {
            inPlayer = GameAct.GetPitcherChange_AllStar(gameMgr);
        }
        else
        {
            inPlayer = GameAct.GetPitcherChange(gameMgr);
        }

        // The pitcher swap needs only an incoming player, because the outgoing one is the current
        // pitcher.
        if (inPlayer != null)
        {
            outPlayer = defenseTeam.pitcher;
            if (defenseTeam.ChangePlayer(outPlayer.cardTID, inPlayer.cardTID))
            {
                isChanged = true;
            }
        }

        //대타
        inPlayer = GameAct.GetBatterChange(gameMgr);
        if (inPlayer != null)
        {
            outPlayer = attackTeam.curBatter;
            if (attackTeam.ChangePlayer(outPlayer.cardTID, inPlayer.cardTID))
            {
                isChanged = true;
                GameRecorder.OnSituation(GameSituationType.CHANGE_OUT, outPlayer, 0);
                GameRecorder.OnSituation(GameSituationType.CHANGE_IN, inPlayer, 0);
            }
        }

        //대주자
        inPlayer = GameAct.GetRunnerChange(gameMgr, out outPlayer);
        // The runner and fielder swaps need both players; GameAct hands back the outgoing one
        // through the out parameter.
        if (inPlayer != null && outPlayer != null && attackTeam.ChangePlayer(outPlayer.cardTID, inPlayer.cardTID))
        {
            isChanged = true;
            GameRecorder.OnSituation(GameSituationType.CHANGE_OUT, outPlayer, 0);
            GameRecorder.OnSituation(GameSituationType.CHANGE_IN, inPlayer, 0);
        }

        //수비 교체
        inPlayer = GameAct.GetDefenderChange(gameMgr, out outPlayer);
        if (inPlayer != null && outPlayer != null && defenseTeam.ChangePlayer(outPlayer.cardTID, inPlayer.cardTID))
        {
            isChanged = true;
        }

        // In highlight mode, any accepted change rebuilds the scene. Every actor is deactivated,
        // the player manager recreates the pitcher, batter and fielders, the defense setup event
        // fires again and the game manager resets.
        if (isChanged && simulatorType == SimulatorType.Highlight)
        {
            Gong.Mechanism.Instance.SetAllActorActive(false, true);
            gameMgr.playerMgr.CreatePitcher();
            gameMgr.playerMgr.CreateBatter();
            gameMgr.playerMgr.CreateDefender();
            Gong.Mechanism.Instance.EVENT_MANAGER.OnEvent_Defense(Gong.Mechanism.DEFENSE_EVENT_TYPE.Setup, -1);
            gameMgr.OnReset();
        }

        return true;
    }

    /// <summary>
    /// 투구 수와 볼 카운트 계산
    /// </summary>
    protected int CalcPitchCount(GameSituationType type)
    {
        // Derives the pitch count and ball-strike count shown for a play. The base count is
        // round(default + pitchingConstant × contact / conversionConstant − (control + ballPower)
        // / contact) − 1. For example, values 5, 2 and 50 with contact 50, control 60 and
        // ballPower 40 give round(5 + 2 − 2) − 1 = 4.
        float defaultValue = HighlightDefineTBL.GetData(HighlightDefineType.DefaultValue);
        float pitchingConstant = HighlightDefineTBL.GetData(HighlightDefineType.PitchingConstant);
        float conversionConstant = HighlightDefineTBL.GetData(HighlightDefineType.ConversionConstant);
        float control = pitcher.playerAttribute.GetStat(PlayerStat.P_Control);
        float ballPower = pitcher.playerAttribute.GetStat(PlayerStat.P_BallPower);
        float contact = batter.playerAttribute.GetStat(PlayerStat.B_Contact);

        int pitchCount = Mathf.RoundToInt(defaultValue + pitchingConstant * (contact / conversionConstant) - (control + ballPower) / contact) - 1;
        // Strikes are an integer draw from 0 up to one less than the count, since Random.Range
        // excludes the top, and balls take the rest. Strikes are then capped at 2 and balls at 3,
        // so a count of 4 with a draw of 3 gives strikes 2 and balls 1. With a count of zero or
        // less, no strike is drawn and balls take the whole count.
        int strikeCount = pitchCount > 0 ? UnityEngine.Random.Range(0, pitchCount) : 0;
        int ballCount = pitchCount - strikeCount;

        if (strikeCount > 2)
        {
            strikeCount = 2;
        }

        if (ballCount > 3)
        {
            ballCount = 3;
        }

        // The play type then overrides the counts. Steals zero both counts, a walk forces three
        // balls and adds three pitches, and a strikeout forces two strikes and adds two pitches.
        switch (type)
        {
            case GameSituationType.SB:
            case GameSituationType.CS:
                strikeCount = 0;
                ballCount = 0;
                break;
            case GameSituationType.BB:
                ballCount = 3;
                pitchCount += 3;
                break;
            case GameSituationType.SO:
                strikeCount = 2;
                pitchCount += 2;
                break;
        }

        gameMgr.gameInfo.SetStrikeCount(strikeCount);
        gameMgr.gameInfo.SetBallCount(ballCount);
        return pitchCount;
    }
    #endregion

    #region SABR Fomula 2018
    /// <summary>
    /// Reads the batter's nine stats into the slot order SimulatorStat_B expects. A null player
    /// gives minStatusLimit for each stat.
    /// </summary>
    SimulatorStat_B GetBatterStat(Player batter)
    {
        SimulatorStat_B stat = new SimulatorStat_B();
        stat.stats[0] = GetStat(batter, PlayerStat.B_Contact);
        stat.stats[1] = GetStat(batter, PlayerStat.B_Power);
        stat.stats[2] = GetStat(batter, PlayerStat.B_BattingEye);
        stat.stats[3] = GetStat(batter, PlayerDetailStat.B_BatControl);
        stat.stats[4] = GetStat(batter, PlayerDetailStat.B_GuessHit);
        stat.stats[5] = GetStat(batter, PlayerDetailStat.B_Impact);
        stat.stats[6] = GetStat(batter, PlayerDetailStat.B_FollowSwing);
        stat.stats[7] = GetStat(batter, PlayerDetailStat.R_RunningSense);
        stat.stats[8] = GetStat(batter, PlayerDetailStat.R_Speed);
        return stat;
    }

    /// <summary>
    /// Draws one pitch type per call, so each at-bat uses a random pitch's velocity and movement
    /// alongside the pitcher's base stats.
    /// </summary>
    SimulatorStat_P GetPitcherStat(Player pitcher)
    {
        SimulatorStat_P stat = new SimulatorStat_P();
        stat.pitchTID = pitcher.playerAttribute.GetRandomPitchTID();
        stat.stats[0] = GetStat(pitcher, PlayerStat.P_Control);
        stat.stats[1] = GetStat(pitcher, PlayerStat.P_BallPower);
        stat.stats[2] = GetStat(pitcher, PlayerStat.P_Mental);
        stat.stats[3] = GetStat(pitcher, PlayerDetailStat.P_Command_Normal);
        stat.stats[4] = GetStat(pitcher, PlayerDetailStat.P_Command_Crisis);
        stat.stats[5] = pitcher.playerAttribute.GetPitchStat(stat.pitchTID, PitchStatType.Velocity);
        stat.stats[6] = pitcher.playerAttribute.GetPitchStat(stat.pitchTID, PitchStatType.Movement);
        return stat;
    }

    /// <summary>
    /// Builds the fielding averages from the defending team. Infield stability and throw power come
    /// from SS, SB and TB. Outfield agility, throw power and D_Throw come from LF, CF and RF.
    /// D_Defense is averaged across C, FB, SB, SS and TB.
    /// </summary>
    SimulatorStat_D GetDefenderStat()
    {
        SimulatorStat_D stat = new SimulatorStat_D();
        stat.stats[0] = GetDefenderStatAverage(PlayerDetailStat.D_STABILITY, PlayerPosition.SS, PlayerPosition.SB, PlayerPosition.TB);
        stat.stats[1] = GetDefenderStatAverage(PlayerDetailStat.D_AGILITY, PlayerPosition.LF, PlayerPosition.CF, PlayerPosition.RF);
        stat.stats[2] = GetDefenderStatAverage(PlayerDetailStat.D_THROW_POWER, PlayerPosition.SS, PlayerPosition.SB, PlayerPosition.TB);
        stat.stats[3] = GetDefenderStatAverage(PlayerDetailStat.D_THROW_POWER, PlayerPosition.LF, PlayerPosition.CF, PlayerPosition.RF);
        stat.stats[4] = GetDefenderStatAverage(PlayerStat.D_Throw, PlayerPosition.LF, PlayerPosition.CF, PlayerPosition.RF);
        stat.stats[5] = GetDefenderStatAverage(PlayerStat.D_Defense, PlayerPosition.C, PlayerPosition.FB, PlayerPosition.SB, PlayerPosition.SS, PlayerPosition.TB);
        return stat;
    }

    #region Function : Execute
    /// <summary>
    /// Resolves one at-bat as stacked chances on a single 0–100 roll. The out band comes first, and
    /// whatever is left of the roll goes to Execute_BB for the walk and hit-by-pitch bands.
    /// Anything past those is a hit, decided by Execute_Hit with its own roll. For example, with an
    /// out chance of 60 and a roll of 65, the remainder is 5, and a walk chance of 8 makes it a
    /// walk.
    /// </summary>
    public virtual void Execute()
    {
        SimulatorStat_B statBatter = GetBatterStat(batter);
        SimulatorStat_P statPitcher = GetPitcherStat(pitcher);
        SimulatorStat_D statDefender = GetDefenderStat();

        // Weighted sums: the batter uses 0.6 contact, 0.3 power and 0.1 batting eye; the pitcher
        // uses 0.6 control, 0.3 power and 0.1 mental. Their difference is the gap that
        // LerpByStatGap turns into the out chance.
        float batterStatSum = statBatter.CalcStat(SimStat_B.contact, 0.6f) + statBatter.CalcStat(SimStat_B.power, 0.3f) + statBatter.CalcStat(SimStat_B.battingEye, 0.1f);
        float pitchStatSum = statPitcher.CalcStat(SimStat_P.pitchControl, 0.6f) + statPitcher.CalcStat(SimStat_P.pitchPower, 0.3f) + statPitcher.CalcStat(SimStat_P.mental, 0.1f);
        //Out 확률 계산
        float per = LerpByStatGap(AISimulationDataType.APM_OUT_PER_MIN, AISimulationDataType.APM_OUT_PER_MAX, batterStatSum - pitchStatSum);
        float execute = UnityEngine.Random.Range(0f, 100f);
        if (execute < per) //Out 확률 이하일 때 Out 처리
        {
            Execute_Out(statBatter, statPitcher, statDefender);
            return;
        }

        //Out 처리가 안됬으면 아웃 확률 제거
        execute -= per;

        //볼넷와 몸에 맞는 공 확률 계산
        float tempResult = Execute_BB(execute, statBatter, statPitcher);
        // -1 cannot be a real remainder, because Execute_BB only subtracts a chance the roll
        // already exceeds, leaving zero or more. The remainder itself is not used further.
        if (tempResult == -1f) //볼넷 또는 몸에 맞는 공일 때 처리
        {
            return;
        }

        //Hit 처리 계산
        Execute_Hit(statBatter, statPitcher, statDefender);
    }

    #endregion



    #region Function : Out
    /// <summary>
    /// Handles runners on an infield grounder with fewer than two out. doublePlay1B and
    /// doublePlay3B are double-play rolls against the lead forced runner. runner2BAdvances and
    /// runner3BAdvances are try-and-succeed rolls for runners who are not forced. All four are
    /// rolled up front, whether or not the base state uses them.
    /// </summary>
    void On_INFIELD_B_OUT(SimulatorStat_B statBatter, SimulatorStat_P statPitcher, SimulatorStat_D statDefender)
    {
        // Empty bases read as minStatusLimit through GetStat, so the rolls for absent runners run
        // on that value.
        float runner1BRunningSense = GetStat(runner1B, PlayerDetailStat.R_RunningSense);
        float runner2BRunningSense = GetStat(runner2B, PlayerDetailStat.R_RunningSense);
        float runner3BRunningSense = GetStat(runner3B, PlayerDetailStat.R_RunningSense);
        float stability = statDefender.GetStat(SimStat_D.inF_stability);
        float throwPower = statDefender.GetStat(SimStat_D.inF_throwPower);

        //선행주자 진루 불가
        bool doublePlay1B = IsGDP(runner1BRunningSense, statBatter.GetStat(SimStat_B.speed), stability, throwPower);
        bool doublePlay3B = IsGDP(runner3BRunningSense, statBatter.GetStat(SimStat_B.speed), stability, throwPower);
        //선행주자 진루 가능
        bool runner2BAdvances = IsAdvanceTry2Success(stability, throwPower, runner2BRunningSense);
        bool runner3BAdvances = IsAdvanceTry2Success(stability, throwPower, runner3BRunningSense);

        switch (GetBaseOnRunnerState())
        {
            // The batter's out is already queued by Execute_Out; these cases only add runner outs
            // and moves. Without a double play, the runner from first still takes second, and the
            // result stays the plain grounder.
            case SimulationRunnerInfo._1B_RUNNER:
                if (doublePlay1B)
                {
                    SetRunnerOut(E_PLAYER_POSITION.ePP_RUNNER_1B);
                    simResult = SimulationResult._INFIELD_B_2OUT;
                }
                else
                {
                    OnRunnerAdvance(E_PLAYER_POSITION.ePP_RUNNER_1B, 2);
                }
                break;
            // A runner on second alone is not forced, so he either makes third on the roll or
            // stays. A failed attempt here never costs an out.
            case SimulationRunnerInfo._2B_RUNNER:
                if (runner2BAdvances)
                {
                    OnRunnerAdvance(E_PLAYER_POSITION.ePP_RUNNER_2B, 3);
                }
                break;
            // A runner on third alone scores only on a successful try-and-succeed roll; otherwise
            // he holds.
            case SimulationRunnerInfo._3B_RUNNER:
                if (runner3BAdvances)
                {
                    OnRunnerAdvance(E_PLAYER_POSITION.ePP_RUNNER_3B, 4);
                    simResult = SimulationResult._INFIELD_B_OUT_3BASE_2_HOME_1POINT;
                }
                break;
            case SimulationRunnerInfo._12B_RUNNER:
                if (doublePlay1B)
                {
                    SetRunnerOut(E_PLAYER_POSITION.ePP_RUNNER_1B);
                    OnRunnerAdvance(E_PLAYER_POSITION.ePP_RUNNER_2B, 3);
                    simResult = SimulationResult._INFIELD_B_2OUT;
                }
                else
                {
                    OnRunnerAdvance(E_PLAYER_POSITION.ePP_RUNNER_1B, 2);
                    OnRunnerAdvance(E_PLAYER_POSITION.ePP_RUNNER_2B, 3);
                }
                break;
            // With second and third occupied, only third's roll is used. The runner from second
            // moves up only when third scores, and both hold otherwise.
            case SimulationRunnerInfo._23B_RUNNER:
                if (runner3BAdvances)
                {
                    OnRunnerAdvance(E_PLAYER_POSITION.ePP_RUNNER_2B, 3);
                    OnRunnerAdvance(E_PLAYER_POSITION.ePP_RUNNER_3B, 4);
                    simResult = SimulationResult._INFIELD_B_OUT_3BASE_2_HOME_1POINT;
                }
                break;
            case SimulationRunnerInfo._13B_RUNNER:
                if (doublePlay1B)
                {
                    //병살
                    SetRunnerOut(E_PLAYER_POSITION.ePP_RUNNER_1B);

                    // outCount still excludes this play's outs, which apply at turn end. At 0
                    // outs, the batter and the runner from first make two outs and the run scores;
                    // at 1 out they make three and no run counts.
                    if (gameInfo.outCount == 0)
                    {
                        OnRunnerAdvance(E_PLAYER_POSITION.ePP_RUNNER_3B, 4);
                        simResult = SimulationResult._INFIELD_B_2OUT_3BASE_2_HOME_1POINT;
                    }
                    else //3아웃 이므로 타자는 주루 불가
                    {
                        simResult = SimulationResult._INFIELD_B_2OUT;
                    }
                }
                else
                {
                    OnRunnerAdvance(E_PLAYER_POSITION.ePP_RUNNER_1B, 2);
                    OnRunnerAdvance(E_PLAYER_POSITION.ePP_RUNNER_3B, 4);
                    simResult = SimulationResult._INFIELD_B_OUT_3BASE_2_HOME_1POINT;
                }
                break;
            case SimulationRunnerInfo._AB_RUNNER:
                // Bases loaded: the double play at home is checked first. It costs the runner from
                // third and scores no run, while the other runners move up.
                if (doublePlay3B)
                {
                    OnRunnerAdvance(E_PLAYER_POSITION.ePP_RUNNER_1B, 2);
                    OnRunnerAdvance(E_PLAYER_POSITION.ePP_RUNNER_2B, 3);
                    SetRunnerOut(E_PLAYER_POSITION.ePP_RUNNER_3B);
                    simResult = SimulationResult._INFIELD_B_2OUT;
                }
                else if (doublePlay1B)
                {
                    SetRunnerOut(E_PLAYER_POSITION.ePP_RUNNER_1B);
                    OnRunnerAdvance(E_PLAYER_POSITION.ePP_RUNNER_2B, 3);
                    OnRunnerAdvance(E_PLAYER_POSITION.ePP_RUNNER_3B, 4);

                    // outCount is 0 or 1 here. At 1, the double play is the third out, so the run
                    // from third does not count even though that runner is still sent home;
                    // simResult alone decides GetScore.
                    if (gameInfo.outCount != 1)
                    {
                        simResult = SimulationResult._INFIELD_B_2OUT_3BASE_2_HOME_1POINT;
                    }
                    else
                    {
                        simResult = SimulationResult._INFIELD_B_2OUT;
                    }
                }
                else
                {
                    OnRunnerAdvance(E_PLAYER_POSITION.ePP_RUNNER_1B, 2);
                    OnRunnerAdvance(E_PLAYER_POSITION.ePP_RUNNER_2B, 3);
                    OnRunnerAdvance(E_PLAYER_POSITION.ePP_RUNNER_3B, 4);
                    simResult = SimulationResult._INFIELD_B_OUT_3BASE_2_HOME_1POINT;
                }
                break;
        }
    }

    /// <summary>
    /// Only the lead runner can advance on the catch: third if occupied, otherwise second, and a
    /// runner on first never moves. Try and success are separate rolls on the same gap: outfield
    /// defense (0.5 agility + 0.5 throw power) minus the runner's running sense. A failed success
    /// roll puts the runner out, and no try leaves a plain fly out.
    /// </summary>
    void On_OUTFIELD_F_OUT(SimulatorStat_B statBatter, SimulatorStat_P statPitcher, SimulatorStat_D statDefender)
    {
        float runner_RunningSence = 0f; //주자 런닝 센스
        float defensePower = statDefender.CalcStat(SimStat_D.outF_agility, 0.5f) + statDefender.CalcStat(SimStat_D.outF_throwPower, 0.5f); //수비수 능력치 대표 합산

        if (runner3B != null) //3루 주자가 있을 때
        {
            //3루 주자 대표 스탯
            runner_RunningSence = GetStat(runner3B, PlayerDetailStat.R_RunningSense);

            if (IsRunnerAdvanceAtFlyOut(true, defensePower - runner_RunningSence)) //3루 주자 진루 시도 확률
            {
                if (IsRunnerAdvanceAtFlyOut(false,defensePower - runner_RunningSence)) //3루 주자 진루 성공 확률
                {
                    OnRunnerAdvance(E_PLAYER_POSITION.ePP_RUNNER_3B, 4);
                    simResult = SimulationResult._OUTFIELD_F_OUT_3BASE_2_HOME_1POINT;
                }
                else //3루 주자 진루 실패 후 아웃
                {
                    SetRunnerOut(E_PLAYER_POSITION.ePP_RUNNER_3B);
                    simResult = SimulationResult._OUTFIELD_F_OUT_3BASE_2_HOME_OUT;
                }
            }
        }
        else if (runner2B != null) //3루 주자 없고 2루 주자 있을 때
        {
            //2루 주자 대표 스탯
            runner_RunningSence = GetStat(runner2B, PlayerDetailStat.R_RunningSense);

            if (IsRunnerAdvanceAtFlyOut(true,defensePower - runner_RunningSence)) //2루 주자 진루 시도 확률
            {
                if (IsRunnerAdvanceAtFlyOut(false,defensePower - runner_RunningSence)) //2루 주자 진루 성공 확률
                {
                    OnRunnerAdvance(E_PLAYER_POSITION.ePP_RUNNER_2B, 3);
                    simResult = SimulationResult._OUTFIELD_F_OUT_2BASE_2_3BASE;
                }
                else //2루 주자 진루 실패 후 아웃
                {
                    SetRunnerOut(E_PLAYER_POSITION.ePP_RUNNER_2B);
                    simResult = SimulationResult._OUTFIELD_F_OUT_2BASE_2_3BASE_OUT;
                }
            }
        }
    }

    /// <summary>
    /// Handles an out. The batter's out is queued first, then a strikeout, grounder or fly is
    /// chosen. The strikeout chance compares the batter's 0.3 contact + 0.7 eye against the
    /// pitcher's 0.7 control + 0.3 power, on a fresh roll.
    /// </summary>
    void Execute_Out(SimulatorStat_B statBatter, SimulatorStat_P statPitcher, SimulatorStat_D statDefender)
    {
        SetRunnerOut(E_PLAYER_POSITION.ePP_BATTER);
        //삼진 확률
        float batterStatSum = statBatter.CalcStat(SimStat_B.contact, 0.3f) + statBatter.CalcStat(SimStat_B.battingEye, 0.7f);
        float pitchStatSum = statPitcher.CalcStat(SimStat_P.pitchControl, 0.7f) + statPitcher.CalcStat(SimStat_P.pitchPower, 0.3f);
        float per = LerpByStatGap(AISimulationDataType.APM_OUT_K_PER_MIN, AISimulationDataType.APM_OUT_K_PER_MAX, batterStatSum - pitchStatSum);

        float execute = UnityEngine.Random.Range(0f, 100f);
        if (execute < per)
        {
            simResult = SimulationResult._STRIKE_OUT;
            return;
        }

        // The leftover roll decides grounder versus fly: below the infield chance is a grounder,
        // and at or above it is a fly.
        execute -= per;

        //Out 확률
        batterStatSum = statBatter.CalcStat(SimStat_B.contact, 0.3f) + statBatter.CalcStat(SimStat_B.power, 0.7f) + statBatter.CalcStat(SimStat_B.battingEye, 0f);
        pitchStatSum = statPitcher.CalcStat(SimStat_P.pitchControl, 0.3f) + statPitcher.CalcStat(SimStat_P.pitchPower, 0.7f);
        per = LerpByStatGap(AISimulationDataType.APM_OUT_I_PER_MIN, AISimulationDataType.APM_OUT_I_PER_MAX, batterStatSum - pitchStatSum);
        //내야 땅볼
        simResult = SimulationResult._INFIELD_B_OUT;

        if (execute >= per)
        {
            simResult = SimulationResult._OUTFIELD_F_OUT; //외야 플라이
        }

        // With two out, the batter's own out ends the inning, so no runner moves or extra outs are
        // rolled, and the result stays the plain grounder or fly.
        if (gameInfo.outCount == 2)
        {
            return;
        }

        switch (simResult)
        {
            case SimulationResult._INFIELD_B_OUT:
                On_INFIELD_B_OUT(statBatter, statPitcher, statDefender);
                break;
            case SimulationResult._OUTFIELD_F_OUT:
                On_OUTFIELD_F_OUT(statBatter, statPitcher, statDefender);
                break;
        }
    }
    #endregion

    #region Function : BB
    /// <summary>
    /// Walk and hit-by-pitch bands, taken from the roll left over after the out band. Returns -1
    /// when either happens; otherwise returns the roll minus both bands.
    /// </summary>
    float Execute_BB(float randPer, SimulatorStat_B statBatter, SimulatorStat_P statPitcher)
    {
        //주자 유무 체크
        bool bStatSum = true;
        // Any runner on base switches the pitcher's normal command to crisis command. The batter's
        // guess-hit is subtracted from it to form the walk gap.
        SimulationRunnerInfo eBaseOn = GetBaseOnRunnerState();
        if (eBaseOn == SimulationRunnerInfo._NB_RUNNER)
        {
            bStatSum = false;
        }

        //데미지 상황에 따른 제구력 계산
        float stat = bStatSum == true ? statPitcher.GetStat(SimStat_P.commandCrisis) : statPitcher.GetStat(SimStat_P.commandNormal);
        //예측 안타 계산
        stat -= statBatter.GetStat(SimStat_B.guessHit);
        float per = LerpByStatGap(AISimulationDataType.APM_BB_PER_MIN, AISimulationDataType.APM_BB_PER_MAX, stat);
        if (randPer < per) //볼넷 확률 일 때
        {
            OnBaseOnBallsRunnerAdvance();
            return -1f;
        }

        randPer -= per;

        //몸에 맞는 공 확률 계산
        float min = AISimulationDataTBL.GetData(AISimulationDataType.APM_HB_PER_MIN);
        float max = AISimulationDataTBL.GetData(AISimulationDataType.APM_HB_PER_MAX);
        // The hit-by-pitch stat mirrors control inside the stat range (min + max − control), so
        // better control gives a lower value; with limits 1 and 100, control 80 yields 21. A hit
        // by pitch goes through the same runner moves and result as a walk, so it is reported as
        // one.
        per = MatchUtility.LerpByStat(min, max, Singleton<GameGlobal>.Inst.minStatusLimit + Singleton<GameGlobal>.Inst.maxStatusLimit - statPitcher.GetStat(SimStat_P.pitchControl));
        if (randPer < per) //몸에 맞는 공일 때
        {
            OnBaseOnBallsRunnerAdvance();
            return -1f;
        }

        randPer -= per;

        //볼넷, 몸에 맞는 공이 아니면 소진한 확률 값 리턴
        return randPer;
    }
    #endregion

    #region Function : Hit
    /// <summary>
    /// Resolves a hit on its own 0–100 roll with stacked bands: home run, then double, then triple,
    /// and a single takes whatever remains. Each band's chance is subtracted before the next test;
    /// for example, a roll of 12 with a home-run chance of 5 leaves 7, which falls under a double
    /// chance of 10.
    /// </summary>
    void Execute_Hit(SimulatorStat_B statBatter, SimulatorStat_P statPitcher, SimulatorStat_D statDefender)
    {
        //홈런 확률 계산
        float statSum = statBatter.CalcStat(SimStat_B.impact, 0.9f) + statBatter.CalcStat(SimStat_B.followSwing, 0.1f);
        float tempStatSum = statPitcher.CalcStat(SimStat_P.pitchControl, 0.2f) + statPitcher.CalcStat(SimStat_P.pitchPower, 0.8f);
        float chance = UnityEngine.Random.Range(0f, 100f);
        // Here the gap is the pitcher sum minus the batter sum, the reverse of the order used for
        // the out and walk gaps.
        float percentage = LerpByStatGap(AISimulationDataType.APM_HIT_HR_PER_MIN, AISimulationDataType.APM_HIT_HR_PER_MAX, tempStatSum - statSum);
        if (chance < percentage) //홈런
        {
            OnHomeRunRunnerAdvance();
            return;
        }

        chance -= percentage;

        //2루타 확률 계산
        statSum = statBatter.CalcStat(SimStat_B.batControl, 0.4f) + statBatter.CalcStat(SimStat_B.impact, 0.4f) + statBatter.CalcStat(SimStat_B.runningSense, 0.2f);
        tempStatSum = statPitcher.CalcStat(SimStat_P.pitchPower, 0.4f) + statPitcher.CalcStat(SimStat_P.mental, 0.2f);
        SimulationRunnerInfo eBaseOn = GetBaseOnRunnerState();
        // With runners on, the pitcher's crisis command replaces normal command in the double-band
        // sum.
        if (eBaseOn != SimulationRunnerInfo._NB_RUNNER)
        {
            tempStatSum += statPitcher.CalcStat(SimStat_P.commandCrisis, 0.4f);
        }
        else
        {
            tempStatSum += statPitcher.CalcStat(SimStat_P.commandNormal, 0.4f);
        }

        percentage = LerpByStatGap(AISimulationDataType.APM_HIT_2B_PER_MIN, AISimulationDataType.APM_HIT_2B_PER_MAX, tempStatSum - statSum);
        if (chance < percentage) //2루타
        {
            OnDoubleHitRunnerAdvance(statDefender.GetStat(SimStat_D.outF_throw), statDefender.GetStat(SimStat_D.inF_defense));
            return;
        }

        chance -= percentage;

        //3루타 확률 계산
        float defenderStatSum = statDefender.CalcStat(SimStat_D.outF_agility, 0.4f) + statDefender.CalcStat(SimStat_D.outF_throwPower, 0.6f);
        statSum = statBatter.CalcStat(SimStat_B.batControl, 0.3f) + statBatter.CalcStat(SimStat_B.speed, 0.3f) + statBatter.CalcStat(SimStat_B.runningSense, 0.4f);
        percentage = LerpByStatGap(AISimulationDataType.APM_HIT_3B_PER_MIN, AISimulationDataType.APM_HIT_3B_PER_MAX, defenderStatSum - statSum);
        if (chance < percentage) //3루타
        {
            OnTripleHitRunnerAdvance();
            return;
        }

        // No chance is subtracted after the triple test, because the single is the fallback for
        // the rest of the roll.
        OnSingleHitRunnerAdvance(statDefender.GetStat(SimStat_D.outF_throw), statDefender.GetStat(SimStat_D.inF_defense));
    }
    #endregion
    #endregion

    #region SABR Fomula 2018 : util
    /// <summary>
    /// A null player, or one without attributes, reads as minStatusLimit, so empty bases and empty
    /// fielding slots count as the lowest stat.
    /// </summary>
    protected float GetStat(Player player, PlayerStat type)
    {
        if (player == null || player.playerAttribute == null)
        {
            return Singleton<GameGlobal>.Inst.minStatusLimit;
        }

        return player.playerAttribute.GetStat(type);
    }

    protected float GetStat(Player player, PlayerDetailStat type)
    {
        if (player == null || player.playerAttribute == null)
        {
            return Singleton<GameGlobal>.Inst.minStatusLimit;
        }

        return player.playerAttribute.GetStat(type);
    }

    /// <summary>
    /// Plain mean over the listed positions; every call in this class passes at least three.
    /// </summary>
    protected float GetDefenderStatAverage(PlayerDetailStat statType, params PlayerPosition[] role)
    {
        float statSum = 0;
        for (int i = 0; i < role.Length; i++)
        {
            statSum += GetStat(defenseTeam.defender[role[i]], statType);
        }

        return statSum / role.Length;
    }
    protected float GetDefenderStatAverage(PlayerStat statType, params PlayerPosition[] role)
    {
        float statSum = 0;
        for (int i = 0; i < role.Length; i++)
        {
            statSum += GetStat(defenseTeam.defender[role[i]], statType);
        }

        return statSum / role.Length;
    }

    /// <summary>
    /// 최소, 최대 값의 비율로 치산 차이값을 보간한다.
    /// </summary>
    protected float LerpByStatGap(AISimulationDataType min, AISimulationDataType max, float gap)
    {
        // Table-driven chance: MatchUtility.Ratio places the gap within the table's default value
        // range, and Mathf.Lerp, which clamps its factor to 0–1, maps that onto the given min and
        // max entries. A negative result is floored to 0. For example, a factor of 0.25 with min
        // 10 and max 30 gives 15.
        float per = MatchUtility.Ratio(AISimulationDataTBL.GetData(AISimulationDataType.APM_DEFAULT_VALUE_MIN), AISimulationDataTBL.GetData(AISimulationDataType.APM_DEFAULT_VALUE_MAX), gap, false);
        float result = Mathf.Lerp(AISimulationDataTBL.GetData(min), AISimulationDataTBL.GetData(max), per);
        return Mathf.Max(result, 0);
    }
    #endregion

    #region SABR Fomula 2019  
    /// <summary>
    /// Double-play gap: 0.6 × runner's running sense + 0.4 × batter speed − (0.5 × stability + 0.5
    /// × throw power). For example, 60 and 80 against 70 and 50 gives 68 − 60 = 8.
    /// </summary>
    protected bool IsGDP(float runningSense, float batterSpeed, float stability, float throwPower)
    {
        //병살 확률
        float percentage = runningSense * 0.6f + batterSpeed * 0.4f - (stability * 0.5f + throwPower * 0.5f);
        float per = LerpByStatGap(AISimulationDataType.APM_OUT_InD_PER_MIN, AISimulationDataType.APM_OUT_InD_PER_MAX, percentage);
        if (MatchUtility.CheckRandomPer100(per))
        {
            return true; // 주자 병살 처리
        }
        return false;
    }

    /// <summary>
    /// Try and success use the same gap, the fielders' average of stability and throw power minus
    /// the runner's running sense, but separate table ranges.
    /// </summary>
    protected bool IsAdvanceTry(float stability, float throwPower, float runningSense)
    {
        float percentage = stability * 0.5f + throwPower * 0.5f - runningSense;
        float per = LerpByStatGap(AISimulationDataType.APM_OUT_I_RUN_TRY_PER_MIN, AISimulationDataType.APM_OUT_I_RUN_TRY_PER_MAX, percentage);
        if (MatchUtility.CheckRandomPer100(per))
        {
            return true; // 주자 진루 시도
        }
        return false;
    }

    protected bool IsAdvanceSuccess(float stability, float throwPower, float runningSense)
    {
        float percentage = stability * 0.5f + throwPower * 0.5f - runningSense;
        float per = LerpByStatGap(AISimulationDataType.APM_OUT_I_RUN_SUC_PER_MIN, AISimulationDataType.APM_OUT_I_RUN_SUC_PER_MAX, percentage);
        if (MatchUtility.CheckRandomPer100(per))
        {
            return true; // 주자 진루 성공
        }
        return false;
    }

    protected bool IsAdvanceTry2Success(float stability, float throwPower, float runningSense)
    {
        // && short-circuits, so the success roll only happens after a successful try. In
        // On_INFIELD_B_OUT, both a failed try and a failed success leave the runner where he is.
        return IsAdvanceTry(stability, throwPower, runningSense) && IsAdvanceSuccess(stability, throwPower, runningSense);
    }

    protected bool IsOverrunTry(float runnerSpeed, float runningSense, float outF_throw, float inF_defense)
    {
        // Extra-base gap: 0.4 × speed + 0.6 × running sense − (0.6 × outfield throw + 0.4 ×
        // infield defense). The success roll uses the same gap with its own table range.
        float percentage = runnerSpeed * 0.4f + runningSense * 0.6f - (outF_throw * 0.6f + inF_defense * 0.4f);
        float per = LerpByStatGap(AISimulationDataType.APM_HIT_PLUSBASE_TRY_PER_MIN, AISimulationDataType.APM_HIT_PLUSBASE_TRY_PER_MAX, percentage);
        if (MatchUtility.CheckRandomPer100(per))
        {
            return true; // 추가 진루 시도
        }
        return false;
    }

    protected bool IsOverrunSuccess(float runnerSpeed, float runningSense, float outF_throw, float inF_defense)
    {
        float percentage = runnerSpeed * 0.4f + runningSense * 0.6f - (outF_throw * 0.6f + inF_defense * 0.4f);
        float per = LerpByStatGap(AISimulationDataType.APM_HIT_PLUSBASE_SUC_PER_MIN, AISimulationDataType.APM_HIT_PLUSBASE_SUC_PER_MAX, percentage);
        if (MatchUtility.CheckRandomPer100(per))
        {
            return true; // 추가 진루 성공
        }
        return false;
    }

    /// <summary>
    /// Roll for advancing on a fly out; isTry selects the try table pair or the success table pair
    /// for the same gap.
    /// </summary>
    protected bool IsRunnerAdvanceAtFlyOut(bool isTry, float statGap)
    {
        AISimulationDataType min = isTry ? AISimulationDataType.APM_OUT_C_RUN_TRY_PER_MIN : AISimulationDataType.APM_OUT_C_RUN_SUC_PER_MIN;
        AISimulationDataType max = isTry ? AISimulationDataType.APM_OUT_C_RUN_TRY_PER_MAX : AISimulationDataType.APM_OUT_C_RUN_SUC_PER_MAX;
        float fPercent = LerpByStatGap(min, max, statGap);
        return MatchUtility.CheckRandomPer100(fPercent);
    }
    #endregion

    #region Function : Log
    protected void SimulationLog(SimulationTurnResult eTurn)
    {
        if (attackTeam.isMyTeam == false && defenseTeam.isMyTeam == false)
        {
            return;
        }
    }

    /// <summary>
    /// Writes the turn's result as a labelled warning line with the batter's name, then the base
    /// state. A result without a case logs an empty label.
    /// </summary>
    protected void SimResultLog()
    {
        string strText = string.Empty;
        switch (simResult)
        {
            case SimulationResult._BALLS:
                strText = "볼넷";
                break;
            case SimulationResult._BALLS_1POINT:
                strText = "볼넷 밀어내기 1타점";
                break;
            case SimulationResult._STRIKE_OUT:
                strText = "삼진 아웃";
                break;
            case SimulationResult._HIT:
                strText = "안타";
                break;
            case SimulationResult._HIT_1POINT:
                strText = "1타점 안타";
                break;
            case SimulationResult._HIT_2POINT:
                strText = "2타점 안타";
                break;
            case SimulationResult._HIT_2BASE:
                strText = "2루타";
                break;
            case SimulationResult._HIT_2BASE_1POINT:
                strText = "1타점 2루타";
                break;
            case SimulationResult._HIT_2BASE_2POINT:
                strText = "2타점 2루타";
                break;
            case SimulationResult._HIT_2BASE_3POINT:
                strText = "3타점 2루타";
                break;
            case SimulationResult._HIT_3BASE:
                strText = "3루타";
                break;
            case SimulationResult._HIT_3BASE_1POINT:
                strText = "1타점 3루타";
                break;
            case SimulationResult._HIT_3BASE_2POINT:
                strText = "2타점 3루타";
                break;
            case SimulationResult._HIT_3BASE_3POINT:
                strText = "3타점 3루타";
                break;
            case SimulationResult._OUTFIELD_F_OUT:
                strText = "외야 플라이 아웃";
                break;
            case SimulationResult._OUTFIELD_F_OUT_2BASE_2_3BASE_OUT:
                strText = "외야 플라이 아웃 2루 주자 3루에서 아웃";
                break;
            case SimulationResult._OUTFIELD_F_OUT_2BASE_2_3BASE:
                strText = "외야 플라이 아웃 2루 주자 진루";
                break;
            case SimulationResult._OUTFIELD_F_OUT_3BASE_2_HOME_OUT:
                strText = "외야 플라이 아웃 3루 주자 홈에서 아웃";
                break;
            case SimulationResult._OUTFIELD_F_OUT_3BASE_2_HOME_1POINT:
                strText = "외야 플라이 아웃 3루 주자 진루 1타점";
                break;
            case SimulationResult._OUTFIELD_F_OUT_23BASE_2_3HOME_1POINT:
                strText = "외야 플라이 아웃 2,3루 주자 진루 1타점";
                break;
            case SimulationResult._INFIELD_B_OUT:
                strText = "내야 땅볼 아웃";
                break;
            case SimulationResult._INFIELD_B_2OUT:
                strText = "내야 땅볼 병살타";
                break;
            case SimulationResult._INFIELD_B_1BASE_2_2BASE_OUT:
                strText = "내야 땅볼 진루 1루 주자 2루에서 아웃";
                break;
            case SimulationResult._INFIELD_B_OUT_3BASE_2_HOME_1POINT:
                strText = "내야 땅볼 아웃 3루 주자 진루 1타점";
                break;
            case SimulationResult._INFIELD_B_3BASE_2_HOME_OUT:
                strText = "내야 땅볼 진루 3루 주자 홈에서 아웃";
                break;
            case SimulationResult._INFIELD_B_2OUT_3BASE_2_HOME_1POINT:
                strText = "내야 땅볼 병살타 3루 주자 1득점";
                break;
            case SimulationResult._INFIELD_B_2OUT_23BASE_2_3HOME_1POINT:
                strText = "내야 땅볼 병살타 2,3루 주자 진루 1타점";
                break;
            case SimulationResult._INFIELD_B_2OUT_13BASE_2_2HOME_1POINT:
                strText = "내야 땅볼 병살타 1,3루 주자 진루 1타점";
                break;
            case SimulationResult._STEAL_12BASE:
                strText = "2루 도루 성공";
                break;
            case SimulationResult._STEAL_12BASE_FAIL:
                strText = "2루 도루 실패";
                break;
            case SimulationResult._STEAL_23BASE:
                strText = "3루 도루 성공";
                break;
            case SimulationResult._STEAL_23BASE_FAIL:
                strText = "3루 도루 실패";
                break;
            case SimulationResult._STEAL_3HBASE:
                strText = "홈스틸 성공";
                break;
            case SimulationResult._STEAL_3HBASE_FAIL:
                strText = "홈스틸 실패";
                break;
            case SimulationResult._HOMERUN_1RUNNER:
                strText = "솔로홈런";
                break;
            case SimulationResult._HOMERUN_2RUNNER:
                strText = "투런홈런";
                break;
            case SimulationResult._HOMERUN_3RUNNER:
                strText = "쓰리런홈런";
                break;
            case SimulationResult._HOMERUN_4RUNNER:
                strText = "만루홈런";
                break;
        }

        string batterName = this.batter.playerBase.name;
        Debug.LogWarning($" >> {strText}!! 타자 = [{batterName}]");
        RunnerLog();
    }

    /// <summary>
    /// Lists the snapshot runners and the batter, printing the placeholder string for an empty
    /// slot.
    /// </summary>
    protected void RunnerLog()
    {
        string runner1Name = this.runner1B == null ? "없음" : this.runner1B.playerBase.name;
        string runner2Name = this.runner2B == null ? "없음" : this.runner2B.playerBase.name;
        string runner3Name = this.runner3B == null ? "없음" : this.runner3B.playerBase.name;
        string batterName = this.batter == null ? "없음" : this.batter.playerBase.name;
        Debug.LogWarning($" >> 1루주자 = [{runner1Name}], 2루주자 = [{runner2Name}], 3루주자 = [{runner3Name}], 타자 = [{batterName}]");
    }

    protected void ChangePitcherLog()
    {
    }

    protected void InningChangeLog()
    {
        Debug.LogWarning(" >> 이닝 교체 !!");
    }

    protected void GameEndLog()
    {
        Debug.LogWarning($" >> 경기 종료 !! 총 게임 턴 {turnCount}");
    }
    #endregion

    #region Function : Recording

    /// <summary>
    /// Turns the result into GameRecorder stat entries: the batter's event and runs batted in, then
    /// RecoredRuns for runners who scored, taken from the pre-play snapshot. Run-scoring double
    /// plays credit the runs but no runs batted in. A home run credits the batter's own run
    /// directly and passes only the other runners to RecoredRuns; for example, a three-run homer
    /// calls RecoredRuns(2).
    /// </summary>
    protected void Recording(SimulationResult result)
    {
        switch (result)
        {
            case SimulationResult._BALLS:
                GameRecorder.OnBaseOnBalls(batter);                
                break;
            case SimulationResult._BALLS_1POINT:
                GameRecorder.OnBaseOnBalls(batter);
                GameRecorder.OnRunsBattedIn(batter, 1);                
                RecoredRuns(1);
                break;
            case SimulationResult._STRIKE_OUT:
                GameRecorder.OnStrikeOut(batter);
                
                break;
            case SimulationResult._HIT:
                GameRecorder.OnSingleHit(batter);
                
                break;
            case SimulationResult._HIT_1POINT:
                GameRecorder.OnSingleHit(batter);
                GameRecorder.OnRunsBattedIn(batter, 1);                
                RecoredRuns(1);
                break;
            case SimulationResult._HIT_2POINT:
                GameRecorder.OnSingleHit(batter);
                GameRecorder.OnRunsBattedIn(batter, 2);                
                RecoredRuns(2);
                break;
            case SimulationResult._HIT_2BASE:
                GameRecorder.OnDoubleHit(batter);
                break;
            case SimulationResult._HIT_2BASE_1POINT:
                GameRecorder.OnDoubleHit(batter);
                GameRecorder.OnRunsBattedIn(batter, 1);                
                RecoredRuns(1);
                break;
            case SimulationResult._HIT_2BASE_2POINT:
                GameRecorder.OnDoubleHit(batter);
                GameRecorder.OnRunsBattedIn(batter, 2);                
                RecoredRuns(2);
                break;
            case SimulationResult._HIT_2BASE_3POINT:
                GameRecorder.OnDoubleHit(batter);
                GameRecorder.OnRunsBattedIn(batter, 3);                
                RecoredRuns(3);
                break;
            case SimulationResult._HIT_3BASE:
                GameRecorder.OnTripleHit(batter);
                break;
            case SimulationResult._HIT_3BASE_1POINT:
                GameRecorder.OnTripleHit(batter);
                GameRecorder.OnRunsBattedIn(batter, 1);                
                RecoredRuns(1);
                break;
            case SimulationResult._HIT_3BASE_2POINT:
                GameRecorder.OnTripleHit(batter);
                GameRecorder.OnRunsBattedIn(batter, 2);                
                RecoredRuns(2);
                break;
            case SimulationResult._HIT_3BASE_3POINT:
                GameRecorder.OnTripleHit(batter);
                GameRecorder.OnRunsBattedIn(batter, 3);                
                RecoredRuns(3);
                break;
            case SimulationResult._OUTFIELD_F_OUT:
                GameRecorder.OnHitOut(batter);
                break;
            case SimulationResult._OUTFIELD_F_OUT_2BASE_2_3BASE_OUT:
                GameRecorder.OnHitOut(batter);
                // A runner thrown out trying to advance after the catch is reported as an OOB
                // situation for that runner.
                OnSituation(GameSituationType.OOB, runner2B);
                break;
            case SimulationResult._OUTFIELD_F_OUT_2BASE_2_3BASE:
                GameRecorder.OnHitOut(batter);
                break;
            case SimulationResult._OUTFIELD_F_OUT_3BASE_2_HOME_OUT:
                GameRecorder.OnHitOut(batter);
                OnSituation(GameSituationType.OOB, runner3B);
                break;
            case SimulationResult._OUTFIELD_F_OUT_3BASE_2_HOME_1POINT:
                // A run scoring on the catch is recorded as a sacrifice rather than as a hit-out.
                GameRecorder.OnSacrificeHit(batter);
                GameRecorder.OnRunsBattedIn(batter, 1);                
                RecoredRuns(1);
                break;
            case SimulationResult._OUTFIELD_F_OUT_23BASE_2_3HOME_1POINT:
                GameRecorder.OnSacrificeHit(batter);
                GameRecorder.OnRunsBattedIn(batter, 1);                
                RecoredRuns(1);
                break;
            case SimulationResult._INFIELD_B_OUT:
                GameRecorder.OnHitOut(batter);
                break;
            case SimulationResult._INFIELD_B_2OUT:
                GameRecorder.OnHitOut(batter);
                break;
            case SimulationResult._INFIELD_B_1BASE_2_2BASE_OUT:
                GameRecorder.OnHitOut(batter);
                break;
            case SimulationResult._INFIELD_B_OUT_3BASE_2_HOME_1POINT:
                GameRecorder.OnHitOut(batter);                
                GameRecorder.OnRunsBattedIn(batter, 1);                
                RecoredRuns(1);
                break;
            case SimulationResult._INFIELD_B_3BASE_2_HOME_OUT:
                GameRecorder.OnHitOut(batter);
                break;
            case SimulationResult._INFIELD_B_2OUT_3BASE_2_HOME_1POINT:
                GameRecorder.OnHitOut(batter);
                RecoredRuns(1);
                break;
            case SimulationResult._INFIELD_B_2OUT_23BASE_2_3HOME_1POINT:
                GameRecorder.OnHitOut(batter);
                RecoredRuns(1);                
                break;
            case SimulationResult._INFIELD_B_2OUT_13BASE_2_2HOME_1POINT:
                GameRecorder.OnHitOut(batter);
                RecoredRuns(1);
                break;
            case SimulationResult._STEAL_12BASE:
                GameRecorder.OnStolenBase(runner1B, true);
                break;
            case SimulationResult._STEAL_12BASE_FAIL:
                GameRecorder.OnStolenBase(runner1B, false);
                break;
            case SimulationResult._STEAL_23BASE:
                GameRecorder.OnStolenBase(runner2B, true);
                break;
            case SimulationResult._STEAL_23BASE_FAIL:
                GameRecorder.OnStolenBase(runner2B, false);
                break;
            // A home steal credits the runner from third with both the stolen base and the run.
            case SimulationResult._STEAL_3HBASE:
                GameRecorder.OnStolenBase(runner3B, true);
                RecoredRuns(1);
                break;
            case SimulationResult._STEAL_3HBASE_FAIL:
                GameRecorder.OnStolenBase(runner3B, false);
                break;
            case SimulationResult._HOMERUN_1RUNNER:
                GameRecorder.OnHomeRun(batter);
                GameRecorder.OnRunsBattedIn(batter, 1);
                GameRecorder.OnRunsSocred(batter);
                break;
            case SimulationResult._HOMERUN_2RUNNER:
                GameRecorder.OnHomeRun(batter);
                GameRecorder.OnRunsBattedIn(batter, 2);
                GameRecorder.OnRunsSocred(batter);                
                RecoredRuns(1);
                break;
            case SimulationResult._HOMERUN_3RUNNER:
                GameRecorder.OnHomeRun(batter);
                GameRecorder.OnRunsBattedIn(batter, 3);
                GameRecorder.OnRunsSocred(batter);
                RecoredRuns(2);
                break;
            case SimulationResult._HOMERUN_4RUNNER:
                GameRecorder.OnHomeRun(batter);
                GameRecorder.OnRunsBattedIn(batter, 4);
                GameRecorder.OnRunsSocred(batter);
                RecoredRuns(3);
                break;
        }
    }

    /// <summary>
    /// Credits scored runs to the snapshot runners from the lead base back (third, then second,
    /// then first), stopping once the count is used up. For example, 2 runs with runners on first
    /// and third credits third, skips the empty second and credits first. Every call in this class
    /// passes at least 1.
    /// </summary>
    protected void RecoredRuns(int runs)
    {
        if (this.runner3B != null)
        {
            GameRecorder.OnRunsSocred(this.runner3B);
            runs--;
        }

        if (runs == 0)
        {
            return;
        }

        if (this.runner2B != null)
        {
            GameRecorder.OnRunsSocred(this.runner2B);
            runs--;
        }

        if (runs == 0)
        {
            return;
        }

        if (this.runner1B != null)
        {
            GameRecorder.OnRunsSocred(this.runner1B);
        }
    }
    #endregion

    #region Function : Event
    /// <summary>
    /// Resets the inning pitching record, switches the inning in gameInfo and in the game manager,
    /// and clears runners from the field. It then rebuilds fielders and batter from the teams as
    /// they stand after the switch and drops any pending steal flag.
    /// </summary>
    protected virtual void OnSimulationTurnResult_InningChange()
    {
        GameRecorder.InningPitcherRecord().Reset();

        gameInfo.ChangeInning();
        gameMgr.ChangeInning(gameInfo.inningType, true, false);

        Gong.Mechanism.Instance.EVENT_MANAGER.OnEvent_Offense(Gong.Mechanism.OFFENSE_EVENT_TYPE.ClearRunner, -1);

        InitDefender();
        InitBatter();
        bSteal = false;
    }

    /// <summary>
    /// Moves the attacking team to its next batter and builds that batter's actor.
    /// </summary>
    protected void OnSimulationTurnResult_NextBatter()
    {
        attackTeam.IncBattingOrder();
        InitBatter();
    }

    /// <summary>
    /// 도루 결과에 따른 주자 처리
    /// </summary>
    protected virtual bool OnStealBase()
    {
        // Applies CalcStealBase's outcome. A success sends the runner's AI one base on (home from
        // third), and a failure queues his out; either way the turn counts as a steal turn. _NONE
        // returns false, and the at-bat goes ahead.
        simResult = CalcStealBase();

        switch (simResult)
        {
            case SimulationResult._STEAL_3HBASE:
                OnRunnerAdvance(E_PLAYER_POSITION.ePP_RUNNER_3B, 4);
                return true;
            case SimulationResult._STEAL_3HBASE_FAIL:
                SetRunnerOut(E_PLAYER_POSITION.ePP_RUNNER_3B);
                return true;
            case SimulationResult._STEAL_23BASE:
                OnRunnerAdvance(E_PLAYER_POSITION.ePP_RUNNER_2B, 3);
                return true;
            case SimulationResult._STEAL_23BASE_FAIL:
                SetRunnerOut(E_PLAYER_POSITION.ePP_RUNNER_2B);
                return true;
            case SimulationResult._STEAL_12BASE:
                OnRunnerAdvance(E_PLAYER_POSITION.ePP_RUNNER_1B, 2);
                return true;
            case SimulationResult._STEAL_12BASE_FAIL:
                SetRunnerOut(E_PLAYER_POSITION.ePP_RUNNER_1B);
                return true;
        }

        return false;
    }

    /// <summary>
    /// 주자 역할, 도착 베이스를 넘기면 AI에게 명령을 내려준다.
    /// </summary>
    protected void OnRunnerAdvance(E_PLAYER_POSITION role, int targetBase)
    {
        // Targets are 1–3 for the bases and 4 for home, cast straight to MBaseType. The player and
        // the actor are looked up by role separately. If either is missing, or the actor has no
        // runner AI, a warning is logged and the runner in that role is destroyed instead.
        Player player = null;
        switch (role)
        {
            case E_PLAYER_POSITION.ePP_BATTER:
                player = batter;
                break;
            case E_PLAYER_POSITION.ePP_RUNNER_1B:
                player = runner1B;
                break;
            case E_PLAYER_POSITION.ePP_RUNNER_2B:
                player = runner2B;
                break;
            case E_PLAYER_POSITION.ePP_RUNNER_3B:
                player = runner3B;
                break;
        }

        Gong.Mechanism.Actor actor = Gong.Mechanism.Instance.GetActor(role);
        if (player == null || actor == null || actor.aiRunner == null)
        {
            Debug.LogWarning($"주자가 없다??? {role}");
            Gong.Mechanism.Instance.DestroyRunner(role);
            return;
        }

        actor.aiRunner.SetTargetBase((Gong.Mechanism.MBaseType)targetBase, true);
    }

    /// <summary>
    /// 1루타 안타로 인한 주자 진루 처리
    /// </summary>
    protected void OnSingleHitRunnerAdvance(float outF_throw, float inF_defense)
    {
        // Single: the runner from third always scores. The runner from second may try for home
        // (scoring or being put out) or stops at third. The runner from first may try for third
        // only when second was empty; otherwise he takes second, and the batter goes to first.
        // getPoint counts runs, at most two; for example, with second and third occupied and a
        // successful extra-base attempt, the result is _HIT_2POINT.
        bool advanceTry3 = false;
        int getPoint = 0;
        if (runner3B != null) //3루에 주자가 있을 때
        {
            //3루 주자 진루
            OnRunnerAdvance(E_PLAYER_POSITION.ePP_RUNNER_3B, 4);
            getPoint++;
        }
        if (runner2B != null) //2루 주자가 있을 때
        {
            if (IsOverrunTry(GetStat(runner2B, PlayerDetailStat.R_Speed), GetStat(runner2B, PlayerDetailStat.R_RunningSense), outF_throw, inF_defense)) //추가 진루 시도
            {
                advanceTry3 = true;

                if (IsOverrunSuccess(GetStat(runner2B, PlayerDetailStat.R_Speed), GetStat(runner2B, PlayerDetailStat.R_RunningSense), outF_throw, inF_defense)) //추가 진루 성공
                {
                    OnRunnerAdvance(E_PLAYER_POSITION.ePP_RUNNER_2B, 4);
                    getPoint++;
                }
                else //추가 진루 실패로 주자 아웃
                {
                    SetRunnerOut(E_PLAYER_POSITION.ePP_RUNNER_2B);
                }
            }
            else //추가 진루 가지 않음
            {
                OnRunnerAdvance(E_PLAYER_POSITION.ePP_RUNNER_2B, 3);
            }

        }
        if (runner1B != null && gameInfo.outCount < 3) //1루 주자가 있고 주자가 3아웃 상황이 아닐 때
        {
            if (runner2B == null) //2루 주자가 비어있을 때
            {
                if (IsOverrunTry(GetStat(runner1B, PlayerDetailStat.R_Speed), GetStat(runner1B, PlayerDetailStat.R_RunningSense), outF_throw, inF_defense)) //추가 진루 시도
                {
                    if (IsOverrunSuccess(GetStat(runner1B, PlayerDetailStat.R_Speed), GetStat(runner1B, PlayerDetailStat.R_RunningSense), outF_throw, inF_defense)) //추가 진루 성공
                    {
                        OnRunnerAdvance(E_PLAYER_POSITION.ePP_RUNNER_1B, 3);
                    }
                    else //추가 진루 실패
                    {
                        SetRunnerOut(E_PLAYER_POSITION.ePP_RUNNER_1B);
                    }
                }
                else
                {
                    OnRunnerAdvance(E_PLAYER_POSITION.ePP_RUNNER_1B, 2);
                }
            }
            else
            {
                if (advanceTry3) //2루 주자가 추가 진루 시도했으면 주자는 2루 진루 처리
                {
                    OnRunnerAdvance(E_PLAYER_POSITION.ePP_RUNNER_1B, 2);
                }
                else //2루 주자가 3루에 멈춰도 1루 주자는 타자에 밀려 2루 진루
                {
                    OnRunnerAdvance(E_PLAYER_POSITION.ePP_RUNNER_1B, 2);
                }
            }
        }

        //타자 진루
        OnRunnerAdvance(E_PLAYER_POSITION.ePP_BATTER, 1);
        switch (getPoint)
        {
            case 0:
                simResult = SimulationResult._HIT;
                break;
            case 1:
                simResult = SimulationResult._HIT_1POINT;
                break;
            case 2:
                simResult = SimulationResult._HIT_2POINT;
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// 2루타 안타로 인한 주자 진루 처리
    /// </summary>
    protected void OnDoubleHitRunnerAdvance(float outF_throw, float inF_defense)
    {
        // Double: runners from second and third always score. The runner from first tries for home
        // (scoring or being put out) or stops at third, and the batter reaches second. Up to three
        // runs, each count mapped to its result.
        int getPoint = 0;
        if (runner3B != null) //3루 주자가 있을 때
        {
            //3루 주자 진루
            OnRunnerAdvance(E_PLAYER_POSITION.ePP_RUNNER_3B, 4);
            getPoint++;
        }
        if (runner2B != null) //2루 주자가 있을 때
        {
            OnRunnerAdvance(E_PLAYER_POSITION.ePP_RUNNER_2B, 4);
            getPoint++;
        }
        if (runner1B != null) //1루 주자가 존재 할 때
        {
            if (IsOverrunTry(GetStat(runner1B, PlayerDetailStat.R_Speed), GetStat(runner1B, PlayerDetailStat.R_RunningSense), outF_throw, inF_defense)) //추가 진루 시도
            {
                if (IsOverrunSuccess(GetStat(runner1B, PlayerDetailStat.R_Speed), GetStat(runner1B, PlayerDetailStat.R_RunningSense), outF_throw, inF_defense)) //추가 진루 성공
                {
                    OnRunnerAdvance(E_PLAYER_POSITION.ePP_RUNNER_1B, 4);
                    getPoint++;
                }
                else //추가 진루 실패로 주자 아웃
                {
                    SetRunnerOut(E_PLAYER_POSITION.ePP_RUNNER_1B);
                }
            }
            else //추가 진루 가지 않음
            {
                OnRunnerAdvance(E_PLAYER_POSITION.ePP_RUNNER_1B, 3);
            }
        }

        //타자 진루
        OnRunnerAdvance(E_PLAYER_POSITION.ePP_BATTER, 2);
        switch (getPoint)
        {
            case 0:
                simResult = SimulationResult._HIT_2BASE;
                break;
            case 1:
                simResult = SimulationResult._HIT_2BASE_1POINT;
                break;
            case 2:
                simResult = SimulationResult._HIT_2BASE_2POINT;
                break;
            case 3:
                simResult = SimulationResult._HIT_2BASE_3POINT;
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// 3루타 안타로 인한 주자 진루 처리
    /// </summary>
    protected void OnTripleHitRunnerAdvance()
    {
        // Triple: every runner scores and the batter reaches third, so the run count is the number
        // of runners.
        int getPoint = 0;
        if (runner3B != null) //3루 주자가 있을 때
        {
            //3루 주자 진루
            OnRunnerAdvance(E_PLAYER_POSITION.ePP_RUNNER_3B, 4);
            getPoint++;
        }
        if (runner2B != null) //2루 주자가 있을 때
        {
            OnRunnerAdvance(E_PLAYER_POSITION.ePP_RUNNER_2B, 4);
            getPoint++;
        }
        if (runner1B != null) //1루 주자가 있을 때
        {
            OnRunnerAdvance(E_PLAYER_POSITION.ePP_RUNNER_1B, 4);
            getPoint++;
        }

        //타자 진루
        OnRunnerAdvance(E_PLAYER_POSITION.ePP_BATTER, 3);
        switch (getPoint)
        {
            case 0:
                simResult = SimulationResult._HIT_3BASE;
                break;
            case 1:
                simResult = SimulationResult._HIT_3BASE_1POINT;
                break;
            case 2:
                simResult = SimulationResult._HIT_3BASE_2POINT;
                break;
            case 3:
                simResult = SimulationResult._HIT_3BASE_3POINT;
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// 홈런으로 인한 주자 진루 처리
    /// </summary>
    protected void OnHomeRunRunnerAdvance()
    {
        // Home run: every runner and the batter score, so the count runs from 1 to 4 and selects
        // solo through grand slam.
        int getPoint = 0;
        if (runner3B != null) //3루 주자가 있을 때
        {
            OnRunnerAdvance(E_PLAYER_POSITION.ePP_RUNNER_3B, 4);
            getPoint++;
        }
        if (runner2B != null) //2루 주자가 있을 때
        {
            OnRunnerAdvance(E_PLAYER_POSITION.ePP_RUNNER_2B, 4);
            getPoint++;
        }
        if (runner1B != null) //1루 주자가 있을 때
        {
            OnRunnerAdvance(E_PLAYER_POSITION.ePP_RUNNER_1B, 4);
            getPoint++;
        }

        OnRunnerAdvance(E_PLAYER_POSITION.ePP_BATTER, 4);
        getPoint++;

        switch (getPoint)
        {
            case 1:
                simResult = SimulationResult._HOMERUN_1RUNNER;
                break;
            case 2:
                simResult = SimulationResult._HOMERUN_2RUNNER;
                break;
            case 3:
                simResult = SimulationResult._HOMERUN_3RUNNER;
                break;
            case 4:
                simResult = SimulationResult._HOMERUN_4RUNNER;
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// 볼넷, 몸에 맞는 공으로 인한 주자 진루 처리
    /// </summary>
    protected void OnBaseOnBallsRunnerAdvance()
    {
        // Walk or hit by pitch: the batter takes first, and each runner moves up only while the
        // bases behind him are full, stopping at the first empty base. For example, with runners
        // on first and third, first moves to second and third stays. Only with the bases loaded
        // does the runner from third score, giving _BALLS_1POINT.
        simResult = SimulationResult._BALLS;

        //타자 진루
        OnRunnerAdvance(E_PLAYER_POSITION.ePP_BATTER, 1);

        if (runner1B == null)
        {
            return;
        }

        OnRunnerAdvance(E_PLAYER_POSITION.ePP_RUNNER_1B, 2);

        if (runner2B == null)
        {
            return;
        }

        OnRunnerAdvance(E_PLAYER_POSITION.ePP_RUNNER_2B, 3);

        if (runner3B == null)
        {
            return;
        }

        OnRunnerAdvance(E_PLAYER_POSITION.ePP_RUNNER_3B, 4);
        simResult = SimulationResult._BALLS_1POINT;
    }
    #endregion    

    /// <summary>
    /// Per-play report: the pitch and ball-strike counts are set in every mode. Outside highlight
    /// mode, the pitcher's pitch total grows by the computed count, and the situation goes to
    /// GameRecorder only when either team has isMyTeam set.
    /// </summary>
    protected virtual void OnSituation(GameSituationType type, Player player, int extraValue = 0)
    {
        int pitchCount = this.CalcPitchCount(type);
        //OnSituation 처리 전에 Simulation Data 가 필요한 경우가 있으니...
        if (this.simulatorType == SimulatorType.Highlight)
        {
            return;
        }
        
        this.pitcher.IncPitchCount(pitchCount);
        
        if (this.attackTeam.isMyTeam || this.defenseTeam.isMyTeam)
        {
            GameRecorder.OnSituation(type, player, extraValue);
        }
    }

    /// <summary>
    /// Maps the turn result to a situation type, passing the runs scored as extraValue for hits,
    /// home runs, sacrifice flies, the run-scoring grounder, the walk-in run and the home steal.
    /// Run-scoring double plays report plain GDP with no value, and steals report the runner rather
    /// than the batter. _NONE matches no case, so no count is computed.
    /// </summary>
    protected void OnSituation(SimulationResult result)
    {
        switch (result)
        {
            case SimulationResult._BALLS:
                OnSituation(GameSituationType.BB, batter);
                break;
            case SimulationResult._BALLS_1POINT:
                OnSituation(GameSituationType.BB, batter, 1);
                break;
            case SimulationResult._STRIKE_OUT:
                OnSituation(GameSituationType.SO, batter);
                break;
            case SimulationResult._HIT:
                OnSituation(GameSituationType.HIT, batter);
                break;
            case SimulationResult._HIT_1POINT:
                OnSituation(GameSituationType.HIT, batter, 1);
                break;
            case SimulationResult._HIT_2POINT:
                OnSituation(GameSituationType.HIT, batter, 2);
                break;
            case SimulationResult._HIT_2BASE:
                OnSituation(GameSituationType.HIT_2B, batter);
                break;
            case SimulationResult._HIT_2BASE_1POINT:
                OnSituation(GameSituationType.HIT_2B, batter, 1);
                break;
            case SimulationResult._HIT_2BASE_2POINT:
                OnSituation(GameSituationType.HIT_2B, batter, 2);
                break;
            case SimulationResult._HIT_2BASE_3POINT:
                OnSituation(GameSituationType.HIT_2B, batter, 3);
                break;
            case SimulationResult._HIT_3BASE:
                OnSituation(GameSituationType.HIT_3B, batter);
                break;
            case SimulationResult._HIT_3BASE_1POINT:
                OnSituation(GameSituationType.HIT_3B, batter, 1);
                break;
            case SimulationResult._HIT_3BASE_2POINT:
                OnSituation(GameSituationType.HIT_3B, batter, 2);
                break;
            case SimulationResult._HIT_3BASE_3POINT:
                OnSituation(GameSituationType.HIT_3B, batter, 3);
                break;
            case SimulationResult._OUTFIELD_F_OUT:
                OnSituation(GameSituationType.AO, batter);
                break;
            case SimulationResult._OUTFIELD_F_OUT_2BASE_2_3BASE_OUT:
                OnSituation(GameSituationType.AO, batter);
                break;
            case SimulationResult._OUTFIELD_F_OUT_2BASE_2_3BASE:
                OnSituation(GameSituationType.AO, batter);
                break;
            case SimulationResult._OUTFIELD_F_OUT_3BASE_2_HOME_OUT:
                OnSituation(GameSituationType.AO, batter);
                break;
            case SimulationResult._OUTFIELD_F_OUT_3BASE_2_HOME_1POINT:
                OnSituation(GameSituationType.SF, batter, 1);
                break;
            case SimulationResult._OUTFIELD_F_OUT_23BASE_2_3HOME_1POINT:
                OnSituation(GameSituationType.SF, batter, 1);
                break;
            case SimulationResult._INFIELD_B_OUT:
                OnSituation(GameSituationType.GO, batter);
                break;
            case SimulationResult._INFIELD_B_2OUT:
                OnSituation(GameSituationType.GDP, batter);
                break;
            case SimulationResult._INFIELD_B_1BASE_2_2BASE_OUT:
                OnSituation(GameSituationType.GO, batter);
                break;
            case SimulationResult._INFIELD_B_OUT_3BASE_2_HOME_1POINT:
                OnSituation(GameSituationType.GO, batter, 1);
                break;
            case SimulationResult._INFIELD_B_3BASE_2_HOME_OUT:
                OnSituation(GameSituationType.GO, batter);
                break;
            case SimulationResult._INFIELD_B_2OUT_3BASE_2_HOME_1POINT:
                OnSituation(GameSituationType.GDP, batter);
                break;
            case SimulationResult._INFIELD_B_2OUT_23BASE_2_3HOME_1POINT:
                OnSituation(GameSituationType.GDP, batter);
                break;
            case SimulationResult._INFIELD_B_2OUT_13BASE_2_2HOME_1POINT:
                OnSituation(GameSituationType.GDP, batter);
                break;
            case SimulationResult._STEAL_12BASE:
                OnSituation(GameSituationType.SB, runner1B);
                break;
            case SimulationResult._STEAL_12BASE_FAIL:
                OnSituation(GameSituationType.CS, runner1B);
                break;
            case SimulationResult._STEAL_23BASE:
                OnSituation(GameSituationType.SB, runner2B);
                break;
            case SimulationResult._STEAL_23BASE_FAIL:
                OnSituation(GameSituationType.CS, runner2B);
                break;
            case SimulationResult._STEAL_3HBASE:
                OnSituation(GameSituationType.SB, runner3B, 1);
                break;
            case SimulationResult._STEAL_3HBASE_FAIL:
                OnSituation(GameSituationType.CS, runner3B);
                break;
            case SimulationResult._HOMERUN_1RUNNER:
                OnSituation(GameSituationType.HR, batter, 1);
                break;
            case SimulationResult._HOMERUN_2RUNNER:
                OnSituation(GameSituationType.HR, batter, 2);
                break;
            case SimulationResult._HOMERUN_3RUNNER:
                OnSituation(GameSituationType.HR, batter, 3);
                break;
            case SimulationResult._HOMERUN_4RUNNER:
                OnSituation(GameSituationType.HR, batter, 4);
                break;
        }
    }
}
