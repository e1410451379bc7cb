/*
 * Drives a horizontally snapping paged list where the centred page is highlighted and the other
 * pages are marked by their distance from it. Init prepares the scroll rect, then InitScroll
 * builds twenty item UIs, but only while no SetInfo has been applied, and hooks the snap events.
 * Apply stores a SetInfo and recentres on the middle page. Every page change ends in
 * OnPageChanged, which restyles each item and toggles the edge arrows.
 */
using System;
using System.Collections.Generic;
using Unit;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;

public class HofListUI : UIBase
{
    public enum PageType
    {
        Week,
        Total
    }

    public class SetInfo
    {
        public List<HofListItem> lstWeekHofItem;
        public List<HofListItem> lstTotalHofItem;

        public bool changed;

        private PageType beginPage;

        /// <summary>
        /// Returns the larger of the two list counts, or 0 if either list is null; lists of 10 and
        /// 3 give 10.
        /// </summary>
        public int itemUIMax
        {
            get
            {
                if (lstWeekHofItem == null || lstTotalHofItem == null)
                {
                    return 0;
                }

                return lstWeekHofItem.Count <= lstTotalHofItem.Count ? lstTotalHofItem.Count : lstWeekHofItem.Count;
            }
        }
    }

    public class HofListItem
    {
        public int titleStringID;
        public int subTitleStringID;
        public int emblemTID;
        public string userName;
        public int userLevel;
        public int value;
    }

    /// <summary>
    /// An arrow is hidden when the current page is within this many pages of its edge.
    /// </summary>
    public const int ARROW_DISABLE_PIVOT = 2;

    [SerializeField]
    private UnitScrollRectUI unitScollRect = null;

    [SerializeField]
    private HorizontalScrollSnap scrollSnap = null;

    [SerializeField]
    private GameObject goLeftArrow = null;

    [SerializeField]
    private GameObject goRightArrow = null;

    private HofListItemUI[] itemUIs;

    private GameObjectPool poolPagination;

    /// <summary>
    /// Raised when the snap starts moving to another page; it may stay null.
    /// </summary>
    public Action onPageChangeStart;

    private SetInfo setInfo;

    public override void Init()
    {
        base.Init();

        if (unitScollRect != null)
        {
            unitScollRect.Init();
        }

        InitScroll();
    }

    public void Apply(SetInfo setInfo)
    {
        this.setInfo = setInfo;

        ApplyScroll();
    }

    public void InitScroll()
    {
        // Clearing first keeps a repeated call from stacking a second set of items.
        unitScollRect.RemoveAll();

        if (setInfo == null)
        {
            int itemUIMax = 20;
            itemUIs = new HofListItemUI[itemUIMax];
            for (int i = 0; i < itemUIMax; ++i)
            {
                itemUIs[i] = unitScollRect.AddItem<HofListItemUI>();
                // Items start with no data and only their index; clicking one snaps the list to
                // that index.
                itemUIs[i].Apply(null, i);
                itemUIs[i].onClickItem = OnPageClikced;
            }
        }

        // Zero-based middle page, taking the lower middle for even counts: 20 items give
        // ceil(10)-1 = 9, and 5 items give ceil(2.5)-1 = 2.
        int centerIndex = Mathf.CeilToInt(unitScollRect.count * 0.5f) - 1;
        if (scrollSnap != null)
        {
            scrollSnap.Initialize();
            scrollSnap.OnSelectionChangeStartEvent.AddListener(OnPageChangeStart);
            scrollSnap.OnSelectionPageChangedEvent.AddListener(OnPageChanged);
            scrollSnap.OnSelectionChangeEndEvent.AddListener(OnPageChangeEnd);
            scrollSnap.StartingScreen = centerIndex;
            scrollSnap.CurrentPage = centerIndex;
            scrollSnap.UpdateLayout();
        }
    }

    private void ApplyScroll()
    {
        int centerIndex = Mathf.CeilToInt(unitScollRect.count * 0.5f) - 1;
        if (scrollSnap != null)
        {
            scrollSnap.StartingScreen = centerIndex;
            scrollSnap.CurrentPage = centerIndex;
            // Called directly so the highlight and arrows are correct at once, without waiting for
            // a snap event.
            OnPageChangeEnd(centerIndex);
            scrollSnap.GoToScreen(centerIndex);
            scrollSnap.UpdateLayout();
        }
    }

    public void OnClickWeek()
    {

    }

    public void OnClickTotal()
    {

    }

    public void OnPageClikced(int pageNo)
    {
        if (scrollSnap != null)
        {
            scrollSnap.GoToScreen(pageNo);
        }
    }

    public void OnPageChangeStart()
    {
        if (onPageChangeStart != null)
        {
            onPageChangeStart();
        }
    }

    public void OnPageChangeEnd(int centerIndex)
    {
        OnPageChanged(centerIndex);
    }

    public void OnPageChanged(int currPage)
    {
        int itemCount = unitScollRect.count;
        for (int i = 0; i < itemCount; ++i)
        {
            HofListItemUI itemUI = unitScollRect.FindItem<HofListItemUI>(i);
            if (itemUI == null)
            {
                continue;
            }

            if (itemUI.index == currPage)
            {
                // The centred item gets distance 0 and style 3, while every other item gets style
                // 2.
                itemUI.Set(0, 3);
            }
            else
            {
                // Both branches yield the absolute distance: index 12 with page 9 gives |9-12| =
                // 3, and index 6 gives |6-9| = 3.
                int pageDif = Mathf.Abs((itemUI.index >= currPage) ? currPage - itemUI.index : itemUI.index - currPage);
                itemUI.Set(pageDif, 2);
            }
        }

        // With 20 items the left arrow shows from page 2 on, and the right arrow shows up to page
        // 17, which is 20-2-1.
        UIUtil.SetActive(goLeftArrow, currPage >= ARROW_DISABLE_PIVOT);
        UIUtil.SetActive(goRightArrow, currPage <= itemCount - ARROW_DISABLE_PIVOT - 1);
    }
}
