/*
 * Loads camera presets from tables, applies them to the scene's "BatterCamera" and drives
 * per-action tracking. CameraData holds one table row, and CameraDataEx holds several rows for one
 * type, picking one at random each time it is read. The nested CameraSetter keeps those per
 * CameraType, writes the chosen row's transform, FOV, clip planes and animation to the Unity
 * camera, and reports the row's action type. The GameCamera singleton must be given Initialize
 * first. ActiveCamera then stops the smoothing components, applies the row, stores the target and
 * runs the matching ACamera's Setup, and FixedUpdate drives that ACamera plus the FOV shake. The
 * last chosen view and batter cameras are kept in PlayerPrefs.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Match;
using Gong.Mechanism;

//CameraData.cs
public class CameraData : ICameraData
{
    public int						no;
    public string					name;
    public CameraActionType			action;				//트레이스 종류.
    public CameraType				type;				//카메라 위치.
    public CameraLevel				level;

    public Vector3					position;
    public Vector3					rotation;
    public float					fov;
    public float					near;
    public float					far;

    public bool						activeName;
    public bool						activeCatcherArm;
    public string					animationClip;
    public Vector3                  offset;
    public float                    damping;
    public float                    shadowDistance;

    public CameraData()
    { }

    /// <summary>
    /// isValid is false when the type casts to 0. getData returns this same row.
    /// </summary>
    public bool isValid { get { return (0 != (int)type); } }
    public CameraType getType { get { return type; } }
    public CameraData getData { get { return this; } }
}

//CameraDataEx.cs
public class CameraDataEx : ICameraData
{
    /// <summary>
    /// Copies the rows into a list of its own, since LoadCameraData passes the same list for every
    /// camera type.
    /// </summary>
    public CameraDataEx(List<CameraData> datList)
    {
        dataList = new List<CameraData>();
        foreach(var cameraData in datList)
        {
            dataList.Add(cameraData);
        }
    }

    public List<CameraData> dataList { get; private set; }
    public bool isValid { get { return (0 < dataList.Count); } }
    public CameraType getType { get { return dataList.Count > 0 ? dataList[0].type : CameraType.None; } }
    /// <summary>
    /// Random.Range with int arguments excludes the upper bound, so any stored row can be chosen on
    /// each read.
    /// </summary>
    public CameraData getData { get { return dataList[UnityEngine.Random.Range(0, dataList.Count)]; } }
}

namespace Match
{
    //GameCamera.cs (Plan A용)
    public class GameCamera : Singleton<GameCamera>
    {
        /// <summary>
        /// Called from CameraSetter.ApplyCamera with the shadow distance of each row that is
        /// applied.
        /// </summary>
        public static Action<float> onShadowDistance = null;
        
        //Initializes
        private Dictionary<CameraActionType, ACamera> dicCamera;
        
        /// <summary>
        /// shakeTime counts down from two cycles of shaKeCycletime while the FOV shake runs, and
        /// zero means no shake.
        /// </summary>
        float shakeTime = 0.0f;
        float shaKeCycletime = 0.15f;
        float shake_intensity = 20.0f;
        /// <summary>
        /// The look point that eases toward the target while isAfterError is set.
        /// </summary>
        private Vector3 targetAfterError = Vector3.zero;
        
        const float defaultTargetY = 0.9f;        //방망이를 내려놓은 캐릭터의 손 위치를 대략적으로 지정한다.



        public GameCamera()
        {

        }
        
        protected GameObject goCamera { get; set; }
        protected GameObject goTarget { get; set; }
        /// <summary>
        /// Calls GetComponent on each access, and gives null before Initialize has found the camera
        /// object.
        /// </summary>
        public Camera camera { get { return goCamera ? goCamera.GetComponent<Camera>() : null; } }
        public CameraActionType	actionType { get; protected set; }
        public CameraType cameraType { get; protected set; }
        protected CameraSetter cameraSetter { get; set; }
        private SmoothLookAt _camLookAt { get; set; }
        private SmoothMove _camMove { get; set; }
        private SmoothPositionLook _camPosLook { get; set; }
        private SmoothFov _camSmoothFov { get; set; }
        private SmoothNear _camSmoothNear { get; set; }
        public bool isLock { get; private set; }                                                                            // 카메라 연출이 완벽히 락으로 걸려서 밖에서 못건드림

        /// <summary>
        /// Also false while the ball is a hit ball, whatever the row says.
        /// </summary>
        public bool isActiveName { get { return (null != cameraSetter) && (cameraSetter.isActiveName && gameMgr.ballMgr.ballType != BallType.HitBall); } }
        /// <summary>
        /// Each smoothing component is added to the camera object on first access and then reused.
        /// </summary>
        public SmoothLookAt camLookAt
        {
            get
            {
                if (null == _camLookAt)
                    _camLookAt = goCamera.AddComponent<SmoothLookAt>();
                return _camLookAt;
            }
        }
        public SmoothMove camMove
        {
            get
            {
                if (null == _camMove)
                    _camMove = goCamera.AddComponent<SmoothMove>();
                return _camMove;
            }
        }
        public SmoothFov camSmoothFov
        {
            get
            {
                if (null == _camSmoothFov)
                    _camSmoothFov = goCamera.AddComponent<SmoothFov>();
                return _camSmoothFov;
            }
        }
        public SmoothPositionLook camPosLook
        {
            get
            {
                if (null == _camPosLook)
                    _camPosLook = goCamera.AddComponent<SmoothPositionLook>();
                return _camPosLook;
            }
        }

        public SmoothNear camSmoothNear
        {
            get
            {
                if (null == _camSmoothNear)
                    _camSmoothNear = goCamera.AddComponent<SmoothNear>();
                return _camSmoothNear;
            }
        }

        public bool isActiveCatcherArm { get { return (null != cameraSetter) && cameraSetter.isActiveCatcherArm; } }	

        private float originFov { get; set; }

        public float curCamTime { get; set; }

        private GameManager gameMgr { get { return Instance.gameMgr; } }

        protected bool isAfterError { get; set; }

        //views camera
        public CameraType curViewCamera { get; private set; }
        public CameraType curBatterCamera { get; private set; }
        public CameraType curPitcherCamera { get; private set; }
        public int curViewCameraNO { get; private set; }
        
        /// <summary>
        /// Vector3.zero when no target is set, and ACamera subclasses read this every step.
        /// </summary>
        public Vector3 TargetPos
        {
            get { return (null != goTarget) ? goTarget.transform.position : Vector3.zero; }
        }
        

        
        
        /// <summary>
        /// Returns early, leaving everything else unset, if the "BatterCamera" object or its Camera
        /// component is missing. The pitcher selection always starts at Pitcher_View_01 here.
        /// </summary>
        public void Initialize()
        {
            goCamera = GameObject.Find("BatterCamera");
            if (null == goCamera)
            {
                Debug.LogError("[CAMERA] object find failed!");
                return;
            }
            if (null == goCamera.GetComponent<Camera>())
            {
                Debug.LogError("[CAMERA] camera find failed!");
                return;
            }

            isLock = false;
            cameraType = CameraType.None;
            cameraSetter = new CameraSetter();
            cameraSetter.Initialize(goCamera, CameraLevel._02);
            curCamTime = 0;

            curViewCamera = CameraType.AutoPlayCamera_01;
            curBatterCamera = CameraType.Batter_View_01;
            curPitcherCamera = CameraType.Pitcher_View_01;

            if (PlayerPrefs.HasKey("ViewCameraNumber"))
            curViewCamera = (CameraType)PlayerPrefs.GetInt("ViewCameraNumber");

            if (PlayerPrefs.HasKey("BatterCameraNumber"))
                curBatterCamera = (CameraType)PlayerPrefs.GetInt("BatterCameraNumber");

            
            dicCamera = new Dictionary<CameraActionType, ACamera>();
            AddACamera(CameraActionType.TraceTarget, new TraceTargetCamera());
            AddACamera(CameraActionType.TraceHit, new TraceHitCamera());
            AddACamera(CameraActionType.TraceHomerun, new HomerunCamera()); 
            AddACamera(CameraActionType.BatterLink, new BatterLinkCamera());
            AddACamera(CameraActionType.WildPitch, new WildPitchCamera());
            AddACamera(CameraActionType.StealDefense, new StealDefenseCamera());
        }

        /// <summary>
        /// None and Max silently give null, while an action with nothing registered logs an error
        /// and gives null.
        /// </summary>
        private ACamera CurACamera()
        {
            if (actionType == CameraActionType.None || actionType == CameraActionType.Max)
                return null;
            ACamera aCam;
            dicCamera.TryGetValue(actionType, out aCam);
            if (aCam == null)
                Debug.LogErrorFormat("<color=green>not exist camera : {0}</color>", actionType);
            return aCam;
        }

        /// <summary>
        /// A duplicate key logs an error and keeps the old camera unless force is set.
        /// </summary>
        public void AddACamera(CameraActionType actionType, ACamera aCam, bool force = false)
        {
            if (dicCamera.ContainsKey(actionType))
            {
                Debug.LogErrorFormat("already exist camera : {0}", actionType);
                if (!force)
                    return;
            }
            dicCamera[actionType] = aCam;
        }

        public void ReloadCameraData()
        {
            cameraSetter.LoadCameraData();
        }
        
        public void Destroy()
        {
            goCamera = null;
            goTarget = null;
            if(cameraSetter != null)
            {
                cameraSetter.Destroy();
                cameraSetter = null;
            }
        }
        
        public void SetLock(bool bLock)
        {
            isLock = bLock;
        }

        public void SetTarget(GameObject go)
        {
            goTarget = go;
            SetAfterError(false);
        }

        /// <summary>
        /// Snapshots the current target position so UpdateTraceCamera can ease from it.
        /// </summary>
        public void SetAfterError(bool afterError)
        {
            isAfterError = afterError;
            if(isAfterError)
            {
                targetAfterError = TargetPos;
            }
        }

        public void SetLookAt(Vector3 pos)
        {
            goCamera.transform.LookAt(pos);
        }

        public void SetLookAt(GameObject go)
        {
            goCamera.transform.LookAt(go.transform);
        }

        /// <summary>
        /// Does nothing until a row has been applied. A null object clears the lookat target.
        /// </summary>
        public void SetSmoothLookAt(GameObject go)
        {
            var camData = cameraSetter.curCameraData;
            if (camData == null)
                return;

            camLookAt.camNo = camData.no;
            if (null != go)
            {
                camLookAt.SetTarget(go);
                camLookAt.SetOffset(camData.offset);
                camLookAt.SetDamping(camData.damping);
            }
            else
            {
                camLookAt.SetTarget(null);
            }
        }

        /// <summary>
        /// Only widens: a FOV below 13 is moved to 13 over t, and a wider FOV is left alone.
        /// </summary>
        public void SetupThrowToInfieldCam(float t)
        {
            if (camera.fieldOfView < 13f)
            {
                camSmoothFov.Set(-1, 13, 0, t);
            }
        }

        //★드래곤 타이거 전용 카메라 
        public void Shake()
        {
            // Two cycles of 0.15 give 0.3 of shake time, and originFov is the base the wave is
            // added to.
            shakeTime = shaKeCycletime * 2.0f;
            originFov = camera.fieldOfView;
        }

        //////////////////////////////////////////////////////////////////////////

        public void ActiveCamera(CameraType type, bool mirror = false, GameObject target = null)
        {
            // A locked camera ignores every switch, and switching to the current type is a no-op
            // even if a new target is passed.
            if (isLock)
                return;

            if (cameraType == type)
                return;

            // Stops every smoother so no motion from the previous camera carries into the new one.
            // This also creates them on the first switch.
            camMove.Stop();
            camPosLook.Stop();
            camSmoothFov.Stop();
            camSmoothNear.Stop();

            FPSDisplay.cameraType = type;

            curCamTime = 0;
            cameraType = type;
            // Gives CameraActionType.None when the type has no row, and CurACamera then returns
            // null.
            actionType = cameraSetter.ApplyCamera(camera, cameraType, mirror);

            // The target is stored before Setup because the ACamera Setup and trace methods read
            // TargetPos.
            SetTarget(target);
            ACamera aCam = CurACamera();
            if(aCam != null)
                aCam.Setup(target);
            else
                SetSmoothLookAt(null);

            Gong.Mechanism.Instance.EVENT_MANAGER.OnEvent_Defense(DEFENSE_EVENT_TYPE.Catcher_Camera_Parts_Set, isActiveCatcherArm ? 1 : 0);
        }

        public void ActiveViewCamera()
        {
            // Clamps into the auto range. Any value at or past the last loaded auto index becomes
            // AutoPlayCamera_End, which GetCameraData maps to the last auto entry. Example with
            // three auto rows: AutoPlayCamera_01 + 2 becomes AutoPlayCamera_End.
            if (CameraType.AutoPlayCamera_01 > curViewCamera)
            {
                curViewCamera = CameraType.AutoPlayCamera_01;
            }
            else if (CameraType.AutoPlayCamera_01 + cameraSetter.autoCamCount - 1 <= curViewCamera)
            {
                curViewCamera = CameraType.AutoPlayCamera_End;
            }

            ActiveCamera(curViewCamera);

            curViewCameraNO = curViewCamera - CameraType.AutoPlayCamera_01;
            PlayerPrefs.SetInt("ViewCameraNumber", (int)curViewCamera);
        }

        public CameraType NextViewCamera()
        {
            // With three auto rows, repeated calls go AutoPlayCamera_01, then +1, then
            // AutoPlayCamera_End after ActiveViewCamera clamps +2, then back to AutoPlayCamera_01.
            if (CameraType.AutoPlayCamera_End != curViewCamera)
                curViewCamera = curViewCamera + 1;
            else
                curViewCamera = CameraType.AutoPlayCamera_01;

            ActiveViewCamera();

            return curViewCamera;
        }

        public void ActiveBatterCamera(bool mirror)
        {
            // Out-of-range values wrap to Batter_View_01, so NextBatterCamera cycles through 01 to
            // 03.
            if (CameraType.Batter_View_01 > curBatterCamera)
                curBatterCamera = CameraType.Batter_View_01;
            else if (CameraType.Batter_View_03 < curBatterCamera)
                curBatterCamera = CameraType.Batter_View_01;

            ActiveCamera(curBatterCamera, mirror);

            curViewCameraNO = curBatterCamera - CameraType.Batter_View_01;
            PlayerPrefs.SetInt("BatterCameraNumber", (int)curBatterCamera);
        }

        public CameraType NextBatterCamera(bool mirror)
        {
            curBatterCamera = curBatterCamera + 1;
            ActiveBatterCamera(mirror);
            return curBatterCamera;
        }

        public void SetDefaultPitcherCamera()
        {
            curPitcherCamera = CameraType.Pitcher_View_01;
        }

        //SelectColor.cs 참조 : 기존 클래식 카메라
        public void ActivePitcherCamera_Classic(bool mirror, CameraType ForceCameraType = CameraType.None)
        {
            // Any value outside 01 to 04 wraps to 01 first. A forced type is set after that and is
            // not clamped.
            if (CameraType.Pitcher_View_01 > curPitcherCamera)
                curPitcherCamera = CameraType.Pitcher_View_01;
            else if (CameraType.Pitcher_View_04 < curPitcherCamera)
                curPitcherCamera = CameraType.Pitcher_View_01;

            if (CameraType.None  != ForceCameraType)
            {
                CameraType MustCameraType = ForceCameraType;
                curPitcherCamera = MustCameraType;
            }
            ActiveCamera(curPitcherCamera, mirror);

            curViewCameraNO = curPitcherCamera - CameraType.Pitcher_View_01;
            PlayerPrefs.SetInt("PitcherCameraNumber", (int)curPitcherCamera);
        }

        /// <summary>
        /// 카메라 시스템 리팩토링. 투구 시스템으로.
        /// </summary>
        /// <param name="mirror">좌우 반전</param>
        public void ActivePitcherCamera(bool mirror, bool batterFirstBall, GameStateType state)
        {
            // Control type 0 uses the classic views. Type 1 uses the release camera except in
            // Ready2Hit, where the zoom camera is used. Other values switch nothing.
            switch (GameSetting.GetSetting_Int(SettingType.PB_ControlType))
            {
                case 0:
                    ActivePitcherCamera_Classic(mirror); break;
                case 1:
                    if (state != GameStateType.Ready2Hit)
                    {
                        ActiveCamera(CameraType.Pitcher_Release_Cam, mirror);
                        break;
                    }
                    ActivePitcherZoomCamera(mirror, batterFirstBall); break;
                    
            }
            

        }

        public void ActivePitcherZoomCamera(bool left, bool bZoomInMove)
        {
            if(left)
            {
                ActiveCamera(CameraType.Pitcher_ZoomInCam_L);
            }
            else
            {
                ActiveCamera(CameraType.Pitcher_ZoomInCam_R);
            }
            // The camera is snapped to a fixed start point and then moved back to the position
            // ActiveCamera just applied, after 0.25 and over 0.75.
            if(bZoomInMove)
            {
                Vector3 currPos = camera.transform.position;
                float currFOV = camera.fieldOfView;

                camera.transform.position = new Vector3(left ? 1 : -1, 3, 40);
                camMove.Set(currPos, 0.25f, 0.75f);
            }
        }

        public CameraType NextPitcherCamera(bool mirror)
        {
            curPitcherCamera = curPitcherCamera + 1;
            ActivePitcherCamera_Classic(mirror);
            return curPitcherCamera;
        }

        public void CheckDefenderCamera(bool overrun)
        {
            // Leaves either trace camera in place, and keeps BatterLink unless overrun is set.
            // Otherwise it switches to tracing the ball object.
            if(CameraType.TraceCamera_01 == cameraType || CameraType.TraceCamera_02 == cameraType )
            {
                return;
            }

            if (false == overrun && CameraActionType.BatterLink == actionType)
            {
                return;
            }

            ActiveCamera(CameraType.TraceCamera_02, false, gameMgr.ballMgr.ballObject);
        }

        public void FixedUpdate()
        {
            // The camera time advances even while locked, but tracing, FOV and shake are skipped.
            curCamTime += Time.fixedDeltaTime;
            if (false == isLock)
            {
                UpdateTraceCamera();
                UpdateFOV();

                //★드래곤 타이거 전용 카메라 
                UpdateSkake();
            }

        }
        
        public void Update()
        {

        }
        
        //★드래곤 타이거 전용 카메라 
        public void UpdateSkake()
        {
            if(0.0f < shakeTime)
            {
                shakeTime -= Time.fixedDeltaTime;
                // A triangle wave from 0 up to half a cycle and back, scaled by 20, gives at most
                // 0.075 × 20 = 1.5 added to originFov. Example: a shakeTime of 0.225 gives 0.225 %
                // 0.15 = 0.075 and a wave of 0.075.
                float wave = shaKeCycletime * 0.5f - Mathf.Abs((shakeTime % shaKeCycletime) - (shaKeCycletime * 0.5f));
                camera.fieldOfView = originFov + (wave * shake_intensity);
            }
        }

        private void UpdateFOV()
        {
            var aCam = CurACamera();
            if(aCam != null)
                aCam.UpdateFOV();
        }
        
        private void UpdateTraceCamera()
        {
            var aCam = CurACamera();
            if (aCam != null)
            {
                aCam.UpdateTrace();
                // Runs after the ACamera trace, so this look direction replaces theirs. The step
                // is dt times the remaining gap, so each step closes a fixed fraction of it.
                // Example: dt 0.02 and a gap of 10 move the point 0.2.
                if (isAfterError)
                {
                    targetAfterError = Vector3.MoveTowards(targetAfterError, TargetPos, Time.fixedDeltaTime * Vector3.Distance(targetAfterError, TargetPos));
                    SetLookAt(targetAfterError);
                }
            }
        }
        
        
        
        //CameraSetter.cs
        public class CameraSetter
        {
            private CameraLevel camLevel = CameraLevel._02;
            public CameraData curCameraData { get; private set; }
            /// <summary>
            /// Indexed by CameraType for non-auto types. Auto types live in autoCamData.
            /// </summary>
            private ICameraData[] camData;
            private List<ICameraData> autoCamData;
            private Animation camAnim;
            public bool isActiveName { get; set; }
            public bool isActiveCatcherArm { get; set; }

            public int autoCamCount { get { return autoCamData.Count; } }

            public void Initialize(GameObject camera, CameraLevel level)
            {
                camLevel = level;

                camAnim = camera.GetComponent<Animation>();
                if (null == camAnim)
                {
                    camAnim = camera.AddComponent<Animation>();
                }

                LoadCameraData();
            }

            public void LoadCameraData()
            {
                // Rebuilt on every load, so a reload replaces all rows.
                camData = new ICameraData[(int)CameraType.Max];
                autoCamData = new List<ICameraData>();

                var tempCameData = new List<CameraData>();
                for (int i = 0; i < (int)CameraType.Max; ++i)
                {
                    if (!CameraDataTBL.GatherFromTBL((CameraType)i, camLevel, tempCameData))
                        continue;

                    // Auto rows are appended in type order. GetCameraData indexes them by type
                    // minus AutoPlayCamera_01, which lines up when every auto type yields data.
                    if ((int)CameraType.AutoPlayCamera_01 <= i && i <= (int)CameraType.AutoPlayCamera_End)
                    {
                        if (1 < tempCameData.Count)
                        {
                            autoCamData.Add(new CameraDataEx(tempCameData));
                        }
                        else
                        {
                            autoCamData.Add(tempCameData[0]);
                        }
                    }
                    else
                    {
                        if (1 < tempCameData.Count)
                        {
                            camData[i] = new CameraDataEx(tempCameData);
                        }
                        else
                        {
                            camData[i] = tempCameData[0];
                        }
                    }

                    foreach (var tempData in tempCameData)
                    {
                        // Each named clip is loaded from Resources under "Camera/" only if the
                        // Animation component does not already hold it.
                        if (!string.IsNullOrEmpty(tempData.animationClip) && null != camAnim && null == camAnim.GetClip(tempData.animationClip))
                        {
                            var ac = Resources.Load(string.Format("Camera/{0}", tempData.animationClip)) as AnimationClip;
                            if (null != ac)
                                camAnim.AddClip(ac, tempData.animationClip);
                        }
                    }
                }
            }

            public void Destroy()
            {
                camData = null;
            }

            /// <summary>
            /// Only records the row and touches no camera settings.
            /// </summary>
            public void ApplyCamera(CameraType camType)
            {
                curCameraData = GetCameraData(camType);
            }

            public CameraActionType ApplyCamera(Camera camera, CameraType camType, bool mirror)
            {
                curCameraData = GetCameraData(camType);
                if (curCameraData == null)
                    return CameraActionType.None;

                // Mirroring negates the x position and the y rotation, reflecting the view left to
                // right.
                if (mirror)
                {
                    camera.transform.localPosition = new Vector3(-curCameraData.position.x, curCameraData.position.y, curCameraData.position.z);
                    camera.transform.localEulerAngles = new Vector3(curCameraData.rotation.x, -curCameraData.rotation.y, curCameraData.rotation.z);
                }
                else
                {
                    camera.transform.localPosition = curCameraData.position;
                    camera.transform.localEulerAngles = curCameraData.rotation;
                }

                camera.fieldOfView = curCameraData.fov;
                camera.nearClipPlane = curCameraData.near;
                camera.farClipPlane = curCameraData.far;

                isActiveName = curCameraData.activeName;
                isActiveCatcherArm = curCameraData.activeCatcherArm;

                // A named clip is played only if the component holds it. A row with no clip stops
                // any running animation.
                if (!string.IsNullOrEmpty(curCameraData.animationClip))
                {
                    if (null != camera.gameObject.GetComponent<Animation>()[curCameraData.animationClip])
                    {
                        camera.gameObject.GetComponent<Animation>().Play(curCameraData.animationClip);
                    }
                }
                else
                {
                    camera.gameObject.GetComponent<Animation>().Stop();
                }

                if (null != onShadowDistance)
                    onShadowDistance(curCameraData.shadowDistance);

                return curCameraData.action;
            }


            private CameraData GetCameraData(CameraType camType)
            {
                ICameraData tempCamData = null;

                // The auto range is half-open here, with AutoPlayCamera_End handled separately as
                // the last auto entry. getData then picks a random row for a CameraDataEx.
                if ((int)CameraType.AutoPlayCamera_01 <= (int)camType && (int)camType < (int)CameraType.AutoPlayCamera_End)
                {
                    tempCamData = autoCamData[(int)camType - (int)CameraType.AutoPlayCamera_01];
                }
                else if (camType == CameraType.AutoPlayCamera_End)
                {
                    tempCamData = autoCamData[autoCamData.Count - 1];
                }
                else
                {
                    tempCamData = camData[(int)camType];
                }

                if (tempCamData == null)
                {
                    return null;
                }

                return tempCamData.getData;
            }

            private void OnActiveName(bool active)
            {
            }
        }
    }
}
