/*
 * Keeps one float per ActorAttributeType for a single actor and fills each slot from a ratio,
 * usually 0 to 1. SetAttrib sends a type to CalcAttributeStat, which picks that stat's table
 * entries. Runner and batter stats interpolate between a min and a max entry. Defender stats go
 * through CalcDefenderStat, which also scales some results by penalties taken from the stored
 * D_Position value. Several results read values already in the array, so call order matters: set
 * position stats with SetPositionStat first, and set Safe_Zone_Speed before the tough and dynamic
 * zone speeds.
 */
using UnityEngine;

namespace Gong.Mechanism
{
    /// <summary>
    /// 액터 액션 스텟 적용
    /// </summary>
    public class ActorAttribute
    {
        /// <summary>
        /// Indexed by the int value of ActorAttributeType. The setter is private, so slots change
        /// only through SetPositionStat and SetAttrib. Every slot starts at 0 until it is set.
        /// </summary>
        public float[] attributeValue { get; private set; }

        public ActorAttribute()
        {
            // The array has a fixed size and is indexed by the cast enum value, so any type whose
            // int value is 44 or more throws IndexOutOfRangeException on get or set.
            attributeValue = new float[44];
        }

        /// <summary>
        /// Stores the value as given, with no table lookup. CalcDefenderStat and the catcher case
        /// read D_Position and C_Position from here, so set these before the SetAttrib calls that
        /// depend on them.
        /// </summary>
        public void SetPositionStat(ActorAttributeType type, float value)
        {
            attributeValue[(int)type] = value;
        }

        /// <summary>
        /// Computes the stat from ratio and overwrites its slot. Any earlier value for that type is
        /// lost, even one stored by SetPositionStat.
        /// </summary>
        public void SetAttrib(ActorAttributeType type, float ratio)
        {
            attributeValue[(int)type] = CalcAttributeStat(type, ratio);

            // Base_Throw_Speed is derived from the KPH slot, so it is recomputed right after the
            // KPH value changes. The 0f ratio passed here is ignored by that case.
            if (type == ActorAttributeType.Base_Throw_Speed_KPH)
            {
                SetAttrib(ActorAttributeType.Base_Throw_Speed, 0f);
            }
        }

        /// <summary>
        /// Returns the stored value with no recomputation, so a stat that was never set reads as 0.
        /// </summary>
        public float GetAttrib(ActorAttributeType type)
        {
            return attributeValue[(int)type];
        }

        /// <summary>
        /// Every case either returns a computed value or breaks to the final return of 0f. A new
        /// ActorAttributeType needs a case here, or SetAttrib will store 0 for it.
        /// </summary>
        private float CalcAttributeStat(ActorAttributeType type, float ratio)
        {
            switch (type)
            {
                case ActorAttributeType.Safe_Zone_Speed:
                    {
                        // Each defender case passes its default entry and its add min/max entries
                        // to CalcDefenderStat. That method also applies the position penalty to
                        // the catch chances, the tough and dynamic zone speeds and the throw rates
                        // named in its final switch.
                        return CalcDefenderStat(ratio, DefaultDefenderData.SpeedSafeZone, AddDefenderData.Add_SpeedSafeZone_Min, AddDefenderData.Add_SpeedSafeZone_Max);
                    }
                case ActorAttributeType.Safe_Zone_Start_Speed:
                    {
                        return CalcDefenderStat(ratio, DefaultDefenderData.StartSpeedSafeZone, AddDefenderData.Add_StartSpeedSafeZone_Min, AddDefenderData.Add_StartSpeedSafeZone_Max);
                    }
                case ActorAttributeType.Tough_Zone_Speed:
                    {
                        return CalcDefenderStat(ratio, DefaultDefenderData.SpeedToughZone, AddDefenderData.Add_SpeedToughZone_Min, AddDefenderData.Add_SpeedToughZone_Max);
                    }
                case ActorAttributeType.Tough_Zone_Start_Speed:
                    {
                        return CalcDefenderStat(ratio, DefaultDefenderData.StartSpeedToughZone, AddDefenderData.Add_StartSpeedToughZone_Min, AddDefenderData.Add_StartSpeedToughZone_Max);
                    }
                case ActorAttributeType.Dynamic_Zone_Speed:
                    {
                        return CalcDefenderStat(ratio, DefaultDefenderData.SpeedDynamicZone, AddDefenderData.Add_SpeedDynamicZone_Min, AddDefenderData.Add_SpeedDynamicZone_Max);
                    }
                case ActorAttributeType.Dynamic_Zone_Start_Speed:
                    {
                        return CalcDefenderStat(ratio, DefaultDefenderData.StartSpeedDynamicZone, AddDefenderData.Add_StartSpeedDynamicZone_Min, AddDefenderData.Add_StartSpeedDynamicZone_Max);
                    }
                case ActorAttributeType.Full_Speed_Reach_Dist:
                    {
                        return CalcDefenderStat(ratio, DefaultDefenderData.FullSpeedReachDist, AddDefenderData.Add_FullSpeedReachDist_Min, AddDefenderData.Add_FullSpeedReachDist_Max);
                    }
                case ActorAttributeType.Tough_Zone_Chance:
                    {
                        // Tough_Zone_Chance, Dynamic_Zone_Chance and Linedrive_Chance are scaled
                        // by the swift-defense penalty inside CalcDefenderStat.
                        return CalcDefenderStat(ratio, DefaultDefenderData.CatchProbablityToughZone, AddDefenderData.Add_CatchProbablityToughZone_Min, AddDefenderData.Add_CatchProbablityToughZone_Max);
                    }
                case ActorAttributeType.Dynamic_Zone_Chance:
                    {
                        return CalcDefenderStat(ratio, DefaultDefenderData.CatchProbablityDynamicZone, AddDefenderData.Add_CatchProbablityDynamicZone_Min, AddDefenderData.Add_CatchProbablityDynamicZone_Max);
                    }
                case ActorAttributeType.Linedrive_Chance:
                    {
                        return CalcDefenderStat(ratio, DefaultDefenderData.CatchProbablityLineDrive, AddDefenderData.Add_CatchProbablityLineDrive_Min, AddDefenderData.Add_CatchProbablityLineDrive_Max);
                    }
                case ActorAttributeType.Fence_Play_Delay:
                    {
                        //펜스 체크시 시간 딜레이이므로 펜스 체크시 반응하는 포지션스탯 사용
                        return CalcDefenderStat(ratio, DefaultDefenderData.FencePlayDelay, AddDefenderData.Add_FencePlayDelay_Min, AddDefenderData.Add_FencePlayDelay_Max);
                    }
                case ActorAttributeType.Base_Throw_Speed_KPH:
                    {
                        return CalcDefenderStat(ratio, DefaultDefenderData.ThrowSpeed, AddDefenderData.Add_ThrowSpeed_Min, AddDefenderData.Add_ThrowSpeed_Max);
                    }
                case ActorAttributeType.Base_Throw_Speed:
                    {
                        // Converts kilometres per hour to metres per second from the value already
                        // stored. For example, 36 becomes 36 * 1000 / 3600 = 10. The ratio
                        // argument plays no part here.
                        return GetAttrib(ActorAttributeType.Base_Throw_Speed_KPH) * 1000 / 3600;
                    }
                case ActorAttributeType.Throw_Speed_Deviation:
                    {
                        return CalcDefenderStat(ratio, DefaultDefenderData.ThrowSpeedDeviationRate, AddDefenderData.Add_ThrowSpeedDeviationRate_Min, AddDefenderData.Add_ThrowSpeedDeviationRate_Max);
                    }
                case ActorAttributeType.Throw_Front_Speed_Rate:
                    {
                        return CalcDefenderStat(ratio, DefaultDefenderData.ThrowSpeedFrontRate, AddDefenderData.Add_ThrowSpeedFrontRate_Min, AddDefenderData.Add_ThrowSpeedFrontRate_Max);
                    }
                case ActorAttributeType.Throw_Back_Speed_Rate:
                    {
                        return CalcDefenderStat(ratio, DefaultDefenderData.ThrowSpeedBackRate, AddDefenderData.Add_ThrowSpeedBackRate_Min, AddDefenderData.Add_ThrowSpeedBackRate_Max);
                    }
                case ActorAttributeType.Throw_ForeHand_Speed_Rate:
                    {
                        return CalcDefenderStat(ratio, DefaultDefenderData.ThrowSpeedForehandRate, AddDefenderData.Add_ThrowSpeedForehandRate_Min, AddDefenderData.Add_ThrowSpeedForehandRate_Max);
                    }
                case ActorAttributeType.Throw_BackHand_Speed_Rate:
                    {
                        return CalcDefenderStat(ratio, DefaultDefenderData.ThrowSpeedBackhandRate, AddDefenderData.Add_ThrowSpeedBackhandRate_Min, AddDefenderData.Add_ThrowSpeedBackhandRate_Max);
                    }
                case ActorAttributeType.Throw_TwoStep_Motion_Probability:
                    {
                        return CalcDefenderStat(ratio, DefaultDefenderData.ThrowMotionTwoStepProb, AddDefenderData.Add_ThrowMotionTwoStepProb_Min, AddDefenderData.Add_ThrowMotionTwoStepProb_Max);
                    }
                case ActorAttributeType.Throw_Wide_Probability:
                    {
                        return CalcDefenderStat(ratio, DefaultDefenderData.ThrowWideProb, AddDefenderData.Add_ThrowWideProb_Min, AddDefenderData.Add_ThrowWideProb_Max);
                    }
                //캐칭딜레이 해제 시 특수 던지기 확률
                case ActorAttributeType.Throw_CancelDelay_Probability:
                    {
                        return CalcDefenderStat(ratio, DefaultDefenderData.ThrowCatchDelayCancelProb, AddDefenderData.Add_ThrowCatchDelayCancel_Min, AddDefenderData.Add_ThrowCatchDelayCancel_Max);
                    }
                case ActorAttributeType.Catcher_Block_Probability:
                    {
                        //default data 는 다른 타입의 enum 이기 때문에 적절치 않음. add만 max값과 비교. 
                        return DefaultDefenderTBL.GetData(DefaultDefenderData.CatcherPastballBlockPer) 
                            + CalcDefenderStat(ratio, DefaultDefenderData.Max, AddDefenderData.Add_PastballBlockPerStability_Min, AddDefenderData.Add_PastballBlockPerStability_Max)
                            + CalcDefenderStat(GetAttrib(ActorAttributeType.C_Position), DefaultDefenderData.Max, AddDefenderData.Add_PastballBlockPerCompetence_Min, AddDefenderData.Add_PastballBlockPerCompetence_Max);
                    }
                //주루
                case ActorAttributeType.R_Default_Speed:
                    {
                        // Mathf.Lerp clamps its t to 0..1, so ratios outside that range give the
                        // MIN or MAX entry. With MIN 6, MAX 8 and ratio 0.5 the result is 7.
                        return Mathf.Lerp(DefaultRunnerConstTBL.GetData(DefaultRunnerConstType.BaseSpeedMPS_MIN)
                            , DefaultRunnerConstTBL.GetData(DefaultRunnerConstType.BaseSpeedMPS_MAX), ratio);
                    }
                case ActorAttributeType.R_Default_LeadDistance://사용안함(기존 하드텍스트가 있음)
                    {
                        // Breaks to the final return, so this slot is stored as 0.
                        break;
                    }
                case ActorAttributeType.R_Default_SlidingJudge:
                    {
                        return Mathf.Lerp(DefaultRunnerConstTBL.GetData(DefaultRunnerConstType.BaseRun_SlidingJudge_MIN),
                            DefaultRunnerConstTBL.GetData(DefaultRunnerConstType.BaseRun_SlidingJudge_MAX), ratio);
                    }
                case ActorAttributeType.R_Default_StealBase_SlidingJudge:
                    {
                        return Mathf.Lerp(DefaultRunnerConstTBL.GetData(DefaultRunnerConstType.StealBase_SlidingJudge_MIN),
                            DefaultRunnerConstTBL.GetData(DefaultRunnerConstType.StealBase_SlidingJudge_MAX), ratio);
                    }
                case ActorAttributeType.R_AddRun_Spurt:
                    {
                        return Mathf.Lerp(AddRunnerConstTBL.GetData(AddRunnerConstType.ADD_BaseRunMPS_Spurt_MIN),
                            AddRunnerConstTBL.GetData(AddRunnerConstType.ADD_BaseRunMPS_Spurt_MAX), ratio);
                    }
                case ActorAttributeType.R_AddRun_Normal:
                    {
                        return Mathf.Lerp(AddRunnerConstTBL.GetData(AddRunnerConstType.ADD_BaseRunMPS_Normal_MIN),
                            AddRunnerConstTBL.GetData(AddRunnerConstType.ADD_BaseRunMPS_Normal_MAX), ratio);
                    }
                case ActorAttributeType.R_AddRun_Giveup:
                    {
                        return Mathf.Lerp(AddRunnerConstTBL.GetData(AddRunnerConstType.ADD_BaseRunMPS_GiveUp_MIN),
                            AddRunnerConstTBL.GetData(AddRunnerConstType.ADD_BaseRunMPS_GiveUp_MAX), ratio);
                    }
                case ActorAttributeType.R_AddTime_Groundball:
                    {
                        return Mathf.Lerp(AddRunnerConstTBL.GetData(AddRunnerConstType.ADD_AdvCheckTimeGroundBall_MIN),
                            AddRunnerConstTBL.GetData(AddRunnerConstType.ADD_AdvCheckTimeGroundBall_MAX), ratio);
                    }
                case ActorAttributeType.R_AddTime_Flyball:
                    {
                        return Mathf.Lerp(AddRunnerConstTBL.GetData(AddRunnerConstType.ADD_AdvCheckTimeFlyBall_MIN),
                            AddRunnerConstTBL.GetData(AddRunnerConstType.ADD_AdvCheckTimeFlyBall_MAX), ratio);
                    }
                case ActorAttributeType.R_AddDist_Halfway:
                    {
                        return Mathf.Lerp(AddRunnerConstTBL.GetData(AddRunnerConstType.ADD_HalfwayDistance_MIN),
                            AddRunnerConstTBL.GetData(AddRunnerConstType.ADD_HalfwayDistance_MAX), ratio);
                    }
                case ActorAttributeType.R_AddDist_Lead:
                    {
                        return Mathf.Lerp(AddRunnerConstTBL.GetData(AddRunnerConstType.ADD_LeadOffDistance_MIN),
                            AddRunnerConstTBL.GetData(AddRunnerConstType.ADD_LeadOffDistance_MAX), ratio);
                    }
                case ActorAttributeType.R_AddRatio_CurvedMove:
                    {
                        return Mathf.Lerp(AddRunnerConstTBL.GetData(AddRunnerConstType.ADD_BaseRun_CurvedRatio_MIN),
                            AddRunnerConstTBL.GetData(AddRunnerConstType.ADD_BaseRun_CurvedRatio_MAX), ratio);
                    }
                case ActorAttributeType.R_AddStat_RunSense:
                    {
                        return Mathf.Lerp(AddRunnerConstTBL.GetData(AddRunnerConstType.ADD_BaseRunSense_MIN),
                            AddRunnerConstTBL.GetData(AddRunnerConstType.ADD_BaseRunSense_MAX), ratio);
                    }
                //주루 빠른주루
                case ActorAttributeType.R_AddStat_Steal_Judge_Delay:
                    {
                        return Mathf.Lerp(AddRunnerConstTBL.GetData(AddRunnerConstType.ADD_Steal_Judgement_Delay_MIN),
                            AddRunnerConstTBL.GetData(AddRunnerConstType.ADD_Steal_Judgement_Delay_MAX), ratio);
                    }
                case ActorAttributeType.R_AddStat_Steal_Return_Protage:
                    {
                        return Mathf.Lerp(AddRunnerConstTBL.GetData(AddRunnerConstType.ADD_Steal_Return_Protage_MIN),
                            AddRunnerConstTBL.GetData(AddRunnerConstType.ADD_Steal_Return_Protage_MAX), ratio);
                    }
                case ActorAttributeType.R_AddStat_Steal_ReverseReturn_Delay:
                    {
                        return Mathf.Lerp(AddRunnerConstTBL.GetData(AddRunnerConstType.ADD_Steal_ReverseReturn_Delay_MIN),
                            AddRunnerConstTBL.GetData(AddRunnerConstType.ADD_Steal_ReverseReturn_Delay_MAX), ratio);
                    }
                case ActorAttributeType.R_AddStat_Steal_Return_Delay:
                    {
                        return Mathf.Lerp(AddRunnerConstTBL.GetData(AddRunnerConstType.ADD_Steal_Return_Delay_MIN),
                            AddRunnerConstTBL.GetData(AddRunnerConstType.ADD_Steal_Return_Delay_MAX), ratio);
                    }
                case ActorAttributeType.R_AddStat_Steal_Accel_Length:
                    {
                        return Mathf.Lerp(AddRunnerConstTBL.GetData(AddRunnerConstType.ADD_Steal_Acceleration_Length_MIN),
                            AddRunnerConstTBL.GetData(AddRunnerConstType.ADD_Steal_Acceleration_Length_MAX), ratio);
                    }
                case ActorAttributeType.R_AddStat_Steal_DelayTime:
                    {
                        return Mathf.Lerp(AddRunnerConstTBL.GetData(AddRunnerConstType.ADD_Steal_DelayTime_MIN),
                            AddRunnerConstTBL.GetData(AddRunnerConstType.ADD_Steal_DelayTime_MAX), ratio);
                    }
                //타자
                case ActorAttributeType.B_ChaseAccelRate:
                    {
                        // Adds the default batter entry to the lerped add range. For example, a
                        // default of 1, an add range of 0.2..0.6 and a ratio of 0.5 give 1.4.
                        return DefaultBatterTBL.GetData(DefaultBatterData.ChaseAccelRate)
                            + Mathf.Lerp(AddBatterTBL.GetData(AddBatterData.Add_ChaseAccelRate_Min),
                            AddBatterTBL.GetData(AddBatterData.Add_ChaseAccelRate_Max), ratio);
                    }
                default:
                    {
                        break;
                    }
            }
            // Reached from the default case and from any case that breaks instead of returning.
            return 0f;
        }

        /// <summary>
        /// Builds a defender stat as the lerp of (default + addMin) and (default + addMax) by
        /// ratio. Some kinds of stat are then scaled by a penalty factor that depends on the stored
        /// D_Position value.
        /// </summary>
        private float CalcDefenderStat(float ratio
            , DefaultDefenderData defaultData
            , AddDefenderData minAddData
            , AddDefenderData maxAddData)
        {
            float defaultstat = 0f;
            // Max and anything above it have no default entry, so the base stays 0 and only the
            // add range counts. The catcher block case relies on this.
            if(defaultData < DefaultDefenderData.Max)
            {
                defaultstat = DefaultDefenderTBL.GetData(defaultData);
            }
            float addMinStat = AddDefenderTBL.GetData(minAddData);
            float addMaxStat = AddDefenderTBL.GetData(maxAddData);

            float stat1 = defaultstat + addMinStat;
            float stat2 = defaultstat + addMaxStat;
            // Example: default 5, addMin 1, addMax 3 and ratio 0.5 give stat1 6, stat2 8 and
            // result 7. A ratio outside 0..1 is clamped by Mathf.Lerp.
            float result = Mathf.Lerp(stat1, stat2, ratio);


            // Read from the array, so it is 0 unless SetPositionStat stored D_Position earlier.
            float positionstat = GetAttrib(ActorAttributeType.D_Position);
            float penaltyRatio = 1f;
            // Only a positive position stat interpolates between the Min and Max penalty entries.
            // Zero, including the unset default, and any negative value use the Zero entry.
            if(0f < positionstat)
            {
                stat1 = DefaultDefenderTBL.GetData(DefaultDefenderData.DefensePositionPenalty_Swift_Min);
                stat2 = DefaultDefenderTBL.GetData(DefaultDefenderData.DefensePositionPenalty_Swift_Max);

                //날렵수비
                penaltyRatio = Mathf.Lerp(stat1, stat2, positionstat);
            }
            else
            {
                //날렵수비 0
                penaltyRatio = DefaultDefenderTBL.GetData(DefaultDefenderData.DefensePositionPenalty_Swift_Zero);
            }
            
            
            // The throw-balance factor follows the same rule as the swift factor but uses its own
            // Min, Max and Zero entries. It is applied only to the throw stats below.
            float penaltyRatio2 = 1f;
            if(0f < positionstat)
            {
                //송구 모션 안정성
                stat1 = DefaultDefenderTBL.GetData(DefaultDefenderData.DefensePositionPenalty_ThrowBallance_Min);
                stat2 = DefaultDefenderTBL.GetData(DefaultDefenderData.DefensePositionPenalty_ThrowBallance_Max);

                penaltyRatio2 = Mathf.Lerp(stat1, stat2, positionstat);
            }
            else
            {
                //송구 모션 안정성 0
                penaltyRatio2 = DefaultDefenderTBL.GetData(DefaultDefenderData.DefensePositionPenalty_ThrowBallance_Zero);
            }
            

            // Stats not listed below return the plain lerp result. Both factors were still
            // computed for them.
            switch(defaultData)
            {
                case DefaultDefenderData.CatchProbablityToughZone:
                case DefaultDefenderData.CatchProbablityDynamicZone:
                case DefaultDefenderData.CatchProbablityLineDrive:
                    {
                        // Example: a result of 7 with a penalty factor of 0.9 becomes 6.3.
                        result *= penaltyRatio;
                        break;
                    }
                case DefaultDefenderData.SpeedToughZone:
                case DefaultDefenderData.SpeedDynamicZone:
                    {
                        //잡기 기본 세이프 스피드보다 느릴 수 없다.
                        result *= penaltyRatio;
                        // Compares against the stored Safe_Zone_Speed slot. If that has not been
                        // set yet it reads 0, and then any non-negative result passes unchanged.
                        if(result < GetAttrib(ActorAttributeType.Safe_Zone_Speed))
                        {
                            result = GetAttrib(ActorAttributeType.Safe_Zone_Speed);
                        }
                        break;
                    }
                case DefaultDefenderData.ThrowSpeedDeviationRate:
                case DefaultDefenderData.ThrowSpeedFrontRate:
                case DefaultDefenderData.ThrowSpeedBackRate:
                case DefaultDefenderData.ThrowSpeedForehandRate:
                case DefaultDefenderData.ThrowSpeedBackhandRate:
                case DefaultDefenderData.ThrowMotionTwoStepProb:
                case DefaultDefenderData.ThrowWideProb:
                    {
                        // All seven throw stats use the throw-balance factor, not the swift
                        // factor.
                        result *= penaltyRatio2;
                        break;
                    }
            }
            return result;
        }
    }
}
