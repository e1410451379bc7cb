/*
 * Base for a sortable player record list. Sort tags in the header report clicks, and the current
 * sort type and direction are kept in sortType and sortLesser. The list itself is rebuilt by the
 * virtual RefreshRecordList, which a subclass supplies. Items are added to the scroll rect through
 * ApplyRecord and are also kept in lstItem, so that Adjust_RecordPage can switch every row between
 * its two record pages together with the Prev/Next header objects.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// uis.
/// </summary>
public class MyClubVersusRecordSortUI : UIBase
{
    [SerializeField] Text[] text_Title;
    [SerializeField] MyClubVersusSortRecordTagUI[] uiSortTag;
    [SerializeField] Unit.UnitScrollRectUI uiScrollRect;
    [SerializeField] GameObject go_PrevTop;
    [SerializeField] GameObject go_NextTop;
    [SerializeField] Button button_PrevTop;
    [SerializeField] Button button_NextTop;

    /// <summary>
    /// values.
    /// </summary>
    protected UnitEnum.PlayerRecord sortType;
    /// <summary>
    /// True flips the direction of the current sort; reset to false whenever a new record type is
    /// chosen.
    /// </summary>
    protected bool sortLesser;
    /// <summary>
    /// Mirrors the items in uiScrollRect; created in Init, so ApplyRecord and ClearRecords need
    /// Init to have run.
    /// </summary>
    private List<MyClubVersusPlayerRecordListItemUI> lstItem = null;

    /// <summary>
    /// func.
    /// </summary>
    public MyClubVersusRecordSortUI() : base() {}

    public override void Init()
    {
        base.Init();

        if (null != uiScrollRect)
        {
            uiScrollRect.Init();
        }
        foreach (MyClubVersusSortRecordTagUI ui in uiSortTag)
        {
            if (null != ui)
            {
                ui.Init();
                ui.onClickSortTag = OnClickSortTag;
            }
        }

        if ( null == lstItem)
        {
            lstItem = new List<MyClubVersusPlayerRecordListItemUI>();
        }

        UIUtil.SetButtonName(button_NextTop, 930610);
        UIUtil.SetButtonName(button_PrevTop, 930611);
    }

    public override void Clear()
    {
        base.Clear();
    }

    protected void SetTitle(int nameStringID)
    {
        // Assumes text_Title holds at least three entries; only the first title is given by the
        // caller.
        UIUtil.SetText(text_Title[0], nameStringID);        // 선수 번호
        UIUtil.SetText(text_Title[1], 900033);              // 선수
        UIUtil.SetText(text_Title[2], 900148);              // 포지션
    }

    /// <summary>
    /// 부모 클래스에서 ClickSortTag 이벤트 전달 받는 곳.
    /// </summary>
    public void OnClickSortTag( UnitEnum.PlayerRecord type, MyClubVersusSortRecordTagUI uiTag)
    {
        // Clicking the active tag again toggles the direction, while clicking another tag selects
        // it in the default direction. For example, ERA and then ERA again gives sortLesser true,
        // and then AVG resets it to false.
        if ( sortType == type)
        {
            sortLesser = !sortLesser;
        } else
        {
            sortType = type;
            sortLesser = false;
        }

        SortList(sortType, sortLesser);
    }

    /// <summary>
    /// 리스트 다시 정렬하는 곳.
    /// 보류, 팀 기록 정렬.
    /// </summary>
    protected void SortList( UnitEnum.PlayerRecord type, bool bSortLesser)
    {
        // Only the tag matching the type is shown as selected with the current direction; all
        // others are shown unselected.
        foreach ( MyClubVersusSortRecordTagUI ui in uiSortTag)
        {
            if ( ui.recType != type)
            {
                ui.Apply(false, false);
            } else
            {
                ui.Apply(true, sortLesser);
            }
        }

        RefreshRecordList();
        // RefreshRecordList rebuilds the rows, so the current page is read from go_NextTop and
        // applied again to the new rows.
        Adjust_RecordPage(go_NextTop.gameObject.activeSelf);
    }

    /// <summary>
    /// 정렬 점유 UI 세팅하는 곳.
    /// </summary>
    protected void SetSortTag(int index, UnitEnum.PlayerRecord type, string strName)
    {
        // An index past the tag array deactivates this UI through SetActive(false). Otherwise the
        // UI is activated and the tag is reset to unselected.
        if (uiSortTag.Length <= index)
        {
            SetActive(false);
            return;
        }
        SetActive(true);

        if (uiSortTag[index] != null)
        {
            uiSortTag[index].Apply(type, strName, false, false);
        }
    }

    /// <summary>
    /// 리스트 삭제.
    /// </summary>
    protected void ClearRecords()
    {
        if (null != uiScrollRect)
        {
            // The scroll rect is emptied and lstItem drops its entries with it.
            uiScrollRect.RemoveAll();
        }
        lstItem.Clear();
    }

    /// <summary>
    /// 리스트 세팅.
    /// 보류, index, record
    /// </summary>
    protected void ApplyRecord(int index, IRecord record, bool isPitcher)
    {
        MyClubVersusPlayerRecordListItemUI ui = uiScrollRect.AddItem<MyClubVersusPlayerRecordListItemUI>();
        if ( ui != null)
        {
            // Names the object by zero-padded index; for example, index 7 becomes Index.007.
            ui.name = string.Format("Index.{0:000}", index);
            ui.Apply(index, record, isPitcher, false);
            lstItem.Add(ui);
        }
    }

    /// <summary>
    /// UI 새로 고침.
    /// 보류.
    /// </summary>
    protected void RefreshUI()
    {

    }

    /// <summary>
    /// 타이틀 바 새로고침.
    /// </summary>
    protected virtual void RefreshRecordTitle()
    {

    }

    /// <summary>
    /// 리스트 새로 고침.
    /// </summary>
    protected virtual void RefreshRecordList()
    {

    }

    public void Adjust_RecordPage(bool isNext)
    {
        // Every row and both header objects are set from the same flag, and go_NextTop and
        // go_PrevTop are set to opposite states.
        for(int i = 0; i < lstItem.Count; i ++)
        {
            lstItem[i].Adjust(isNext);
        }

        UIUtil.SetActive(go_NextTop, isNext);
        UIUtil.SetActive(go_PrevTop, !isNext);
    }

    public void OnClickNext()
    {
        Adjust_RecordPage(true);
    }

    public void OnClickPrev()
    {
        Adjust_RecordPage(false);
    }
}
