/*
 * Shows the team-average bar and the graph-type dropdown on the graph sub tab. Apply recomputes
 * the average of the main lineup for the chosen graph type and rebuilds the dropdown labels for
 * batters or pitchers. It also tints the line by main tab. A dropdown pick is passed out through
 * onDropdownChanged as a Lineup.GraphType.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class LineupManageGraphUI : UIBase
{
    [SerializeField]
    private GameObject goGraphLine = null;

    [SerializeField]
    private LineupManageGraphItemUI graphItem = null;

    [SerializeField]
    private DropdownEx dropdownType = null;

    [SerializeField]
    private ColorSetter colorSetter_Graph = null;

    public System.Action<Lineup.GraphType> onDropdownChanged = null;

    public override void Init()
    {
        base.Init();

        if (dropdownType != null)
        {
            // Clearing first keeps repeated Init calls from registering the handler twice.
            dropdownType.onValueChanged.RemoveAllListeners();
            dropdownType.onValueChanged.AddListener(OnDropdownChanged);
        }
    }

    public override void SetActive(bool value)
    {
        base.SetActive(value);

        UIUtil.SetActive(goGraphLine, value);
        UIUtil.SetActive(graphItem, value);
        UIUtil.SetActive(dropdownType, value);
    }

    public void Apply(LineupManageUI.SetInfo setInfo)
    {
        if (setInfo == null)
        {
            return;
        }

        RefreshGraph(setInfo);
        ApplyDropdown(setInfo);
        SetLineColor(setInfo);
    }

    public void RefreshGraph(LineupManageUI.SetInfo setInfo)
    {
        List<PlayerBase> lstPlayers = setInfo.mainLineups;
        bool bBatter = setInfo.isBatter;

        int average = setInfo.GetGraphAverage(lstPlayers, bBatter);

        if (graphItem != null)
        {
            // The average is passed as both current and average, so the bar ends exactly at the
            // average and takes the at-average colors; it animates only on the graph sub tab.
            graphItem.Apply(average, average, setInfo.isBatter, setInfo.isGraph);
        }
    }

    private void ApplyDropdown(LineupManageUI.SetInfo setInfo)
    {
        if (dropdownType == null)
        {
            return;
        }

        dropdownType.ClearOptions();

        List<string> lstMenus = new List<string>();

        // Options are added in enum order 0 to 4, so an option index equals its Lineup.GraphType
        // value, which OnDropdownChanged relies on when casting back.
        for (int i = 0; i < 5; ++i)
        {
            lstMenus.Add(GetGraphTypeName((Lineup.GraphType)i, setInfo.isBatter));
        }

        dropdownType.AddOptions(lstMenus);
        dropdownType.value = (int)setInfo.graphType;
    }

    private string GetGraphTypeName(Lineup.GraphType graphType, bool bBatter)
    {
        switch (graphType)
        {
            case Lineup.GraphType.Overall: return Manage.Utility.GetString(990119);
            case Lineup.GraphType.Stat_1: return Manage.Utility.GetString(bBatter ? 900000 : 900006);
            case Lineup.GraphType.Stat_2: return Manage.Utility.GetString(bBatter ? 900001 : 900007);
            case Lineup.GraphType.Stat_3: return Manage.Utility.GetString(bBatter ? 900002 : 900008);
            case Lineup.GraphType.Stat_4: return Manage.Utility.GetString(bBatter ? 900003 : 900009);
        }

        // Any graph type outside the five listed gets a dash label.
        return "-";
    }

    private void SetLineColor(LineupManageUI.SetInfo setInfo)
    {
        if (null == colorSetter_Graph)
        {
            return;
        }

        // Tabs other than Batter and Pitcher leave the current color.
        switch (setInfo.mainTab)
        {
            case Lineup.MainTab.Batter: colorSetter_Graph.SetColor(ColorSetter.State.Custom0); break;
            case Lineup.MainTab.Pitcher: colorSetter_Graph.SetColor(ColorSetter.State.Custom1); break;
        }
    }

    public void OnDropdownChanged(int index)
    {
        if (onDropdownChanged != null)
        {
            onDropdownChanged((Lineup.GraphType)index);
        }
    }


}
