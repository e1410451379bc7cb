/*
 * Per-action camera behaviours for the GameCamera singleton, looked up by CameraActionType.
 * ActiveCamera calls Setup once when a camera type is switched on, after the new target has been
 * stored. FixedUpdate then calls UpdateTrace and UpdateFOV on every fixed step while the camera is
 * not locked. The subclasses keep no state of their own. They act only through the singleton: its
 * target position, LookAt calls, the lookat smoother and the smoothing components camMove,
 * camPosLook, camSmoothFov and camSmoothNear.
 */
using UnityEngine;
using Gong.Mechanism;

namespace Match
{
    /// <summary>
    /// Base class for one camera behaviour. The target given to Setup is the one passed to
    /// ActiveCamera, and it can be null.
    /// </summary>
    public abstract class ACamera
    {
        /// <summary>
        /// Subclasses either raise look-target heights to at least this value with Mathf.Max or set
        /// the height to it outright.
        /// </summary>
        protected const float defaultTargetY = 0.9f;        //방망이를 내려놓은 캐릭터의 손 위치를 대략적으로 지정한다.
        public abstract void Setup(GameObject target);
        public abstract void UpdateFOV();
        public abstract void UpdateTrace();
        public abstract void UpdateMoveCamera();
    }

    /// <summary>
    /// Places the camera on the far side of the batter from the current target and re-aims the move
    /// on every fixed step.
    /// </summary>
    public class BatterLinkCamera : ACamera
    {
        public override void Setup(GameObject target)
        {
            var instance = Singleton<GameCamera>.Inst;
            instance.SetSmoothLookAt(target);
        }

        public override void UpdateFOV()
        {
        }

        public override void UpdateTrace()
        {
            // With no batter actor the step is skipped, so any move already running on camMove
            // carries on unchanged.
            var batter = Gong.Mechanism.Instance.GetActor(E_PLAYER_POSITION.ePP_BATTER);
            if (batter == null)
                return;

            var batterNeckPos = batter.model.neck.transform.position;
            var camPos = Singleton<GameCamera>.Inst.TargetPos;
            //target Pos
            var vecDirection = (batterNeckPos - camPos).normalized * 5;
            vecDirection.y = 1.5f;
            batterNeckPos.y = 0;
            camPos = batterNeckPos + vecDirection;
            // This is a zero delay and a 0.1 move time, reissued every step, so the camera keeps
            // chasing a goal that moves with the batter.
            Singleton<GameCamera>.Inst.camMove.Set(camPos, 0f, 0.1f);
        }

        public override void UpdateMoveCamera()
        {
        }
    }

    /// <summary>
    /// Keeps the camera pointed straight at the target object every step, with no smoothing.
    /// </summary>
    public class HomerunCamera : ACamera
    {
        public override void Setup(GameObject target)
        {
            var instance = Singleton<GameCamera>.Inst;
            instance.SetTarget(target);
        }

        public override void UpdateFOV()
        {
        }

        public override void UpdateTrace()
        {
            var Target_Pos = Singleton<GameCamera>.Inst.TargetPos;
            // TargetPos is Vector3.zero when no target is set, so the camera then faces the world
            // origin.
            Singleton<GameCamera>.Inst.SetLookAt(Singleton<GameCamera>.Inst.TargetPos);
        }

        public override void UpdateMoveCamera()
        {
        }
    }

    public class StealDefenseCamera : ACamera
    { 
        public override void Setup(GameObject target)
        {
            var instance = Singleton<GameCamera>.Inst;

            // The immediate LookAt makes the very first frame already face the target before the
            // smooth lookat takes over.
            instance.SetLookAt(target);
            instance.SetSmoothLookAt(target);
        }

        public override void UpdateFOV()
        {

        }

        public override void UpdateTrace()
        {
            var instance = Singleton<GameCamera>.Inst;

            var pos = instance.TargetPos;
            pos.y = Mathf.Max(pos.y, defaultTargetY);
        }

        public override void UpdateMoveCamera()
        {

        }
    }

    /// <summary>
    /// Starts a table-driven move, FOV change and follow for a hit ball, scaled by how far the ball
    /// will travel.
    /// </summary>
    public class TraceHitCamera : ACamera
    {
        public override void Setup(GameObject target)
        {
            var instance = Singleton<GameCamera>.Inst;

            Vector3 dir;
            float time;
            Gong.Mechanism.Utility.CalcHitBallCam(out dir, out time); 
            
            // Only the length of the hit direction is used here to choose between the table's near
            // and far values.
            var ballDistance = dir.magnitude;

            var min_dist = HitCameraMovementTBL.GetData(HitCameraMovementDataType.Distance_Lerp_Min);
            var max_dist = HitCameraMovementTBL.GetData(HitCameraMovementDataType.Distance_Lerp_Max);
            // Mathf.Lerp clamps its t to the range 0 to 1, so distances past either end use the
            // Min_Dist or Max_Dist entries. Example: a min of 10, a max of 50 and a distance of 30
            // give a ratio of 0.5.
            float lerpRatio = (ballDistance - min_dist) / (max_dist - min_dist);

            var moveOffsetX = Mathf.Lerp(HitCameraMovementTBL.GetData(HitCameraMovementDataType.Cam_Move_X_Min_Dist), HitCameraMovementTBL.GetData(HitCameraMovementDataType.Cam_Move_X_Max_Dist), lerpRatio);
            // Flips the sideways offset so the camera moves to the side opposite the ball's x
            // direction.
            if (dir.x > 0)
                moveOffsetX *= -1;

            var moveOffsetY = Mathf.Lerp(HitCameraMovementTBL.GetData(HitCameraMovementDataType.Cam_Move_Y_Min_Dist), HitCameraMovementTBL.GetData(HitCameraMovementDataType.Cam_Move_Y_Max_Dist), lerpRatio);
            var moveOffsetZ = Mathf.Lerp(HitCameraMovementTBL.GetData(HitCameraMovementDataType.Cam_Move_Z_Min_Dist), HitCameraMovementTBL.GetData(HitCameraMovementDataType.Cam_Move_Z_Max_Dist), lerpRatio);

            // Each duration is the ball time times a table rate, raised to a table minimum.
            // Example: a time of 2 and a rate of 0.5 give 1.0, and a minimum of 1.2 lifts that to
            // 1.2.
            var moveTime = time * HitCameraMovementTBL.GetData(HitCameraMovementDataType.Cam_Move_Time_Rate);
            if (moveTime < HitCameraMovementTBL.GetData(HitCameraMovementDataType.Cam_Move_Time_Min))
                moveTime = HitCameraMovementTBL.GetData(HitCameraMovementDataType.Cam_Move_Time_Min);

            instance.camMove.Set(new Vector3(moveOffsetX, moveOffsetY, moveOffsetZ), HitCameraMovementTBL.GetData(HitCameraMovementDataType.Cam_Move_Time_Delay), moveTime);

            instance.camSmoothNear.Set(5.0f, 7.0f, HitCameraMovementTBL.GetData(HitCameraMovementDataType.Cam_Move_Time_Delay), 0.5f);

            var fovTime = time * HitCameraMovementTBL.GetData(HitCameraMovementDataType.Cam_Fov_Time_Rate);
            if (fovTime < HitCameraMovementTBL.GetData(HitCameraMovementDataType.Cam_Fov_Time_Min))
                fovTime = HitCameraMovementTBL.GetData(HitCameraMovementDataType.Cam_Fov_Time_Min);

            var fovTargetValue = Mathf.Lerp(HitCameraMovementTBL.GetData(HitCameraMovementDataType.Cam_Fov_Min_Dist), HitCameraMovementTBL.GetData(HitCameraMovementDataType.Cam_Fov_Max_Dist), lerpRatio);

            instance.camSmoothFov.Set(-1, fovTargetValue, HitCameraMovementTBL.GetData(HitCameraMovementDataType.Cam_Fov_Time_Delay), fovTime);


            // The camera snaps to face this fixed point first, and the follow below starts from
            // the same point along the ball direction.
            Vector3 dest = new Vector3(0.0f, 1.0f, 3.0f);
            instance.SetLookAt(dest);
            
            var followTime = time * HitCameraMovementTBL.GetData(HitCameraMovementDataType.Cam_Follow_Time_Rate);

            if (followTime < HitCameraMovementTBL.GetData(HitCameraMovementDataType.Cam_Follow_Time_Min))
                followTime = HitCameraMovementTBL.GetData(HitCameraMovementDataType.Cam_Follow_Time_Min);


            // UpdateTrace overwrites camPosLook.target every step afterwards, so this Set must
            // come first to start the follow.
            instance.camPosLook.Set(dest, dir, HitCameraMovementTBL.GetData(HitCameraMovementDataType.Cam_Follow_Time_Delay), followTime);
        }

        public override void UpdateFOV()
        {

        }

        public override void UpdateTrace()
        {
            // For a homerun the look point is the ball's first impact position, otherwise it is
            // the utility's camera position. Either way the height is floored and fed to the
            // running follow.
            var instance = Singleton<GameCamera>.Inst;
            var pos = instance.TargetPos;

            //캐릭터 위치에서 약간 이동하여 타격이 일어난 지점으로 시점이동
            if (Instance.Ball.ballType == BallType.HitBall)
            {
                if (Instance.MatchInfo.hitResult == HitResult.Homerun)
                    pos = Instance.Ball.GetImpactPosition(0);
                else
                    pos = Gong.Mechanism.Utility.GetPosForCam();
                    
                pos.y = Mathf.Max(pos.y, defaultTargetY);
                    
                instance.camPosLook.target = pos;
            }
            else
            {
                // With no hit ball in play, the camera looks directly at the target at the fixed
                // hand height.
                pos.y = defaultTargetY;
                instance.SetLookAt(pos);
            }
        }

        public override void UpdateMoveCamera()
        {

        }
    }

    public class TraceTargetCamera : ACamera
    {
        /// <summary>
        /// Only starts the smooth lookat on the target, using the current camera data's offset and
        /// damping.
        /// </summary>
        public override void Setup(GameObject target)
        {
            var instance = Singleton<GameCamera>.Inst;
            instance.SetSmoothLookAt(target);
        }

        public override void UpdateFOV()
        {
        }

        public override void UpdateTrace()
        {
            var instance = Singleton<GameCamera>.Inst;
            var pos = instance.TargetPos;
            pos.y = Mathf.Max(pos.y, defaultTargetY);
        }

        public override void UpdateMoveCamera()
        {
        }
    }
    
    //폭투 시 카메라가 위치할 포지션을 처리한다.
    public class WildPitchCamera : ACamera
    {
        /// <summary>
        /// Starts a one-second follow from a fixed point along the wild-pitch direction with no
        /// delay, then smooth-looks at the target. The time output is not used here.
        /// </summary>
        public override void Setup(GameObject target)
        {
            var instance = Singleton<GameCamera>.Inst;

            Vector3 dest = new Vector3(0.0f, 1.0f, 3.0f);

            Vector3 dir;
            float time;
            Gong.Mechanism.Utility.CalcWildPitchCam(out dir, out time);
            
            instance.camPosLook.Set(dest, dir, 0f, 1.0f);

            instance.SetSmoothLookAt(target);
        }

        public override void UpdateFOV()
        {

        }

        public override void UpdateTrace()
        {
            // Unlike TraceHitCamera, this does not check the ball type. Homerun and GroundDouble
            // use the first impact position, and every other result uses the utility's camera
            // position.
            var pos = Vector3.zero;

            //홈런 or 폭투 홈 통과 (폭투 속도 빠를 경우 홈 통과) 
            if (Instance.MatchInfo.hitResult == HitResult.Homerun || Instance.MatchInfo.hitResult == HitResult.GroundDouble)
            {
                pos = Instance.Ball.GetImpactPosition(0);
            }
            else
            {
                pos = Gong.Mechanism.Utility.GetPosForCam();
            }
            pos.y = Mathf.Max(pos.y, defaultTargetY);
            Singleton<GameCamera>.Inst.camPosLook.target = pos;
        }

        public override void UpdateMoveCamera()
        {

        }
    }
}
