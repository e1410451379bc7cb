/*
 * Shows a player's weekly condition in two ways: a row of day cells and a line graph with two
 * series. Apply stores the player's Condition, clears bLoad and fills the day cells at once. The
 * graph is built later in Update, once the graph's legend exists, and only once per Apply because
 * bLoad is then set. The faint previous series plots each day's recorded condition, while the
 * current series uses the live condition state for today. Each point's image is then replaced by a
 * condition icon, and both series start with a dummy point at x = 0, so day index n sits at x = n
 * + 1.
 */
using System;
using UnityEngine;
using UnityEngine.UI;


public class PlayerDetailStat_ConditionGraphUI : UIBase 
{
    /// <summary>
    /// One day cell, whose index is the day index passed to Condition; a cell without day data is
    /// hidden.
    /// </summary>
    [Serializable]
    public class DayUI
    {
        public ColorSetter colorSetter = null;
        public Image image_Bg = null;
        public Text text_Day = null;
        public GameObject go_Today = null;
        public GameObject go_This = null;

        public void Apply(int idx, Condition condition)
        {
            var day = condition.GetDayCondition(idx);
            if (null == day)
            {
                SetActive(false);
                return;
            }

            SetActive(true);
            SetActiveToday(true);
            SetText(day);
            if (true == condition.IsToday(idx))
            {
                // Today is coloured by the live condition state rather than the day's recorded
                // value, matching the current graph series.
                SetColor(condition.state);
                SetToday(true, day.condition);
            }
            else
            {
                SetColor(day.condition);
                SetToday(false, day.condition);
            }
        }
        private void SetText(PlayerConditionData.Weekly day)
        {
            switch (day.day)
            {
            case DayOfWeek.Sunday:      UIUtil.SetText(text_Day, 930733); break;
            case DayOfWeek.Monday:      UIUtil.SetText(text_Day, 930734); break;
            case DayOfWeek.Tuesday:     UIUtil.SetText(text_Day, 930735); break;
            case DayOfWeek.Wednesday:   UIUtil.SetText(text_Day, 930736); break;
            case DayOfWeek.Thursday:    UIUtil.SetText(text_Day, 930737); break;
            case DayOfWeek.Friday:      UIUtil.SetText(text_Day, 930738); break;
            case DayOfWeek.Saturday:    UIUtil.SetText(text_Day, 930739); break;
            }
        }
        private void SetColor(ConditionState state)
        {
            switch (state)
            {
            // Five condition levels collapse into three colours: Worst and Bad share Custom2, and
            // Good and Best share Custom0.
            case ConditionState.Worst:
            case ConditionState.Bad:    colorSetter.SetColor(ColorSetter.State.Custom2); break;
            case ConditionState.Normal: colorSetter.SetColor(ColorSetter.State.Custom1); break;
            case ConditionState.Good:
            case ConditionState.Best:   colorSetter.SetColor(ColorSetter.State.Custom0); break;
            }
        }
        private void SetToday(bool isToday, ConditionState baseCondition)
        {
            SetActiveToday(isToday);
            if (null != image_Bg)
            {
                // RGB is kept and only alpha changes: 0.7 highlights today, and 0.18 dims the
                // other days.
                var color = new Color();
                color.r = image_Bg.color.r;
                color.b = image_Bg.color.b;
                color.g = image_Bg.color.g;
                color.a = (true == isToday) ? 0.7f : 0.18f;
                image_Bg.color = color;
            }
            if (null != text_Day)
            {
                // The day label uses Custom1 for today and Custom0 for every other day.
                ColorSetterUtil.SetColorSetter_Graphics(text_Day, (true == isToday) ? ColorSetter.State.Custom1 : ColorSetter.State.Custom0);
            }        
        }
        private void SetActiveToday(bool isToday)
        {
            UIUtil.SetActive(go_Today, isToday);
        }

        public void SetActive(bool isActive)
        {
            UIUtil.SetActive(go_This, isActive);
        }
    }

////////////////////
//// Variables
    [SerializeField] private Unit.UnitStringUI stringUIs = null;
    [SerializeField] private WMG_Axis_Graph currGraph = null;
    [SerializeField] private DayUI[] uiDays = null;

    /// <summary>
    /// Both series are recreated by InitSeries on each build, after InitGraph has called
    /// deleteSeries twice.
    /// </summary>
    private WMG_Series prevSeries = null;
    private WMG_Series currSeries = null;
    private Condition condition = null;
    /// <summary>
    /// Guards the one-time build in Update; Apply clears it so that a later frame rebuilds the
    /// graph for the new player.
    /// </summary>
    private bool bLoad = false;

////////////////////
//// Methods
    public override void Init()
    {
        base.Init();
        SetStaticUIs();
    }
    private void SetStaticUIs()
    {
        Unit.UnitStringUI.Set(stringUIs, 0, 930728);    // 컨디션 (WEEK)
        Unit.UnitStringUI.Set(stringUIs, 1, 930729);    // 상
        Unit.UnitStringUI.Set(stringUIs, 2, 930730);    // 중
        Unit.UnitStringUI.Set(stringUIs, 3, 930731);    // 하
        Unit.UnitStringUI.Set(stringUIs, 4, 930732);    // 최악
    }
    private void Update()
    {
        // Waits until the graph's legend exists and Apply has supplied a Condition before
        // building.
        if (null != currGraph.legend && false == bLoad && null != condition)
        {
            // Set before building, so only one build happens per Apply.
            bLoad = true;

            // 그래프에 값 주입
            InitGraph();
            // The previous series is added first and the current one second.
            InitSeries(ref prevSeries, true);
            InitSeries(ref currSeries, false);

            UpdatePrevSeries(condition);
            UpdateCurrSeries(condition);
        }
    }

    private void InitGraph()
    {
        if(null == currGraph)
        {
            UIUtil.SetActive(currGraph, false);
            return;
        }
        UIUtil.SetActive(currGraph, true);

        // 초기화
        for (int i = 0; i < 2; ++i)
        {
            // Two deletions per build, matching the two series that InitSeries adds.
            currGraph.deleteSeries();
        }
        // Groups hold the x-axis labels; both series append to this list during a build, so it is
        // cleared first.
        currGraph.groups.Clear();

        currGraph.useGroups = true;
        // The y axis spans 0 to 4, the range the condition values are plotted in.
        currGraph.yAxis.AxisMaxValue = 4;
        currGraph.yAxis.AxisMinValue = 0;

        var bg = GameObjectUtil.FindChildByName(currGraph.gameObject, "Background");
        if (null != bg)
        {
            bg.SetActive(false);
        }
    }
    private void InitSeries(ref WMG_Series series, bool isPrev)
    {
        series = currGraph.addSeries();
        // The point list starts empty; UpdatePrevSeries and UpdateCurrSeries fill it.
        series.pointValues.Clear();

        series.UseXDistBetweenToSpace = true;
        series.AutoUpdateXDistBetween = true;
        series.dataLabelsEnabled = true;
        series.linePadding = -2.0f;
        series.lineScale = 1.0f;
        series.pointWidthHeight = 22;
        series.xDistBetweenPoints = 80;
        series.ManuallySetXDistBetween = true;
        series.xDistBetweenPoints = 80;
        series.ManuallySetExtraXSpace = true;
        series.extraXSpace = 10;
        // The previous series uses one table colour at 0.6 alpha for both line and points, so it
        // appears fainter than the current series.
        if (true == isPrev)
        {
            var color = ContentsColorTBL.GetColor(5);
            color.a = 0.6f;
            series.lineColor = color;
            series.pointColor = color;
        }
        else
        {
            series.lineColor = ContentsColorTBL.GetColor(13);
            series.pointColor = ContentsColorTBL.GetColor(99);
        }
    }
    private void UpdatePrevSeries(Condition condition)
    {
        if (null == prevSeries || null == prevSeries.pointValues)
        {
            return;
        }

        // Eight points: index 0 is a dummy at (0, 0) labelled Temp, then day indices 0 to 6 are
        // plotted at x = 1 to 7.
        for (int i = 0; i < 8; ++i)
        {
            //-------------- 부모용
            if (0 == i)
            {
                prevSeries.pointValues.Add(Vector2.zero);
                currGraph.groups.Add("Temp");
                continue;
            }
            //--------------

            var day = condition.GetDayCondition(i - 1);
            // A missing day adds neither a point nor a label.
            if (null == day) continue;

            // The y value is the ConditionState cast to float, so a day at x = 3 whose state has
            // the value 2 becomes (3, 2).
            prevSeries.pointValues.Add(new Vector2((float)i, (float)day.condition));
            // Labels come from consecutive ids, starting at the one DayUI uses for Sunday, and are
            // picked by index i - 1 rather than by the day's DayOfWeek.
            currGraph.groups.Add(Manage.Utility.GetString(930733 + (i - 1)));

            // The icon index is i because the point list includes the dummy point at index 0.
            SetConditionIcon(i, prevSeries, day.condition);
        }
        // Data labels are enabled per series in InitSeries but hidden here as a group.
        UIUtil.SetActive(prevSeries.dataLabelsParent, false);
    }
    private void UpdateCurrSeries(Condition condition)
    {
        if (null == currSeries || null == currSeries.pointValues)
        {
            return;
        }
        for (int i = 0; i < 8; ++i)
        {
            //-------------- 부모용
            if (0 == i)
            {
                currSeries.pointValues.Add(Vector2.zero);
                currGraph.groups.Add("Temp");
                continue;
            }
            //--------------

            var day = condition.GetDayCondition(i - 1);
            if (null == day) continue;

            var initValue = Vector2.zero;
            // Today is matched here by DayOfWeek, while DayUI matches it by index.
            if (true == condition.IsToday(day.day))
            {
                // Today's point plots the live state, so the current line shows today's live
                // condition while the other days keep their recorded values.
                initValue = new Vector2((float)i, (float)condition.state);
                currSeries.pointValues.Add(initValue);
                currGraph.groups.Add(Manage.Utility.GetString(930733 + (i - 1)));
                SetConditionIcon(i, currSeries, condition.state);
            }
            else
            {
                initValue = new Vector2((float)i, (float)day.condition);
                currSeries.pointValues.Add(initValue);
                currGraph.groups.Add(Manage.Utility.GetString(930733 + (i - 1)));
                SetConditionIcon(i, currSeries, day.condition);
            }

        }
        UIUtil.SetActive(currSeries.dataLabelsParent, false);
    }
    public void Apply(PlayerBase pBase)
    {
        if (null == pBase)
        {
            SetActive(false);
            return;
        }

        // Clearing bLoad lets Update rebuild the graph for this player on a later frame.
        bLoad = false;
        condition = pBase.condition;
        SetActive(true);
        // Day cells are filled right away; only the graph waits for Update.
        SetDays();
    }
    private void SetConditionIcon(int idx, WMG_Series series, ConditionState state)
    {
        if (null == series) return;

        // Walks the series' point objects and swaps the image of the one at idx for the icon of
        // the given state; if no point exists at idx, nothing changes.
        var list = series.getPoints();
        if (null != list)
        {
            for (int i = 0; i < list.Count; ++i)
            {
                if (i == idx)
                {
                    var img = list[i].GetComponent<Image>();
                    if (null != img)
                    {
                        MyClub.Utility.SetCondition(img, state);
                    }
                }
            }
        }
    }

    private void SetDays()
    {
        // Without a Condition, every day cell is hidden.
        if (null == condition)
        {
            for (int i = 0; i < uiDays.Length; ++i)
            {
                uiDays[i].SetActive(false);
            }
            return;
        }

        for (int i = 0; i < uiDays.Length; ++i)
        {
            uiDays[i].SetActive(true);
            // Cell i shows day index i; Apply may hide the cell again when that day has no data.
            uiDays[i].Apply(i, condition);
        }        
    }
}
