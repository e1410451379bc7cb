/*
 * Main-menu banner carousel with page dots. Apply reads the banner count from BannerManager,
 * rebuilds one dot per banner when there is more than one, and fills the looping scroll. The
 * scroll's onChangingItem event calls OnChangeItem, which highlights the dot that matches the
 * banner shown. curBannerIdx is the state the two share.
 */
using Manage;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 메인 메뉴 배너.
/// </summary>
public class MainMenuBannerUI : UIBase
{
    [SerializeField]
    Unit.UnitLoopScrollUI unitLoopScroll;
    [SerializeField]
    GameObjectPool paginationPool;
    [SerializeField]
    GameObject paginationGroup;

    bool paginationInit = false;
    List<Unit.UnitPaginationUI> lstPageItems = new List<Unit.UnitPaginationUI>();
    int curBannerIdx = -1;

    // ------------------------------------------------------------------------
    // Unity-Function
    // ------------------------------------------------------------------------
    public override void Init()
    {
        base.Init();
        if (null != unitLoopScroll)
        {
            // Clearing the listeners first keeps repeated Init calls from registering OnChangeItem
            // twice.
            unitLoopScroll.onChangingItem.RemoveAllListeners();
            unitLoopScroll.onChangingItem.AddListener(OnChangeItem);
        }
        if (false == paginationInit && null != paginationPool)
            paginationPool.Init();
    }

    // ------------------------------------------------------------------------
    // public
    // ------------------------------------------------------------------------
    public void Apply()
    {
        int bannerCnt = Singleton<BannerManager>.Inst.Count;

        // 배너 페이지 사이즈.
        if (1 < bannerCnt && null != paginationPool && null != paginationGroup)
        {
            // Old dots go back to the pool before new ones are added, so the dot count equals the
            // banner count. With one or zero banners this block is skipped.
            paginationPool.Remove(paginationGroup);
            lstPageItems.Clear();
            for (int i = 0; i < bannerCnt; ++i)
            {
                Unit.UnitPaginationUI paginatorObject = paginationPool.AddChild<Unit.UnitPaginationUI>(paginationGroup);
                if (null != paginatorObject)
                {
                    paginatorObject.SetSelect(false);
                    lstPageItems.Add(paginatorObject);
                }
            }
        }

        // 배너.
        if (null != unitLoopScroll)
        {
            // Auto-animation is turned on only when there are two or more banners.
            unitLoopScroll.SetAnimation(1 < bannerCnt);
            unitLoopScroll.Apply(bannerCnt);
        }
        // Reset so that later index changes are compared against the first banner.
        curBannerIdx = 0;
    }

    void OnChangeItem(int index)
    {
        // Repeated reports of the same index are ignored.
        if (curBannerIdx == index)
            return;

        // Example: with 3 dots and index 2, dots 0 and 1 are deselected and dot 2 is selected.
        curBannerIdx = index;

        // 페이지 아이템 전체 해제.
        for (int i = 0; i < lstPageItems.Count; ++i)
            lstPageItems[i].SetSelect(i == index);
    }
}
