/// <summary> -게임모드에서 필터를 쓸 때(게임진행하는 게임모드칸에 사용. -1은 없음상태) </summary>
public enum GameModeFilter
{
    /// <summary> -게임모드필터 없음을 의미(GameData.m_GameModeData.eGameModeSelect == GameModeFilter.None 으로 사용) </summary>
    None = -1,

    /// <summary> 커먼게임 기본 기능 </summary>
    Common = 0,

    /// <summary> 퀵게임 기본 기능 </summary>
    Quick = 1,

    /// <summary> 마이클럽 기본 기능 </summary>
    MyClub = 2,

    /// <summary> 리그모드 기본 기능 </summary>
    League = 3,

    /// <summary> 최대 수 </summary>
    Max = 4,
}
