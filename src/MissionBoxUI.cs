/*
 * Hosts the mission popup, with one tab panel per MissionTab value and static helpers that find
 * the open instance through MainUI. Open activates it, stores a SetInfo (Daily when none is
 * passed) and shows the stored tab, while Refresh asks the visible tab to rebuild. ChangeTab hides
 * every panel, shows the chosen one, titles the frame from its TitleID and records the tab in
 * setInfo. Slot clicks on a GrowthMissionUI tab come back here to move scenes or claim rewards.
 */
using System;
using Unit;
using UnityEngine;
using UnityEngine.UI;

public class MissionBoxUI : UIBase
{
    public enum MissionTab : int
    {
        Daily       = 0,
        Growth      = 1,
        Achievement = 2,
        HOF         = 3,
    }

    /// <summary>
    /// Carries the tab to show; a new instance starts at the enum's zero value, Daily.
    /// </summary>
    public class SetInfo
    {
        public MissionBoxUI.MissionTab currentTab;

        public SetInfo()
        {
        }

        public void Reset()
        {
            this.currentTab = MissionBoxUI.MissionTab.Daily;
        }

        public static void SetDefault(out MissionBoxUI.SetInfo setInfo)
        {
            setInfo = new MissionBoxUI.SetInfo();
            setInfo.currentTab = MissionBoxUI.MissionTab.Daily;
        }
    }

    [SerializeField]
    private Button[] button_Tabs;

    [SerializeField]
    private ToolTipRC toolTipRc;

    [SerializeField]
    private MissionUI[] tabUIs;

    [SerializeField]
    private PopupFrameUI popupFrameUI;

    [SerializeField]
    private UnitStringUI unitStringUI;

    [SerializeField]
    private UnitScrollRectUI unitScrollRectUI;

    private MissionUI currentTabUI;

    /// <summary>
    /// Open stores the caller's object here by reference, GetSetInfo hands it out, and
    /// AdjustTabSelect updates it on every tab change.
    /// </summary>
    public MissionBoxUI.SetInfo setInfo
    {
        get;
        private set;
    }

    public static void Open(MissionBoxUI.SetInfo setInfo = null)
    {
        // When MainUI returns no instance, nothing else happens.
        MissionBoxUI ui = MainUI.ActiveUI<MissionBoxUI>(UI.MissionBoxUI, new UIResc("Common", "Mission/MissionBoxUI"), 950, true, false);
        if (ui != null)
        {
            if (setInfo == null)
            {
                MissionBoxUI.SetInfo.SetDefault(out setInfo);
            }
            ui.setInfo = setInfo;
            ui.Apply();
        }
    }

    public static void Refresh()
    {
        MissionBoxUI ui = MainUI.GetUI<MissionBoxUI>(UI.MissionBoxUI);
        if (null != ui)
        {
            ui.RefreshUI();
        }
    }

    public static void Close()
    {
        MissionBoxUI ui = MainUI.GetUI<MissionBoxUI>(UI.MissionBoxUI);
        if (null != ui)
        {
            ui.ClosePopup();
        }
    }

    public static MissionBoxUI.SetInfo GetSetInfo()
    {
        MissionBoxUI ui = MainUI.GetUI<MissionBoxUI>(UI.MissionBoxUI);
        if (null != ui)
        {
            MissionBoxUI.SetInfo _setInfo = ui.setInfo;
            // With no open popup or no stored info, a fresh default object is returned, so callers
            // never receive null.
            return _setInfo ?? new SetInfo();
        }
        return new MissionBoxUI.SetInfo();
    }

    public static MissionUI GetUI(MissionBoxUI.MissionTab tab)
    {
        MissionBoxUI ui = MainUI.GetUI<MissionBoxUI>(UI.MissionBoxUI);
        if (null != ui)
        {
            // tabUIs is indexed by the tab's numeric value, so the serialized array must be
            // ordered Daily, Growth, Achievement, HOF.
            return ui.tabUIs[(int)tab];
        }
        return null;
    }

    public override void Init()
    {
        base.Init();
        if (null != this.popupFrameUI)
        {
            this.popupFrameUI.Init();
            this.popupFrameUI.SetTeamLogoByTeamGroupTID(0);
        }
        if (null != this.toolTipRc)
        {
            this.toolTipRc.Init();
            this.toolTipRc.SetDesc(Manage.Utility.GetString(990815));
        }
        for (int i = 0; i < this.tabUIs.Length; i++)
        {
            if (null != this.tabUIs[i])
            {
                this.tabUIs[i].Init();
            }
            // The cast yields null for other tab types, so only a GrowthMissionUI gets the slot
            // callback.
            GrowthMissionUI growthMissionUI = this.tabUIs[i] as GrowthMissionUI;
            if (null != growthMissionUI)
            {
                growthMissionUI.onClickSlotAction = new Action<Mission.GrowthBase>(this.OnClickGrowthAction);
            }
        }
        this.ApplyString();
    }

    public override bool Shuts()
    {
        this.ClosePopup();
        return true;
    }

    private void ApplyString()
    {
        // The five string slots are filled once in Init, not on each tab change.
        UnitStringUI.Set(this.unitStringUI, 0, 990812, new object[0]);
        UnitStringUI.Set(this.unitStringUI, 1, 990813, new object[0]);
        UnitStringUI.Set(this.unitStringUI, 2, 990814, new object[0]);
        UnitStringUI.Set(this.unitStringUI, 3, 990958, new object[0]);
        UnitStringUI.Set(this.unitStringUI, 4, 990971, new object[0]);
    }

    public void Apply()
    {
        if (this.setInfo == null)
        {
            return;
        }
        // Apply does nothing until Open has assigned setInfo.
        this.ChangeTab(this.setInfo.currentTab);
    }

    public void RefreshUI()
    {
        if (null != this.currentTabUI)
        {
            // Only the visible tab is refreshed; a hidden tab rebuilds when ChangeTab calls its
            // Apply.
            this.currentTabUI.Refresh();
        }
    }

    public void OnClickDailyTab()
    {
        this.ChangeTab(MissionBoxUI.MissionTab.Daily);
    }

    public void OnClickGuideTab()
    {
        this.ChangeTab(MissionBoxUI.MissionTab.Growth);
    }

    public void OnClickAchievementTab()
    {
        this.ChangeTab(MissionBoxUI.MissionTab.Achievement);
    }

    public void OnClickHOFTab()
    {
        this.ChangeTab(MissionBoxUI.MissionTab.HOF);
    }

    private void ChangeTab(MissionBoxUI.MissionTab missionTab)
    {
        for (int i = 0; i < this.tabUIs.Length; i++)
        {
            // Every panel is hidden first, so only the chosen one is visible after the switch, or
            // none if its entry is null.
            UIUtil.SetActive(this.tabUIs[i], false);
        }
        UIUtil.SetActive(this.currentTabUI, false);
        this.currentTabUI = this.tabUIs[(int)missionTab];
        if (null != this.currentTabUI)
        {
            if (null != this.popupFrameUI)
            {
                this.popupFrameUI.SetTitle(this.currentTabUI.TitleID);
            }
            UIUtil.SetActive(this.currentTabUI, true);
            this.currentTabUI.Apply();
        }
        this.AdjustTabSelect(missionTab);
    }

    private void AdjustTabSelect(MissionBoxUI.MissionTab missionTab)
    {
        if (this.setInfo == null)
        {
            return;
        }
        this.setInfo.currentTab = missionTab;
        for (int i = 0; i < this.button_Tabs.Length; i++)
        {
            if (null != this.button_Tabs[i])
            {
                // Button i matches tab value i; the selected button becomes non-interactable and
                // takes the Abnormal color, and the rest take Normal.
                bool isSelected = i == (int)this.setInfo.currentTab;
                this.button_Tabs[i].interactable = !isSelected;
                ColorSetterUtil.SetColorSetter(this.button_Tabs[i].gameObject, isSelected ? ColorSetter.State.Abnormal : ColorSetter.State.Normal);
            }
        }
    }

    public void OnMenuSelectSound()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect, true, 0f, 0f);
    }

    public void OnSelectSound()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect, true, 0f, 0f);
    }

    public void OnClickClose()
    {
        this.ClosePopup();
    }

    private void ClosePopup()
    {
        // Closing only deactivates the object, and Close and Shuts reach this same step.
        this.SetActive(false);
    }

    public void OnClickGrowthAction(Mission.GrowthBase data)
    {
        // Doing jumps to the mission's scene and Reward claims by season TID; any other state does
        // nothing.
        Mission.GrowthState growthState = data.state;
        if (growthState != Mission.GrowthState.Doing)
        {
            if (growthState == Mission.GrowthState.Reward)
            {
                Singleton<DataGlobalProtocol>.Inst.OnSend_R_MISSION_GROW_REWARD(data.mission.seasonTID);
            }
        }
        else
        {
            AppMove.Action(data.mission.sceneType);
        }
    }
}
