/*
 * List entry that switches between selected and unselected looks depending on its distance from
 * the list's center. The first Set after Apply snaps the tween to its end state, and later calls
 * animate it; a click reports the entry's page index to onClickItem.
 */
using System;
using UnityEngine;

public class HofListItemUI : UIBase
{
    [SerializeField] private RectTransform rtTweenTarget;
    [SerializeField] private Unit.UnitTweener unitTween;
    [SerializeField] private Canvas canvas;
    [SerializeField] private GameObject[] selectedObjs;
    [SerializeField] private GameObject[] noneSelectObjs;

    public System.Action<int> onClickItem;
    private bool mInitTween; // 스크롤 초기 셋팅시 트윈 연출은 하지 않는다

    public int index { get; private set; }
    public HofListUI.HofListItem item { get; private set; }

    public void Apply(HofListUI.HofListItem item, int pageNo)
    {
        this.item = item;

        index = pageNo;
        // Resetting the flag makes the next Set snap instead of animate.
        mInitTween = false;
        this.item = item;

    }

    public void Set(int distToCenter, int sortingOrder)
    {
        // The sorting order is applied whenever a canvas is assigned, whatever the selection.
        if (canvas != null)
            canvas.sortingOrder = sortingOrder;

        // Only the centered entry (distance 0) is selected; any other distance, such as 1 or -1,
        // shows the unselected objects.
        var bSelected = distToCenter == 0 ? true : false;
        if (!mInitTween)
        {
            mInitTween = true;

            if (null != unitTween)
            {
                unitTween.Set(bSelected);
            }

            SetSelected(bSelected);
        }
        else
        {
            if (null != unitTween)
            {
                unitTween.Play(bSelected);
            }

            SetSelected(bSelected);
        }
    }
    private void SetSelected(bool bSelected)
    {
        for (int i = 0; i < selectedObjs.Length; i++)
        {
            UIUtil.SetActive(selectedObjs[i], bSelected);
        }

        for (int i = 0; i < noneSelectObjs.Length; i++)
        {
            UIUtil.SetActive(noneSelectObjs[i], !bSelected);
        }
    }

    public void OnClickItem()
    {
        if (null != onClickItem)
            onClickItem(index);
    }
}
