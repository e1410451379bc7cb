/// <summary>
/// 재화 종류
/// </summary>
public enum MoneyType
{
    /// <summary>
    /// Max equals the count, ten.
    /// </summary>
    Gold,
    Cash,
    Mileage,
    Charge,
    Union,
    League,
    MyClubTP,
    MyClubSP,
    MyClubTeamSP,
    ChallengePoint,

    Max,
    None = -1,
}

/// <summary>
/// 갱신 요청 키
/// </summary>
public enum RefreshKey
{
    GetPlayerCard,
    GetMyClubPoint,
    Skin,
    UserInfo,
    ChallengePoint,
}
