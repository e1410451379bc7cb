using UnityEngine;

public enum GameNotiType
{
    /// <summary> 기본 값, 없음 </summary>
    None = 0,
    /// <summary> [미션] 일일 </summary>
    MissionDaily = 1,
    /// <summary> [미션] 가이드 </summary>
    MissionGuide = 2,
    /// <summary> [미션] 이벤트 </summary>
    MissionEvent = 3,
    /// <summary> [미션] 성장 </summary>
    MissionGrow = 4,
    /// <summary> [미션] 업적확인 </summary>
    MissionAchievement = 5,
    /// <summary> [친구] 선물함 </summary>
    FriendReward = 10,
    /// <summary> [친구] 요청함 요청목록 </summary>
    FriendRegist = 11,
    /// <summary> [친구] 요청함 수락 받은 목록 </summary>
    FriendRequestRecv = 12,
    /// <summary> 우편함 </summary>
    MailBox = 20,
    /// <summary> 상점 자유이용권 </summary>
    ShopFree = 30,
    /// <summary> [MY CLUB] 1군 코칭스태프 </summary>
    MyClubHeadCoach = 100,
    /// <summary> [MY CLUB] 2군 코칭스태프 </summary>
    MyClubFarmCoach = 101,
    /// <summary> [MY CLUB] 트레이너 </summary>
    MyClubTrainer = 102,
    /// <summary> [MY CLUB] 코칭스태프 특훈 </summary>
    MyClubTrainingCoach = 103,
    /// <summary> [MY CLUB] 레벨업 가능 </summary>
    MyClubExpMax = 104,
}
