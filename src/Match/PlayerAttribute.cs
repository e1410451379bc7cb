/*
 * Turns a player's stored stats into the numbers the match simulation uses, and picks pitches and
 * pitch locations at random from the player's pitcher report weights. Player builds it, then
 * Player.Initialize calls Init, SetActorAttribute and, through SetPlayerDefault,
 * RefreshAttributes, so the actor attribute is in place before the refresh writes into it. Detail
 * stats come from PlayerBase plus a buff chosen by the player's condition state, and grouped stats
 * average two detail stats. The per-slot pitch array, indexed by PitchType, is filled by
 * RefreshAttributes_Pitcher and then read by the lookups and random picks.
 */
using Gong.Mechanism;
using Manage;
using UnityEngine;

namespace Match
{
    /// <summary>
    ///     선수 능력치
    /// </summary>
    public class PlayerAttribute
    {
        /// <summary>
        /// Owning player; Init may replace it, and every stat lookup reads playerBase through it.
        /// </summary>
        private Player player;
        /// <summary>
        /// Backing store of PitchStat; RefreshAttributes_Pitcher writes pitch IDs through PitchStat
        /// and reads them back through this name, and both names refer to the same array.
        /// </summary>
        private PlayerPitchStat[] pitchValue;
        /// <summary>
        /// Pitcher report row for the player's card, looked up in Init; its pitchWeight is indexed
        /// by PitchType slot and its courseWeight by the nine course cells.
        /// </summary>
        private PlayerReportPitcherData reportPitcher;
        /// <summary>
        /// Stays null until SetActorAttribute is called. The Refresh methods skip their actor
        /// writes while it is null, but GetAttrib reads it with no check, so GetAttrib needs
        /// SetActorAttribute to have run first.
        /// </summary>
        private ActorAttribute actorAttrib;

        public PlayerAttribute(Player player)
        {
            // One slot per pitch type below Max, each given an empty PlayerPitchStat so the
            // lookups below meet no null entries before RefreshAttributes_Pitcher fills them.
            PitchStat = new PlayerPitchStat[(int)PitchType.Max];
            for (var t = 0; t < PitchStat.Length; t++)
                PitchStat[t] = new PlayerPitchStat();

            // The array must exist before Init, which only sets the player and the report row.
            Init(player);
        }

        /// <summary>
        ///     구종별 능력치(PitchType.X_FastBall 의 배열)
        /// </summary>
        public PlayerPitchStat[] PitchStat
        {
            get { return pitchValue; }
            set { pitchValue = value; }
        }

        public void Init(Player player)
        {
            this.player = player;

            // Keyed on the card ID of the base data; Player.InitAttribute calls Init again, so the
            // row is looked up once more for the same player.
            reportPitcher = PlayerReportPitcherTBL.GetData(player.playerBase.playerData.cardTID);
        }

        /// <summary>
        ///     Actor에 능력치를 부여하기 위한 함수
        /// </summary>
        /// <param name="att">Actor내의 능력치</param>
        public void SetActorAttribute(ActorAttribute att)
        {
            // Stores the reference only; the values are written into it later by the Refresh
            // methods.
            actorAttrib = att;
        }

        /// <summary>
        /// Reads straight from the actor attribute, so it returns whatever the Refresh methods last
        /// wrote.
        /// </summary>
        public float GetAttrib(ActorAttributeType type)
        {
            return actorAttrib.GetAttrib(type);
        }

        public float GetStat(PlayerDetailStat stat)
        {
            // Table stat plus condition buff; a stat not handled in GetConditionStatValue gets a
            // buff of 0 and passes through unchanged.
            return player.playerBase.GetStat(stat) + GetConditionStatValue(stat);
        }

        public float GetStat(PlayerStat stat)
        {
            // Each grouped stat is the mean of two detail stats, each already buffed; for example
            // B_ContactHit 70 and B_BatControl 50 give B_Contact 60. A grouped stat not listed
            // returns the global minimum status value rather than 0.
            switch (stat)
            {
                case PlayerStat.B_Contact:
                    return (GetStat(PlayerDetailStat.B_ContactHit) + GetStat(PlayerDetailStat.B_BatControl)) * 0.5f;
                case PlayerStat.B_Power:
                    return (GetStat(PlayerDetailStat.B_Impact) + GetStat(PlayerDetailStat.B_FollowSwing)) * 0.5f;
                case PlayerStat.B_BattingEye:
                    return (GetStat(PlayerDetailStat.B_GuessHit) + GetStat(PlayerDetailStat.B_Acuity)) * 0.5f;

                case PlayerStat.R_Sense:
                    return (GetStat(PlayerDetailStat.R_RunningSense) + GetStat(PlayerDetailStat.R_StealSense)) * 0.5f;

                case PlayerStat.D_Defense:
                    return (GetStat(PlayerDetailStat.D_STABILITY) + GetStat(PlayerDetailStat.D_AGILITY)) * 0.5f;
                case PlayerStat.D_Throw:
                    return (GetStat(PlayerDetailStat.D_THROW_POWER) + GetStat(PlayerDetailStat.D_THROW_BALANCE)) * 0.5f;

                case PlayerStat.P_Control:
                    return (GetStat(PlayerDetailStat.P_Command_Normal) + GetStat(PlayerDetailStat.P_Command_Crisis)) * 0.5f;
                case PlayerStat.P_BallPower:
                    return (GetStat(PlayerDetailStat.P_BallPower_FastBall) + GetStat(PlayerDetailStat.P_BallPower_Others)) * 0.5f;
                case PlayerStat.P_Stamina:
                    return (GetStat(PlayerDetailStat.P_PitchLimit) + GetStat(PlayerDetailStat.P_Recovery)) * 0.5f;
                case PlayerStat.P_Mental:
                    return (GetStat(PlayerDetailStat.P_Balance) + GetStat(PlayerDetailStat.P_PitchControl)) * 0.5f;
                default:
                    return GameGlobal.Inst.minStatusLimit;
            }
        }

        /// <summary>
        /// Adds a table-driven buff by condition state for six detail stats. Both command stats
        /// share the pitcher Control buff, the two batting eye stats share the BattingEye buff, and
        /// the two contact stats share the Contact buff. A condition state outside the five listed
        /// breaks out of the inner switch and ends at the return of 0 below.
        /// </summary>
        private float GetConditionStatValue(PlayerDetailStat stat)
        {
            switch (stat)
            {
                case PlayerDetailStat.P_Command_Normal:
                {
                    var cState = player.playerBase.conditionState;

                    switch (cState)
                    {
                        case ConditionState.Best:
                            return ConditionBuffTBL.GetData(ConditionBuffData.Pitcher_Condition_Best_Control);
                        case ConditionState.Good:
                            return ConditionBuffTBL.GetData(ConditionBuffData.Pitcher_Condition_Good_Control);
                        case ConditionState.Normal:
                            return ConditionBuffTBL.GetData(ConditionBuffData.Pitcher_Condition_Normal_Control);
                        case ConditionState.Bad:
                            return ConditionBuffTBL.GetData(ConditionBuffData.Pitcher_Condition_Bad_Control);
                        case ConditionState.Worst:
                            return ConditionBuffTBL.GetData(ConditionBuffData.Pitcher_Condition_Worst_Control);
                    }
                }
                    break;
                // Crisis command gets the same Control buff as normal command, not one of its own.
                case PlayerDetailStat.P_Command_Crisis:
                {
                    var cState = player.playerBase.conditionState;

                    switch (cState)
                    {
                        case ConditionState.Best:
                            return ConditionBuffTBL.GetData(ConditionBuffData.Pitcher_Condition_Best_Control);
                        case ConditionState.Good:
                            return ConditionBuffTBL.GetData(ConditionBuffData.Pitcher_Condition_Good_Control);
                        case ConditionState.Normal:
                            return ConditionBuffTBL.GetData(ConditionBuffData.Pitcher_Condition_Normal_Control);
                        case ConditionState.Bad:
                            return ConditionBuffTBL.GetData(ConditionBuffData.Pitcher_Condition_Bad_Control);
                        case ConditionState.Worst:
                            return ConditionBuffTBL.GetData(ConditionBuffData.Pitcher_Condition_Worst_Control);
                    }
                }
                    break;
                case PlayerDetailStat.B_GuessHit:
                case PlayerDetailStat.B_Acuity:
                {
                    var cState = player.playerBase.conditionState;

                    switch (cState)
                    {
                        case ConditionState.Best:
                            return ConditionBuffTBL.GetData(ConditionBuffData.Batter_Condition_Best_BattingEye);
                        case ConditionState.Good:
                            return ConditionBuffTBL.GetData(ConditionBuffData.Batter_Condition_Good_BattingEye);
                        case ConditionState.Normal:
                            return ConditionBuffTBL.GetData(ConditionBuffData.Batter_Condition_Normal_BattingEye);
                        case ConditionState.Bad:
                            return ConditionBuffTBL.GetData(ConditionBuffData.Batter_Condition_Bad_BattingEye);
                        case ConditionState.Worst:
                            return ConditionBuffTBL.GetData(ConditionBuffData.Batter_Condition_Worst_BattingEye);
                    }
                }
                    break;
                case PlayerDetailStat.B_ContactHit:
                case PlayerDetailStat.B_BatControl:
                {
                    switch (player.playerBase.conditionState)
                    {
                        case ConditionState.Best:
                            return ConditionBuffTBL.GetData(ConditionBuffData.Batter_Condition_Best_Contact);
                        case ConditionState.Good:
                            return ConditionBuffTBL.GetData(ConditionBuffData.Batter_Condition_Good_Contact);
                        case ConditionState.Normal:
                            return ConditionBuffTBL.GetData(ConditionBuffData.Batter_Condition_Normal_Contact);
                        case ConditionState.Bad:
                            return ConditionBuffTBL.GetData(ConditionBuffData.Batter_Condition_Bad_Contact);
                        case ConditionState.Worst:
                            return ConditionBuffTBL.GetData(ConditionBuffData.Batter_Condition_Worst_Contact);
                    }
                }
                    break;
            }

            return 0f;
        }


        public int GetPitchTID(PitchType type)
        {
            // Max is the no-pitch marker and has no slot in the array, so it maps to ID 0 instead
            // of being used as an index.
            if (type == PitchType.Max)
                return 0;

            return PitchStat[(int)type].pitchTID;
        }

        public PitchType GetPitchTypeByID(int pitchTID)
        {
            // Returns the first slot whose ID equals pitchTID, so if two slots hold the same ID
            // the lower PitchType wins; Max signals no match.
            for (int i = 0; i < PitchStat.Length; i++)
                if (PitchStat[i].pitchTID == pitchTID)
                    return (PitchType)i;

            return PitchType.Max;
        }

        public PitchType GetFirstPitchType()
        {
            // Only slots with a positive ID count as pitches the player has; Max comes back when
            // there are none.
            for (var i = 0; i < (int)PitchType.Max; i++)
            {
                if (PitchStat[i].pitchTID > 0)
                    return (PitchType)i;
            }

            return PitchType.Max;
        }

        public PitchType GetRandomPitchType()
        {
            // Picks a weighted ID, then maps it back to its slot, so the slot follows the same
            // weights.
            var tId = GetRandomPitchTID();

            return GetPitchTypeByID(tId);
        }

        public int GetFirstPitchTID()
        {
            for (var i = 0; i < (int)PitchType.Max; i++)
            {
                if (PitchStat[i].pitchTID > 0)
                    return PitchStat[i].pitchTID;
            }

            return 0;
        }

        public int GetRandomPitchTID()
        {
            // Sums the report weights of filled slots only, so empty slots take no share of the
            // draw.
            int total = 0;

            for (int i = 0; i < (int)PitchType.Max; i++)
            {
                if (PitchStat[i].pitchTID > 0)
                    total += reportPitcher.pitchWeight[i];
            }

            // The integer overload of Random.Range excludes the maximum, so for a positive total
            // the seed lies in 0 to total - 1.
            int randomSeed = Random.Range(0, total);

            // Walks the filled slots as consecutive bands, subtracting each weight until the seed
            // falls inside one. Example: weights 50, 30 and 20 give total 100; a seed of 65 is not
            // below 50, drops to 15, which is below 30, so the second filled slot's ID is
            // returned.
            for (int i = 0; i < (int)PitchType.Max; i++)
            {
                if (PitchStat[i].pitchTID > 0)
                {
                    if (randomSeed < reportPitcher.pitchWeight[i])
                        return PitchStat[i].pitchTID;

                    randomSeed -= reportPitcher.pitchWeight[i];
                }
            }

            // Reached when no band catches the seed, for example when every filled slot has weight
            // 0; the first filled slot is used then.
            return GetFirstPitchTID();
        }

        public PitchCourse GetRandomPitchCourse()
        {
            // The total covers all nine course weights. The scan below checks all nine bands,
            // so Center is only returned when every weight is zero.
            var total = 0f;
            for (var i = 0; i < 9; i++)
                total += reportPitcher.courseWeight[i];

            var randomSeed = Random.Range(0, total);
            for (var i = 0; i < 9; i++)
            {
                // Same banding as GetRandomPitchTID: with weights 10 and 20 in the first two
                // cells, a seed of 25 misses the first cell, drops to 15 and lands in the second.
                if (randomSeed < reportPitcher.courseWeight[i])
                    return (PitchCourse)i;

                randomSeed -= reportPitcher.courseWeight[i];
            }

            return PitchCourse.Center;
        }

        /// <summary>
        /// Returns a random point inside one ninth of the strike zone. With penalty set the cell is
        /// forced to 4, the centre of the 3 by 3 grid; otherwise it comes from
        /// GetRandomPitchCourse.
        /// </summary>
        public Vector2 GetRandomPitchPos(bool penalty = false)
        {
            var zoneWidth = MatchUtility.strikeZoneSize.width;
            var zoneHeight = MatchUtility.strikeZoneSize.height;
            var zoneMinY = MatchUtility.strikeZoneSize.yMin;
            var zonePos = (PitchCourse)(penalty == false ? (int)GetRandomPitchCourse() : 4);

            var posInt = (int)zonePos;
            var splitWidth = zoneWidth / 3f;
            var splitHeight = zoneHeight / 3f;

            // Column is posInt % 3 and x starts at the zone's left edge, -width/2, so the zone is
            // centred on x = 0. Example: width 0.6 and cell 4 give column 1, posX 0.2 - 0.3 =
            // -0.1, so x falls between -0.1 and 0.1.
            var posX = (splitWidth * (posInt % 3)) - zoneWidth * 0.5f;
            // Row is posInt / 3, flipped so row 0 lands in the highest third. Example: height 0.9,
            // yMin 0.5 and cell 4 give 0.3 * 1 + 0.5 = 0.8, so y falls between 0.8 and 1.1; cell 0
            // gives 1.1 to 1.4.
            var posY = (splitHeight * (2 - (posInt / 3))) + zoneMinY; //2 ~ 0

            var maxPosX = posX + splitWidth;
            var maxPosY = posY + splitHeight;

            var pitchPos = new Vector2()
            {
                x = Random.Range(posX, maxPosX),
                y = Random.Range(posY, maxPosY)
            };

            return pitchPos;
        }

        /// <summary>
        /// Linear search by ID; an unknown ID logs an error and returns null, so callers must check
        /// the result.
        /// </summary>
        public PlayerPitchStat GetPitch(int pitchTID)
        {
            for (var i = 0; i < (int)PitchType.Max; i++)
            {
                if (PitchStat[i].pitchTID == pitchTID)
                    return PitchStat[i];
            }

            Debug.LogError("Not Exist Pitch : " + pitchTID);
            return null;
        }

        public PlayerPitchStat GetPitch(PitchType type)
        {
            // Max has no slot and returns null; any other type indexes its slot directly.
            if (type == PitchType.Max)
                return null;

            return PitchStat[(int)type];
        }

        /// <summary>
        /// Movement gets the condition Breaking buff on top of the base value, Velocity is the base
        /// value alone, and any other stat type returns the global minimum status value.
        /// </summary>
        public float GetPitchStat(int pitchTID, PitchStatType type)
        {
            switch (type)
            {
                case PitchStatType.Movement:
                    return player.playerBase.GetPitchStat(pitchTID, PitchStatType.Movement) +
                           GetConditionPitchStatValue(PitchStatType.Movement);
                case PitchStatType.Velocity:
                    return player.playerBase.GetPitchStat(pitchTID, PitchStatType.Velocity);
                default:
                    return GameGlobal.Inst.minStatusLimit;
            }
        }

        private float GetConditionPitchStatValue(PitchStatType type)
        {
            // Only Movement has a condition buff, and a condition state outside the five listed
            // also yields 0.
            if (type != PitchStatType.Movement)
                return 0f;

            switch (player.playerBase.conditionState)
            {
                case ConditionState.Best:
                    return ConditionBuffTBL.GetData(ConditionBuffData.Pitcher_Condition_Best_Breaking);
                case ConditionState.Good:
                    return ConditionBuffTBL.GetData(ConditionBuffData.Pitcher_Condition_Good_Breaking);
                case ConditionState.Normal:
                    return ConditionBuffTBL.GetData(ConditionBuffData.Pitcher_Condition_Normal_Breaking);
                case ConditionState.Bad:
                    return ConditionBuffTBL.GetData(ConditionBuffData.Pitcher_Condition_Bad_Breaking);
                case ConditionState.Worst:
                    return ConditionBuffTBL.GetData(ConditionBuffData.Pitcher_Condition_Worst_Breaking);
                default:
                    return 0f;
            }
        }

        /// <summary>
        /// Runs all four refreshes. Without an actor attribute the pitch slots are still refilled,
        /// while the other three read stats but write nothing to the actor.
        /// </summary>
        public void RefreshAttributes()
        {
            RefreshAttributes_Batter();
            RefreshAttributes_Runner();
            RefreshAttributes_Pitcher();
            RefreshAttributes_Defender();
        }


        public void RefreshAttributes_Batter()
        {
            var batting_ContactHit = GetStat(PlayerDetailStat.B_GuessHit);
            var batting_BatControl = GetStat(PlayerDetailStat.B_Acuity);


            // B_ChaseAccelRate takes the ratio of the Acuity stat, condition buff included.
            if (actorAttrib != null)
                actorAttrib.SetAttrib(ActorAttributeType.B_ChaseAccelRate, MatchUtility.Ratio_Stat(batting_BatControl));
        }

        public void RefreshAttributes_Runner()
        {
            // 주루
            var run_Speed = GetStat(PlayerDetailStat.R_Speed);
            var run_RunningSense = GetStat(PlayerDetailStat.R_RunningSense);
            var run_StealSense = GetStat(PlayerDetailStat.R_StealSense);

            // Speed feeds the three speed and sliding judgement attributes, running sense the
            // extra-run, timing, distance, curve and run-sense attributes, and steal sense the six
            // steal attributes; each value passes through MatchUtility.Ratio_Stat.
            if (actorAttrib != null)
            {
                actorAttrib.SetAttrib(ActorAttributeType.R_Default_Speed,
                    MatchUtility.Ratio_Stat(run_Speed));
                actorAttrib.SetAttrib(ActorAttributeType.R_Default_SlidingJudge,
                    MatchUtility.Ratio_Stat(run_Speed));
                actorAttrib.SetAttrib(ActorAttributeType.R_Default_StealBase_SlidingJudge,
                    MatchUtility.Ratio_Stat(run_Speed));

                actorAttrib.SetAttrib(ActorAttributeType.R_AddRun_Spurt, MatchUtility.Ratio_Stat(run_RunningSense));
                actorAttrib.SetAttrib(ActorAttributeType.R_AddRun_Normal, MatchUtility.Ratio_Stat(run_RunningSense));
                actorAttrib.SetAttrib(ActorAttributeType.R_AddRun_Giveup, MatchUtility.Ratio_Stat(run_RunningSense));

                actorAttrib.SetAttrib(ActorAttributeType.R_AddTime_Groundball, MatchUtility.Ratio_Stat(run_RunningSense));
                actorAttrib.SetAttrib(ActorAttributeType.R_AddTime_Flyball, MatchUtility.Ratio_Stat(run_RunningSense));

                actorAttrib.SetAttrib(ActorAttributeType.R_AddDist_Halfway,
                    MatchUtility.Ratio_Stat(run_RunningSense));
                actorAttrib.SetAttrib(ActorAttributeType.R_AddDist_Lead, MatchUtility.Ratio_Stat(run_RunningSense));
                actorAttrib.SetAttrib(ActorAttributeType.R_AddRatio_CurvedMove,
                    MatchUtility.Ratio_Stat(run_RunningSense));
                actorAttrib.SetAttrib(ActorAttributeType.R_AddStat_RunSense, MatchUtility.Ratio_Stat(run_RunningSense));

                actorAttrib.SetAttrib(ActorAttributeType.R_AddStat_Steal_Judge_Delay,
                    MatchUtility.Ratio_Stat(run_StealSense));
                actorAttrib.SetAttrib(ActorAttributeType.R_AddStat_Steal_Return_Protage,
                    MatchUtility.Ratio_Stat(run_StealSense));
                actorAttrib.SetAttrib(ActorAttributeType.R_AddStat_Steal_ReverseReturn_Delay,
                    MatchUtility.Ratio_Stat(run_StealSense));
                actorAttrib.SetAttrib(ActorAttributeType.R_AddStat_Steal_Return_Delay,
                    MatchUtility.Ratio_Stat(run_StealSense));
                actorAttrib.SetAttrib(ActorAttributeType.R_AddStat_Steal_Accel_Length,
                    MatchUtility.Ratio_Stat(run_StealSense));
                actorAttrib.SetAttrib(ActorAttributeType.R_AddStat_Steal_DelayTime,
                    MatchUtility.Ratio_Stat(run_StealSense));
            }
        }

        public void RefreshAttributes_Pitcher()
        {
            // 투구
            for (var i = 0; i < (int)PitchType.Max; i++)
            {
                // The ID is written first because the next two lines read it back through
                // pitchValue, the same array. Stats slot 0 holds movement and slot 1 velocity,
                // both taken from PlayerBase without the condition buff that GetPitchStat adds.
                PitchStat[i].pitchTID = player.playerBase.GetPitchTID((PitchType)i);
                PitchStat[i].stats[0] = player.playerBase.GetPitchStat(pitchValue[i].pitchTID, PitchStatType.Movement);
                PitchStat[i].stats[1] = player.playerBase.GetPitchStat(pitchValue[i].pitchTID, PitchStatType.Velocity);
            }
        }
        
        public void RefreshAttributes_Defender()
        {
            if (actorAttrib != null)
            {
                // player.position is the pitcher position for a pitcher or a lineup pitcher and
                // the batter position otherwise, so this rating follows the lineup slot. The stat
                // is scaled by 0.01, so 85 becomes 0.85.
                var positionStat = player.playerBase.GetPositionStat(player.position);
                actorAttrib.SetPositionStat(ActorAttributeType.D_Position, positionStat * 0.01f);
                // The catcher rating is set for every player, not only for catchers.
                actorAttrib.SetPositionStat(ActorAttributeType.C_Position, player.playerBase.GetPositionStat(PlayerPosition.C) * 0.01f);
                // These three run only inside the null check above, though each also checks
                // actorAttrib itself.
                RefreshDefenseSpeed();
                RefreshDefenseThrow();
                RefreshCatcherStat();
            }
        }

        private void RefreshDefenseSpeed()
        {
            var d_check_Stability = GetStat(PlayerDetailStat.D_STABILITY);
            var d_check_Agility = GetStat(PlayerDetailStat.D_AGILITY);

            if (actorAttrib != null)
            {
                // Stability drives the safe zone speeds, line drive chance and fence play delay;
                // agility drives the tough and dynamic zone speeds and chances and the full speed
                // reach distance.
                actorAttrib.SetAttrib(ActorAttributeType.Safe_Zone_Speed, MatchUtility.Ratio_Stat(d_check_Stability));
                actorAttrib.SetAttrib(ActorAttributeType.Safe_Zone_Start_Speed,
                    MatchUtility.Ratio_Stat(d_check_Stability));

                actorAttrib.SetAttrib(ActorAttributeType.Tough_Zone_Speed, MatchUtility.Ratio_Stat(d_check_Agility));
                actorAttrib.SetAttrib(ActorAttributeType.Tough_Zone_Start_Speed,
                    MatchUtility.Ratio_Stat(d_check_Agility));

                actorAttrib.SetAttrib(ActorAttributeType.Dynamic_Zone_Speed, MatchUtility.Ratio_Stat(d_check_Agility));
                actorAttrib.SetAttrib(ActorAttributeType.Dynamic_Zone_Start_Speed,
                    MatchUtility.Ratio_Stat(d_check_Agility));

                actorAttrib.SetAttrib(ActorAttributeType.Full_Speed_Reach_Dist,
                    MatchUtility.Ratio_Stat(d_check_Agility));

                actorAttrib.SetAttrib(ActorAttributeType.Tough_Zone_Chance, MatchUtility.Ratio_Stat(d_check_Agility));
                actorAttrib.SetAttrib(ActorAttributeType.Dynamic_Zone_Chance, MatchUtility.Ratio_Stat(d_check_Agility));
                actorAttrib.SetAttrib(ActorAttributeType.Linedrive_Chance, MatchUtility.Ratio_Stat(d_check_Stability));

                actorAttrib.SetAttrib(ActorAttributeType.Fence_Play_Delay, MatchUtility.Ratio_Stat(d_check_Stability));
            }
        }

        private void RefreshDefenseThrow()
        {
            var d_check_Throw_Power = GetStat(PlayerDetailStat.D_THROW_POWER);
            var d_check_Throw_Balance = GetStat(PlayerDetailStat.D_THROW_BALANCE);

            if (actorAttrib != null)
            {
                // Throw power sets only the base throw speed; throw balance sets the speed
                // deviation, the four direction speed rates and the two-step, wide and
                // cancel-delay probabilities.
                actorAttrib.SetAttrib(ActorAttributeType.Base_Throw_Speed_KPH, MatchUtility.Ratio_Stat(d_check_Throw_Power));

                actorAttrib.SetAttrib(ActorAttributeType.Throw_Speed_Deviation, MatchUtility.Ratio_Stat(d_check_Throw_Balance));
                actorAttrib.SetAttrib(ActorAttributeType.Throw_Front_Speed_Rate, MatchUtility.Ratio_Stat(d_check_Throw_Balance));
                actorAttrib.SetAttrib(ActorAttributeType.Throw_Back_Speed_Rate, MatchUtility.Ratio_Stat(d_check_Throw_Balance));
                actorAttrib.SetAttrib(ActorAttributeType.Throw_ForeHand_Speed_Rate, MatchUtility.Ratio_Stat(d_check_Throw_Balance));
                actorAttrib.SetAttrib(ActorAttributeType.Throw_BackHand_Speed_Rate, MatchUtility.Ratio_Stat(d_check_Throw_Balance));
                actorAttrib.SetAttrib(ActorAttributeType.Throw_TwoStep_Motion_Probability, MatchUtility.Ratio_Stat(d_check_Throw_Balance));
                actorAttrib.SetAttrib(ActorAttributeType.Throw_Wide_Probability, MatchUtility.Ratio_Stat(d_check_Throw_Balance));
                actorAttrib.SetAttrib(ActorAttributeType.Throw_CancelDelay_Probability, MatchUtility.Ratio_Stat(d_check_Throw_Balance));
            }
        }

        private void RefreshCatcherStat()
        {
            // Block probability uses the same buffed stability stat as the defence speed refresh.
            var d_check_Stability = GetStat(PlayerDetailStat.D_STABILITY);
            if (actorAttrib != null)
                actorAttrib.SetAttrib(ActorAttributeType.Catcher_Block_Probability, MatchUtility.Ratio_Stat(d_check_Stability));
        }
    }
}
