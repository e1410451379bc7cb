/*
 * Base for auction views that page a goods list on the client. Init creates five goods slots, the
 * sub-tab, the refresh hookup and the record button, routes their events through public Action
 * fields, and creates setInfo last. Subclasses override Apply, Refresh and SetTab. They call
 * SetPage to start at page 1 and Refreh_Page to move a page over the full list. SetInfo tracks the
 * current page, the max page and the goods shown on the current page, five per page.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// INFORM : 내 클럽 > 경매 공통 페이지 UI
/// </summary>
public class MyClubAuctionPageUI : UIBase
{
	/// <summary>
	/// Protected so that subclasses can reach it; its length of five matches SetInfo's page size.
	/// </summary>
	protected MyClubAuctionGoodsUI[] uiGoodsList = new MyClubAuctionGoodsUI[5];
	[SerializeField]
	private GameObject go_GoodsRoot;
	[SerializeField]
	private UIBase uiGoodsPrefab;

	[SerializeField]
	private GameObject go_TabRoot;
	[SerializeField]
	private UIBase uiTabPrefab;
	protected MyClubSubTabUI uiTab;

	[SerializeField]
	private Text text_Page;

	[SerializeField]
	private Button button_Prev;
	[SerializeField]
	private Button button_Next;

	[SerializeField]
	private Button button_Record;

	[SerializeField]
	private MyClubAuctionRefreshButtonUI uiRefresh;

	public Action onRefresh;
	public Action onClickRecord;
	public Action onRegist;
	public Action<MyClub.AuctionGoods> onGoodsAction;
	public Action<MyClub.AuctionGoods> onGoodsExpire;
	public Action<PlayerBase> onClickInterest;
	public Action<PlayerBase> onCardLongPress;
	public Action<MyClubSubScene.Type> onClickTab;


	public bool isRefreshAction
	{
		get { return null != uiRefresh && uiRefresh.isAction; }
	}
	public SetInfo setInfo { get; private set; }

	public override void Init()
	{
		base.Init();

		for (int i = 0; i < uiGoodsList.Length; ++i)
		{
			if (null == uiGoodsList[i])
			{
				uiGoodsList[i] = UIBase.MakeUI<MyClubAuctionGoodsUI>(go_GoodsRoot, new UIResc("MyClub", "Contents/MyClubRecruit/Auction", "MyClubAuctionGoodsUI", uiGoodsPrefab), true);
			}
			if (null != uiGoodsList[i])
			{
				uiGoodsList[i].onRegist = OnRegist;
				uiGoodsList[i].onGoodsAction = OnGoodsAction;
				uiGoodsList[i].onGoodsExpire = OnGoodsExpire;
				uiGoodsList[i].onClickInterest = OnClickInterest;
				uiGoodsList[i].onCardLongPress = OnCardLongPress;
			}
		}

		if (null == uiTab)
		{
			uiTab = MakeUI<MyClubSubTabUI>(go_TabRoot, new UIResc("MyClub", "Contents/MyClubRecruit/Auction", "MyClubAuctionSubTabUI", uiTabPrefab), true);
		}
		if (null != uiTab)
		{
			uiTab.onClickTab = OnClickTab;
		}

		if (null != uiRefresh)
		{
			uiRefresh.onClickRefresh = OnClickRefresh;
		}

		UIUtil.SetButtonName(button_Record, 930779);
		UIUtil.SetButtonAction(button_Record, OnClickRecord);


		// setInfo is created at the end of Init, and Clear and SetPage use it, so Init must run
		// before either.
		setInfo = new SetInfo();
	}

	public override void Clear()
	{
		if (null != uiRefresh)
		{
			uiRefresh.Clear();
		}

		setInfo.Clear();
		base.Clear();
	}

	/// <summary>
	/// 적용
	/// </summary>
	public virtual void Apply()
	{
	}

	/// <summary>
	/// 새로고침
	/// </summary>
	public virtual void Refresh()
	{
	}

	/// <summary>
	/// 탭 배치
	/// </summary>
	public virtual void SetTab()
	{
	}

	/// <summary>
	/// 관심 재조정
	/// </summary>
	public void Adjist_Interest()
	{
		// Re-applies only the interest state on each slot, without reloading goods.
		for (int i = 0; i < uiGoodsList.Length; ++i)
		{
			uiGoodsList[i].Adjust_Interest();
		}
	}

	/// <summary>
	/// 행동 타이머
	/// </summary>
	public void OnActionTimer()
	{
		if (null != uiRefresh)
		{
			// Marks the refresh button as in action before refreshing it, so the refresh reflects
			// the new state.
			uiRefresh.SetAction(true);
		}

		if (null != uiRefresh)
		{
			uiRefresh.Refresh();
		}
	}

	/// <summary>
	/// 상품 리스트 셋팅
	/// </summary>
	/// <param name="lst"></param>
	/// <param name="type"></param>
	protected void SetGoodsList(List<MyClub.AuctionGoods> lst, MyClubAuctionGoodsUI.Type type)
	{
		for (int i = 0; i < uiGoodsList.Length; ++i)
		{
			if (lst.Count <= i)
			{
				// Past the end of the list, Regist slots get a new empty AuctionGoods as a
				// placeholder, and other types get null. With 2 goods in Regist mode, slots 2 to 4
				// get placeholders.
				uiGoodsList[i].Apply(MyClubAuctionGoodsUI.Type.Regist != type ? null : new MyClub.AuctionGoods(), type);
				continue;
			}

			if (null != uiGoodsList[i])
			{
				uiGoodsList[i].Apply(lst[i], type);
			}
		}
	}

	/// <summary>
	/// 페이지 셋팅
	/// </summary>
	/// <param name="count"></param>
	/// <param name="type"></param>
	protected void SetPage(List<MyClub.AuctionGoods> lst, int count)
	{
		// Always resets to page 1. The max page is derived from count, and the current page takes
		// the first five entries of lst. For example, count 12 shows "1/3".
		setInfo.SetCurPage(1);
		setInfo.SetMaxPage(count);
		setInfo.SetCurrPageList(lst);

		UIUtil.SetText(text_Page, "{0}/{1}", setInfo.currPage, setInfo.maxPage);
		SetButtonEnable(button_Next, !setInfo.isMaxPage);
		SetButtonEnable(button_Prev, !setInfo.isMinPage);
	}

	/// <summary>
	/// 버튼 활성
	/// </summary>
	/// <param name="button"></param>
	/// <param name="isEnable"></param>
	protected void SetButtonEnable(Button button, bool isEnable)
	{
		UIUtil.SetButtonEnabled(button, isEnable);
		if (null != button)
		{
			button.SetColorSetter(!isEnable ? ColorSetter.State.DisableGraphic : ColorSetter.State.NormalGraphic);
		}
	}

	/// <summary>
	/// 리프레시 셋팅
	/// </summary>
	protected void SetRefresh()
	{
		if (null != uiRefresh)
		{
			uiRefresh.Apply();
		}
	}

	/// <summary>
	/// Moves setInfo one page using the full list, then redraws the label, the buttons and the five
	/// slots from lstCurrPage.
	/// </summary>
	protected void Refreh_Page(bool isPrev, List<MyClub.AuctionGoods> lst, MyClubAuctionGoodsUI.Type type)
	{
		if (isPrev)
		{
			setInfo.SetPrevPage(lst);
		}
		else
		{
			setInfo.SetNextPage(lst);
		}

		// 페이지문구, 페이지에 선수 셋팅
		UIUtil.SetText(text_Page, "{0}/{1}", setInfo.currPage, setInfo.maxPage);
		SetButtonEnable(button_Next, !setInfo.isMaxPage);
		SetButtonEnable(button_Prev, !setInfo.isMinPage);

		SetGoodsList(setInfo.lstCurrPage, type);
	}


	/// <summary>구매</summary>
	private void OnRegist()
	{
		if (null != onRegist)
		{
			onRegist();
		}
	}

	/// <summary>타이머 행동</summary>
	private void OnGoodsAction(MyClub.AuctionGoods goods)
	{
		if (null != onGoodsAction)
		{
			onGoodsAction(goods);
		}
	}

	/// <summary>타이머</summary>
	private void OnGoodsExpire(MyClub.AuctionGoods goods)
	{
		if (null != onGoodsExpire)
		{
			onGoodsExpire(goods);
		}
	}

	/// <summary>관심 버튼</summary>
	private void OnClickInterest(PlayerBase pBase)
	{
		if (null != onClickInterest)
		{
			onClickInterest(pBase);
		}
	}

	/// <summary>선수카드 오랜시간 터치</summary>
	private void OnCardLongPress(PlayerBase pBase)
	{
		if (null != onCardLongPress)
		{
			onCardLongPress(pBase);
		}
	}

	/// <summary>탭</summary>
	private void OnClickTab(MyClubSubScene.Type type)
	{
		if (null != onClickTab)
		{
			onClickTab(type);
		}
	}

	/// <summary>새로고침</summary>
	private void OnClickRefresh()
	{
		// The sound plays even when no onRefresh is assigned.
		AppSound.PlayUISound(UIEffectSound.Ok);

		if (null != onRefresh)
		{
			onRefresh();
		}
	}

	/// <summary>거래내역</summary>
	public void OnClickRecord()
	{
		if (null != onClickRecord)
		{
			onClickRecord();
		}
	}


	/// <summary>
	/// 사용하는 페이지 정보
	/// </summary>
	public class SetInfo
	{
		/// <summary>페이지 배치 리스트</summary>
		public List<MyClub.AuctionGoods> lstCurrPage;

		/// <summary>
		/// A new SetInfo starts on page 1 of 1 with an empty current-page list.
		/// </summary>
		public SetInfo()
		{
			currPage = 1;
			maxPage = 1;
			lstCurrPage = new List<MyClub.AuctionGoods>();
		}

		/// <summary>현재 페이지</summary>
		public int currPage { get; private set; }

		/// <summary>최대 페이지</summary>
		public int maxPage { get; private set; }

		/// <summary>최소 페이지 유무</summary>
		public bool isMinPage { get { return currPage <= 1; } }

		/// <summary>최대 페이지 유무</summary>
		public bool isMaxPage { get { return maxPage <= currPage; } }

		/// <summary>
		/// 초기화
		/// </summary>
		public void Clear()
		{
			currPage = 1;
			maxPage = 1;
			lstCurrPage.Clear();
		}

		/// <summary>
		/// 현재 페이지 리스트 셋팅
		/// </summary>
		/// <param name="lst"></param>
		public void SetCurrPageList(List<MyClub.AuctionGoods> lst)
		{
			lstCurrPage.Clear();
			// Copies at most the first five entries, so a shorter list gives a shorter page.
			for (int i = 0; i < 5; ++i)
			{
				if (lst.Count <= i)
				{
					continue;
				}
				lstCurrPage.Add(lst[i]);
			}
		}

		/// <summary>
		/// 현재 페이지 셋팅
		/// </summary>
		/// <param name="page"></param>
		public void SetCurPage(int page)
		{
			currPage = page;
		}

		/// <summary>
		/// 최대 페이지 셋팅
		/// </summary>
		/// <param name="count"></param>
		public void SetMaxPage(int count)
		{
			// Rounds up when dividing by five. 12 gives 2 remainder 2, so 3 pages; 10 gives 2; 0
			// gives 0, which is raised to 1.
			int quotient = count / 5;
			int remainder = count % 5;
			if (0 < remainder)
			{
				quotient += 1;
			}
			maxPage = 0 >= quotient ? 1 : quotient;
		}

		/// <summary>
		/// 이전 페이지
		/// </summary>
		public void SetPrevPage(List<MyClub.AuctionGoods> lst)
		{
			lstCurrPage.Clear();
			// The page never drops below 1.
			currPage -= 1;
			if (currPage <= 0)
			{
				currPage = 1;
			}

			// The start index is (currPage - 1) * 5, so page 2 starts at index 5.
			int curr	= 5 * currPage;
			int max		= curr - 5;
			for (int i = max; i < lst.Count; ++i)
			{
				if (max < 0)
				{
					break;
				}
				if (lst.Count < 0)
				{
					break;
				}

				lstCurrPage.Add(lst[i]);
			}
		}

		/// <summary>
		/// 다음 페이지
		/// </summary>
		public void SetNextPage(List<MyClub.AuctionGoods> lst)
		{
			lstCurrPage.Clear();

			// Takes the items after the old page, at most five. From page 1 with 12 items, it
			// takes indices 5 to 9.
			int curr	= 5 * currPage;		// old page end
			int max		= curr + 5;			// new page end

			for (int i = curr; i < lst.Count; ++i)
			{
				if (lst.Count <= i)
				{
					lstCurrPage.Add(new MyClub.AuctionGoods());
					continue;
				}

				if (i == max)
				{
					break;
				}
				lstCurrPage.Add(lst[i]);
			}

			// The page goes up by one but is stepped back when that passes maxPage, so it never
			// exceeds maxPage.
			currPage += 1;
			if (maxPage < currPage)
			{
				currPage -= 1;
			}
		}
	}
}
