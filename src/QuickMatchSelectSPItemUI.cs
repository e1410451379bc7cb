/*
 * Gives QuickMatchSelectSPUI a distinct item type to request from its scroll list, reusing all of
 * LineupManageListItemUI unchanged.
 */
using UnityEngine;

public class QuickMatchSelectSPItemUI : LineupManageListItemUI
{
}
