/*
 * Builds a difficulty choice list from the league difficulty table, keeps track of the selected
 * entry, and hands that choice to the owner through callbacks. Init fills the fixed label strings.
 * Apply then rebuilds the scroll: it clears old rows, adds one row per table entry, wires each
 * row's select callback and preselects the first entry. The current choice lives in
 * selectDifficult and in each row's highlight. Next passes that choice to onNextPage, and Prev
 * calls onPrevPage.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Unit;
using DG.Tweening;

public class LeagueStartSelectLevelUI : UIBase
{
    #region MemberData
    [SerializeField] private UnitStringUI unit_Strings = null;
    [SerializeField] private UnitScrollRectUI unit_LVScroll = null;
    [SerializeField] private UnitScrollRectUI unit_PRScroll = null;
    [SerializeField] private UnitScrollRectUI unit_PSScroll = null;
    #endregion // MemberData


    #region Property
    public LeagueManager leagueMgr { get { return Singleton<LeagueManager>.Inst; } }

    public System.Action onPrevPage { get; set; }
    public System.Action<int> onNextPage { get; set; }

    /// <summary>
    /// Stays 0 until Apply has run, so clicking Next before that sends 0.
    /// </summary>
    int selectDifficult { get; set; }
    #endregion Property

    //-------------------------------------------------------------------------

    #region Override_Methods
    public override void Init()
    {
        base.Init();

        InitString();
    }
    #endregion // Override_Methods

    //-------------------------------------------------------------------------

    public void Apply()
    {
        ApplyLevelScroll();
    }

    void InitString()
    {
        unit_Strings.Set(0, 940009);
        unit_Strings.Set(1, 940010);
        unit_Strings.Set(2, 940011);
        unit_Strings.Set(3, 940012);
        unit_Strings.Set(4, 940013);
        unit_Strings.Set(5, 940014);
    }

    void ApplyLevelScroll()
    {
        if (null == unit_LVScroll)
            return;

        // Clearing first keeps repeated Apply calls from stacking duplicate rows.
        unit_LVScroll.RemoveAll();

        var difficultList = LeagueSettingDifficultTBL.GetList();
        for (int ix = 0; ix < difficultList.Count; ++ix)
        {
            var item = unit_LVScroll.AddItem<LeagueStartSelectLevelItemUI>();
            if (null != item)
            {
                item.Apply(difficultList[ix]);
                item.onSelectItem = OnSelectLevelItem;

                // Each row starts unhighlighted; the selection call after the loop marks the
                // chosen one.
                item.SetSelect(false);
            }
        }

        // Preselects the first table entry's difficulty, or falls back to 0 when the list is
        // empty.
        OnSelectLevelItem(null == difficultList || 0 >= difficultList.Count ? 0 : difficultList[0].difficult);
    }

    void OnSelectLevelItem(int difficult)
    {
        if (null == unit_LVScroll)
            return;

        for (int ix=0; ix<unit_LVScroll.count; ++ix)
        {
            var item = unit_LVScroll.FindItem<LeagueStartSelectLevelItemUI>(ix);
            if (null != item)
            {
                // Rows whose difficulty matches are highlighted and all others are cleared. If
                // none match, every row is cleared, but selectDifficult is still updated.
                item.SetSelect(item.difficult == difficult);
            }
        }

        selectDifficult = difficult;
    }

    //-------------------------------------------------------------------------
    #region Button_Events
    public void OnClickNext()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);

        // Without an assigned handler, only the sound plays.
        if (null != onNextPage)
            onNextPage(selectDifficult);
    }

    public void OnClickPrev()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);

        if (null != onPrevPage)
            onPrevPage();
    }
    #endregion // Button_Events

    //-------------------------------------------------------------------------
}
