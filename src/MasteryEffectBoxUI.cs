/*
 * Shows a popup listing the local user's learned MyClub mastery effects, with two tabs that switch
 * between that list and a challenge-mode group. Open gets the popup from MainUI and calls Apply,
 * which rebuilds the scroll list from the mastery manager and then selects the requested tab.
 * ChangeTab only toggles groups and button colors, so switching tabs never rebuilds the list.
 */
using Mastery;
using System;
using UnityEngine;
using UnityEngine.UI;

public class MasteryEffectBoxUI : UIBase
{
    [SerializeField]
    private PopupFrameUI popupFrameUI;
    [SerializeField]
    private Unit.UnitStringUI stringUI;
    [SerializeField]
    private Unit.UnitScrollRectUI scrollRectUI;
    [SerializeField]
    private Button[] button_Tabs;
    
    [SerializeField]
    private GameObject group_ChallengeMode; 
    [SerializeField]
    private GameObject group_EffectList; 
    [SerializeField]
    private GameObject group_Empty;


    public enum Tab
    {
        MyClub = 0,
        Challenge,
    }

#region Class (Set Info)
    public class SetInfo
    {
        public bool isLarge;
        public Tab currentTab;
    }
#endregion

    private SetInfo setInfo;

    /// <summary>
    /// Returns null without applying anything when MainUI can't supply the popup, so callers must
    /// check the result.
    /// </summary>
    static public MasteryEffectBoxUI Open(SetInfo setInfo)
    {
        var popup = MainUI.ActiveUI<MasteryEffectBoxUI>(UI.MasteryEffectBoxUI
            , new UIResc("MainMenu", string.Empty, "MasteryEffectBoxUI")
            , 950);
        if (null != popup)
        {
            popup.Apply(setInfo);
            popup.SetActive(true);
        }

        return popup;
    }

    static public void Close()
    {
        var popup = MainUI.GetUI<MasteryEffectBoxUI>(UI.MasteryEffectBoxUI);
        if (null == popup)
            return;

        popup.ClosePopup();
    }

    private User.MasteryManager mastertMgr
    {
        get
        {
            return Singleton<UserInfo>.Inst.masteryMgr;
        }
    }

    #region UIBase

    public override bool Shuts()
    {
        ClosePopup();
        return true;
    }

    #endregion UIBase

    public void Apply(SetInfo setInfo)
    {
        this.setInfo = setInfo;
        
        if (null != stringUI)
            stringUI.Apply();

        if (null != popupFrameUI)
            popupFrameUI.Init();
                
        // Counts only the rows actually added, so row colors keep alternating when entries are
        // skipped: if the second entry is skipped, the third gets order 1.
        int order = 0;
        if (null != scrollRectUI)
        {
            scrollRectUI.Init();

            var masteryList = mastertMgr.GetCore(Mastery.Type.MyClub).lstCoreMastery;

            // Resets and empties the list before refilling, so a second Apply doesn't stack
            // duplicate rows.
            scrollRectUI.ResetPosition();
            scrollRectUI.RemoveAll();
            for (int i = 0; i != masteryList.Count; ++i)
            {

                // Skips null entries and masteries whose skill level is zero or negative.
                if (masteryList[i] == null || masteryList[i].skillData.level <= 0)
                    continue;

                var item = scrollRectUI.AddItem<MasteryEffectItemUI>();
                MasteryEffectItemUI.SetInfo itemsSetInfo = new MasteryEffectItemUI.SetInfo();

                itemsSetInfo.masteryBase = masteryList[i];
                itemsSetInfo.order = order;

                item.Apply(itemsSetInfo);

                ++order;
            }
        }

        // Runs after the list is filled; the MyClub tab decides whether to show the empty-state
        // group from the same mastery data.
        ChangeTab(setInfo.currentTab);
    }

    public void ClosePopup()
    {
        SetActive(false);
    }

    private void ChangeTab(Tab tab)
    {
        // Highlights the button whose index equals the tab's enum value, so button_Tabs must be
        // ordered MyClub then Challenge; null slots are skipped.
        for (int i = 0; i < button_Tabs.Length; ++i)
        {
            if(null != button_Tabs[i])
                ColorSetterUtil.SetColorSetter(button_Tabs[i], (int)tab == i ? ColorSetter.State.COMMON2_SELECTED : ColorSetter.State.COMMON2);
        }

        switch (tab)
        {
            case Tab.MyClub:
                {
                    UIUtil.SetActive(group_EffectList, true);
                    UIUtil.SetActive(group_ChallengeMode, false);

                    // Shows the empty-state group when no mastery has a nonzero skill level, for
                    // example when every entry is at level 0.
                    UIUtil.SetActive(group_Empty, mastertMgr.GetCore(Mastery.Type.MyClub).lstCoreMastery.FindAll(a => a.skillData.level != 0).Count <= 0);

                    break;
                }
            case Tab.Challenge:
                {
                    UIUtil.SetActive(group_EffectList, false);
                    UIUtil.SetActive(group_ChallengeMode, true);
                    UIUtil.SetActive(group_Empty, false);
                    break;
                }
        }
    }

    public void OnTabMyClub()
    {
        ChangeTab(Tab.MyClub);
    }

    public void OnTabChallenge()
    {
        ChangeTab(Tab.Challenge);
    }
}
