using UnityEngine;

/// <summary>
/// Chooses one team of a list: the start team shows first, the previous and next buttons go round
/// the list, and the info part shows the chosen team.
/// </summary>
public class TeamSelectUI : UIBase
{
    [SerializeField]
    private TeamSelectInfoUI uiTeamInfo;

    public TeamSelect.SetInfo setInfo { get; private set; }
    public int selectIndex { get; private set; }

    public TeamSelect.TeamBase selectTeam
    {
        get { return (null == setInfo || 0 > selectIndex || selectIndex >= setInfo.lstTeams.Count) ? null : setInfo.lstTeams[selectIndex]; }
    }
    public int selectTeamTID { get { return null == selectTeam ? 0 : selectTeam.teamTID; } }
    public int selectGroupTID { get { return null == selectTeam ? 0 : selectTeam.teamGroupTID; } }

    public void Apply(TeamSelect.SetInfo setInfo)
    {
        this.setInfo = setInfo;
        int start = (null == setInfo || null == setInfo.startTeam) ? -1 : setInfo.lstTeams.IndexOf(setInfo.startTeam);
        Select(0 > start ? 0 : start);
    }

    public void Select(int index)
    {
        int count = (null == setInfo) ? 0 : setInfo.lstTeams.Count;
        selectIndex = (0 == count) ? 0 : ((index % count) + count) % count;
        if (null != uiTeamInfo && null != selectTeam)
            uiTeamInfo.Apply(selectTeam);
    }

    public void OnClickPrev() { Select(selectIndex - 1); }
    public void OnClickNext() { Select(selectIndex + 1); }
}
