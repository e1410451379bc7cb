/*
 * Chooses the catch animation a fielder plays when receiving a throw, by testing the rows of the
 * motion condition table against one DThrowCatchInfo. Rounding catches skip the table and use
 * motion 1001. Otherwise each row whose conditions all pass is kept, and the kept row with the
 * lowest Priority wins, with ties broken at random. Its Result id is looked up in the motion
 * table. Entry 2 is the fallback when nothing matches or the lookup finds nothing. Besides
 * catchInfo and its Player, the double-play check reads the shared defense manager.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Gong.Mechanism
{
    public class DThrowCatchFunc
    {
        /// <summary>
        /// Returns null only when catchInfo or its Player is null. Otherwise it returns a
        /// motion-table lookup, which can itself be null if the id has no entry.
        /// </summary>
        static public DThrowCatchMotionInfo SelectMotion(DThrowCatchInfo catchInfo) 
        {
            if (catchInfo == null) return null;
            if (null == catchInfo.Player) return null;

            // Rounding catches bypass the condition table, so none of the checks below apply to
            // them.
            if (catchInfo.isRounding)
            {
                return DThrowCatchMotionInfoTBL.GetData(1001);
            }

            List<DThrowCatchMotionCondition> conditionList = new List<DThrowCatchMotionCondition>();

            // Each row holds parallel ConditionType and ConditionParam arrays of length Count. A
            // row is kept only if none of its conditions sets isBad.
            List<DThrowCatchMotionCondition> motionConditionList = DThrowCatchMotionConditionTBL.GetData();

            for (int i = 0; i < motionConditionList.Count; i++)
            {
                // isBad is never cleared inside a row, and the inner loop does not stop early, so
                // one failed condition rejects the row even when later ones pass.
                bool isBad = false;

                for (int j = 0; j < motionConditionList[i].Count; j++)
                {
                    THROW_CATCH_CONDITION_TYPE type = motionConditionList[i].ConditionType[j];

                    // For the four direction conditions, param 1 requires Dir to equal that
                    // direction and any other param requires it to differ. A row with both Front=1
                    // and Back=1 can therefore never match.
                    if (type == THROW_CATCH_CONDITION_TYPE.Front)
                    {
                        //正面
                        if (motionConditionList[i].ConditionParam[j] == 1)
                        {
                            if (catchInfo.Dir != DEFENSE_DIRECTION.Front)
                                isBad = true;
                        }
                        else
                        {
                            // 正面じゃない法が検索にはまる
                            if (catchInfo.Dir == DEFENSE_DIRECTION.Front)
                                isBad = true;
                        }
                    }
                    else if (type == THROW_CATCH_CONDITION_TYPE.Back)
                    {
                        if (motionConditionList[i].ConditionParam[j] == 1)
                        {
                            if (catchInfo.Dir != DEFENSE_DIRECTION.Back)
                                isBad = true;
                        }
                        else
                        {
                            if (catchInfo.Dir == DEFENSE_DIRECTION.Back)
                                isBad = true;
                        }
                    }
                    else if (type == THROW_CATCH_CONDITION_TYPE.ForeHand)
                    {
                        if (motionConditionList[i].ConditionParam[j] == 1)
                        {
                            if (catchInfo.Dir != DEFENSE_DIRECTION.ForeHand)
                                isBad = true;
                        }
                        else
                        {
                            if (catchInfo.Dir == DEFENSE_DIRECTION.ForeHand)
                                isBad = true;
                        }
                    }
                    else if (type == THROW_CATCH_CONDITION_TYPE.BackHand)
                    {
                        if (motionConditionList[i].ConditionParam[j] == 1)
                        {
                            if (catchInfo.Dir != DEFENSE_DIRECTION.BackHand)
                                isBad = true;
                        }
                        else
                        {
                            if (catchInfo.Dir == DEFENSE_DIRECTION.BackHand)
                                isBad = true;
                        }
                    }
                    else if (type == THROW_CATCH_CONDITION_TYPE.WideFront)
                    {
                        if (motionConditionList[i].ConditionParam[j] == 1)
                        {
                            // WideFront tests DetailDir rather than Dir and accepts any of the
                            // three front variants, so Front_BackHand and Front_ForeHand both
                            // count as front here.
                            if (catchInfo.DetailDir != DEFENSE_DIRECTION.Front
                                && catchInfo.DetailDir != DEFENSE_DIRECTION.Front_BackHand
                                && catchInfo.DetailDir != DEFENSE_DIRECTION.Front_ForeHand)
                                isBad = true;
                        }
                        else
                        {
                            if (catchInfo.DetailDir == DEFENSE_DIRECTION.Front
                                || catchInfo.DetailDir == DEFENSE_DIRECTION.Front_BackHand
                                || catchInfo.DetailDir == DEFENSE_DIRECTION.Front_ForeHand)
                                isBad = true;
                        }
                    }
                    else if (type == THROW_CATCH_CONDITION_TYPE.DefenseStatMin)
                    {
                    }
                    else if (type == THROW_CATCH_CONDITION_TYPE.DefenseStatMax)
                    {
                    }
                    else if (type == THROW_CATCH_CONDITION_TYPE.MinCatchTime)
                    {
                        // Params are milliseconds, so 500 becomes 0.5 s. With ActionTime 3.2 and
                        // CatchAnimationStartTime 2.9, the 0.3 s window is shorter than 0.5 s and
                        // the row is rejected.
                        float minTime = motionConditionList[i].ConditionParam[j] / 1000.0f;
                        if (minTime > (catchInfo.ActionTime - catchInfo.CatchAnimationStartTime) )
                            isBad = true;
                    }
                    else if (type == THROW_CATCH_CONDITION_TYPE.MaxCatchTime)
                    {
                    }
                    else if (type == THROW_CATCH_CONDITION_TYPE.RunnerReachRemainTimeMax)
                    {
                        //時間大きいForce
                        float rTime = motionConditionList[i].ConditionParam[j] / 1000.0f;
                        // TimeDiffWithRunner is the runner's remaining time minus the ball's. A
                        // param of 300 therefore keeps only catches where the ball beats the
                        // runner by at most 0.3 s, including negative margins where the runner
                        // arrives first.
                        if (rTime < catchInfo.TimeDiffWithRunner)
                            isBad = true;
                    }
                    else if (type == THROW_CATCH_CONDITION_TYPE.HeightMin)
                    {
                        //ボールの落下位置height 
                        if (motionConditionList[i].ConditionParam[j] > catchInfo.Height)
                            isBad = true;
                    }
                    else if (type == THROW_CATCH_CONDITION_TYPE.HeightMax)
                    {
                        //ボールの落下位置height 
                        if (motionConditionList[i].ConditionParam[j] < catchInfo.Height)
                            isBad = true;
                    }
                    else if (type == THROW_CATCH_CONDITION_TYPE.OnBaseCatch)//ベース上
                    {
                        // For the flag conditions OnBaseCatch, RunCatch, Relay and TagReadyCatch,
                        // param 0 requires the flag off and 1 requires it on. Any other value
                        // leaves the row unrestricted by that condition.
                        int param = motionConditionList[i].ConditionParam[j];
                        if (param == 0)
                        {
                            if (catchInfo.OnBaseCatch == true)
                                isBad = true;
                        }
                        else if (param == 1)
                        {
                            if (catchInfo.OnBaseCatch == false)
                                isBad = true;
                        }
                    }
                    else if (type == THROW_CATCH_CONDITION_TYPE.RunCatch)//ランキャッチ
                    {
                        int param = motionConditionList[i].ConditionParam[j];
                        if (param == 0)
                        {
                            if (catchInfo.RunCatch == true)
                                isBad = true;
                        }
                        else if (param == 1)
                        {
                            if (catchInfo.RunCatch == false)
                                isBad = true;
                        }
                    }
                    else if (type == THROW_CATCH_CONDITION_TYPE.Relay)//リレー
                    {
                        int param = motionConditionList[i].ConditionParam[j];
                        if (param == 0)
                        {
                            if (catchInfo.TargetBase == MBaseType.Relay)
                                isBad = true;
                        }
                        else if (param == 1)
                        {
                            if (catchInfo.TargetBase != MBaseType.Relay)
                                isBad = true;
                        }
                    }
                    else if (type == THROW_CATCH_CONDITION_TYPE.TagReadyCatch)//タグ
                    {
                        int param = motionConditionList[i].ConditionParam[j];
                        if (param == 0)
                        {
                            if (catchInfo.tagNeed == true)
                                isBad = true;
                        }
                        else if (param == 1)
                        {
                            if (catchInfo.tagNeed == false)
                                isBad = true;
                        }

                        //ランキャッチもアウトです
                        if (catchInfo.RunCatch == true)
                        {
                            // Whatever the param, a TagReadyCatch condition also rejects every run
                            // catch, so rows that use it never apply to running catches.
                            isBad = true;
                        }
                    }
                    else if (type == THROW_CATCH_CONDITION_TYPE.DoublePlay2B)
                    {
                        //ダブルプレイを意図した　２塁ベースへの送球
                        int param = motionConditionList[i].ConditionParam[j];
                        if (param == 0)
                        {
                            // The double-play flag comes from the shared time-expect manager, not
                            // from catchInfo, so the result depends on what that manager holds
                            // when this runs.
                            if (Instance.DEFENSE_MANAGER.TIME_EXPECT_MANAGER.SetupDouble == true)
                                isBad = true;
                        }
                        else if (param == 1)
                        {
                            // Param 1 needs both a throw to second base and a double play set up,
                            // and either check alone marks the row bad.
                            if (catchInfo.TargetBase != MBaseType.Base2)
                                isBad = true;

                            if (Instance.DEFENSE_MANAGER.TIME_EXPECT_MANAGER.SetupDouble == false)
                                isBad = true;
                        }
                    }
                    else if (type == THROW_CATCH_CONDITION_TYPE.Base1Front)
                    {
                        int param = motionConditionList[i].ConditionParam[j];
                        if (param == 1)
                        {
                            float check;
                            // Base1Front and Base1Back work out a side from the catcher's facing
                            // against the vector from second base to first. Front or BackHand
                            // counts as front, and Back or ForeHand as back. The out value is not
                            // used.
                            DEFENSE_DIRECTION attr = DPlayerFunc.CalcDirection_Narrow_Side(catchInfo.Player.transform.forward, catchInfo.Player.isLeftHand, Utility.GetBasePos(MBaseType.Base1) - Utility.GetBasePos(MBaseType.Base2), out check);
                            if (attr != DEFENSE_DIRECTION.Front && attr != DEFENSE_DIRECTION.BackHand)
                            {
                                isBad = true;
                            }
                        }
                    }
                    else if (type == THROW_CATCH_CONDITION_TYPE.Base1Back)
                    {
                        int param = motionConditionList[i].ConditionParam[j];
                        if (param == 1)
                        {
                            float check;
                            DEFENSE_DIRECTION attr = DPlayerFunc.CalcDirection_Narrow_Side(catchInfo.Player.transform.forward, catchInfo.Player.isLeftHand, Utility.GetBasePos(MBaseType.Base1) - Utility.GetBasePos(MBaseType.Base2), out check);
                            if (attr != DEFENSE_DIRECTION.Back && attr != DEFENSE_DIRECTION.ForeHand)
                            {
                                isBad = true;
                            }
                        }
                    }
                    else if (type == THROW_CATCH_CONDITION_TYPE.Base)
                    {
                        // Params 1 to 4 mean first, second, third and home. Other values add no
                        // base restriction.
                        int param = motionConditionList[i].ConditionParam[j];
                        if (param == 1)
                        {
                            if (catchInfo.TargetBase != MBaseType.Base1)
                                isBad = true;
                        }
                        else if (param == 2)
                        {
                            if (catchInfo.TargetBase != MBaseType.Base2)
                                isBad = true;
                        }
                        else if (param == 3)
                        {
                            if (catchInfo.TargetBase != MBaseType.Base3)
                                isBad = true;
                        }
                        else if (param == 4)
                        {
                            if (catchInfo.TargetBase != MBaseType.BaseH)
                                isBad = true;
                        }
                    }
                    else if( type == THROW_CATCH_CONDITION_TYPE.OriginalFeetBackCatch)
                    {
                        // プレイヤーの足が戻らないでベースを踏んでから 送球を受けたか？
                        int param = motionConditionList[i].ConditionParam[j];
                        // The flag is read from the player itself. Param 0 rejects the row when
                        // the flag is set, 1 rejects it when the flag is clear, and other values
                        // do nothing.
                        switch( param )
                        {
                        case 0:
                            // 両方戻った状態
                            if(catchInfo.Player.OriginalFeetBaseCover)
                            {
                                isBad = true;
                            }
                            break;
                        case 1:
                            // 戻りきらず の状態
                            if(false == catchInfo.Player.OriginalFeetBaseCover)
                            {
                                isBad = true;
                            }
                            break;
                        }
                    }
                }


                if (isBad == false)
                {
                    conditionList.Add(motionConditionList[i]);
                }
            }

            //優先度の一番高いもの
            if (conditionList.Count > 0)
            {
                List<int> idxList = new List<int>();

                // Lower Priority wins. bestP starts at 10000, so a row with priority 10000 or more
                // is never picked. For priorities 3, 1, 1 the list ends holding the indices of
                // both 1s.
                int bestP = 10000;
                for (int i = 0; i < conditionList.Count; i++)
                {
                    if (conditionList[i].Priority < bestP)
                    {
                        idxList.Clear();
                        idxList.Add(i);
                        bestP = conditionList[i].Priority;
                    }
                    else if (conditionList[i].Priority == bestP)
                    {
                        idxList.Add(i);
                    }
                }

                int idx = -1;
                if (idxList.Count > 0)
                {
                    // The float overload of Random.Range can return its upper bound, so rnd may
                    // equal Count. The range check then leaves idx at -1 and the default below is
                    // used.
                    int rnd = (int)UnityEngine.Random.Range(0, (float)idxList.Count);
                    if (rnd >= 0 && rnd < idxList.Count)
                    {
                        idx = idxList[rnd];
                    }
                }

                if( idx >= 0 && idx < conditionList.Count )
                {
                    // If the winning row's Result id has no table entry, control falls to the
                    // default instead of trying the other tied rows.
                    DThrowCatchMotionInfo motionInfo = DThrowCatchMotionInfoTBL.GetData(conditionList[idx].Result);
                    if( null != motionInfo )
                    {
                        return motionInfo;
                    }
                }
            }

            // Motion 2 is returned when no row matched, the draw fell outside the list, or the
            // chosen id was not found.
            return DThrowCatchMotionInfoTBL.GetData(2);
        }

    }
}
