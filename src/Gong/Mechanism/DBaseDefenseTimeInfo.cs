using UnityEngine;
namespace Gong.Mechanism
{
    /// <summary>
    /// 수비수가 베이스 커버를 하기위해 진행하는 정보
    /// 캐처가 받아서 태그하려는지, 2루로 송구하려 하는지,
    /// 타이밍은 언제 다다를 수 있는지..
    /// 수비수가 최종이 될때 상황따라 변경되어야 한다.
    ///  ex) 캐처인 경우
    ///  플레이어 : 공 받는다
    /// 태그 상대 : 2루체크
    ///  => 옵션 1. 태그 하러 간다
    ///  => 옵션 2. 2루로 던지려 한다
    /// </summary>
    public class DBaseDefenseTimeInfo
    {
        public DEFENSE_STATE_TYPE Type;
        public DPlayer Player;
        public DPlayer Target;
        public MBaseType Base;
        public float StartTime;
        public float ActionStartTime;
        /// <summary>
        /// This is a relative offset, so read it through GetReachTime to get an absolute time.
        /// </summary>
        private float ReachTime;
        public float TimeDiff; // ReachTime - 타자주루 도착시간, TimeDiff 가 -1보다 작을 때 주자 아웃
        public float RelayExpectTime;
        public bool OnIdle;
        public bool ThrowWide;
        public bool ThrowBound;
        public bool Hold;
        public bool Toss;
        public bool PlayerOnRunningCatch;          // 플레이어 선수가 달리면서 캐치 중인지
        public bool ThrowTargetRunCatch;            // 던지는 타겟이 달리면서 캐치 중인지
        public bool CancelDelay; //즉시 취소 하려는 경우 
        public bool RunForTag; // 달려야 태그 가능하다
        public bool tagNeed; // 타겟이 있었는지
        public bool CatcherStealThrow; // 캐처의 더블스틸 상황에서 송구
        public Vector3 RunCatchMoveVector;
        public DBaseDefenseTimeInfo()
        {
            Init();
        }
        public void Init()
        {
            Type = DEFENSE_STATE_TYPE.None;
            Player = null;
            Target = null;
            Base = MBaseType.None;
            StartTime = 0f;
            ActionStartTime = 0f;
            ReachTime = 0f;
            TimeDiff = 0f;
            RelayExpectTime = 0f;
            OnIdle = false;
            ThrowWide = false;
            ThrowBound = false;
            CancelDelay = false;
            Toss = false;
            Hold = false;
            CatcherStealThrow = false;
            RunForTag = false;
            ThrowTargetRunCatch = false;
            PlayerOnRunningCatch = false;
            RunCatchMoveVector = Vector3.zero;
            tagNeed = false;
        }

        public void SetReachTime(float fTime)
        {
            ReachTime = fTime;
        }

        /// <summary>
        /// Absolute arrival is StartTime plus ReachTime. While OnIdle it is measured from CurTime,
        /// so the arrival keeps moving forward until the fielder starts.
        /// </summary>
        public float GetReachTime(float CurTime)
        {
            float f = StartTime + ReachTime;
            if (OnIdle)
            {
                f = CurTime + ReachTime;
            }
            return f;
        }

        public float GetReachTime()
        {
            return ReachTime;
        }

        /// <summary>
        /// The shift in ActionStartTime is added to ReachTime. Example: action 10 moved to 12 with
        /// ReachTime 3 gives ReachTime 5.
        /// </summary>
        public void ReCalcBallStartTime(float ballStartTime)
        {


            // ReachTime 자체가 상대시간이라서 (던져진 시간 : 734.759, 여기서 3 초뒤 도달 이면 ReachTime 3)
            float prevActionStartTime = ActionStartTime;
            ActionStartTime = ballStartTime;
            // ActionStartTime 이동해도 도착시간을 같게 하기 위해 변경량만큼 보정해준다
            SetReachTime(ReachTime - prevActionStartTime + ActionStartTime);
        }

        /// <summary>
        /// Tag states and forced runner checks get the raw time. Every other state adds
        /// Default_Tag_Ready_Time.
        /// </summary>
        public float GetReachTimeFromNow(float CurTime, bool bRunnerForce = false, bool bLog = false)
        {
            float t = GetReachTime(CurTime) - CurTime; // 지금부터 몇초 뒤에 볼이 도착?

            if (bRunnerForce == false && Type != DEFENSE_STATE_TYPE.Tag)
            {
                t += DDefine.Default_Tag_Ready_Time;
            } // 주자가 아니면 공이 도착해도 일정시간 더 지나야 역모션 실행이 시작된다 (그만큼 이득)

            return t;
        }

        /// <summary>
        /// RelayExpectTime is already absolute, unlike ReachTime, so it skips the StartTime and
        /// OnIdle handling.
        /// </summary>
        public float GetRelayExpectTimeFromNow(float CurTime, bool bRunnerForce = false, bool bLog = false)
        {
            float t = RelayExpectTime - CurTime; // 지금부터 몇초 뒤에 예상 도달?

            if (bRunnerForce == false && Type != DEFENSE_STATE_TYPE.Tag)
            {
                t += DDefine.Default_Tag_Ready_Time;
            } // 주자가 아니면 공이 도착해도 일정시간 더 지나야 역모션 실행이 시작된다 (그만큼 이득)

            return t;
        }
    }
}
