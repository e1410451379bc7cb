using UnityEngine;
namespace Gong.Mechanism
{
    /// <summary>
    /// 볼 던질 때, 상대 플레이어 잡을 때,
    /// 필요한 정보 저장해 두는 구조
    /// </summary>
    public class DThrowCatchInfo
    {
        /// <summary>
        /// Negative one marks an unset time; Init resets ActionTime and ReachTime to it.
        /// </summary>
        public float ActionTime; // 던지거나 잡을 동작 시작 시간
        public float ReachTime; // 볼이 도착된 시간 (사람이 잡은 볼 포함)
        public float CatchAnimationStartTime;// 받는 동작(캐치펑션 시작)에 진입하는 시간
        public DPlayer Player; // 나 
        public DPlayer ThrowPlayer; // 공을 잡아서 뿌리는 선수
        public MBaseType TargetBase; // 타겟 베이스
        public bool OnBaseCatch; // 베이스에서 받는다 (타겟 없이)
        public bool RunCatch = false; // 달리면서 받는 캐치인지 정보
        public bool throwWide = false; // 와일드 펑션
        public bool catchMiss = false; // 잡기 실패
        public bool tagNeed = false;
        public float Dist; // 볼의 최초 출발 지점으로부터 떨어진 거리
        public DEFENSE_DIRECTION Dir; // 캐치 원점 기준 방향
        public DEFENSE_DIRECTION DetailDir; // 캐치 원점 기준 상세 방향
        public float Height; // 캐치 원점 기준 높이
        public DThrowCatchMotionInfo MotionInfo;
        public BallAttachType AttachType;
        public bool isRounding;
        /// <summary>
        /// Init resets this to float.MaxValue, meaning no runner comparison has been made yet.
        /// </summary>
        public float TimeDiffWithRunner;         // 타격 후 AI 선수가 캐치하는 경우, Runner 와 캐치 선수간의 도착시간 차이 (이 정보를 이용해 강제 아웃을 판단함)
        /// <summary>
        /// The constructor runs Init, so new and reused instances start from the same defaults.
        /// </summary>
        public DThrowCatchInfo()
        {
            Init();
        }
        public void Init()
        {
            ActionTime = -1f;
            ReachTime = -1f;
            Player = null;
            ThrowPlayer = null;
            TargetBase = MBaseType.None;
            OnBaseCatch = false;
            Dist = 0f;
            Dir = DEFENSE_DIRECTION.None;
            DetailDir = DEFENSE_DIRECTION.None;
            CatchAnimationStartTime = 0f;
            throwWide = false;
            catchMiss = false;
            RunCatch = false;
            tagNeed = false;
            MotionInfo = null;
            TimeDiffWithRunner = float.MaxValue;
            isRounding = false;
        }
    }
}
