/// <summary> - 러너 관련 상수 데이터 </summary>
public enum DefaultRunnerConstType
{
    /// <summary> - 일단 초당 3.3M 로 최대속도를 잡는다. (러너출발시간은 계산하지 않은 값) </summary>
    BaseSpeedMPS_MAX, //MPS : 초당 속도 단위 (MPS = Meter Per Second)
    /// <summary> - 일단 초당 2.5M 로 최소속도를 잡는다. (러너출발시간은 계산하지 않은 값) </summary>
    BaseSpeedMPS_MIN,
    /// <summary> - 상황 판단하여 하는 행위 (예: 숏리드오프, 타구판단 같은 러너가 한발 다음 베이스 쪽으로 움직여서 판단하는 행위)의 행위를 하는 경우 기본적으로 판단 주기. 현재는 몇 초마다 판단하여 나아갈 수 있을지를 판단하는 주기로 사용함. </summary>
    BaseStartDelay_Spurt,
    /// <summary> - 상황 판단하여 하는 행위 (예: 숏리드오프, 타구판단 같은 러너가 한발 다음 베이스 쪽으로 움직여서 판단하는 행위)의 행위를 하는 경우 기본적으로 판단 주기. 현재는 몇 초마다 판단하여 나아갈 정도로 회복을 판단하는 주기로 사용 </summary>
    BaseStartDelay_Normal,
    /// <summary> 상황 판단하여 하는 행위 (예: 숏리드오프, 타구판단 같은 러너가 한발 다음 베이스 쪽으로 움직여서 판단하는 행위)의 행위를 하는 경우 기본적으로 판단 주기. 현재는 몇 초마다 판단하여 나아갈 정당성이 사라짐을 판단하는 주기로 사용함. </summary>
    BaseStartDelay_GiveUp,
    /// <summary> - 기본러닝 관련 변수 : 기본 판별시간 (예: 숏리드오프 하고 올바른 행위인지 판별하는 시간) </summary>
    BaseAdvCheckTime,
    /// <summary> - 기본 판별시간 (예: 귀루에서 제대로 된 값을 입력했는 지를 판별하는 시간) </summary>
    BaseReturnCheckTime,
    /// <summary>
    /// Entries are implicit indices in declaration order; appending before total keeps earlier
    /// values stable.
    /// </summary>
    BaseAdvCheckTimeGroundBall,
    /// <summary> 거리 판별 </summary>
    BaseAdvCheckDistanceFlyBall,
    /// <summary>
    /// Lead-off distance sits between check settings and input lengths, and moving it shifts later
    /// indices.
    /// </summary>
    BaseLeadOffDistance,

    /// <summary> - 귀루선 이탈을 판단할 때, 전 후 이동거리를 구해서 판단하는데, 이에 대한 판단 길이 </summary>
    ReturnInputLength,
    /// <summary> - 진루선 넘어감을 판단할 때, 전 후 이동거리를 구해서 판단하는데, 이에 대한 판단 길이 </summary>
    Advance_Input_Length,

    /// <summary> - 슬라이딩해도 러너로 캐치가 되는 거리(슬라이딩해서 들어간 거리 떼주기) </summary>
    Steel_Success_Protage,
    /// <summary> - 강제진루 시 '슬라이딩' 판정여부 최대 </summary>
    BaseRun_SlidingJudge_MAX,
    /// <summary> - 강제진루 시 '슬라이딩' 판정여부 최저 </summary>
    BaseRun_SlidingJudge_MIN,

    /// <summary> - 도루 판정 타이밍 </summary>
    Steal_Judgement_Delay,
    /// <summary> - 귀루 명령 딜레이 </summary>
    Steal_Return_Delay,
    /// <summary> - 도루시 역귀루 판정 타이밍(*베이스길이 위치) </summary>
    Steal_ReverseReturn_Protage,
    /// <summary> - 도루시 역귀루 판정 후 명령 딜레이 </summary>
    Steal_ReverseReturn_Delay,

    /// <summary> - 기본베이스도루 슬라이딩 여부 최댓값 </summary>
    StealBase_SlidingJudge_MAX,

    /// <summary> - 도루 슬라이딩 여부 최솟값 </summary>
    StealBase_SlidingJudge_MIN,

    /// <summary> - 도루 루상대기시 액션증가 가속을 대비해 가속을 입력하는 최대수치 </summary>
    Steal_Acceleration_Length,

    /// <summary> - 도루 주자 슬라이딩 시작 딜레이 </summary>
    Steal_DelayTime,

    /// <summary>
    /// total is the number of runner constants.
    /// </summary>
    total
}
