/*
 * Runs the header of the inventory lineup screen: a position filter dropdown, a stat sort dropdown
 * and a count label. Each Apply rebuilds both dropdowns' options and then sets their selected
 * index. The stat options depend on whether the filter is a pitcher position, a fielder position
 * or neither. User choices come back through OnDropdownPosSorting and OnDropdownStatSorting, which
 * pass the raw index to onFilter or onStatSort. The owner decides what to re-apply.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Manage;

using Lineup;
using System;

public class InvenLineupTopUI : UIBase
{
    [SerializeField] DropdownEx dropdownPosSort;
    [SerializeField] DropdownEx dropdownStatSort;

    [SerializeField] Text txtCountValue;

    /// <summary>
    /// Receive the chosen position filter and stat sort index; each is invoked only if a handler is
    /// set.
    /// </summary>
    public Action<InvenFilter> onFilter { get; set; }
    public Action<int> onStatSort { get; set; }

    /// <summary>
    /// Initialize
    /// </summary>
    public override void Init()
    {
        base.Init();
    }

    /// <summary>
    /// Apply Filter and Sort Setting
    /// </summary>
    public void Apply(InvenFilter filter, int sort)
    {
        // This overload refreshes only the two dropdowns; the count label stays as it was.
        ApplyFilter(filter);
        ApplyStatSort(filter, sort);
    }

    /// <summary>
    /// The full refresh: both dropdowns from the info's current filter and sort, then the inventory
    /// count.
    /// </summary>
    public void Apply(InvenLineupUI.SetInfo setInfo)
    {
        ApplyFilter(setInfo.currentPosSort);
        ApplyStatSort(setInfo.currentPosSort, setInfo.currentStatSort);

        ApplyCount(setInfo);
    }

    /// <summary>
    /// Writes the inventory count and capacity into the format string 990353, then rebuilds the
    /// label's layout so its new width applies at once.
    /// </summary>
    private void ApplyCount(InvenLineupUI.SetInfo setInfo)
    {
        UIUtil.SetText(txtCountValue, Utility.GetStringFormat(990353, setInfo.teamRoster.invenCount, setInfo.teamRoster.invenMaxCount));

        if (null != txtCountValue)
            LayoutRebuilder.ForceRebuildLayoutImmediate(txtCountValue.rectTransform);
    }

    /// <summary>
    /// Options are cleared and rebuilt on every call, so repeated Apply calls never duplicate
    /// entries.
    /// </summary>
    private void ApplyFilter(InvenFilter filter)
    {
        if (dropdownPosSort == null)
            return;

        dropdownPosSort.ClearOptions();

        var list = new List<string>();
        // Option i is the name of filter value i, so the dropdown index and the enum value match.
        // OnDropdownPosSorting can therefore cast the index back.
        for (int i = 0; i < 13; i++)
        {
            list.Add(GetFilterName((InvenFilter)i));
        }

        dropdownPosSort.AddOptions(list);
        // The selected index is the filter's integer value, relying on the same index-to-enum
        // match.
        dropdownPosSort.value = (int)filter;
    }

    private void ApplyStatSort(InvenFilter filter, int sort)
    {
        if (dropdownStatSort == null)
            return;

        dropdownStatSort.ClearOptions();

        var list = new List<string>();

        // The same grouping as the list's GetStat: 2 for pitcher filters, 1 for fielder and DH
        // filters, 0 otherwise.
        int posType = 0;
        switch (filter)
        {
            case InvenFilter.SP:
            case InvenFilter.RP:
            case InvenFilter.CP: posType = 2; break;

            case InvenFilter.C:
            case InvenFilter.FB:
            case InvenFilter.SB:
            case InvenFilter.TB:
            case InvenFilter.SS:
            case InvenFilter.LF:
            case InvenFilter.CF:
            case InvenFilter.RF:
            case InvenFilter.DH: posType = 1; break;
        }
        // Indices 0 to 7 are tried. For groups 1 and 2, indices 5 to 7 have no stat and are
        // skipped, leaving 5 options; group 0 keeps all 8. Only trailing entries are skipped, so
        // option position i still equals sort index i.
        for (int i = 0; i < 8; i++)
        {
            string statName = GetSortName(i, posType);
            if (string.IsNullOrEmpty(statName))
                continue;

            list.Add(statName);
        }

        dropdownStatSort.AddOptions(list);
        // The incoming sort index is used directly as the option position.
        dropdownStatSort.value = sort;
    }

    /// <summary>
    /// Looks up the localized name for each filter value; a value with no case keeps id 0 and shows
    /// "-".
    /// </summary>
    private string GetFilterName(InvenFilter type)
    {
        int stringid = 0;
        switch (type)
        {
            case InvenFilter.None: stringid = 990354; break;
            case InvenFilter.SP: stringid = 900039; break;
            case InvenFilter.RP: stringid = 900040; break;
            case InvenFilter.CP: stringid = 900041; break;
            case InvenFilter.C: stringid = 900065; break;
            case InvenFilter.FB: stringid = 900066; break;
            case InvenFilter.SB: stringid = 900067; break;
            case InvenFilter.TB: stringid = 900068; break;
            case InvenFilter.SS: stringid = 900069; break;
            case InvenFilter.LF: stringid = 900070; break;
            case InvenFilter.CF: stringid = 900071; break;
            case InvenFilter.RF: stringid = 900072; break;
            case InvenFilter.DH: stringid = 900064; break;
        }

        return stringid > 0 ? Utility.GetString(stringid) : "-";
    }

    /// <summary>
    /// Builds the label for sort index idx in a position group, with the same stat mapping the list
    /// uses for sorting, so the label and the sort key agree.
    /// </summary>
    private string GetSortName(int idx, int posType)
    {
        PlayerStat statType = PlayerStat.Max;
        switch (idx)
        {
            // Index 0 is always the overall label, whatever the group.
            case 0: return Utility.GetStringFormat(990122, Utility.GetString(990351));
            case 1:
                {
                    switch (posType)
                    {
                        case 0: statType = PlayerStat.B_Contact; break;
                        case 1: statType = PlayerStat.B_Contact; break;
                        case 2: statType = PlayerStat.P_Control; break;
                    }
                    break;
                }
            case 2:
                {
                    switch (posType)
                    {
                        case 0: statType = PlayerStat.B_Power; break;
                        case 1: statType = PlayerStat.B_Power; break;
                        case 2: statType = PlayerStat.P_BallPower; break;
                    }
                    break;
                }
            case 3:
                {
                    switch (posType)
                    {
                        case 0: statType = PlayerStat.B_BattingEye; break;
                        case 1: statType = PlayerStat.B_BattingEye; break;
                        case 2: statType = PlayerStat.P_Stamina; break;
                    }
                    break;
                }
            case 4:
                {
                    switch (posType)
                    {
                        case 0: statType = PlayerStat.R_Sense; break;
                        case 1: statType = PlayerStat.R_Sense; break;
                        case 2: statType = PlayerStat.P_Mental; break;
                    }
                    break;
                }
            // Indices 5 to 8 name a pitching stat only for group 0; groups 1 and 2 get
            // PlayerStat.Max, which becomes null below.
            case 5:
                {
                    switch (posType)
                    {
                        case 0: statType = PlayerStat.P_Control; break;
                        case 1: statType = PlayerStat.Max; break;
                        case 2: statType = PlayerStat.Max; break;
                    }
                    break;
                }
            case 6:
                {
                    switch (posType)
                    {
                        case 0: statType = PlayerStat.P_BallPower; break;
                        case 1: statType = PlayerStat.Max; break;
                        case 2: statType = PlayerStat.Max; break;
                    }
                    break;
                }
            case 7:
                {
                    switch (posType)
                    {
                        case 0: statType = PlayerStat.P_Stamina; break;
                        case 1: statType = PlayerStat.Max; break;
                        case 2: statType = PlayerStat.Max; break;
                    }
                    break;
                }
            case 8:
                {
                    switch (posType)
                    {
                        case 0: statType = PlayerStat.P_Mental; break;
                        case 1: statType = PlayerStat.Max; break;
                        case 2: statType = PlayerStat.Max; break;
                    }
                    break;
                }
        }
        // Returns null instead of a label when no stat applies; ApplyStatSort treats null as "skip
        // this option".
        return statType != PlayerStat.Max ? Utility.GetStringFormat(990122, Utility.GetStatName(statType)) : null;
    }

    /// <summary>
    /// Dropdown(Position) Event
    /// </summary>
    /// <param name="index"></param>
    public void OnDropdownPosSorting(int index)
    {
        // The dropdown index is cast straight to InvenFilter, which holds because ApplyFilter adds
        // options in enum order.
        if (onFilter != null)
            onFilter((InvenFilter)index);
    }

    /// <summary>
    /// Dropdown(Status) Event
    /// </summary>
    /// <param name="index"></param>
    public void OnDropdownStatSorting(int index)
    {
        // Passes the option position, which equals the sort index because only trailing options
        // are ever skipped.
        if (onStatSort != null)
            onStatSort(index);
    }
}
