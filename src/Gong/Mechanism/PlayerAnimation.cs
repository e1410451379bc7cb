/*
 * Owns one Actor's Animator setup and animation control. Initialize loads the role's source
 * controller through SetAnimator, which wraps it in a fresh AnimatorOverrideController, then
 * InitStateMachine hands the Actor to every PlayerStateMachineBase behaviour on that animator.
 * Reset puts animator parameters and triggers back to a neutral wait for defenders, batters or
 * runners. ApplySpecialMotion swaps batter or pitcher clips through the override controller.
 * InitStateMachine, Reset and the clip replacement all use the animator or wrapper that
 * SetAnimator sets, so Initialize must run first.
 */
using System;
using UnityEngine;

namespace Gong.Mechanism
{
    public class PlayerAnimation
    {
        /// <summary>
        /// Static, so one AnimatorEvent is shared by every PlayerAnimation and every actor. It is
        /// created on the first read of AnimEvent.
        /// </summary>
        static AnimatorEvent animEvent;

        public PlayerAnimation( Actor _actor )
        {
            // Only the actor is stored here; the animator and behaviours stay null until
            // Initialize.
            actor = _actor;
        }

        Actor actor    { get; set; }  // 소유하고 있는 Actor
        /// <summary>
        /// Read through the actor on each access, so it follows whatever model the actor currently
        /// holds.
        /// </summary>
        PlayerObject model { get { return actor.model; } }
        public Animator animator { get; private set; } // actor의 기본 Animator 컴포넌트
        public PlayerStateMachineBase[] stateMachine { get; private set; }// actor의 상태머신
        
        //----콘텐츠쪽의 모션교체 기능을 위해 추가--------
        // 재정의 가능한 모션용 컨트롤러
        public AnimatorOverrideController animOverrideCtrl { get; private set; }
        // 현재 재생중인 모션 이름(에디터 확인용)
        public string motionName { get; private set; }
        // 샘플용 모션인지
        public bool isSampleMotion { get; private set; }
        
        /// <summary>
        /// Filled only by ReplacePitcherMotion from MotionPitchPointTBL; until then both points are
        /// Vector3.zero.
        /// </summary>
        public Vector3 pitchPointSetPosition { get; private set; }  // 셋포지션 구간
        public Vector3 pitchPointWindup { get; private set; }       // 와인드업 구간

        public static AnimatorEvent AnimEvent
        {
            get
            {
                if( null == animEvent )
                {
                    animEvent = new AnimatorEvent();
                }

                return animEvent;
            }
        }

        /// <summary>
        /// Order matters here. InitStateMachine reads behaviours from the animator that SetAnimator
        /// assigns. If the source controller is missing, SetAnimator returns false without
        /// assigning one, so InitStateMachine works on whatever animator was there before, or is
        /// skipped when there was none.
        /// </summary>
        public void Initialize()
        {
            // animator 초기화
            if( !SetAnimator( Utility.FindSrcAnimator( actor.playerRole ) ) && animator == null ) {
                return;
            }
            // StateMachine 초기화
            InitStateMachine();
        }

        /// <summary>
        /// Speed 0 freezes playback. UnPause always sets 1, so any other speed set earlier is not
        /// restored.
        /// </summary>
        public void Pause()
        {
            if( animator != null ) {
                animator.speed = 0f;
            }
        }

        public void UnPause()
        {
            if( animator != null ) {
                animator.speed = 1f;
            }
        }

        public void InitStateMachine(bool bChangeMotion=false)
        {
            // Animator가 플레이어 전체에 대해서 게시하므로,
            // 각 StateMachine에 Actor 연결해줌.
            stateMachine = animator.GetBehaviours<PlayerStateMachineBase>();
            // GetBehaviours collects the behaviours of the controller currently on the animator,
            // and each is given this actor. If SetAnimator failed during Initialize, they come
            // from the controller that was already there.
            if( stateMachine != null ) {
                for( int i = 0; i < stateMachine.Length; i++ ) {
                    stateMachine[i].Initialize( actor );
                }
            }
        }

        public bool SetAnimator(UnityEngine.Object loadAnimator)
        {
            // Returns false and leaves the animator untouched when the input is null or not a
            // RuntimeAnimatorController.
            if( null == loadAnimator ) {
                return false;
            }

            RuntimeAnimatorController _animator = loadAnimator as RuntimeAnimatorController;
            if(null == _animator)
            {
                return false;
            }
            // Reuses the model's Animator component, adding one after logging an error if it is
            // absent.
            animator = model.gameObject.GetComponent<Animator>();
   
            if( animator == null ) {
                Debug.LogErrorFormat( "not exist Animator : {0}",model.gameObject.name);
                animator = model.gameObject.AddComponent<Animator>();
            }
            // A new wrapper is built on each call, so clip replacements made on the previous one
            // are dropped. Later clip swaps go through this wrapper, not the source asset.
            animOverrideCtrl = new AnimatorOverrideController();
            animOverrideCtrl.runtimeAnimatorController = _animator;
            animator.runtimeAnimatorController = animOverrideCtrl;
            return true;
        }
          
        public void Reset()
        {
            // Defender status is tested first. An actor that is neither defender, batter nor
            // runner gets no parameter reset but is still repositioned below.
            if( actor.isDefender ) {
                ResetDefence();
            }
            else if( actor.isBatter || actor.isRunner ) {
                ResetOffense();
            }

            model.RepositionFootStep();
        }

        void ResetDefence()
        {
            actor.dPlayer.Reset();

            // Only catcher and pitcher have their situation, catch and throw parameters cleared
            // and their defense triggers reset; fielders go straight to the role switch.
            if( actor.isCatcher || actor.isPitcher ) {
                AniParamFunc.SetInt( actor, E_PARAMETER_DEFENDER.SituationType.ToString(), 0 );
                AniParamFunc.SetInt( actor, E_PARAMETER_DEFENDER.SituationDetailType.ToString(), 0 );
                AniParamFunc.SetInt( actor, E_PARAMETER_DEFENDER.CatcherCatchType.ToString(), 0 );
                AniParamFunc.SetInt( actor, E_PARAMETER_DEFENDER.CatcherCatchDetailType.ToString(), 0 );
                AniParamFunc.SetInt( actor, E_PARAMETER_DEFENDER.nPitcherThrowType.ToString(), 0 );
                AniParamFunc.SetBool( actor, E_PARAMETER_DEFENDER.bPitcherThrow.ToString(), false );
                AniParamFunc.SetBool( actor, E_PARAMETER_DEFENDER.bHit.ToString(), false );
                AniParamFunc.SetBool( actor, E_PARAMETER_DEFENDER.bCatcherCatch.ToString(), false );
                AniParamFunc.SetBool( actor, E_PARAMETER_DEFENDER.bCatcherCatchEnd.ToString(), false );

                Instance.ResetTrigger_Defense( actor.playerRole );
            }

            switch( actor.playerRole ) {
                case E_PLAYER_POSITION.ePP_P:
                    // Overrides the 0 written above: 2 when there are no normal runners, otherwise
                    // 1. For example, with one runner the count is 1, so the value is 1.
                    AniParamFunc.SetInt( actor, E_PARAMETER_DEFENDER.nPitcherThrowType.ToString(), AIFunc.GetRunnerCount( RunnerCountType.normal ) <= 0 ? 2 : 1 );
                    AniParamFunc.SetTrigger( actor, E_PARAMETER_DEFENDER.PitcherWait.ToString() );
                    break;
                case E_PLAYER_POSITION.ePP_C:
                    // The catcher jumps straight into its wait state by path instead of through a
                    // trigger.
                    ForcePlayAnimation( "DEFENDER.CATCHER.C_WAIT.HD_wait" );
                    break;
                case E_PLAYER_POSITION.ePP_1B:
                case E_PLAYER_POSITION.ePP_2B:
                case E_PLAYER_POSITION.ePP_3B:
                case E_PLAYER_POSITION.ePP_SS:
                case E_PLAYER_POSITION.ePP_LF:
                case E_PLAYER_POSITION.ePP_CF:
                case E_PLAYER_POSITION.ePP_RF:
                    AniParamFunc.SetTrigger( actor, "Idle" );
                    break;
            }
        }

        void ResetOffense()
        {
            // Triggers are reset and the wait event fired before the parameters below are cleared.
            // Any of these parameters a handler sets during the event is therefore overwritten.
            Instance.ResetTrigger_Offense( actor.playerRole );

            if( actor.isBatter ) {
                // The batter event passes -1; a runner passes its position as an int.
                Instance.EVENT_MANAGER.OnEvent_Offense( OFFENSE_EVENT_TYPE.BatterWait, -1 );
            } else {
                Instance.EVENT_MANAGER.OnEvent_Offense( OFFENSE_EVENT_TYPE.RunnerWait, (int)actor.playerRole );
            }

            AniParamFunc.SetBool( actor, atk_common.bOut.ToString(), false );
            AniParamFunc.SetBool( actor, atk_batter.bBunt.ToString(), false );
            AniParamFunc.SetBool( actor, atk_batter.bReady.ToString(), false );
            AniParamFunc.SetBool( actor, atk_batter.bHit.ToString(), false );
            AniParamFunc.SetBool( actor, atk_batter.bSwing.ToString(), false );
            AniParamFunc.SetInt( actor, atk_common.nEventType.ToString(), 0 );
            AniParamFunc.SetInt( actor, atk_common.nEventDetailType.ToString(), 0 );
            AniParamFunc.SetInt( actor, atk_batter.nHitStep.ToString(), 0 );
            // The strike zone is reset to 5, not 0 like the other ints.
            AniParamFunc.SetInt( actor, atk_batter.nStrikeZone.ToString(), 5 );
            AniParamFunc.SetInt( actor, atk_batter.nSwing.ToString(), 0 );
            AniParamFunc.SetInt( actor, atk_batter.nBatterValue.ToString(), 0 );
            AniParamFunc.SetInt( actor, atk_runner.nRunStep.ToString(), 0 );
            AniParamFunc.SetInt( actor, atk_runner.nRunnerValue.ToString(), 0 );
            AniParamFunc.SetInt( actor, atk_runner.nRunnerEventValue.ToString(), 0 );
            AniParamFunc.SetInt( actor, atk_runner.nEndType.ToString(), 0 );
            AniParamFunc.SetFloat( actor, atk_batter.fHitBlendX.ToString(), 0f );
            AniParamFunc.SetFloat( actor, atk_batter.fHitBlendY.ToString(), 0f );
        }



        //------------------------------------------------------------------------------
        /// @brief	강제로 플레이
        //------------------------------------------------------------------------------
        public void ForcePlayAnimation( string szStateName, int layer = 0 )
        {
            // Jumps straight to the named state on the given layer, the base layer by default, and
            // does nothing before an animator exists.
            if( null != animator ) {
                animator.Play( szStateName, layer );
            }
        }
        
        //------------------------------------------------------------------------------
        /// @brief : 해당 StateMachine 얻어오기
        //------------------------------------------------------------------------------
        public T FindStateMachine<T>( string hashName ) where T : PlayerStateMachineBase
        {
            // Returns the first behaviour whose IsEqualHash accepts hashName, cast to T. A match
            // of another type throws InvalidCastException. Null comes back when nothing matches or
            // InitStateMachine has not run.
            if( stateMachine != null ) {
                for( int i = 0; i < stateMachine.Length; i++ ) {
                    if( stateMachine[i].IsEqualHash( hashName ) ) {
                        return (T)stateMachine[i];
                    }
                }
            }
            return null;
        }

        //----콘텐츠쪽의 모션교체 기능을 위해 추가--------
        // 재정의 모션을 적용한다
        public void ApplySpecialMotion( string motion )
        {
            // An empty request falls back to the role's default motion. Batters, and roles other
            // than batter or pitcher, get an empty name here.
            if( string.IsNullOrEmpty( motion ) ) {
                motion = GetDefaultMotionName();
            }
       
            RuntimeAnimatorController ctrl = Utility.FindSpecialMotion( motion );
            // If no controller is found for the name, the current clips stay as they are.
            if( null == ctrl ) {
                return;
            }
            ApplySpecialMotion( ctrl );
        }

        public void ApplySpecialMotion( RuntimeAnimatorController motion )
        {
            // Batter is tested before pitcher; other roles replace nothing.
            if( actor.isBatter ) {
                ReplaceBatterMotion( motion );
            }else if( actor.isPitcher ) {
                ReplacePitcherMotion( motion );
            }

            // Rebind runs for every role, even when no clip was replaced.
            animator.Rebind();
        }

        
        string GetDefaultMotionName()
        {
            if( actor.isBatter ) {
                return DefaultBatterMotion();
            }else if( actor.isPitcher ) {
                return DefaultPitcherMotion(actor.pitcherHand);
            }
            return string.Empty;
        }
        
        // 클립 명을 체크한다(같은 이름이면 교체등으로 추측됨)
        public AnimationClip GetAnimationClip( string clipName, string clipName2 )
        {
            // Searches the source controller inside the wrapper and returns the first clip whose
            // name contains either fragment. The second fragment is tried only when non-empty,
            // because every string contains the empty string. Throws if called before SetAnimator
            // has built the wrapper, or if clipName2 is null.
            foreach( AnimationClip clip in animOverrideCtrl.runtimeAnimatorController.animationClips ) {
                if( clip.name.Contains( clipName ) || ( ( false == clipName2.Equals( string.Empty ) ) && clip.name.Contains( clipName2 ) ) ) {
                    return clip;
                }
            }
            return null;
        }

        bool ReplaceSpecialMotion( string clipName, string clipName2, AnimationClip[] animationClips, string coveredEmptymotion = "" )
        {
            // Uses the same substring match as GetAnimationClip, but over the supplied clips. Only
            // the first match goes to Utility.ReplaceAnimationClip, together with the name of the
            // clip it should cover, and that call's result is returned. Returns false when nothing
            // matches.
            foreach( AnimationClip clip in animationClips ) {
                if( clip.name.Contains( clipName ) || ( ( false == clipName2.Equals( string.Empty ) ) && clip.name.Contains( clipName2 ) ) ) {
                    return Utility.ReplaceAnimationClip( this, animator, coveredEmptymotion, clip );
                }
            }
            return false;
        }
        string DefaultBatterMotion()
        {
            // Always empty, so a batter's default lookup passes an empty name to
            // FindSpecialMotion.
            string motionPath = string.Empty;

            return motionPath;
        }

        string DefaultPitcherMotion(PlayerPitcherHand pitcherHand)
        {
            string motionPath = string.Empty;
            // Six hand types map to their configured path; any other value yields an empty string.
            switch( pitcherHand ) {
                case PlayerPitcherHand.L_Side://좌하일 때
                    motionPath = ResourcePathConfig.P_DefaultMotion_Side_L;
                    break;
                case PlayerPitcherHand.L_Under:
                    motionPath = ResourcePathConfig.P_DefaultMotion_Under_L;
                    break;
                case PlayerPitcherHand.R_Side:
                    motionPath = ResourcePathConfig.P_DefaultMotion_Side_R;
                    break;
                case PlayerPitcherHand.R_Under:
                    motionPath = ResourcePathConfig.P_DefaultMotion_Under_R;
                    break;
                case PlayerPitcherHand.L_Over://좌상
                    motionPath = ResourcePathConfig.P_DefaultMotion_Over_L;
                    break;
                case PlayerPitcherHand.R_Over:
                    motionPath = ResourcePathConfig.P_DefaultMotion_Over_R;
                    break;
            }
            return motionPath;
        }

        void ReplaceBatterMotion(RuntimeAnimatorController runtimeAniCtrl)
        {
            // 변경하려는 모션이 믿당타자 모션이면
            if( actor.isLeftHand ) {
                // Left-handed batters cover the Left clips and all others the Right ones. Each of
                // the three fragments takes the first clip containing it, and the results are not
                // checked.
                ReplaceSpecialMotion( "wait", string.Empty, runtimeAniCtrl.animationClips, "Batter_Left_Batting_Wait" );
                ReplaceSpecialMotion( "ready", string.Empty, runtimeAniCtrl.animationClips, "Batter_Left_Batting_Ready" );
                ReplaceSpecialMotion( "hit", string.Empty, runtimeAniCtrl.animationClips, "Batter_Left_BattingZone5_Hit" );
            } else {
                ReplaceSpecialMotion( "wait", string.Empty, runtimeAniCtrl.animationClips, "Batter_Right_Batting_Wait" );
                ReplaceSpecialMotion( "ready", string.Empty, runtimeAniCtrl.animationClips, "Batter_Right_Batting_Ready" );
                ReplaceSpecialMotion( "hit", string.Empty, runtimeAniCtrl.animationClips, "Batter_Right_BattingZone5_Hit" );
            }
        }

        void ReplacePitcherMotion(RuntimeAnimatorController runtimeAniCtrl)
        {
            if( null == runtimeAniCtrl ) {
                return;
            }

            // 와인드 업 로테이션 포인트 연결
            MotionPitchPointData data = MotionPitchPointTBL.GetData( runtimeAniCtrl.name );
            // When the table has no entry for this controller name, the earlier pitch points stay
            // as they were.
            if( data != null ) {
                pitchPointWindup = data.point1;
                pitchPointSetPosition = data.point2;
            }

            // 같은 모션으로 교체를 하면 변경이 되지 않을 수 있으니, 셋업/와인드업중에 교체하지 않은 것을 찾는다.
            int changeSetupIndex = 0;
            // changeSetupIndex ends as 0 when there are both throw_1 and throw_2 clips or neither,
            // 1 with only throw_1, and 2 with only throw_2. Only these two fragments are tested,
            // not the longer alternatives. The count of throw_2 clips matters: throw_1 plus two
            // throw_2 clips flips the value 1 → 0 → 2.
            foreach( AnimationClip clip in runtimeAniCtrl.animationClips ) {
                if( clip.name.Contains( "throw_1" ) ) {
                    changeSetupIndex = 1;
                }
            }
            foreach( AnimationClip clip in runtimeAniCtrl.animationClips ) {
                if( clip.name.Contains( "throw_2" ) ) {
                    changeSetupIndex = ( changeSetupIndex == 1 ) ? 0 : 2;
                }
            }
            if( changeSetupIndex == 0 ) {
                // Each target is covered by its own source clip, found by the short fragment or
                // its longer alternative.
                ReplaceSpecialMotion( "throw_1", "SetPosition_Throw", runtimeAniCtrl.animationClips, "Pitcher_Right_Overhand_SetPosition_Throw" );
                ReplaceSpecialMotion( "throw_2", "WindUpPosition_Throw", runtimeAniCtrl.animationClips, "Pitcher_Right_Overhand_WindUpPosition_Throw" );
                ReplaceSpecialMotion( "wait_1", "SetPosition_Wait", runtimeAniCtrl.animationClips, "Pitcher_Right_Overhand_SetPosition_Wait" );
                ReplaceSpecialMotion( "wait_2", "WindUpPosition_Wait", runtimeAniCtrl.animationClips, "Pitcher_Right_Overhand_WindUpPosition_Wait" );
            }
            else if( changeSetupIndex == 1 ) {
                // Only set-position clips were found, so they cover both the set-position and the
                // wind-up targets.
                ReplaceSpecialMotion( "throw_1", "SetPosition_Throw", runtimeAniCtrl.animationClips, "Pitcher_Right_Overhand_SetPosition_Throw" );
                ReplaceSpecialMotion( "throw_1", "SetPosition_Throw", runtimeAniCtrl.animationClips, "Pitcher_Right_Overhand_WindUpPosition_Throw" );
                ReplaceSpecialMotion( "wait_1", "SetPosition_Wait", runtimeAniCtrl.animationClips, "Pitcher_Right_Overhand_SetPosition_Wait" );
                ReplaceSpecialMotion( "wait_1", "SetPosition_Wait", runtimeAniCtrl.animationClips, "Pitcher_Right_Overhand_WindUpPosition_Wait" );
            } else if( changeSetupIndex == 2 ) {
                // Only wind-up clips were found, so they cover both targets.
                ReplaceSpecialMotion( "throw_2", "WindUpPosition_Throw", runtimeAniCtrl.animationClips, "Pitcher_Right_Overhand_SetPosition_Throw" );
                ReplaceSpecialMotion( "throw_2", "WindUpPosition_Throw", runtimeAniCtrl.animationClips, "Pitcher_Right_Overhand_WindUpPosition_Throw" );
                ReplaceSpecialMotion( "wait_2", "WindUpPosition_Wait", runtimeAniCtrl.animationClips, "Pitcher_Right_Overhand_SetPosition_Wait" );
                ReplaceSpecialMotion( "wait_2", "WindUpPosition_Wait", runtimeAniCtrl.animationClips, "Pitcher_Right_Overhand_WindUpPosition_Wait" );
            }
            // The throw-end clip is replaced in every case. The targets are the same right
            // overhand clip names for every pitcher hand.
            ReplaceSpecialMotion( "throw_end", "ThrowEnd", runtimeAniCtrl.animationClips, "Pitcher_Right_Overhand_ThrowEnd" );
        }
        
    }
}
