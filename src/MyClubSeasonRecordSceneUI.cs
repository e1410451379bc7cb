/*
 * Runs a season record screen with three tab buttons: team record, pitcher records and batter
 * records. OnSelectMainTab stores the main tab and button index and updates the buttons. ApplyTab
 * then loads the matching record panel on first use, fills it from the season schedule manager and
 * shows only that panel. The pitcher and batter tabs share one player panel, and tabIndex picks
 * the record type.
 */
using UnityEngine;
using UnityEngine.UI;
using Manage;
using Unit;

public class MyClubSeasonRecordSceneUI : UIManager
{
    [SerializeField] private UnitStringUI unit_Strings;
    [SerializeField] private Button[] button_Tabs;
    public enum UIType { Team, Player, Max, }
    /// <summary>
    /// Max means no tab is selected, so neither panel is active until Apply selects the Team tab.
    /// </summary>
    private UIType curMainTab = UIType.Max;

    private LeagueSeasonTeamRecordUI teamRecordUI;
    private LeagueSeasonPlayerRecordUI playerRecordUI;

    private int tabIndex = 0;

    private MyClubManager myClubMgr { get { return Singleton<MyClubManager>.Inst; } }
    private MyClub.Season seasonMgr { get { return myClubMgr.season; } }

    public override void Init()
    {
        // Called with 2 before base.Init, matching the two panels that ApplyTab later loads with
        // indices 0 (Team) and 1 (Player).
        NewBases(2);
        base.Init();
        
        InitString();
    }

    private void InitString()
    {
        UnitStringUI.Set(unit_Strings, 0, 939039); // 선수 랭킹 상위자
        UnitStringUI.Set(unit_Strings, 1, 939040); // 투수
        UnitStringUI.Set(unit_Strings, 2, 939041); // 타자
    }

    public void Apply()
    {
        MainTopUI.Active(939038, null, null); // 시즌 기록
        OnSelectMainTab(UIType.Team, 0);
    }

    private void ApplyTab()
    {
        switch (curMainTab)
        {
            case UIType.Team:
                {
                    // Each panel is loaded once and reused on later tab switches.
                    if (null == teamRecordUI)
                        teamRecordUI = LeagueSeasonTeamRecordUI.Load(this, (int)UIType.Team);
                    if (null != teamRecordUI)
                        teamRecordUI.Apply(seasonMgr.scheduleMgr.userTeam);
                }
                break;
            case UIType.Player:
                {
                    if (null == playerRecordUI)
                        playerRecordUI = LeagueSeasonPlayerRecordUI.Load(this, (int)UIType.Player);
                    if (null != playerRecordUI)
                    {
                        // Tab index 1 shows pitchers and 2 shows batters; any other index leaves
                        // the player panel's contents unchanged.
                        if (tabIndex == 1) playerRecordUI.Apply(seasonMgr.scheduleMgr, RecordType.Pitcher);
                        if (tabIndex == 2) playerRecordUI.Apply(seasonMgr.scheduleMgr, RecordType.Batter);
                    }
                }
                break;
        }

        UIUtil.SetActive(teamRecordUI,      curMainTab == UIType.Team);
        UIUtil.SetActive(playerRecordUI,    curMainTab == UIType.Player);
    }


    /// <summary>
    /// The index follows the order of button_Tabs; the selected button is made non-interactable and
    /// marked as selected.
    /// </summary>
    private void AdjustMainTab(int index)
    {
        for (int i = 0; i < button_Tabs.Length; i++)
        {
            bool isOn = i == index;
            button_Tabs[i].interactable = !isOn;
            ColorSetterUtil.SetColorSetter(button_Tabs[i], isOn ? ColorSetter.State.Select : ColorSetter.State.Normal);
        }
    }

    private void OnSelectMainTab(UIType uiType, int index)
    {
        curMainTab = uiType;
        tabIndex = index;

        AdjustMainTab(tabIndex);
        ApplyTab();
    }


    /// <summary>
    /// Tabs map to Team at index 0, and to the Player panel at indices 1 and 2.
    /// </summary>
    public void OnClickTab01() { OnSelectMainTab(UIType.Team, 0); }
    public void OnClickTab02() { OnSelectMainTab(UIType.Player, 1); }
    public void OnClickTab03() { OnSelectMainTab(UIType.Player, 2); }

    public void OnSelectSound() { AppSound.PlayUISound(UIEffectSound.MenuSelect); }
}
