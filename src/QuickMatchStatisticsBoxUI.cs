/*
 * Shows a popup with two tabs of quick-match statistics, Total and My, each backed by a
 * StatisticInfoUI that fills its own scroll list with one QuickMatchStatisticsItemUI per displayed
 * statistic. Open activates the UI, stores the refresh time, then calls Init and Apply in that
 * order. Init selects the Total tab, which already formats the refresh time, so SetRefreshTime
 * must come first. Switching tabs shows one panel, hides the other, swaps the toggle colours and
 * rewrites the refresh-date text.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class QuickMatchStatisticsBoxUI : UIBase
{
    public enum QuickMatchStatisticsTab
    {
        Total,
        My,
    }

    /// <summary>
    /// Serializable so each tab's scroll rect can be assigned in the inspector; type decides
    /// whether its rows are told to show total or personal figures.
    /// </summary>
    [Serializable]
    public class StatisticInfoUI
    {
        public QuickMatchStatisticsTab type;
        public Unit.UnitScrollRectUI uiScrollRect;
        
        public void Init(QuickMatchStatisticsTab _type)
        {
            type = _type;

            if (null != uiScrollRect)
            {
                uiScrollRect.Init();
            }
        }

        private void Clear()
        {
            if (null != uiScrollRect)
            {
                uiScrollRect.RemoveAll();
            }
        }

        public void Apply()
        {
            // Clearing before refilling keeps repeated Apply calls from stacking duplicate rows.
            Clear();
            SetList();
        }

        private void SetList()
        {
            // One row for each entry in the display order: its 1-based place as order and the
            // statistic's table index as displayType.
            int[] order = QuickMatchStatisticsTBL.GetDisplayIndex();

            for (int index = 0; index < order.Length; ++index)
            {
                AddItem(index + 1, order[index]);
            }
        }

        private void AddItem(int order, int displayType)
        {
            var item = uiScrollRect.AddItem<QuickMatchStatisticsItemUI>();
            if (null != item)
            {
                // Each row learns from the tab type whether it shows total figures.
                item.Apply(type == QuickMatchStatisticsTab.Total, order, displayType);
            }
        }

        private int[] ReIndexOrder()
        {
            int maxIndex = QuickMatchStatisticsTBL.GetMaxIndex();
            int[] order = new int[maxIndex];

            QuickMatch.QuickMatchStatisticEx list = type == QuickMatchStatisticsTab.Total ? Singleton<QuickMatchManager>.Inst.data.statistic_Total : Singleton<QuickMatchManager>.Inst.data.statistic_My;

            for (int index = 0; index < list.Count; ++index)
            {
                QuickMatchStatisticsData data = QuickMatchStatisticsTBL.GetData(list[index].index);
                if (null != data && 0 < data.order)
                {
                    order[data.order - 1] = list[index].index;
                }
            }

            return order;
        }
    }

    [SerializeField]
    Unit.UnitStringUI stringUIs;

    [SerializeField]
    PopupFrameUI uiFrame;

    [SerializeField]
    StatisticInfoUI uiTotal;
    [SerializeField]
    StatisticInfoUI uiMy;

    [SerializeField]
    GameObject      goTotal;
    [SerializeField]
    GameObject      goMy;

    [SerializeField]
    Toggle          toggle_Total;
    [SerializeField]
    Toggle          toggle_My;

    [SerializeField]
    Text            text_RefreshDate;

    int currentTab; // 0 전체 , 1 개인

    /// <summary>
    /// Set through SetRefreshTime before Init; it is read every time the Total tab is selected.
    /// </summary>
    private DateTime refreshTime;

    public static QuickMatchStatisticsBoxUI Open(DateTime _refreshTime)
    {
        // The UI is only configured when ActiveUI returns an instance; otherwise Open returns null
        // and nothing else runs.
        var ui = MainUI.ActiveUI<QuickMatchStatisticsBoxUI>(UI.QuickMatchStatisticsBoxUI, new UIResc("QuickMatch", string.Empty, "QuickMatchStatisticsBoxUI"), 920, true, false);
        if (null != ui)
        {
            ui.SetRefreshTime(_refreshTime);
            ui.Init();
            ui.Apply();
        }
        return ui;
    }

    public static void Close()
    {
        // Does nothing if the popup has not been created.
        var ui = MainUI.GetUI<QuickMatchStatisticsBoxUI>(UI.QuickMatchStatisticsBoxUI);
        if (null != ui)
        {
            ui.Closed();
        }
    }

    public override void Init()
    {
        base.Init();

        // Each info block is told its tab type here; Apply later builds rows for that type.
        uiTotal.Init(QuickMatchStatisticsTab.Total);
        uiMy.Init(QuickMatchStatisticsTab.My);

        SetStrings();
        SetFrame();

        //  기본 랭킹 탭
        OnClickTotalTab();
    }



    public override void Clear()
    {
        base.Clear();
    }

    public override bool Shuts()
    {
        Closed();
        return true;
    }

    public void Apply()
    {
        // Both tabs are built up front, so switching tabs only toggles panels and never rebuilds
        // lists.
        uiTotal.Apply();
        uiMy.Apply();
    }

    public void SetStrings()
    {
        //  전체 랭킹
        int tid = 934005;
        Unit.UnitStringUI.Set(stringUIs, 0, tid);
        //  나의 랭킹
        tid = 934006;
        Unit.UnitStringUI.Set(stringUIs, 1, tid);
    }

    public void SetFrame()
    {
        if (null != uiFrame)
        {
            uiFrame.Init();
            uiFrame.SetTitle(StringTBL.GetString(934004));
        }
    }

    public void SetRefreshTime(DateTime _refreshTime)
    {
        refreshTime = _refreshTime;
    }

    public void Closed()
    {
        AppSound.PlayUISound(UIEffectSound.Cancel);
        SetActive(false);
    }

    /// <summary>
    /// 새로고침 날짜 설정
    /// </summary>
    public void SetRefreshDate()
    {

    }

    public void OnClickTotalTab()
    {
        SetActiveTab(true);
    }

    public void OnClickMyTab()
    {
        SetActiveTab(false);
    }

    public void SetActiveTab(bool isTotalTab)
    {
        // Both scroll rects are repositioned before the panels are toggled, whichever tab is
        // chosen.
        AppSound.PlayUISound(UIEffectSound.MenuSelect);

        if(uiTotal != null)
        {
            uiTotal.uiScrollRect.Reposition();
        }

        if(uiMy != null)
        {
            uiMy.uiScrollRect.Reposition();
        }

        goTotal.SetActive(isTotalTab);
        goMy.SetActive(!isTotalTab);
        
        if(null != toggle_Total)
        {
            // The selected tab's toggle gets Custom1 and the other gets Custom0.
            ColorSetterUtil.SetColorSetter(toggle_Total, isTotalTab == false ? ColorSetter.State.Custom0 : ColorSetter.State.Custom1);
        }

        if(null != toggle_My)
        {
            ColorSetterUtil.SetColorSetter(toggle_My, isTotalTab == true ? ColorSetter.State.Custom0 : ColorSetter.State.Custom1);
        }

        if(isTotalTab)
        {
            // A year above 999 has four digits, so Substring(2,2) yields its last two digits; a
            // default DateTime (year 1) fails the check and the text is blanked.
            if (refreshTime.Year > 999)
            {
                UIUtil.SetText(text_RefreshDate, string.Format(StringTBL.GetString(934017), 
                    refreshTime.Year.ToString().Substring(2,2), 
                    refreshTime.Month.ToString("D2"), 
                    refreshTime.Day.ToString("D2"),
                    refreshTime.Hour.ToString("D2")));
            }
            else
            {
                UIUtil.SetText(text_RefreshDate, string.Empty);
            }
        }
        else
        {
            // The My tab shows a fixed string instead of a refresh date.
            UIUtil.SetText(text_RefreshDate, 934018);
        }
    }
}
