using UnityEngine;

/// <summary>
/// <see cref="UserLineupViewMyClubSeasonUI"/> UI 표현 담당 클래스입니다.
/// </summary>
public class UserLineupViewMyClubSeasonUI : UIBase
{
    [SerializeField]
    private Unit.UnitStringUI unit_Strings;
    [SerializeField]
    private TeamManageHeadCoachUI headCoachUI;

    /// <summary>
    /// Returns null when no UI manager is given, so callers must check the result before using it.
    /// </summary>
    public static UserLineupViewMyClubSeasonUI Active(UIManager uiMgr, int index)
    {
        if(null != uiMgr)
        {
            var uiLineup = uiMgr.Active<UserLineupViewMyClubSeasonUI>(index, new UIResc("Lineup", "UserLineup", "UserLineupViewSeasonCoachUI"));
            return uiLineup;
        }

        return null;
    }

    public override void Init()
    {
        base.Init();

        // The head coach panel is optional. When it is not assigned, Init and Apply skip it
        // without error.
        if(null != headCoachUI)
        {
            headCoachUI.Init();
        }

        // 문자열 그룹 초기화
        InitStrings();
    }

    /// <summary>
    /// 문자열 그룹을 초기화 합니다.
    /// </summary>
    private void InitStrings()
    {
        // Slots 0 to 4 of the string group each get their own string ID. Keep the slot order
        // matched to the prefab's text fields.
        Unit.UnitStringUI.Set(unit_Strings, 0, 932116);
        Unit.UnitStringUI.Set(unit_Strings, 1, 932117);
        Unit.UnitStringUI.Set(unit_Strings, 2, 932118);
        Unit.UnitStringUI.Set(unit_Strings, 3, 932119);
        Unit.UnitStringUI.Set(unit_Strings, 4, 932120);
    }

    /// <summary>
    /// 내 클럽의 팀 감독 정보를 표시합니다.
    /// </summary>
    public void Apply(MyClub.TeamHeadCoach teamHeadCoach)
    {
        if(null != headCoachUI)
        {
            headCoachUI.Apply(teamHeadCoach);
        }
    }

    /// <summary>
    /// 확인 사운드를 재생합니다.
    /// </summary>
    public void OnSoundOK()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
    }
}
