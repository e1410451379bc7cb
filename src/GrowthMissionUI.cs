/*
 * Shows the growth mission screen: a row of season tabs and, below it, the mission slots of the
 * chosen season with a progress slider and a description. Init wires the tab and season sub-views'
 * callbacks to this class, then Apply builds the tabs. Building the tabs clicks the first one, and
 * that click comes back through OnClickSeasonTab to fill the season view. Selecting a slot toggles
 * a per-mission view, while slot actions bubble up through GrowthSeasonUI to onClickSlotAction,
 * and currSeason lets Refresh rebuild the last season.
 */
using Gong.UI;
using Mission;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

//  GrowthMissionUI
//  성장목표 UI

public class GrowthMissionUI : MissionUI
{
    /// <summary>
    /// Looked up from the MissionManager singleton on every access rather than cached.
    /// </summary>
    private Growth growthMgr { get { return Singleton<MissionManager>.Inst.gorwthMission; } }

    // tab
    [SerializeField]
    private GrowthSeasonTabsUI uiTabs;

    // grow
    [SerializeField]
    private GrowthSeasonUI uiSeason;

    /// <summary>
    /// Table id of the last clicked season tab; Refresh rebuilds this season's mission list.
    /// </summary>
    private int currSeason = 0;

    /// <summary>
    /// Raised with a mission's data when a slot's action fires, after passing through
    /// GrowthSeasonUI.
    /// </summary>
    public Action<GrowthBase> onClickSlotAction;

    public override void Init()
    {
        base.Init();

        if (null != uiTabs)
        {
            uiTabs.Init();
            // The callback must be set here, before Apply builds the tabs, because adding the
            // first tab clicks it at once.
            uiTabs.onClickSeason = OnClickSeasonTab;
        }

        if (null != uiSeason)
        {
            uiSeason.Init();
            uiSeason.onClickSlotAction = OnClickSlotAction;
        }

        currSeason = 0;
    }

    public override void Clear()
    {
        base.Clear();
    }

    protected override void ApplyString()
    {
    }

    public override void Apply()
    {
        // Only the tabs are built here; the season view is filled when the first tab's click
        // reaches OnClickSeasonTab.
        SetTabs();
    }

    public override void Refresh()
    {
        SetMissions(currSeason);
    }

    // tab
    private void SetTabs()
    {
        if (null != uiTabs)
        {
            uiTabs.Apply();
        }
    }

    private void SetMissions(int seasonTID)
    {
        if (null != uiSeason)
        {
            uiSeason.Apply(seasonTID);
        }
    }

    // tab 클릭
    void OnClickSeasonTab(MissionGrowGroupData data)
    {
        // Stored before the rebuild so a later Refresh reopens the same season.
        currSeason = data.tID;
        SetMissions(data.tID);

        if (null != uiTabs)
        {
            // Every tab gets the chosen season so each one can update its own selected look.
            uiTabs.Adjust(data);
        }
    }

    void OnClickSlotAction(GrowthBase data)
    {
        if (null != onClickSlotAction)
        {
            onClickSlotAction(data);
        }
    }

    [Serializable]
    public class GrowthSeasonUI
    {
        // list
        public Unit.UnitScrollRectUI uiScrollRect;

        // mission
        public GameObject go_Mission;
        public UILabel label_MissionNo;
        public UILabel label_MissionDesc;

        // season
        public GameObject go_Season;
        public UILabel label_SeasonDesc;
        public Slider slider_Rate;
        public UILabel label_Rate;

        public System.Action<GrowthBase> onClickSlotAction;

        private Growth growthMgr { get { return Singleton<MissionManager>.Inst.gorwthMission; } }

        /// <summary>
        /// Mission whose details are shown; null means the season summary is shown instead.
        /// </summary>
        GrowthBase selMission = null;

        MissionGrowGroupData seasonData = null;
        List<GrowthBase> missions = null;

        List<GrowthMissionSlotUI> lstItem = null;

        public void Init()
        {
            if (null != uiScrollRect) { uiScrollRect.Init(); }

            if (null == missions) { missions = new List<GrowthBase>(); }
            missions.Clear();

            if (null == lstItem) { lstItem = new List<GrowthMissionSlotUI>(); }
            lstItem.Clear();
        }

        void ClearList()
        {
            if (null != uiScrollRect) { uiScrollRect.RemoveAll(); }

            lstItem.Clear();
        }

        public void Apply(int seasonTID)
        {
            ClearList();

            seasonData = MissionGrowGroupTBL.GetDataByTID(seasonTID);
            missions = growthMgr.GetMissions_Copy(seasonTID);

            // If either lookup fails, the list stays empty and the slider and texts keep their
            // previous values.
            if (null == seasonData || null == missions) { return; }

            SetList();

            // A newly applied season opens on its summary: passing null picks the season branch in
            // both setters.
            SetSlider(null);
            SetDesc(null);
        }

        public void Adjust(GrowthBase data)
        {
            // Clicking the selected mission again clears the selection: with A selected, clicking
            // A gives null and clicking B gives B.
            selMission = selMission == data ? null : data;
            AdjustItem(selMission);

            SetSlider(selMission);
            SetDesc(selMission);
        }

        void SetList()
        {
            ClearList();

            int focus = -1;
            
            // item 생성
            for (int i = 0; i < missions.Count; ++i)
            {
                // 맨 마지막 미션
                bool isLastMission = missions[i].orderBy == missions.Count;
                // A mission counts as last when its orderBy equals the list size, e.g. orderBy 5
                // in a list of 5 missions.
                AddItem(missions[i], isLastMission);

                // 포커스 인덱스 저장
                if (missions[i].state == GrowthState.Doing || missions[i].state == GrowthState.Reward)
                {
                    // The loop keeps overwriting focus, so it ends on the last mission that is in
                    // progress or waiting for its reward.
                    focus = i;
                }
            }

            // 스크롤 이동
            uiScrollRect.ResetPosition();

            // 포커스 없으면 맨 뒤로
            if (focus == -1) { focus = lstItem.Count; }

            // The focus index becomes a 0..1 scroll fraction: focus 2 among 5 items gives 0.4, and
            // no focus (set to the item count) gives 1, the far end.
            float position = (float)focus / (float)lstItem.Count;
            uiScrollRect.scrollRect.horizontalNormalizedPosition = position;
        }

        void AddItem(GrowthBase data, bool isLastMission)
        {
            // Slots come from the scroll view; a null slot is skipped, so lstItem can hold fewer
            // entries than missions.
            GrowthMissionSlotUI item = uiScrollRect.AddItem<GrowthMissionSlotUI>();
            if (null != item)
            {
                item.onClickAction = OnClickSlotAction;
                // A slot click selects or clears that mission in this view, while onClickAction
                // passes the slot's action outward.
                item.onClickSlot = Adjust;

                item.Init();
                item.Apply(data, isLastMission);

                lstItem.Add(item);
            }
        }

        void AdjustItem(GrowthBase data)
        {
            for (int i = 0; i < lstItem.Count; ++i)
            {
                // Each slot receives the selected mission, or null when none is selected.
                lstItem[i].Adjust(data);
            }
        }

        void SetSlider(GrowthBase data)
        {
            float value = 0f;

            if (null == data)
            {
                // Season progress is the doing number over the mission count, e.g. 3 of 10 gives
                // 0.3; unless both are positive the value is 0.
                int doneMissionNo = growthMgr.GetDoingNo(seasonData.tID);
                value = 0 < doneMissionNo && 0 < missions.Count ? (float)doneMissionNo / (float)missions.Count : 0f;

                UIUtil.SetText(label_Rate, Manage.Utility.GetStringFormat(990856, doneMissionNo, missions.Count));    // 990856  {0}/{1}
            }
            else
            {
                // A selected mission shows its own count against maxCount, e.g. 4 of 8 gives 0.5,
                // again 0 unless both are positive.
                value = 0 < data.count && 0 < data.maxCount ? (float)data.count / (float)data.maxCount : 0f;
                UIUtil.SetText(label_Rate, Manage.Utility.GetStringFormat(990856, data.count, data.maxCount));    // 990856  {0}/{1}
            }

            UIUtil.SetSlider(slider_Rate, value);
        }

        void SetDesc(GrowthBase data)
        {
            if (null == data)
            {
                // Exactly one of the two panels is visible: the season panel with no selection,
                // the mission panel with one.
                UIUtil.SetActive(go_Season, true);
                UIUtil.SetActive(go_Mission, false);

                UIUtil.SetText(label_SeasonDesc, seasonData.descID);
            }
            else
            {
                UIUtil.SetActive(go_Season, false);
                UIUtil.SetActive(go_Mission, true);

                UIUtil.SetText(label_MissionNo, Manage.Utility.GetStringFormat(990858, data.orderBy));      // 990858  mission{0}
                UIUtil.SetText(label_MissionDesc, data.mission.descID);
            }
        }

        void OnClickSlotAction(GrowthBase data)
        {
            if (null != onClickSlotAction)
            {
                onClickSlotAction(data);
            }
        }
    }

    [Serializable]
    public class GrowthSeasonTabsUI
    {
        public Unit.UnitScrollRectUI uiScrollRect;
        public UISprite sprite_Next;

        public GameObject go_This;

        public System.Action<MissionGrowGroupData> onClickSeason;

        List<GrowthMissionSeasonTabUI> lstItem = null;

        public void Init()
        {
            // init
            if (null != uiScrollRect) { uiScrollRect.Init(); }

            if (null == lstItem) { lstItem = new List<GrowthMissionSeasonTabUI>(); }
            lstItem.Clear();
        }

        void ClearList()
        {
            if (null != uiScrollRect) { uiScrollRect.RemoveAll(); }

            lstItem.Clear();
        }

        public void Apply()
        {
            ClearList();

            // Every season row in the table becomes one tab, in list order.
            List<MissionGrowGroupData> lst = MissionGrowGroupTBL.GetList();

            SetList(lst);
            SetNext();
        }

        public void Adjust(MissionGrowGroupData data)
        {
            for (int i = 0; i < lstItem.Count; ++i)
            {
                lstItem[i].Adjust(data);
            }
        }

        public void SetActive(bool isActive)
        {
            UIUtil.SetActive(go_This, isActive);
        }

        void SetList(List<MissionGrowGroupData> lst)
        {
            if (null == lst)
            {
                // A missing table hides the whole tab bar.
                SetActive(false);
                return;
            }

            SetActive(true);

            for (int i = 0; i < lst.Count; ++i)
            {
                AddItem(i, lst[i]);
            }
        }

        void AddItem(int idx, MissionGrowGroupData data)
        {
            GrowthMissionSeasonTabUI item = uiScrollRect.AddItem<GrowthMissionSeasonTabUI>();
            if (null != item)
            {
                item.onClickSeason = OnClickSeason;
                item.Apply(data);
                lstItem.Add(item);

                if (idx == 0)
                {
                    // The first tab clicks itself as it is added, so the screen opens on the first
                    // season; the remaining tabs are added after that call returns.
                    item.OnClickSeason();
                }
            }
        }

        void SetNext()
        {
            // The next-arrow sprite is shown only when there are more than 6 tabs.
            UIUtil.SetActive(sprite_Next,  6 < lstItem.Count);
        }

        void OnClickSeason(MissionGrowGroupData data)
        {
            if (null != onClickSeason)
            {
                onClickSeason(data);
            }
        }
    }
}
