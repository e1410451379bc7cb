using UnityEngine;

/// <summary> - 소셜 친구 밸류값 관련 열거형 타입 </summary> 
public enum FriendDefineData
{
    /// <summary> - 보유 가능한 친구 총 수 </summary> 
    ListMax,
    /// <summary> - 받은 친구 요청 리스트 이름의 최대 == ListMax 값과 동일 </summary> 
    ListAcceptMax,
    /// <summary> - 보낸 친구 요청 리스트 이 최대 == ListMax 값과 동일 </summary> 
    ListSendMax,
    /// <summary> - 플레이어가 추천 받을 수 있는 회원의 수 </summary> 
    RecomMax,
    /// <summary> - 플레이어가 검색 할 수 있는 플레이어 회원의 수 </summary> 
    ListSearchMax,
    /// <summary> - 플레이어 친구 삭제 최대 </summary> 
    ListDeleteMax,
    /// <summary> - 선물 받은 친구가 선물을 요청할 수 있는 시간 </summary> 
    SendLimitDay,
    /// <summary> - 추천 인원 리프레쉬 시간 </summary> 
    RecomRefreshDelay,
    /// <summary> - 친밀도 맥스치 </summary>
    FriendshipMax,
    /// <summary> - 친밀도 하루 재화 적립량 </summary>
    FriendshipDayStack,
    /// <summary> - 친밀도 보상 재화 코드 </summary>
    FriendshipRewardID,
    /// <summary> - 친밀도 보상 재화 보상량 </summary>
    FriendshipRewardValue,
    /// <summary> - 친구 리스트 삭제 쿨타임 </summary>
    FriendListDelLimitTime,
    /// <summary> - 친구 추천에 표시될 최소 유저 레벨 </summary>
    FriendRecomConditionUserlevel,
    /// <summary> - 친구 추천 유저를 최대 몇 명 찾을 것인지 </summary>
    FriendRecomPrepareListCount,

    /// <summary>
    /// Max is the number of friend settings, 15.
    /// </summary>
    Max,
}
