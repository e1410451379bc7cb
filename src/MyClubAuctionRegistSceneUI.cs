/*
 * Registration list view built on MyClubAuctionPageUI. It pages the registration manager's list
 * locally, using the AuctionRegistMax define, and shows the current page's goods in Regist mode.
 * Apply draws everything, including the refresh control and tabs, while Refresh redraws only the
 * page, goods and remaining registration count. Prev and Next reuse the same list with a direction
 * flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class MyClubAuctionRegistSceneUI : MyClubAuctionPageUI
{
    [SerializeField]
    private RegistUI uiRegist;
    
    private MyClub.AuctionRegist registMgr { get { return Singleton<MyClubManager>.Inst.auctionMgr.regist; } }

    public override void Init()
    {
        base.Init();
    }

    public override void Clear()
    {
        base.Clear();
    }

    public override void Apply()
    {
        base.Apply();
        
        // The full list and AuctionRegistMax go to the base SetPage, and the goods shown
        // afterwards come from setInfo.lstCurrPage.
        SetPage(registMgr.lst, MyClubCommonDefineTBL.GetData(MyClubCommonDefineData.AuctionRegistMax));
        SetGoodsList(setInfo.lstCurrPage, MyClubAuctionGoodsUI.Type.Regist);
        SetRefresh();
        SetRegist();
        SetTab();
    }

    public override void Refresh()
    {
        // Refresh starts from the base Apply, then skips SetRefresh and SetTab.
        base.Apply();

        SetPage(registMgr.lst, MyClubCommonDefineTBL.GetData(MyClubCommonDefineData.AuctionRegistMax));
        SetGoodsList(setInfo.lstCurrPage, MyClubAuctionGoodsUI.Type.Regist);
        SetRegist();
    }

    public override void SetTab()
    {
        // Builds the tab row from the sub-scenes listed for AuctionRegist and marks AuctionRegist
        // as the current tab.
        base.SetTab();

        if (null != uiTab)
            uiTab.Apply(MyClub.Utility.GetSubSceneTypeList(MyClubSubScene.Type.AuctionRegist), MyClubSubScene.Type.AuctionRegist);
    }

    private void SetRegist()
    {
        if (uiRegist != null)
            uiRegist.Apply(registMgr.remainCount, registMgr.maxCount);
    }

    public void OnClickPrev()
    {
        // Refreh_Page gets true here and false in OnClickNext, both over registMgr.lst.
        Refreh_Page(true, registMgr.lst, MyClubAuctionGoodsUI.Type.Regist);
    }

    public void OnClickNext()
    {
        Refreh_Page(false, registMgr.lst, MyClubAuctionGoodsUI.Type.Regist);
    }

    [System.Serializable]
    public class RegistUI
    {
        public Text     text_Title;
        public Text     text_Count;

        private int remainCount;
        private int maxCount;

        public void Apply(int remainCount, int maxCount)
        {
            // Uses the same count coloring as the recruit bid counter: a full count is Custom0,
            // zero or less is Custom2, and anything else is Custom1. For example, 2 of 5 is
            // Custom1.
            this.remainCount    = remainCount;
            this.maxCount       = maxCount;

            UIUtil.SetText(text_Title, 930780);
            SetCount();
        }

        private void SetCount()
        {
            if (remainCount == maxCount)
            {
                UIUtil.SetText(text_Count, string.Format("{0}/{1}", remainCount, maxCount));
                ColorSetter.SetColor(text_Count.gameObject, ColorSetter.State.Custom0);
            }
            else if (remainCount <= 0)
            {
                UIUtil.SetText(text_Count, string.Format("{0}/{1}", remainCount, maxCount));
                ColorSetter.SetColor(text_Count.gameObject, ColorSetter.State.Custom2);
            }
            else if (1 <= remainCount)
            {
                UIUtil.SetText(text_Count, string.Format("{0}/{1}", remainCount, maxCount));
                ColorSetter.SetColor(text_Count.gameObject, ColorSetter.State.Custom1);
            }
        }
    }
}
