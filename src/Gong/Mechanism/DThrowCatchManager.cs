/*
 * Holds the state of one throw-to-catch in a single reused DThrowCatchInfo, filled by one of three
 * setup paths. Setup_Rounding covers rounding, Setup uses local defense timing, and
 * Setup_By_Network uses values received over the network. Each path first calls Reset, then fills
 * Info and picks a motion. The local paths pick through DThrowCatchFunc.SelectMotion, and the
 * network path looks the motion up by id. SetupMotion then writes timing and animator values onto
 * the catcher. The read-only properties expose Info to other code, such as DTimeExpectFunc, which
 * reads Time.
 */
using UnityEngine;

namespace Gong.Mechanism
{
    public class DThrowCatchManager
    {
        /// <summary>
        /// Only Setup_By_Network uses this, to map field positions to players.
        /// </summary>
        private DefenseManager dManager = null;

        /// <summary>
        /// Every setup path calls Reset before refilling Info, so values from an earlier throw do
        /// not carry into the next.
        /// </summary>
        public DThrowCatchInfo Info = new DThrowCatchInfo();

        public DThrowCatchManager( DefenseManager cm )
        {
            dManager = cm;
            Reset();
        }

        /// <summary>
        /// SetupDone becomes true only at the end of a setup path, and an early return leaves it
        /// false. PlayDone is set true only by Setup_Rounding.
        /// </summary>
        public bool SetupDone { get; set; }
        public bool PlayDone { get; set; }

        /// <summary>
        /// This is the ball's reach time, which DTimeExpectFunc adds the throw-catch delay to when
        /// timing the catcher's next action.
        /// </summary>
        public float Time { get { return Info.ReachTime; } }
        public DPlayer Player { get { return Info.Player; } }
        public MBaseType Base { get { return Info.TargetBase; } }
        public BallAttachType AttachType { get { return Info.AttachType; } }

        public void Reset()
        {
            SetupDone = false;
            PlayDone = false;
            Info.Init();
        }


        public void Setup_Rounding(DPlayer player, DPlayer pThrow, float throwStartTime)
        {
            Reset();

            Info.Player = player;
            Info.ThrowPlayer = pThrow;
            Info.Dist = Vector3.Distance(Info.Player.FootStepPos, Info.ThrowPlayer.FootStepPos);

            // Catch time grows with the thrower-to-catcher distance but never drops below the
            // minimum constant. ActionTime and ReachTime get the same value here.
            float catchTime = Mathf.Max(DDefine.Rounding_Speed_Min_Time, Info.Dist / DDefine.Rounding_Speed_Devider);
            Info.ActionTime = throwStartTime + catchTime;
            Info.ReachTime = throwStartTime + catchTime;
            Info.isRounding = true;

            // isRounding must already be set, so SelectMotion returns motion 1001 without reading
            // the condition table.
            SelectMotion();
            SetupMotion();

            SetupDone = true;
            PlayDone = true;
        }

        public void Setup(DBaseDefenseTimeInfo DefenseInfo, float CurTime, bool onBaseCatch, bool throwWide, bool toEndMotion)
        {
            Reset();

            // These returns leave Info cleared and SetupDone false, and SelectMotion and
            // SetupMotion are not reached. That matters because SetupMotion dereferences
            // Info.Player.
            if (null == DefenseInfo) return;
            if (null == DefenseInfo.Player) return;
            if (null == DefenseInfo.Target) return;


            // The defense info's Target is the catcher and its Player is the thrower, so the roles
            // swap when copied into Info.
            Info.Player = DefenseInfo.Target;
            Info.ThrowPlayer = DefenseInfo.Player;
            Info.CatchAnimationStartTime = DefenseInfo.ActionStartTime;
            Info.ActionTime = DefenseInfo.GetReachTime(CurTime);
            Info.ReachTime = DefenseInfo.GetReachTime(CurTime);
            Info.TargetBase = DefenseInfo.Base;
            Info.Dist = Vector3.Distance(Info.Player.FootStepPos, Info.ThrowPlayer.FootStepPos);
            Info.OnBaseCatch = onBaseCatch;
            Info.throwWide = throwWide;
            Info.RunCatch = DefenseInfo.ThrowTargetRunCatch;
            Info.tagNeed = DefenseInfo.tagNeed;

            //ランナーの方向より手前(ベースの線上より手前)
            RunnerAI aheadRunner = AIFunc.GetBaseAheadRunner(Info.TargetBase);

            // Dir depends on the catch kind: run catches are measured against the target base, tag
            // catches on the base against the leading runner, and all others against the base.
            // DetailDir is written only in the run-catch branch, and in the tag case with no
            // runner model Dir keeps its Init value.
            if (Info.RunCatch)
            {
                //ランキャッチ モデルが動くので ターゲットのポジションから相対にした方が良い
                Vector3 targetPos = Utility.GetBasePos(Info.TargetBase);
                Info.Dir = DPlayerFunc.CalcDirection(Info.Player.FootStepPos, targetPos, Info.Player.isLeftHand, Info.ThrowPlayer.FootStepPos - targetPos );
                Info.DetailDir = DPlayerFunc.CalcDirection2(Info.Player.FootStepPos, targetPos, Info.Player.isLeftHand, Info.ThrowPlayer.FootStepPos - targetPos );
            }
            else if (Info.OnBaseCatch && Info.tagNeed)
            {
                //タグの場合は　足がベースに届いておらず　ランナーのアニメーションと連携してカババーを行うので
                //ランナー基準
                if (null != aheadRunner && null != aheadRunner.model)
                {
                    Vector3 runnerPos = aheadRunner.model.GetFootStepPos();

                    float touch;
                    Info.Dir = DPlayerFunc.CalcDirection_Tag(runnerPos - Info.Player.FootStepPos, Info.Player.isLeftHand, Info.ThrowPlayer.FootStepPos - Info.Player.FootStepPos, out touch);
                }
            }
            else
            {
                Vector3 targetPos = Utility.GetBasePos(Info.TargetBase);
                float touch;
                Info.Dir = DPlayerFunc.CalcDirection(Info.Player.FootStepPos - targetPos, Info.Player.isLeftHand
                        , Info.ThrowPlayer.FootStepPos - targetPos, out touch);
            }


            //タグの時こちらを計算式に入れる
            if (null != aheadRunner && null != aheadRunner.model )
            {
                float runnerReachTime = AIFunc.CalcExpectedRunTime(aheadRunner, aheadRunner.model.GetFootStepPos(), Utility.GetBaseNearPos(Info.TargetBase));
                // A positive value means the ball arrives first. If the runner needs 1.5 s and the
                // ball arrives 1.0 s after CurTime, the value is 0.5. It is computed for every
                // catch kind that has a leading runner.
                Info.TimeDiffWithRunner = runnerReachTime - (Info.ReachTime - CurTime);
            }

            Info.Player.SetParameterBool("ThrowCatchToEndMotion", toEndMotion);

            // Every Info field the condition table reads must already be filled before this call.
            SelectMotion();
            SetupMotion();

            SetupDone = true;
        }

        public void SelectMotion()
        {
            Info.MotionInfo = DThrowCatchFunc.SelectMotion(Info);
        }

        /// <summary>
        /// The motion comes from motionParameter rather than the condition table.
        /// CatchAnimationStartTime and TimeDiffWithRunner keep their Init values.
        /// </summary>
        public void Setup_By_Network(E_PLAYER_POSITION throwPlayerRole, E_PLAYER_POSITION throwTargetRole, MBaseType targetBase, float fBallReachTime, bool bThrowWide, bool bOnBaseCatch, bool bRunCatch, bool bTagCatch, int motionParameter)
        {
            Reset();

            DPlayer player = dManager.GetDPlayer(throwPlayerRole);
            DPlayer targetPlayer = dManager.GetDPlayer(throwTargetRole);
            if (null == player || null == targetPlayer) return;

            Info.Player = targetPlayer;
            Info.ThrowPlayer = player;
            Info.ActionTime = fBallReachTime;
            Info.ReachTime = fBallReachTime;
            Info.TargetBase = targetBase;
            Info.Dist = Vector3.Distance(Info.Player.FootStepPos, Info.ThrowPlayer.FootStepPos);
            Info.OnBaseCatch = bOnBaseCatch;
            Info.throwWide = bThrowWide;
            Info.RunCatch = bRunCatch;

            Info.tagNeed = bTagCatch;


            if (Info.RunCatch)
            {
                //ランキャッチ　　モデルが動くので ターゲットのポジションから相対にした方が良い
                Vector3 targetPos = Utility.GetBasePos(Info.TargetBase);

                float touch;
                Info.Dir = DPlayerFunc.CalcDirection(Info.Player.FootStepPos - targetPos, Info.Player.isLeftHand
                        , Info.ThrowPlayer.FootStepPos - targetPos, out touch);

                Info.DetailDir = DPlayerFunc.CalcDirection2(Info.Player.FootStepPos - targetPos, Info.Player.isLeftHand
                        , Info.ThrowPlayer.FootStepPos - targetPos, out touch);
            }
            else if (Info.OnBaseCatch && Info.tagNeed)
            {
                //ランナーの方向より手前(ベースの線上より手前) タグの時はランナー基準
                RunnerAI aheadRunner = AIFunc.GetBaseAheadRunner(Info.TargetBase);
                if (null != aheadRunner && null != aheadRunner.model)
                {
                    Vector3 runnerPos = aheadRunner.model.GetFootStepPos();

                    float touch;
                    Info.Dir = DPlayerFunc.CalcDirection_Tag(runnerPos - Info.Player.FootStepPos, Info.Player.isLeftHand, Info.ThrowPlayer.FootStepPos - Info.Player.FootStepPos, out touch);
                }
            }

            // An unknown id falls back to entry 1 here, whereas the local path falls back to entry
            // 2.
            Info.MotionInfo = DThrowCatchMotionInfoTBL.GetData(motionParameter);
            if (Info.MotionInfo == null)
            {
                Info.MotionInfo = DThrowCatchMotionInfoTBL.GetData(1);
            }

            SetupMotion();

            SetupDone = true;
        }




        // モーション設定
        public void SetActionTime( float fTime )
        {
            // Only ActionTime changes. ReachTime, and so Time, keeps its setup value, and the end
            // times already written by SetupMotion are not recomputed.
            Info.ActionTime = fTime;
        }

        /// <summary>
        /// With no MotionInfo, only ThrowCatchType 0 is written and the player's throw-catch fields
        /// are left as they were. Otherwise the end times are offset from ActionTime, so ActionTime
        /// 4.0 with DelayTime 0.3 gives CatchDelayEndTime 4.3.
        /// </summary>
        public void SetupMotion()
        {
            //nullの時は未定義 普通の飛び込みにして置く
            int catchMotionType = 0;
            float motionTime = DDefine.CatchReactionTime;
            if (Info.MotionInfo != null )
            {
                catchMotionType = Info.MotionInfo.ParameterValue;
                motionTime = Info.MotionInfo.MotionTime;

                Info.Player.IsThrowCatchState = true;
                Info.Player.StateParameter = catchMotionType;
                Info.Player.CatchDelayEndTime = Info.ActionTime + Info.MotionInfo.DelayTime;

                Info.Player.ThrowCatchToThrowMotionEndTime = Info.ActionTime + DDefine.Throw_Catch_Delay;

                // This records whether the ball goes to the hand or the glove, and is read back
                // through the AttachType property.
                Info.AttachType = Info.MotionInfo.AttachToHand ? BallAttachType.Hand : BallAttachType.Glove;
            }

            //ThrowCatchType
            Info.Player.SetParameter("ThrowCatchType", catchMotionType );
        }

        // 更新
        public void Update()
        {
        }
    }
}
