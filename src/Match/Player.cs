using Utility = Manage.Utility;
using Mechanism = Gong.Mechanism;
using Gong.Mechanism;
using Manage;
using UnityEngine;

namespace Match
{
    /// <summary>
    ///     선수
    /// </summary>
    public class Player
    {
        private Actor actor;
        public int uniformTID; //유니폼 ID
        public bool isHomeTeam;

        public Player(PlayerBase playerBase, bool bTool = false)
        {
            // Tool instances have no GameManager, so gameMgr stays null and IncPitchCount, which
            // reads gameMgr.gameInfo, must not be called on them.
            if (!bTool)
                gameMgr = Instance.gameMgr;

            this.playerBase = playerBase;
            // Marks the shared PlayerBase as being in a game. The flag is added on the object
            // passed in, so every Player built from the same PlayerBase sees it.
            this.playerBase.playerStatus.Add(PlayerBase.Status.AddInGame, true);
            // The running total starts from the stored stamina use, so IncPitchCount can add
            // in-game overflow on top of it.
            useStaminaTotal = playerBase.useStamina;
            ResetLineupData();
            this.bTool = bTool;
            // PlayerAttribute is built last because its constructor reads playerBase and calls
            // back into this Player.
            playerAttribute = new PlayerAttribute(this);
        }

        public E_PLAYER_POSITION actorPosition
        {
            get { return actor == null ? E_PLAYER_POSITION.ePP_NONE : actor.playerRole; }
        }

        public void SetActorPosition(E_PLAYER_POSITION role)
        {
            if (actor != null)
                actor.SetPlayerPosition(role);
        }

        public void SetupActorBatter()
        {
            // An actor first made as a fielder has no runner AI: SetupAI makes it for the batter's role and registers it.
            if (actor != null && actorPosition == E_PLAYER_POSITION.ePP_BATTER)
                Mechanism.Instance.SetupAI(actor);
        }

        public bool isActorSetupDone()
        {
            // Setup counts as done when the actor has either a runner AI or a defender object;
            // only when both are missing is it not ready.
            if (actor == null || (actor.aiRunner == null && actor.dPlayer == null))
                return false;

            return true;
        }

        private GameManager gameMgr { get; set; }
        public PlayerBase playerBase { get; private set; }
        public PlayerAttribute playerAttribute { get; private set; }
        public PlayerPitchUseRate pitchUseRate { get; private set; }

        public string name
        {
            get { return playerBase.name; }
        }

        public int uniqueId
        {
            get { return playerBase == null ? 0 : playerBase.playerTID; }
        }

        public int cardTID
        {
            get { return playerBase == null ? 0 : playerBase.cardTID; }
        }

        public int teamTID
        {
            get { return playerBase == null ? 0 : Utility.GetTeamTIDFromTeamGroupTID(playerBase.teamGroupTID); }
        }

        public bool isAwayTeam
        {
            get { return !isHomeTeam; }
        }

        public bool isPitcher
        {
            get { return actorPosition == E_PLAYER_POSITION.ePP_P; }
        }

        public bool isBatter
        {
            get { return actorPosition == E_PLAYER_POSITION.ePP_BATTER; }
        }

        public bool isLeftHand { get; private set; }
        public bool bTool { get; set; }

        /// <summary>
        ///     라인업 데이터
        /// </summary>
        public LineupData lineupData { get; private set; }

        public PlayerPosition position
        {
            // The pitcher slot wins when the actor is pitching now or the lineup lists the player
            // as a pitcher; otherwise the batting slot is used.
            get { return (isPitcher || lineupData.IsPitcherPosition()) ? lineupData.pitcher_pos : lineupData.batter_pos; }
        }

        public PlayerPosition batterPos
        {
            get { return lineupData.batter_pos; }
            set { lineupData.batter_pos = value; }
        }

        public PlayerPosition pitcherPos
        {
            get { return lineupData.pitcher_pos; }
            set { lineupData.pitcher_pos = value; }
        }

        public int slotIndex
        {
            get
            {
                return (isPitcher || lineupData.IsPitcherPosition()) ? lineupData.pitcher_idx : lineupData.batter_idx;
            }
        }

        public int batterIdx
        {
            get { return lineupData.batter_idx; }
            set { lineupData.batter_idx = value; }
        }

        public int pitcherIdx
        {
            get { return lineupData.pitcher_idx; }
            set { lineupData.pitcher_idx = value; }
        }

        public int gameOverall
        {
            get
            {
                // The lineup role, not the actor's current role, chooses between the pitcher and
                // batter overall.
                return
                    !isLineupPitcher
                        ? playerBase.playerStatus.GetBatterOverall(playerBase.playerStatus.statusFlag)
                        : playerBase.playerStatus.GetPitcherOverall(playerBase.playerStatus.statusFlag);
            }
        }

        public int realOverall
        {
            get { return 99; }
        }

        /// <summary>
        ///     체력 사용 총량(피로도로 저장 되는 값)
        /// </summary>
        public int useStaminaTotal { get; set; }

        /// <summary>
        ///     일일 체력 사용량(게임 중 변동)
        /// </summary>
        public int useStaminaInGame { get; set; }

        public int pitchCount { get; set; }

        /// <summary>
        ///     선수 피로도(경기 별)
        /// </summary>
        public int fatigue
        {
            get { return playerBase.fatigue; }
        }

        public bool isLineupPitcher
        {
            get { return lineupData.IsPitcherPosition(); }
        }

        public bool isLineupSubPlayer
        {
            get { return lineupData.IsSubPosition(); }
        }

        /// <summary>
        ///     기록용 레코더
        /// </summary>
        public PlayerRecorder recorder { get; set; }

        /// <summary>
        ///     타자 기록을 받아 옴(단순 액세서)
        /// </summary>
        public BatterRecord batterRec
        {
            get { return recorder == null ? null : recorder.batterRecord; }
        }

        /// <summary>
        ///     투수 기록을 받아 옴(단순 액세서)
        /// </summary>
        public PitcherRecord pitcherRec
        {
            get { return recorder == null ? null : recorder.pitcherRecord; }
        }

        /// <summary>
        ///     서브 타자 기록을 받아 옴(단순 액세서)
        /// </summary>
        public IRecord sBatterRec
        {
            get { return recorder == null ? null : recorder.sBatterRecord; }
        }

        /// <summary>
        ///     서브 투수 기록을 받아 옴(단순 액세서)
        /// </summary>
        public IRecord sPitcherRec
        {
            get { return recorder == null ? null : recorder.sPitcherRecord; }
        }

        /// <summary>
        /// 총 기록
        /// </summary>
        public TotalRecord totalRec
        {
            get { return recorder == null ? null : recorder.totalRecord; }
        }
        
        /// <summary>
        /// 플레이어가 교체 가능한지의 여부
        /// </summary>
        public bool isChangable
        {
            get { return recorder != null && recorder.isChangable; }
        }

        /// <summary>
        /// 실제 선수 기록
        /// </summary>
        public RealRecord realRec
        {
            get
            {
                return playerBase == null ? null : playerBase.realRecord;
            }
        }


        /// <summary>
        ///     시뮬레이션 엔진의 Actor 생성에 사용되는 선수들의 능력치를 생성하여 Actor에게 할당한다.
        /// </summary>
        /// <param name="actorAttrib">Actor의 능력치 인스턴스</param>
        private void InitAttribute(ActorAttribute actorAttrib)
        {
            if (playerAttribute != null)
            {
                playerAttribute.Init(this);
                playerAttribute.SetActorAttribute(actorAttrib);
            }
        }


        //====================================================================================================
        // 순환 로직
        //====================================================================================================
        public void Update()
        {
        }


        /// <summary>
        ///     Actor 설정
        /// </summary>
        public bool Initialize(E_PLAYER_POSITION ePosition, bool bLeft, Actor _actor)
        {
            if (_actor == null)
                return false;

            // The order matters here. The actor and its role must be set before the attributes,
            // because RefreshAttributes_Defender reads position, which depends on actorPosition.
            actor = _actor;
            SetActorPosition(ePosition);
            isLeftHand = bLeft;
            InitAttribute(actor.actorAttrib);
            // This is the first point at which attributes reach the actor and pitchUseRate is
            // created. Before Initialize, IncPitchCount skips the use-rate step.
            SetPlayerDefault();

            return true;
        }

        public void ResetLineupData()
        {
            // This rebuilds the lineup from playerBase, so any batter or pitcher index or position
            // set earlier is discarded.
            lineupData = new LineupData(playerBase);
        }

        public string GetSpecialMotionName(E_PLAYER_POSITION role)
        {
            var data = PlayerPartsTBL.GetData(cardTID);

            if (data != null)
            {
                var specialMotion = data.specialMotion;
                // A motion that contains "P" is dropped when batting, and one that contains "B" is
                // dropped in every other role, so a motion only shows in the role it matches.
                if (role == E_PLAYER_POSITION.ePP_BATTER && specialMotion.Contains("P") ||
                    role != E_PLAYER_POSITION.ePP_BATTER && specialMotion.Contains("B"))
                    specialMotion = string.Empty;

                return specialMotion;
            }

            return string.Empty;
        }

        private void SetPlayerDefault()
        {
            playerAttribute.RefreshAttributes();

            if (pitchUseRate == null)
                pitchUseRate = new PlayerPitchUseRate(this);
        }

        /// <summary>
        ///     투구 횟수 증가(증가 된 만큼 피로도 증가)
        /// </summary>
        /// <param name="count"></param>
        public void IncPitchCount(int count = 1)
        {
            // A zero count returns early, so the pitch use rate, the pitch record and stamina stay
            // as they are. A negative count is not filtered out here and would lower pitchCount
            // and the stamina used.
            if (count == 0)
                return;

            if (pitchUseRate != null)
                pitchUseRate.AddPitchCount(playerBase.GetPitchType(gameMgr.gameInfo.pitchTID));

            pitchCount += count;
            // This requires a recorder with a pitcher record already attached, because pitcherRec
            // returns null when recorder is null and the call is made on it without a check.
            pitcherRec.SetPitchCount(pitchCount);

            var filter = new Bit32Flag();
            filter.Active(PlayerBase.Status.Table);

            var tableLimit = Utility.RoundToInt(playerBase.GetStat(PlayerDetailStat.P_PitchLimit, filter));
            var fullLimit = Utility.RoundToInt(playerBase.GetStat(PlayerDetailStat.P_PitchLimit));
            // tableLimit is the pitch limit from table data only, fullLimit is the full pitch limit
            // with every status layer applied, so bonusLimit is the headroom that bonuses add on
            // top of the table value. Example: fullLimit 100, tableLimit 80 gives bonusLimit 20,
            // meaning the first 20 points of in-game stamina never touch the stored total.
            var bonusLimit = fullLimit - tableLimit;

            var inGameStamina = 0;

            if (playerBase.mainPosition == playerBase.position)
                inGameStamina = count * (int)DefaultPitcherTBL.GetData(DefaultPitcherData.PitchingDecreaseStamina);
            else
                inGameStamina = count * (int)DefaultPitcherTBL.GetData(DefaultPitcherData.PitchingDecreaseStaminaOther);

            useStaminaInGame += inGameStamina;

            var excess = useStaminaInGame - bonusLimit;
            if (0 < excess)
                useStaminaTotal = playerBase.useStamina + excess;

            // Fatigue only starts to grow once the stored total is above the table pitch limit
            // tableLimit, and it rises per pitch at a rate that depends on whether the player is at
            // his main position. It is then capped at PitchingFatigueLimit, so repeated calls can
            // never push it past that value.
            if (tableLimit < useStaminaTotal)
            {
                if (playerBase.mainPosition == playerBase.position)
                    playerBase.fatigue += count *
                                          (int)
                                              DefaultPitcherTBL.GetData(
                                                  DefaultPitcherData.PitchingFatigueOwn);
                else
                    playerBase.fatigue += count *
                                          (int)
                                              DefaultPitcherTBL.GetData(
                                                  DefaultPitcherData.PitchingFatigueOther);

                playerBase.fatigue = Mathf.Min(playerBase.fatigue,
                    (int)DefaultPitcherTBL.GetData(DefaultPitcherData.PitchingFatigueLimit));
            }

            // The clamp runs after the fatigue check on purpose. That way a total above tableLimit
            // still adds fatigue on this call, and only then is it cut back into the range 0 to
            // tableLimit for storage.
            useStaminaTotal = Mathf.Clamp(useStaminaTotal, 0, tableLimit);
        }

        //스위치 히터 체크
        public bool IsSwitchBatter()
        {
            return playerBase.playerHand == PlayerHand.LTBH || playerBase.playerHand == PlayerHand.RTBH;
        }
    }
}
