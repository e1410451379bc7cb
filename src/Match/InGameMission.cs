/*
 * Tracks one in-game mission for a baseball match: the mission's row is loaded from the gameplay
 * mission table, and a nested Terms object turns live match state or the final game result into a
 * progress count. Checking is the entry point; it counts only in manual games played in the MyClub
 * Versus or Season sub-modes, sends each term type to a handler that updates count, and then
 * ResultState maps count against maxCount to remain, clear or break. Some handlers recount from
 * scratch on every call, while others add one per detected event. Those event handlers depend on
 * Checking being called once per play, and the end-of-game handlers depend on it being called with
 * isMatchEnd set once the result exists.
 */
using System;
using System.Collections.Generic;

namespace Match
{
    /// <summary>
    /// A Mission whose goal and progress both come from the Terms object built in the constructor.
    /// </summary>
    public class InGameMission : Mission
    {
		/// <summary>
		/// Term kinds that a mission table row can name. The 8000 range is measured while the
		/// player's team bats, and the 9000 range while it fields or from its pitchers' results.
		/// </summary>
		public enum TermType
		{
			/// <summary>
			/// Given to a Terms built without table data. Checking reports eBreak for it without
			/// counting anything.
			/// </summary>
			None = -1,
			GAMEPLAY_ATTACK_HIT					= 8001,		// 안타 (ok)
			GAMEPLAY_ATTACK_HIT_1				= 8002,		// 1루타
			GAMEPLAY_ATTACK_HIT_2				= 8003,		// 2루타
			GAMEPLAY_ATTACK_HIT_3				= 8004,		// 3루타
			GAMEPLAY_ATTACK_HOMERUN				= 8010,		// 홈런
			GAMEPLAY_ATTACK_HOMERUN_1			= 8011,		// 솔로포
			GAMEPLAY_ATTACK_HOMERUN_2			= 8012,		// 투런포
			GAMEPLAY_ATTACK_HOMERUN_3			= 8013,		// 3런포
			GAMEPLAY_ATTACK_HOMERUN_4			= 8014,		// 만루홈런
			GAMEPLAY_ATTACK_HOMERUN_CONTINUE	= 8015,		// 연속 홈런
			GAMEPLAY_ATTACK_STEAL				= 8020,		// 도루
			GAMEPLAY_ATTACK_STEAL_HOME			= 8021,		// 홈 도루
			GAMEPLAY_ATTACK_BASEONBALLS			= 8030,		// 볼넷
			GAMEPLAY_ATTACK_BUNT				= 8040,		// 번트
			GAMEPLAY_ATTACK_FLY					= 8050,		// 희생플라이
			GAMEPLAY_ATTACK_RBI					= 8060,		// 타점 (ok)
			GAMEPLAY_ATTACK_RBI_1				= 8061,		// 타점 (1개 미션)
			GAMEPLAY_ATTACK_RBI_2				= 8062,		// 타점 (2개 미션)
			GAMEPLAY_ATTACK_RBI_3				= 8063,		// 타점 (3개 미션)
			GAMEPLAY_ATTACK_RUN					= 8070,		// 득점 (ok)
			GAMEPLAY_ATTACK_RUN_INNING			= 8071,		// 이닝 득점
			GAMEPLAY_ATTACK_RUN_FLY				= 8072,		// 희생플라이 (번트,타점)
			GAMEPLAY_ATTACK_RUN_SCORINGPOSITION	= 8073,		// 주자 득점
			GAMEPLAY_ATTACK_RUN_FULLBASE		= 8074,		// 만루득점
			GAMEPLAY_ATTACK_PALYER_CYCLINGHIT	= 8100,		// 사이클링 (안타,2루타,3루타,홈런) *선수 각각만 가능
			GAMEPLAY_ATTACK_TEAM_CYCLINGHOMERUN	= 8101,		// 사이클링 홈런 (팀)
			GAMEPLAY_ATTACK_TEAM_ALL_HIT		= 8102,		// 1경기 전원안타(타석 시작한 타자들만 값 적용)
			GAMEPLAY_ATTACK_TEAM_ALL_GETONBASE	= 8103,		// 1경기 전원출루(타석 시작한 타자들만 값 적용)
			GAMEPLAY_ATTACK_TEAM_ALL_RBI		= 8104,		// 1경기 전원타점(타석 시작한 타자들만 값 적용)
			GAMEPLAY_ATTACK_TEAM_ALL_RUN		= 8105,		// 1경기 전원득점(타석 시작한 타자들만 값 적용)

			GAMEPLAY_DEFENSE_STRIKEOUT						= 9001,		// 삼진 (ok)
			GAMEPLAY_DEFENSE_STRIKEOUT_LOOKING				= 9002,		// 삼진 (루킹)
			GAMEPLAY_DEFENSE_STRIKEOUT_SWINGANDMISS			= 9003,		// 삼진 (헛스윙)
			GAMEPLAY_DEFENSE_STRIKEOUT_FULLCOUNT			= 9004,		// 삼진 (풀카운트)
			GAMEPLAY_DEFENSE_STRIKEOUT_3BALL				= 9005,		// 삼진 (0-3)
			GAMEPLAY_DEFENSE_FLY							= 9010,		// 뜬공 (ok)
			GAMEPLAY_DEFENSE_FLY_INFIELD					= 9011,		// 뜬공 (내야)
			GAMEPLAY_DEFENSE_FLY_OUTFIELD					= 9012,		// 뜬공 (외야)
			GAMEPLAY_DEFENSE_GROUNDBALL						= 9020,		// 땅볼
			GAMEPLAY_DEFENSE_STEAL							= 9030,		// 도루저지
			GAMEPLAY_DEFENSE_STEAL_RUNING					= 9031,		// 도루저지 (현재 도루하는 주자)
			GAMEPLAY_DEFENSE_STEAL_CHECK					= 9032,		// 도루저지 (도루 예상 주자)
			GAMEPLAY_DEFENSE_OUT_3PLAYER					= 9040,		// 트리플 플레이
			GAMEPLAY_DEFENSE_CRISIS_FULLBASE				= 9050,		// 만루탈출 (1사)
			GAMEPLAY_DEFENSE_CRISIS_FULLBASE_NOOUT			= 9051,		// 만루탈출 (무사)
			GAMEPLAY_DEFENSE_CRISIS_FULLBASE_2OUT			= 9052,		// 만루탈출 (2사)
			GAMEPLAY_DEFENSE_QUALITYSTART					= 9060,		// 퀄리티스타트
			GAMEPLAY_DEFENSE_PITCH_COMPLETE					= 9061,		// 완투 (ok)
			GAMEPLAY_DEFENSE_PITCH_SHUTOUT					= 9062,		// 퍼펙트 (ok)
			GAMEPLAY_DEFENSE_GAMEFINISH_NOPOINT				= 9063,		// 경기 종료 m점 이하 실점(점수차, 실점 체크)
			GAMEPLAY_DEFENSE_GAMEFINISH_BASEONBALLS			= 9064,		// 경기 종료 n개 이하 사사구(경기 전체 사사구)
			GAMEPLAY_DEFENSE_GAMEFINISH_POINT				= 9065,		// 경기 종료 n개 이하 실점(경기 전체 실점)
			GAMEPLAY_DEFENSE_WIN							= 9100,		// 승
			GAMEPLAY_DEFENSE_HOLD							= 9101,		// 홀드 (ok)
			GAMEPLAY_DEFENSE_SAVE							= 9102,		// 세이브
        }

        /// <summary>
        /// The table row for this mission, or null when the table returns none. isVaild reports
        /// which case applies.
        /// </summary>
        public MissionGamePlayData data;

        /// <summary>
        /// _uID selects the table row, and _count is the saved progress that the counter resumes
        /// from. If that progress already decides the term, the mission's state is set straight
        /// away. For example, a default-type term resumed at 5 of 5 starts as eClear, and a
        /// game-finish term resumed at 4 against a limit of 3 starts as eBreak.
        /// </summary>
        public InGameMission(int _uID, int _count)
            : base(_uID, null, null)
        {
            data = MissionGamePlayTBL.GetData(_uID);
            terms = new Terms(data, _count);

            var term = GetTerms();
            if (term != null)
            {
                var termState = term.ResultState();
                if (termState != eState.eRemain)
                    state = term.ResultState();
            }
        }

        /// <summary>
        /// False when the table had no row for the uID. In that case GetTerms holds a None-type
        /// Terms.
        /// </summary>
        public bool isVaild
        {
            get { return (null != data); }
        }

        /// <summary>
        /// Casts the base mission's terms back to the nested Terms type. This gives access to
        /// count, maxCount and Checking.
        /// </summary>
        public Terms GetTerms()
        {
            return terms as Terms;
        }

        /// <summary>
        /// True when the table target is above one, for example 3 home runs rather than a single
        /// event. It reads data directly, so isVaild must hold first.
        /// </summary>
        public bool IsCounting()
        {
            return 1 < data.count;
        }

        /// <summary>
        /// Progress counter for one mission term. type and maxCount are fixed at construction, and
        /// the count changes only through ClearCount, AddCount and SetCount.
        /// </summary>
        public class Terms : ITerms
        {
            /// <summary>
            /// Looked up again on every access rather than stored. The handlers therefore always
            /// see the current game manager, which may be null outside a match.
            /// </summary>
            private GameManager gMgr { get { return Instance.gameMgr; } }
            public TermType type { get; private set; }
            public int maxCount { get; private set; }
            public int count { get; private set; }
            /// <summary>
            /// Holds -1 while idle and 1 while a bases-loaded situation is being watched by the
            /// crisis handlers. It is not saved with progress, because the constructor resets it to
            /// -1.
            /// </summary>
            public int exValue { get; private set; }
            public string typeInfo { get { return type.ToString(); } }
            /// <summary>
            /// Displays progress as count over target, for example "2 / 5".
            /// </summary>
            public string valueInfo { get { return string.Format("{0} / {1}", count, maxCount); } }

            public Terms(MissionGamePlayData data, int _progressCount)
            {
                // With no table row, every value is set to -1 and type becomes None. Checking then
                // reports eBreak.
                if (data == null)
                {
                    type = TermType.None;
                    count = -1;
                    maxCount = -1;
                    exValue = -1;
                    return;
                }

                type = data.type;
                maxCount = data.count;
                count = _progressCount;
                exValue = -1;
            }

            /// <summary>
            /// Updates count for this term and returns the resulting state. Automatic games return
            /// eRemain before anything is read. Sub-modes other than MyClub Versus and Season, or a
            /// playType other than Play, skip the handler but still evaluate the current count.
            /// </summary>
            public eState Checking(bool isMatchEnd = false)
            {
                // A null manager does not stop the check here. Every handler either checks gMgr
                // itself or reads only the final game result.
                if (gMgr != null && !gMgr.isManualGame)
                    return eState.eRemain;

                if (type == TermType.None)
                    return eState.eBreak;

                if (EnablePlayType())
                {
                    // Several term types can share one handler, which then branches on type
                    // internally. A type with no case leaves count unchanged.
                    switch (type)
                    {
                        case TermType.GAMEPLAY_ATTACK_HIT:
                        case TermType.GAMEPLAY_ATTACK_HIT_1:
                        case TermType.GAMEPLAY_ATTACK_HIT_2:
                        case TermType.GAMEPLAY_ATTACK_HIT_3:
                        case TermType.GAMEPLAY_ATTACK_HOMERUN:
                        case TermType.GAMEPLAY_ATTACK_BASEONBALLS:
                        case TermType.GAMEPLAY_ATTACK_FLY:
                        case TermType.GAMEPLAY_ATTACK_RBI:
                        case TermType.GAMEPLAY_ATTACK_RUN: Attack_BatterRecord(isMatchEnd); break;
                        case TermType.GAMEPLAY_ATTACK_HOMERUN_1:
                        case TermType.GAMEPLAY_ATTACK_HOMERUN_2:
                        case TermType.GAMEPLAY_ATTACK_HOMERUN_3:
                        case TermType.GAMEPLAY_ATTACK_HOMERUN_4: Attack_OnHomerun(isMatchEnd); break;
                        case TermType.GAMEPLAY_ATTACK_HOMERUN_CONTINUE: Attack_OnHomerunContinue(isMatchEnd); break;
                        case TermType.GAMEPLAY_ATTACK_STEAL: Attack_OnSteal(isMatchEnd); break;
                        case TermType.GAMEPLAY_ATTACK_STEAL_HOME: Attack_OnStealHome(isMatchEnd); break;
                        case TermType.GAMEPLAY_ATTACK_BUNT: Attack_OnBunt(isMatchEnd); break;
                        case TermType.GAMEPLAY_ATTACK_RBI_1:
                        case TermType.GAMEPLAY_ATTACK_RBI_2:
                        case TermType.GAMEPLAY_ATTACK_RBI_3: Attack_OnRBI(isMatchEnd); break;
                        case TermType.GAMEPLAY_ATTACK_RUN_INNING: Attack_OnRunInning(isMatchEnd); break;
                        case TermType.GAMEPLAY_ATTACK_RUN_FLY: Attack_OnSacrifyRun(isMatchEnd); break;
                        case TermType.GAMEPLAY_ATTACK_RUN_SCORINGPOSITION: Attack_OnScroingPosition(isMatchEnd); break;
                        case TermType.GAMEPLAY_ATTACK_RUN_FULLBASE: Attack_OnRunFullBase(isMatchEnd); break;
                        case TermType.GAMEPLAY_ATTACK_PALYER_CYCLINGHIT: Attack_OnCyclingHit_Player(isMatchEnd); break;
                        case TermType.GAMEPLAY_ATTACK_TEAM_CYCLINGHOMERUN: Attack_OnCyclingHomerun_Team(isMatchEnd); break;

                        case TermType.GAMEPLAY_ATTACK_TEAM_ALL_HIT:
                        case TermType.GAMEPLAY_ATTACK_TEAM_ALL_GETONBASE:
                        case TermType.GAMEPLAY_ATTACK_TEAM_ALL_RBI:
                        case TermType.GAMEPLAY_ATTACK_TEAM_ALL_RUN: Attack_OnTeam(isMatchEnd); break;

                        case TermType.GAMEPLAY_DEFENSE_STRIKEOUT: Deffence_OnStrikeOutTotal(isMatchEnd); break;
                        case TermType.GAMEPLAY_DEFENSE_STRIKEOUT_LOOKING:
                        case TermType.GAMEPLAY_DEFENSE_STRIKEOUT_SWINGANDMISS: Deffense_OnStrikeOutState(isMatchEnd); break;
                        case TermType.GAMEPLAY_DEFENSE_STRIKEOUT_FULLCOUNT: Deffence_OnStrikeOutFullCount(isMatchEnd); break;
                        case TermType.GAMEPLAY_DEFENSE_STRIKEOUT_3BALL: Deffence_OnStrikeOut3Balls(isMatchEnd); break;
                        case TermType.GAMEPLAY_DEFENSE_FLY:
                        case TermType.GAMEPLAY_DEFENSE_FLY_INFIELD:
                        case TermType.GAMEPLAY_DEFENSE_FLY_OUTFIELD: Deffence_OnFlyOut(isMatchEnd); break;
                        case TermType.GAMEPLAY_DEFENSE_GROUNDBALL: Deffence_OnGroundBall(isMatchEnd); break;
                        case TermType.GAMEPLAY_DEFENSE_STEAL: Deffence_OnSteal(isMatchEnd); break;
                        case TermType.GAMEPLAY_DEFENSE_STEAL_RUNING: Deffence_OnStealRunning(isMatchEnd); break;
                        case TermType.GAMEPLAY_DEFENSE_STEAL_CHECK: Deffence_OnStealCheck(isMatchEnd); break;
                        case TermType.GAMEPLAY_DEFENSE_OUT_3PLAYER: Deffence_OnOut3Players(isMatchEnd); break;
                        case TermType.GAMEPLAY_DEFENSE_CRISIS_FULLBASE: Deffence_OnCrisisFullBase(isMatchEnd); break;
                        case TermType.GAMEPLAY_DEFENSE_CRISIS_FULLBASE_NOOUT: Deffence_OnCrisisFullBaseNout(isMatchEnd); break;
                        case TermType.GAMEPLAY_DEFENSE_CRISIS_FULLBASE_2OUT: Deffence_OnCrisisFullBase2Out(isMatchEnd); break;
                        case TermType.GAMEPLAY_DEFENSE_QUALITYSTART:
                        case TermType.GAMEPLAY_DEFENSE_PITCH_COMPLETE:
                        case TermType.GAMEPLAY_DEFENSE_PITCH_SHUTOUT: Deffence_OnRecord(isMatchEnd); break;
                        case TermType.GAMEPLAY_DEFENSE_GAMEFINISH_BASEONBALLS: Deffence_OnFinishBaseBalls(isMatchEnd); break;
                        case TermType.GAMEPLAY_DEFENSE_GAMEFINISH_NOPOINT:
                        case TermType.GAMEPLAY_DEFENSE_GAMEFINISH_POINT: Deffence_OnFinishPoint(isMatchEnd); break;

                        case TermType.GAMEPLAY_DEFENSE_WIN:
                        case TermType.GAMEPLAY_DEFENSE_HOLD:
                        case TermType.GAMEPLAY_DEFENSE_SAVE: Deffense_OnResultPitcher(isMatchEnd); break;
                    }
                }

                // The state comes from the count as it stands after the handler ran. Outside an
                // enabled play type, that is the count from the constructor or from an earlier
                // check.
                return ResultState(isMatchEnd);
            }

            /// <summary>
            /// The comparison depends on the term family. Game-finish limits are upper bounds that
            /// break once exceeded. Pitcher and result terms must reach the target but clear only
            /// at match end. Every other type clears as soon as count reaches maxCount.
            /// </summary>
            public eState ResultState(bool isMatchEnd = false)
            {
                switch (type)
                {
                    case TermType.GAMEPLAY_DEFENSE_GAMEFINISH_NOPOINT:
                    case TermType.GAMEPLAY_DEFENSE_GAMEFINISH_BASEONBALLS:
                    case TermType.GAMEPLAY_DEFENSE_GAMEFINISH_POINT:
                        // The count here is a ceiling. With maxCount 2, a count of 2 stays eRemain
                        // during play and becomes eClear at the end, while a count of 3 returns
                        // eBreak at any point.
                        if (maxCount >= count)
                            return isMatchEnd ? eState.eClear : eState.eRemain;
                        return eState.eBreak;

                    case TermType.GAMEPLAY_DEFENSE_QUALITYSTART:
                    case TermType.GAMEPLAY_DEFENSE_PITCH_COMPLETE:
                    case TermType.GAMEPLAY_DEFENSE_PITCH_SHUTOUT:
                    case TermType.GAMEPLAY_DEFENSE_WIN:
                    case TermType.GAMEPLAY_DEFENSE_HOLD:
                    case TermType.GAMEPLAY_DEFENSE_SAVE:
                        // Reaching the target mid-game is not enough, because these records can
                        // only be final once the game is over. An unmet target falls through to
                        // eRemain even at match end.
                        if (maxCount <= count)
                            return isMatchEnd ? eState.eClear : eState.eRemain;
                        break;

                    default:
                        {
                            if (maxCount <= count)
                                return eState.eClear;
                        }
                        break;
                }

                return eState.eRemain;
            }

            /// <summary>
            /// Only the two MyClub sub-modes can enable counting, and only when their match data
            /// manager is in PlayType.Play. Every other sub-mode returns false.
            /// </summary>
            public bool EnablePlayType()
            {
                switch (GameData.matchSubMode)
                {
                    case GameSubMode.MyClub_Versus: return (Singleton<MyClubManager>.Inst.versus.matchDataMgr.playType == PlayType.Play);
                    case GameSubMode.MyClub_Season: return (Singleton<MyClubManager>.Inst.season.scheduleMgr.matchDataMgr.playType == PlayType.Play);
                }

                return false;
            }

            /// <summary>
            /// Recounts from scratch on every call by summing one batting record over every batter
            /// on the attacking team. Because of this, repeated calls do not inflate the total.
            /// While the opponent bats, the previous total is kept untouched.
            /// </summary>
            private void Attack_BatterRecord(bool isMatchEnd)
            {
                if (gMgr == null || !gMgr.attackTeam.isMyTeam)
                    return;

                ClearCount();

                for (int i = 0; i < gMgr.attackTeam.batters.Length; i++)
                {
                    Player batter = gMgr.attackTeam.batters[i];
                    if (batter == null)
                        continue;

                    switch (type)
                    {
                        case TermType.GAMEPLAY_ATTACK_HIT: AddCount(batter.recorder.batterRecord.HIT); break;
                        case TermType.GAMEPLAY_ATTACK_HIT_1: AddCount(batter.recorder.batterRecord.GetRecord(BatterRecord.Type.Hit1)); break;
                        case TermType.GAMEPLAY_ATTACK_HIT_2: AddCount(batter.recorder.batterRecord.GetRecord(BatterRecord.Type.Hit2)); break;
                        case TermType.GAMEPLAY_ATTACK_HIT_3: AddCount(batter.recorder.batterRecord.GetRecord(BatterRecord.Type.Hit3)); break;
                        case TermType.GAMEPLAY_ATTACK_HOMERUN: AddCount(batter.recorder.batterRecord.GetRecord(BatterRecord.Type.Homerun)); break;
                        case TermType.GAMEPLAY_ATTACK_BASEONBALLS: AddCount(batter.recorder.batterRecord.GetRecord(BatterRecord.Type.Balls)); break;
                        case TermType.GAMEPLAY_ATTACK_FLY: AddCount(batter.recorder.batterRecord.GetRecord(BatterRecord.Type.SacrificeHit)); break;
                        case TermType.GAMEPLAY_ATTACK_RBI: AddCount(batter.recorder.batterRecord.GetRecord(BatterRecord.Type.RBI)); break;
                        case TermType.GAMEPLAY_ATTACK_RUN: AddCount(batter.recorder.batterRecord.GetRecord(BatterRecord.Type.Runs)); break;
                    }
                }
            }

            /// <summary>
            /// Event counter that adds one only when the play that just ended was a home run. The
            /// home run's run count, taken from turnResult, must also match this term. For example,
            /// a TwoRunHomerun advances only HOMERUN_2.
            /// </summary>
            private void Attack_OnHomerun(bool isMatchEnd)
            {
                if (gMgr == null || !gMgr.attackTeam.isMyTeam)
                    return;

                if (gMgr.gameInfo.hitResult != HitResult.Homerun)
                    return;

                // homerun
                bool bEnable = false;
                switch (gMgr.gameInfo.turnResult)
                {
                    case TurnResult.SoloHomerun:
                        bEnable = (type == TermType.GAMEPLAY_ATTACK_HOMERUN_1);
                        break;

                    case TurnResult.TwoRunHomerun:
                        bEnable = (type == TermType.GAMEPLAY_ATTACK_HOMERUN_2);
                        break;

                    case TurnResult.ThreeRunHomerun:
                        bEnable = (type == TermType.GAMEPLAY_ATTACK_HOMERUN_3);
                        break;

                    case TurnResult.Grandslam:
                        bEnable = (type == TermType.GAMEPLAY_ATTACK_HOMERUN_4);
                        break;
                }

                if (bEnable)
                    AddCount(1);
            }

            private void Attack_OnHomerunContinue(bool isMatchEnd)
            {
                if (gMgr == null || !gMgr.attackTeam.isMyTeam || gMgr.attackTeam.curBatter == null)
                    return;

                var record = gMgr.attackTeam.curBatter.recorder.streakRecord.GetRecord(StreakRecord.Type.Bat_Homerun);
            }

            /// <summary>
            /// Recounts the successful steals credited to the runners now standing on first through
            /// third. The loop steps through the enum, so the three runner positions must be
            /// consecutive values.
            /// </summary>
            private void Attack_OnSteal(bool isMatchEnd)
            {
                if (gMgr == null || !gMgr.attackTeam.isMyTeam)
                    return;

                ClearCount();

                // Only runners currently on base contribute. A player's steals stop adding to the
                // count once that player is no longer on a base.
                for (E_PLAYER_POSITION i = E_PLAYER_POSITION.ePP_RUNNER_1B; i <= E_PLAYER_POSITION.ePP_RUNNER_3B; i++)
                {
                    var player = gMgr.playerMgr.GetPlayer(i);
                    if (player != null)
                        AddCount(player.batterRec.GetRecord(BatterRecord.Type.StealSuccess));
                }
            }

            /// <summary>
            /// Copies the third-base player's whole successful-steal total into count, not just
            /// one. This happens only while a steal scene is running and that runner's current base
            /// is BaseH.
            /// </summary>
            private void Attack_OnStealHome(bool isMatchEnd)
            {
                if (gMgr == null || !gMgr.attackTeam.isMyTeam)
                    return;

                // 홈스틸 성공
                var player = gMgr.playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_3B);
                var runner = Gong.Mechanism.Instance.GetRunner(E_PLAYER_POSITION.ePP_RUNNER_3B);
                if (player != null && runner != null && Gong.Mechanism.Instance.OFFENSE_MANAGER.isStealScene && runner.currentBase == Gong.Mechanism.MBaseType.BaseH)
                {
                    SetCount(player.batterRec.GetRecord(BatterRecord.Type.StealSuccess));
                }
            }

            /// <summary>
            /// Adds one for a fair bunt that produced a hit. A bunt swing that goes foul, or does
            /// not count as a hit, leaves count unchanged.
            /// </summary>
            private void Attack_OnBunt(bool isMatchEnd)
            {
                if (gMgr == null || !gMgr.attackTeam.isMyTeam)
                    return;

                if (gMgr.gameInfo.swingType == batter_swing.bunt_swing &&
                    !gMgr.gameInfo.isFoul &&
                    gMgr.gameInfo.isHit)
                {
                    AddCount(1);
                }
            }

            /// <summary>
            /// Compares the current batter's running RBI record with the threshold for the term: at
            /// least 1, 2 or 3. It then adds one on every call in which that record meets the
            /// threshold.
            /// </summary>
            private void Attack_OnRBI(bool isMatchEnd)
            {
                if (gMgr == null || !gMgr.attackTeam.isMyTeam || gMgr.attackTeam.curBatter == null)
                    return;

                bool bResult = false;

                int nRBICount = gMgr.attackTeam.curBatter.batterRec.GetRecord(BatterRecord.Type.RBI);

                switch (type)
                {
                    case TermType.GAMEPLAY_ATTACK_RBI_1: bResult = (1 <= nRBICount); break;
                    case TermType.GAMEPLAY_ATTACK_RBI_2: bResult = (2 <= nRBICount); break;
                    case TermType.GAMEPLAY_ATTACK_RBI_3: bResult = (3 <= nRBICount); break;
                }

                if (bResult)
                    AddCount(1);
            }

            /// <summary>
            /// Sets count to the best single-inning score of the player's team so far. This is also
            /// the only attack handler that runs whichever team is batting.
            /// </summary>
            private void Attack_OnRunInning(bool isMatchEnd)
            {
                if (gMgr == null)
                    return;

                var maxValue = 0;
                // The home side bats in the bottom half of innings, so the player's half-innings
                // are Bottom when the player is home and Top otherwise.
                var inningTop = gMgr.homeTeam.isMyTeam ? InningType.Bottom : InningType.Top;

                // 최대 값 선출
                for (int i = 0; i <= gMgr.gameInfo.inning; i++)
                {
                    // The loop includes the current inning. For example, if the player's team has
                    // scored 1, 3 and 0 so far, count becomes 3.
                    var inningValue = gMgr.gameInfo.gameScore.GetInningScore(i, inningTop);
                    if (maxValue < inningValue)
                        maxValue = inningValue;
                }

                SetCount(maxValue);
            }

            private void Attack_OnSacrifyRun(bool isMatchEnd)
            {
                if (gMgr == null || !gMgr.attackTeam.isMyTeam)
                    return;

                // Adds one when the play ended in a fly out but the half-inning already has runs
                // on the board.
                if (gMgr.gameInfo.hitResult == HitResult.FlyOut && 0 < gMgr.gameInfo.inningScore)
                    AddCount(1);
            }

            private void Attack_OnScroingPosition(bool isMatchEnd)
            {
                if (gMgr == null || !gMgr.attackTeam.isMyTeam)
                    return;

                // Counts a run only from a base state other than None or Base1B. The runner-count
                // query must also report at least one runner scoring on this play.
                var state = Gong.Mechanism.AIFunc.GetBaseRunnerState();
                if (state != BaseRunnerState.None &&
                    state != BaseRunnerState.Base1B)
                {
                    if (0 < Gong.Mechanism.AIFunc.GetRunnerCount(Gong.Mechanism.RunnerCountType.score))
                        AddCount(1);
                }
            }

            private void Attack_OnRunFullBase(bool isMatchEnd)
            {
                if (gMgr == null || !gMgr.attackTeam.isMyTeam)
                    return;

                var state = Gong.Mechanism.AIFunc.GetBaseRunnerState();
                // Same run test as the scoring-position handler, but only with the bases loaded.
                if (state == BaseRunnerState.BaseFull)
                {
                    if (0 < Gong.Mechanism.AIFunc.GetRunnerCount(Gong.Mechanism.RunnerCountType.score))
                        AddCount(1);
                }
            }

            /// <summary>
            /// Recounts the number of batters who have at least one single, double, triple and home
            /// run in the same game. For example, two such batters give a count of 2.
            /// </summary>
            private void Attack_OnCyclingHit_Player(bool isMatchEnd)
            {
                if (gMgr == null || !gMgr.attackTeam.isMyTeam)
                    return;

                ClearCount();

                for (int i = 0; i < gMgr.attackTeam.batters.Length; i++)
                {
                    Player batter = gMgr.attackTeam.batters[i];
                    if (batter == null)
                        continue;

                    if (0 < batter.batterRec.GetRecord(BatterRecord.Type.Hit1) &&
                        0 < batter.batterRec.GetRecord(BatterRecord.Type.Hit2) &&
                        0 < batter.batterRec.GetRecord(BatterRecord.Type.Hit3) &&
                        0 < batter.batterRec.GetRecord(BatterRecord.Type.Homerun))
                    {
                        AddCount(1);
                    }
                }
            }

            private void Attack_OnCyclingHomerun_Team(bool isMatchEnd)
            {
                if (gMgr == null || !gMgr.attackTeam.isMyTeam)
                    return;
            }

            /// <summary>
            /// Yields at most 1 per call, because count is cleared and then raised by one only if
            /// every qualifying batter has a positive value for the chosen stat.
            /// </summary>
            private void Attack_OnTeam(bool isMatchEnd)
            {
                if (gMgr == null || !gMgr.attackTeam.isMyTeam)
                    return;

                bool isAll = true;

                ClearCount();

                for (int i = 0; i < gMgr.attackTeam.batters.Length; i++)
                {
                    Player batter = gMgr.attackTeam.batters[i];
                    if (batter == null)
                        continue;

                    //모든 멤버 중에서 타석에 들어간 타자들만 카운팅
                    if (batter.playerBase.batterIndex > 8)
                        continue;

                    // The value is a float because on-base percentage is a fraction. A batter
                    // counts as having reached base when that fraction is above zero.
                    var value = 0f;
                    switch (type)
                    {
                        case TermType.GAMEPLAY_ATTACK_TEAM_ALL_HIT: value = batter.batterRec.HIT; break;
                        case TermType.GAMEPLAY_ATTACK_TEAM_ALL_GETONBASE: value = batter.batterRec.OBP; break;
                        case TermType.GAMEPLAY_ATTACK_TEAM_ALL_RBI: value = batter.batterRec.GetRecord(BatterRecord.Type.RBI); break;
                        case TermType.GAMEPLAY_ATTACK_TEAM_ALL_RUN: value = batter.batterRec.GetRecord(BatterRecord.Type.Runs); break;
                    }

                    // A single batter at zero ends the scan early and leaves count at 0.
                    if (value <= 0)
                    {
                        isAll = false;
                        break;
                    }
                }

                if (isAll)
                    AddCount(1);
            }

            /// <summary>
            /// Recounts the team's strikeouts across every pitcher who has a pitching record,
            /// including relievers.
            /// </summary>
            private void Deffence_OnStrikeOutTotal(bool isMatchEnd)
            {
                if (gMgr == null || !gMgr.defenseTeam.isMyTeam)
                    return;

                ClearCount();

                for (int i = 0; i < gMgr.defenseTeam.pitchers.Length; i++)
                {
                    Player pitcher = gMgr.defenseTeam.pitchers[i];
                    if (pitcher == null)
                        continue;

                    AddCount(pitcher.pitcherRec.GetRecord(PitcherRecord.Type.PStrikeOut));
                }
            }

            /// <summary>
            /// Adds one for a strikeout in which isSwing decides the kind: no swing for LOOKING, a
            /// swing for SWINGANDMISS.
            /// </summary>
            private void Deffense_OnStrikeOutState(bool isMatchEnd)
            {
                if (gMgr == null || !gMgr.defenseTeam.isMyTeam)
                    return;

                if (gMgr.gameInfo.hitResult == HitResult.StrikeOut)
                {
                    switch (type)
                    {
                        case TermType.GAMEPLAY_DEFENSE_STRIKEOUT_LOOKING: AddCount(gMgr.gameInfo.isSwing == false ? 1 : 0); break;
                        case TermType.GAMEPLAY_DEFENSE_STRIKEOUT_SWINGANDMISS: AddCount(gMgr.gameInfo.isSwing == true ? 1 : 0); break;
                    }
                }
            }

            private void Deffence_OnStrikeOutFullCount(bool isMatchEnd)
            {
                if (gMgr == null || !gMgr.defenseTeam.isMyTeam)
                    return;

                // Needs a full count of two strikes and three balls, together with the strikeout
                // result, on the same check.
                if (gMgr.gameInfo.strikeCount == 2 &&
                    gMgr.gameInfo.ballCount == 3 &&
                    gMgr.gameInfo.hitResult == HitResult.StrikeOut)
                {
                    AddCount(1);
                }
            }

            private void Deffence_OnStrikeOut3Balls(bool isMatchEnd)
            {
                
            }

            /// <summary>
            /// Works out the catch zone of the batted ball first, then adds one only if the batter
            /// actor was put out. Line drives caught in the infield count as infield.
            /// </summary>
            private void Deffence_OnFlyOut(bool isMatchEnd)
            {
                if (gMgr == null || !gMgr.defenseTeam.isMyTeam)
                    return;

                bool inField = false;
                bool outField = false;

                var hitType = Gong.Mechanism.Instance.INFO_CONTAINER.hitBallCatchType;
                switch (hitType)
                {
                    case Gong.Mechanism.HITBALL_CATCH_TYPE.EasyInfieldFly:
                    case Gong.Mechanism.HITBALL_CATCH_TYPE.HardInfieldFly:
                    case Gong.Mechanism.HITBALL_CATCH_TYPE.InfieldLineDrive:
                        inField = true;
                        break;

                    case Gong.Mechanism.HITBALL_CATCH_TYPE.EasyOutfieldFly_Short:
                    case Gong.Mechanism.HITBALL_CATCH_TYPE.EasyOutfieldFly_Long:
                    case Gong.Mechanism.HITBALL_CATCH_TYPE.HardOutfieldFly:
                        outField = true;
                        break;
                }

                bool result = false;
                switch (type)
                {
                    // The general FLY term accepts either zone, which makes it equivalent to
                    // inField or outField.
                    case TermType.GAMEPLAY_DEFENSE_FLY: result = (inField ? true : outField); break;
                    case TermType.GAMEPLAY_DEFENSE_FLY_INFIELD: result = inField; break;
                    case TermType.GAMEPLAY_DEFENSE_FLY_OUTFIELD: result = outField; break;
                }

                if (result)
                {
                    var batter = Gong.Mechanism.Instance.GetActor(E_PLAYER_POSITION.ePP_BATTER);
                    if (batter != null && batter.aiRunner.isOut)
                        AddCount(1);
                }
            }

            /// <summary>
            /// For an infield ground ball, adds one if any runner from the batter through third
            /// base is out. A double play still adds only one, because the scan stops at the first
            /// out.
            /// </summary>
            private void Deffence_OnGroundBall(bool isMatchEnd)
            {
                if (gMgr == null || !gMgr.defenseTeam.isMyTeam)
                    return;

                // 땅볼 성공
                var hitType = Gong.Mechanism.Instance.INFO_CONTAINER.hitBallCatchType;
                switch (hitType)
                {
                    case Gong.Mechanism.HITBALL_CATCH_TYPE.EasyInfieldGround:
                    case Gong.Mechanism.HITBALL_CATCH_TYPE.HardInfieldGround:
                        {
                            bool isOut = false;

                            for (E_PLAYER_POSITION i = E_PLAYER_POSITION.ePP_BATTER; i <= E_PLAYER_POSITION.ePP_RUNNER_3B; i++)
                            {
                                var runner = Gong.Mechanism.Instance.GetRunner(i);
                                if (runner != null && runner.isOut)
                                {
                                    isOut = true;
                                    break;
                                }
                            }

                            if (isOut) AddCount(1);
                            break;
                        }
                }
            }

            private void Deffence_OnOut3Players(bool isMatchEnd)
            {
                if (gMgr == null || !gMgr.defenseTeam.isMyTeam)
                    return;
            }

            /// <summary>
            /// A two-stage watcher that uses exValue as its flag. It arms when the bases are loaded
            /// with fewer than three outs. After that, it adds one only if the inning ends with
            /// three outs and the inning score is still zero. In both outcomes the flag is reset to
            /// -1 for the next crisis.
            /// </summary>
            private void Deffence_OnCrisisFullBase(bool isMatchEnd)
            {
                if (gMgr == null || !gMgr.defenseTeam.isMyTeam)
                    return;

                if (exValue == -1)
                {
                    if (Gong.Mechanism.AIFunc.GetBaseRunnerState() == BaseRunnerState.BaseFull &&
                        gMgr.gameInfo.outCount < 3)
                        exValue = 1;
                }
                else if (gMgr.gameInfo.outCount == 3)
                {
                    if (gMgr.gameInfo.inningScore == 0)
                        AddCount(1);
                    exValue = -1;
                }
            }

            private void Deffence_OnCrisisFullBaseNout(bool isMatchEnd)
            {
                if (gMgr == null || !gMgr.defenseTeam.isMyTeam)
                    return;

                // Same watcher, but it arms only when the bases are loaded with no outs.
                if (exValue == -1)
                {
                    if (Gong.Mechanism.AIFunc.GetBaseRunnerState() == BaseRunnerState.BaseFull &&
                        gMgr.gameInfo.outCount == 0)
                    {
                        exValue = 1;
                    }
                }
                else if (gMgr.gameInfo.outCount == 3)
                {
                    if (gMgr.gameInfo.inningScore == 0)
                        AddCount(1);
                    exValue = -1;
                }
            }

            private void Deffence_OnCrisisFullBase2Out(bool isMatchEnd)
            {
                if (gMgr == null || !gMgr.defenseTeam.isMyTeam)
                    return;

                // Same watcher, but it arms only when the bases are loaded with two outs.
                if (exValue == -1)
                {
                    if (Gong.Mechanism.AIFunc.GetBaseRunnerState() == BaseRunnerState.BaseFull &&
                        gMgr.gameInfo.outCount == 2)
                    {
                        exValue = 1;
                    }
                }
                else if (gMgr.gameInfo.outCount == 3)
                {
                    if (gMgr.gameInfo.inningScore == 0)
                        AddCount(1);
                    exValue = -1;
                }
            }

            /// <summary>
            /// Checks each runner on first, second and third on its own, so one play can add more
            /// than one. A runner counts only when every condition holds: the play is not a hit or
            /// a hit-by-pitch, the runner was not forced on a walk, and the steal flag is set for
            /// that runner's base. In addition, either fewer than three outs have been made or that
            /// runner is out.
            /// </summary>
            private void Deffence_OnSteal(bool isMatchEnd)
            {
                if (gMgr == null || !gMgr.defenseTeam.isMyTeam)
                    return;

                for (int i = 0; i < 3; i++)
                {
                    var runner = Gong.Mechanism.Instance.GetRunner(E_PLAYER_POSITION.ePP_RUNNER_1B + i);
                    if (runner == null)
                        continue;

                    if (gMgr.gameInfo.isHit == false &&
                        gMgr.gameInfo.hitResult != HitResult.HitByPitch &&
                        (runner.isForce == false || gMgr.gameInfo.hitResult != HitResult.Balls) &&
                        (i == 0 && gMgr.gameInfo.steal1Bto2B || i == 1 && gMgr.gameInfo.steal2Bto3B || i == 2 && gMgr.gameInfo.steal3BtoHB) &&
                        (gMgr.gameInfo.outCount < 3 || runner.isOut == true))
                    {
                        AddCount(1);
                    }
                }
            }

            private void Deffence_OnStealRunning(bool isMatchEnd)
            {
                if (gMgr == null || !gMgr.defenseTeam.isMyTeam)
                    return;

                // Adds one for each runner who was put out while no base was being held, where
                // holdBase equals BaseType.Max. The runner must also have been unforced on a hit,
                // or have left its starting base.
                for (int i = 0; i < 3; i++)
                {
                    var runner = Gong.Mechanism.Instance.GetRunner(E_PLAYER_POSITION.ePP_RUNNER_1B + i);
                    if (runner == null)
                        continue;

                    if (runner.isOut == true &&
                        gMgr.gameInfo.holdBase == BaseType.Max &&
                        (gMgr.gameInfo.isHit == true && runner.isForce == false || runner.startBase < runner.currentBase))
                    {
                        AddCount(1);
                    }
                }
            }

            private void Deffence_OnStealCheck(bool isMatchEnd)
            {
                if (gMgr == null || !gMgr.defenseTeam.isMyTeam)
                    return;

                for (int i = 0; i < 3; i++)
                {
                    var runner = Gong.Mechanism.Instance.GetRunner(E_PLAYER_POSITION.ePP_RUNNER_1B + i);
                    if (runner == null)
                        continue;

                    if (runner.isOut)
                    {
                    }
                }
            }

            /// <summary>
            /// Reads only the final game result, so nothing happens before bEnd. Unlike the live
            /// handlers, it does not depend on the game manager.
            /// </summary>
            private void Deffence_OnRecord(bool bEnd)
            {
                switch (type)
                {
                    case TermType.GAMEPLAY_DEFENSE_QUALITYSTART:
                        if (!bEnd)
                            return;
                        {
                            var gameResult = GetGameResult();
                            if (gameResult != null)
                            {
                                // The player's team record is the away record when its userID
                                // matches the signed-in account. In every other case, the home
                                // record is used.
                                var teamRecord = (gameResult.awayTeamRecord.userID == Singleton<UserInfo>.Inst.accountID) ? gameResult.awayTeamRecord : gameResult.homeTeamRecord;
                                for (int i = 0; i < teamRecord.pitcherRecords.Count; i++)
                                {
                                    // Any pitcher with a quality start sets count to 1. The count
                                    // is not reset first, so without a quality start it keeps its
                                    // previous value.
                                    if (0 < teamRecord.pitcherRecords[i].GetRecord(PitcherRecord.Type.QS))
                                        SetCount(1);
                                }
                            }
                        }
                        break;

                    case TermType.GAMEPLAY_DEFENSE_PITCH_COMPLETE:
                    case TermType.GAMEPLAY_DEFENSE_PITCH_SHUTOUT:
                        if (!bEnd)
                            return;
                        {
                            var gameResult = GetGameResult();
                            if (gameResult != null)
                            {
                                // Reset first, so a game that used more than one pitcher ends with
                                // count 0 and cannot reach a target of 1.
                                SetCount(0);

                                var teamRecord = (gameResult.awayTeamRecord.userID == Singleton<UserInfo>.Inst.accountID) ? gameResult.awayTeamRecord : gameResult.homeTeamRecord;
                                if (teamRecord != null && teamRecord.pitcherRecords.Count == 1)
                                {
                                    if (type == TermType.GAMEPLAY_DEFENSE_PITCH_COMPLETE)
                                        SetCount(teamRecord.pitcherRecords[0].GetRecord(PitcherRecord.Type.CG));
                                    else if (type == TermType.GAMEPLAY_DEFENSE_PITCH_SHUTOUT)
                                        SetCount(teamRecord.pitcherRecords[0].GetRecord(PitcherRecord.Type.SHO));
                                }
                            }
                        }
                        break;

                    default:
                        break;
                }
            }

            /// <summary>
            /// At match end, sets count to the number of walk events in the half-innings chosen by
            /// the player's side in the result. The result is then judged against maxCount as an
            /// upper bound.
            /// </summary>
            private void Deffence_OnFinishBaseBalls(bool isMatchEnd)
            {
                if (!isMatchEnd)
                    return;

                var gameResult = GetGameResult();
                if (gameResult != null)
                {
                    var inningType = (gameResult.awayTeamRecord.userID == Singleton<UserInfo>.Inst.accountID) ? InningType.Bottom : InningType.Top;
                    var totalBBList = gameResult.gameSituation.GetListByType(GameSituationType.BB, inningType);

                    SetCount(totalBBList.Count);
                }
            }

            private void Deffence_OnFinishPoint(bool isMatchEnd)
            {
                if (!isMatchEnd)
                    return;

                var gameResult = GetGameResult();
                if (gameResult != null)
                {
                    // An away player's side fields in the home half, where the home team scores.
                    // The count therefore becomes the opponent's final score, the runs the player
                    // gave up. For example, with maxCount 2, a home score of 3 against an away
                    // player gives eBreak.
                    var inningType = (gameResult.awayTeamRecord.userID == Singleton<UserInfo>.Inst.accountID) ? InningType.Top : InningType.Bottom;
                    int scroe = 0;
                    switch (inningType)
                    {
                        case InningType.Top: scroe = gameResult.homeScore; break;
                        case InningType.Bottom: scroe = gameResult.awayScore; break;
                    }

                    SetCount(scroe);
                }
            }

            /// <summary>
            /// At match end, sets count from the final result: 1 for a win, 1 for a win with a save
            /// pitcher recorded, or the number of hold pitchers on the player's team for HOLD.
            /// </summary>
            private void Deffense_OnResultPitcher(bool isMatchEnd)
            {
                if (!isMatchEnd)
                    return;

                var gameResult = GetGameResult();
                if (gameResult != null)
                {
                    var inningType = (gameResult.awayTeamRecord.userID == Singleton<UserInfo>.Inst.accountID) ? InningType.Top : InningType.Bottom;
                    switch (type)
                    {
                        case TermType.GAMEPLAY_DEFENSE_WIN:
                            if(gameResult.winUserID == Singleton<UserInfo>.Inst.accountID)
                                SetCount(1);
                            break;

                        case TermType.GAMEPLAY_DEFENSE_HOLD:
                            {
                                // The list starts empty and is filled by the player's team record.
                                // Its size becomes the count, so two pitchers with holds give 2.
                                List<int> pIDList = new List<int>();
                                if (gameResult.awayTeamRecord.userID == Singleton<UserInfo>.Inst.accountID)
                                    gameResult.awayTeamRecord.GatherHoldPitcherIDs(ref pIDList);
                                else
                                    gameResult.homeTeamRecord.GatherHoldPitcherIDs(ref pIDList);

                                SetCount(pIDList.Count);
                            }
                            break;

                        case TermType.GAMEPLAY_DEFENSE_SAVE:
                            if(gameResult.winUserID == Singleton<UserInfo>.Inst.accountID && 0 < gameResult.savePitcherTID)
                                SetCount(1);
                            break;
                    }
                }
            }

            /// <summary>
            /// The recounting handlers call this first, so the total they rebuild does not carry
            /// anything over from the previous call.
            /// </summary>
            private void ClearCount()
            {
                count = 0;
            }

            private void AddCount(int value)
            {
                count += value;
            }

            private void SetCount(int value)
            {
                count = value;
            }

            /// <summary>
            /// Finds the finished game's result for the current sub-mode. Versus reads it from the
            /// match data manager, and Season reads it from the user's scheduled match play. Any
            /// other sub-mode, or a Season with no match play, returns null. The end-of-game
            /// handlers then leave count unchanged.
            /// </summary>
            private GameResult GetGameResult()
            {
                GameResult gameResult = null;

                switch (GameData.matchSubMode)
                {
                    case GameSubMode.MyClub_Versus: gameResult = Singleton<MyClubManager>.Inst.versus.matchDataMgr.gameResult; break;
                    case GameSubMode.MyClub_Season:
                        {
                            var matchPlay = Singleton<MyClubManager>.Inst.season.scheduleMgr.GetUserMatchPlay();
                            gameResult = (matchPlay == null) ? null : matchPlay.matchResult;
                        }
                        break;
                }

                return gameResult;
            }
        }
    }
}
