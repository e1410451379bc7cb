using System;
using UnityEngine;
using UnityEngine.UI;

public class QuickMatchTeamSelectUI : UIManager
{
    [SerializeField]
    Unit.UnitStringUI   unit_string;

    //  선택된 팀을 표시하는 컴포넌트.
    public TeamSelectUI uiTeamSelect { get; private set; }

    //  선택을 위한 기본 설정 정보
    public TeamSelect.SetInfo   selectInfo { get; private set; }




    [SerializeField]
    Button              button_EventTeam;
    [SerializeField]
    Button              button_RegularTeam;

    public Action<int>  onViewTeamInfo { get; set; }
    public Action<int>  onSelectTeam { get; set; }



    public override void Init()
    {
        // Base slot 0 has to exist before Active loads the TeamSelectUI into slot 0.
        NewBases(1);
        base.Init();

        //  팀 선택 컴포넌트 사용.
        this.uiTeamSelect = this.Active<TeamSelectUI>(0, new UIResc("Common", "TeamSelect/TeamSelectUI"));
        if (null != uiTeamSelect)
        {
            //  팀 선택 컴포넌트에 정보 입력이 있는 경우,
            //  우선시 되는 설정으로 적용됨.
            this.selectInfo = uiTeamSelect.setInfo;
            if (null == this.selectInfo) this.selectInfo = new TeamSelect.SetInfo();
        }

        InitString();
    }

    void InitString()
    {
        Unit.UnitStringUI.Set(unit_string, 0, 990605);  // 이벤트 팀 선택   
        Unit.UnitStringUI.Set(unit_string, 1, 990620);  // 일반 팀 선택
        Unit.UnitStringUI.Set(unit_string, 2, 990603);  // 팀 정보 보기
        Unit.UnitStringUI.Set(unit_string, 3, 990604);  // 선택

    }

    /// <summary>
    /// 설정 정보를 사용하여 화면 갱신.
    /// </summary>
    public void Apply(int teamTID)
    {
        SetButtonState();

        // A positive TID found in the event team table opens the event list. Any other value,
        // including 0, falls back to the regular list.
        if (0 < teamTID && QuickMatchEventTeamTBL.GetData(teamTID) != null)
        {
            SetEventTeam(teamTID);
        }
        else
        {
            SetRegualTeam(teamTID);
        }

        Refresh();
    }

    /// <summary>
    /// 설정 정보를 사용하여 화면 갱신.
    /// </summary>
    public void Refresh()
    {
        if (null != uiTeamSelect)
        {
            uiTeamSelect.Apply(this.selectInfo);
        }
    }

    /// <summary>
    /// 이벤트 팀 상태 갱신
    /// </summary>
    void SetButtonState()
    {
        bool eventTeamEnabled = true;

        // Event teams become unavailable when the operate switch is 0 or when the event table is
        // empty.
        if (QuickMatchCommonDefineTBL.GetData(QuickMatchCommonDefineData.EVENT_TEAM_OPERATE_ON_OFF) == 0)
        {
            eventTeamEnabled = false;
        }

        var dataList = QuickMatchEventTeamTBL.GetDataList();
        if (dataList == null || dataList.Count == 0)
        {
            eventTeamEnabled = false;
        }

        UIUtil.SetButtonEnabled(button_EventTeam, eventTeamEnabled);
    }

    /// <summary>
    /// 이벤트 팀으로 변경(TeamManagerUI에서 이벤트팀 선택 상자를 할 때 사용)
    /// </summary>
    /// <param name="startTeamTID">0이 들어가면, 선택팀을 지우고 테이블에서 가져올 수 있도록 셋팅</param>
    void SetEventTeam(int startTeamTID)
    {
        UIUtil.SetActive(button_EventTeam, false);
        UIUtil.SetActive(button_RegularTeam, true);

        if (this.selectInfo != null)
        {
            // Reset runs first so the team list is rebuilt from scratch rather than appended to.
            this.selectInfo.Reset();

            var dataList = QuickMatchEventTeamTBL.GetDataList();

            foreach (var table in dataList)
            {
                if (!table.isUse) continue;

                TeamSelect.TeamBase team = new TeamSelect.TeamBase();

                team.teamTID = table.teamTID;
                team.teamGroupTID = table.teamGroupTID;

                this.selectInfo.lstTeams.Add(team);

                // A matching TID has priority only when it is positive. Otherwise a start team is
                // taken from isStart rows; if several rows are flagged, the last one wins.
                if (0 < startTeamTID && team.teamTID == startTeamTID)
                {
                    this.selectInfo.startTeam = team;
                }
                else if (startTeamTID <= 0 && table.isStart)
                {
                    this.selectInfo.startTeam = team;
                }
            }
        }
    }

    /// <summary>
    /// 일반 팀으로 변경(TeamManagerUI에서 일반팀 선택 상자를 할 때 사용)
    /// </summary>
    /// <param name="startTeamTID">0이 들어가면, 선택팀을 지우고 테이블에서 가져올 수 있도록 셋팅</param>
    void SetRegualTeam(int startTeamTID)
    {
        UIUtil.SetActive(button_EventTeam, true);
        UIUtil.SetActive(button_RegularTeam, false);

        if (this.selectInfo != null)
        {
            this.selectInfo.Reset();

            var dataList = QuickMatchTeamTBL.GetDataList();

            foreach (var table in dataList)
            {
                if (!table.isUse) continue;

                TeamSelect.TeamBase team = new TeamSelect.TeamBase();

                team.teamTID = table.teamTID;
                team.teamGroupTID = table.teamGroupTID;

                this.selectInfo.lstTeams.Add(team);

                // A matching TID has priority only when it is positive. Otherwise the last isStart
                // row becomes the start team.
                if (0 < startTeamTID && team.teamTID == startTeamTID)
                {
                    this.selectInfo.startTeam = team;
                }
                else if (startTeamTID <= 0 && table.isStart)
                {
                    this.selectInfo.startTeam = team;
                }
            }
        }
    }

    public void OnClickTeamInfo()
    { 
        // 팀 정보를 누른 경우 팀의 tid를 리턴한다
        if (null != onViewTeamInfo && null != uiTeamSelect)
        {
            //  선택된 팀 정보를 반환.
            onViewTeamInfo(uiTeamSelect.selectTeamTID);
        }
    }

    public void OnClickSelectTeam()
    {
        // 선택 버튼을 누른 경우 팀의 tid를 리턴한다
        if (null != onSelectTeam && null != uiTeamSelect)
        {
            //  선택된 팀 정보를 반환.
            onSelectTeam(uiTeamSelect.selectTeamTID);
        }
    }

    public void OnClickEventTeam()
    {
        SetEventTeam(0);
        Refresh();
    }

    public void OnClickRegularTeam()
    {
        SetRegualTeam(0);
        Refresh();
    }

    /// <summary>
    /// OK 버튼은 OK 사운드
    /// </summary>
    public void OnOKSound()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
    }
}
