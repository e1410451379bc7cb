/// <summary>
/// Values are implicit indices; adding a member mid-list shifts every key after it, so append
/// before Max.
/// </summary>
public enum DefaultBatterData
{
    //타자
    GuessBallRange, //예측구 방향 사거리
    /// <summary>
    /// The hit zone entries pair width with height and must stay adjacent to keep index order.
    /// </summary>
    HitZoneWidth, //예측구 방향 넓이
    HitZoneHeight, //예측구 방향 높이
    RandZoneWidth, //랜덤 예측구 방향 넓이
    RandZoneHeight, //랜덤 예측구 방향 높이
    GuessBallHitSpeed, //예측구 방향 중앙 스윙속도
    GuessBallBuntedSpeed, //예측구 방향 번트속도
    GuessBallBuntedAngleL, //예측구 방향 번트각도 좌한계
    GuessBallBuntedAngleR, //예측구 방향 번트각도 우한계
    GuessBallBuntedAngleVMax, //예측구 방향 번트각도 수직최대
    GuessBallBuntedAngleVCenter, //예측구 방향 번트각도 수직중앙
    GuessBallBuntedAngleVMin, //예측구 방향 번트각도 수직최소
    NormalBuntedSpeed, //일반 방향 번트속도
    NormalBuntedAngleL, //일반 방향 번트각도 좌한계
    NormalBuntedAngleR, //일반 방향 번트각도 우한계
    NormalBuntedAngleVMax, //일반 방향 번트각도 수직최대
    NormalBuntedAngleVCenter, //일반 방향 번트각도 수직중앙
    NormalBuntedAngleVMin, //일반 방향 번트각도 수직최소
    NormalBuntedFoulPorb, //일반 방향 번트 파울난스윙 확률
    ChaseAccelRate, //접근 스윙에 대한 가속보정 비율
    ChaseAccuracy, //접근 스윙의 정확도 보정
    NormalZoneHittingProb, //존에 들어오는 구질에 대한 스윙 확률
    NormalZoneFoulProb, //존에 들어오는 구질의 파울 확률
    NormalZoneFoulProbBackNet, //존에 들어오는 구질이 백넷에 넘어가는 확률(좌우)
    FoulBackNetPlusAngleDefaultV, //파울볼에 대한 백넷 보정각도 기준 상하
    FoulBackNetPlusAngleVMax, //파울볼에 대하여 백넷 보정각도 최대치(상하)
    FoulPullPlusAngleDefaultH, //파울볼 방향에 대한 각도보정 기준 좌우(당겨치기)
    FoulPullPlusAngleHMax, //파울볼 방향에 대한 각도 보정 최대치 좌우(당겨치기)
    FoulPushPlusAngleDefaultH, //파울볼 방향에 대한 각도보정 기준 좌우(밀어치기)
    FoulPushPlusAngleHMax, //파울볼 방향에 대한 각도보정 최대치 좌우(밀어치기)
    HitBallPowerPullBatting, //당겨치기 비거리 보정 능력치
    HitBallPowerPushBatting, //밀어치기 비거리 보정 능력치
    HitBallPowerSpot, //배팅타이밍에 따른 비거리 보정 스팟 능력치
    HitBallPowerSpotWidthOut, //능력치 비거리 보정 스팟 폭 좌
    HitBallPowerSpotWidthIn, //능력치 비거리 보정 스팟 폭 우
    HitBallPowerSpotHeight, //능력치 비거리 보정 스팟 높이
    HitBallPowerNormalWidthOut, //능력치 비거리 보정 일반타격 폭 좌
    HitBallPowerNormalWidthIn, //능력치 비거리 보정 일반타격 폭 우
    HitBallPowerNormalHeight, //능력치 비거리 보정 일반타격 높이
    HitTimingPull, //타이밍 당겨치기
    HitTimingPush, //타이밍 밀어치기
    HitBallVAngleSpot, //에측구 중앙 수직 보정각도
    HitBallHAngleSpotWidthOut, //에측구 중앙 수평 보정각도 좌
    HitBallHAngleSpotWidthIn, //예측구 중앙 수평 보정각도 우  
    HitBallVAngleSpotHeightUp, //예측구 중앙 수직 보정각도 상
    HitBallVAngleSpotHeightDown, //예측구 중앙 수직 보정각도 하
    HitBallHAngleNormalWidthOut, //보통 스윙시 수평 보정각도 좌
    HitBallHAngleNormalWidthIn, //보통 스윙시 수평 보정각도 우
    HitBallVAngleNormalHeightUp, //보통 스윙시 수직 보정각도 상
    HitBallVAngleNormalHeightDown, //보통 스윙시 수직 보정각도 하
    /// <summary>
    /// Power offset steps jump from -10 to +30 with no entries for 0, +10 or +20, so they are not
    /// an evenly spaced series.
    /// </summary>
    HitBallVAnglePowerMinus50, //타자 Power 능력치별 -50 적용 수직각도
    HitBallVAnglePowerMinus40, //타자 Power 능력치별 -40 적용 수직각도
    HitBallVAnglePowerMinus30, //타자 Power 능력치별 -30 적용 수직각도
    HitBallVAnglePowerMinus20, //타자 Power 능력치별 -20 적용 수직각도
    HitBallVAnglePowerMinus10, //타자 Power 능력치별 -10 적용 수직각도
    HitBallVAnglePowerPlus30, //타자 Power 능력치별 +30 적용 수직각도
    HitBallVAnglePowerPlus40, //타자 Power 능력치별 +40 적용 수직각도
    HitBallVAnglePowerPlus50, //타자 Power 능력치별 +50 적용 수직각도
    HitBallVAnglePowerPlus60, //타자 Power 능력치별 +60 적용 수직각도
    HitBallVAnglePowerPlus70, //타자 Power 능력치별 +70 적용 수직각도
    HitBallVAnglePowerPlus80, //타자 Power 능력치별 +80 적용 수직각도
    HitBallVAnglePowerPlus90, //타자 Power 능력치별 +90 적용 수직각도

    /// <summary>
    /// Six pitch colour entries follow, ordered 1 through 6.
    /// </summary>
    PitchPerColor1, //유리
    PitchPerColor2, //노랑
    PitchPerColor3, //파랑
    PitchPerColor4, //보라
    PitchPerColor5, //빨강
    PitchPerColor6, //초록
    /// <summary>
    /// Hot and cold colours map percentile bands in ascending order, for example 21% to 40% takes
    /// index 2.
    /// </summary>
    HotColdPerColor1, //하위 1% ~ 20% 한서존 색
    HotColdPerColor2, //하위 21% ~ 40% 한서존 색
    HotColdPerColor3, //중위 41% ~ 60% 한서존 색
    HotColdPerColor4, //상위 61% ~ 80% 한서존 색
    HotColdPerColor5, //상위 81% ~ 99% 한서존 색
    HotColdPerColor6, //상위 100% 한서존 색
    /// <summary>
    /// Max is the count of batter keys and can size lookup arrays.
    /// </summary>
    Max,
}
