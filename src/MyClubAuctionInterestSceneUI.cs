/*
 * Draws the interest list: a page label with prev/next buttons, five goods slots, an empty-state
 * panel, a refresh button and sub-tabs. Init creates the slots and tab once and routes their
 * events through this class's public Action fields, which the scene assigns. Apply fills the page,
 * goods, refresh button and tabs. Refresh redraws only the page and goods. All data comes from the
 * AuctionInterest reached through the MyClubManager singleton, the same object the scene uses.
 */
using System;
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// 내 클럽 > 경매 씬 > 관심목록 뷰
/// </summary>
public class MyClubAuctionInterestSceneUI : UIBase
{
	/// <summary>
	/// Fixed at five slots, so at most the first five entries of lstGoods are shown.
	/// </summary>
	private MyClubAuctionGoodsUI[] uiGoodsList = new MyClubAuctionGoodsUI[5];
	[SerializeField]
	private GameObject go_GoodsRoot;
	[SerializeField]
	private UIBase uiGoodsPrefab;

	[SerializeField]
	private GameObject go_TabRoot;
	[SerializeField]
	private UIBase uiTabPrefab;
	private MyClubSubTabUI uiTab;

	[SerializeField]
	private MyClubAuctionRefreshButtonUI uiRefresh;

	[SerializeField]
	private Text text_Page;

	[SerializeField]
	private GameObject go_Empty;
	[SerializeField]
	private Text text_Empty;

	[SerializeField]
	private Button button_Prev;
	[SerializeField]
	private Button button_Next;

	[SerializeField]
	private Button button_DetailPlayer;


	/// <summary>
	/// These stay null until the owner assigns them; each forwarding method checks for null, so an
	/// unassigned event is dropped.
	/// </summary>
	public Action<MyClub.AuctionGoods> onGoodsAction;
	public Action<MyClub.AuctionGoods> onGoodsExpire;
	public Action onClickPrev;
	public Action onClickNext;
	public Action onClickRefresh;
	public Action onClickDetailPlayer;
	public Action<PlayerBase> onClickInterest;
	public Action<PlayerBase> onCardLongPress;
	public Action<MyClubSubScene.Type> onClickTab;


	private MyClub.AuctionInterest interestMgr { get { return Singleton<MyClubManager>.Inst.auctionMgr.interest; } }
	/// <summary>
	/// False when no refresh button is wired.
	/// </summary>
	public bool isRefreshAction
	{
		get { return null != uiRefresh && uiRefresh.isAction; }
	}


	public override void Init()
	{
		base.Init();

		// UI 생성
		for (int i = 0; i < uiGoodsList.Length; ++i)
		{
			// Slots and the tab are created only when missing, so Init can run again without
			// duplicating them, while the callbacks are reassigned each time.
			if (null == uiGoodsList[i])
			{
				uiGoodsList[i] = UIBase.MakeUI<MyClubAuctionGoodsUI>(go_GoodsRoot, new UIResc("MyClub", "Contents/MyClubRecruit/Auction", "MyClubAuctionGoodsUI", uiGoodsPrefab), true);
			}
			if (null != uiGoodsList[i])
			{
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

		SetStaticUIs();

		if (null != uiRefresh)
		{
			uiRefresh.onClickRefresh = OnClickRefresh;
		}
	}

	/// <summary>
	/// Only the refresh button is cleared here; the slots and tab are kept for reuse.
	/// </summary>
	public override void Clear()
	{
		if (null != uiRefresh)
		{
			uiRefresh.Clear();
		}
		base.Clear();
	}

	/// <summary>
	/// 불변 셋팅
	/// </summary>
	private void SetStaticUIs()
	{
		UIUtil.SetText(text_Empty, 930783);
		UIUtil.SetButtonName(button_DetailPlayer, 930784);
	}

	/// <summary>
	/// 적용
	/// </summary>
	public void Apply()
	{
		// A full apply also sets up the refresh button and tabs, which Refresh leaves alone.
		SetPage();
		SetGoodsList();
		SetRefresh();
		SetTab();
	}

	/// <summary>
	/// 새로고침
	/// </summary>
	public void Refresh()
	{
		SetPage();
		SetGoodsList();
	}

	/// <summary>
	/// 행동 타이머 체크
	/// </summary>
	public void Refresh_Timer()
	{
		if (null != uiRefresh)
		{
			uiRefresh.Refresh();
		}
	}

	/// <summary>
	/// 페이지 셋팅
	/// </summary>
	private void SetPage()
	{
		// Shows currPage/maxPage, for example "2/3". Disabling Next at the max page and Prev at
		// the min page is what keeps the scene's page requests within range.
		UIUtil.SetText(text_Page, "{0}/{1}", interestMgr.currPage, interestMgr.maxPage);
		SetButtonEnable(button_Next, !interestMgr.isMaxPage);
		SetButtonEnable(button_Prev, !interestMgr.isMinPage);
	}

	/// <summary>
	/// 상품 리스트 셋팅
	/// </summary>
	private void SetGoodsList()
	{
		// The empty panel is decided before the slots are filled.
		SetActiveEmpty();

		for (int i = 0; i < uiGoodsList.Length; ++i)
		{
			// Slots past the end of lstGoods get null. With 3 goods, slots 3 and 4 are applied
			// with null.
			if (interestMgr.lstGoods.Count <= i)
			{
				uiGoodsList[i].Apply(null, MyClubAuctionGoodsUI.Type.Interest);
				continue;
			}

			if (null != uiGoodsList[i])
			{
				uiGoodsList[i].Apply(interestMgr.lstGoods[i], MyClubAuctionGoodsUI.Type.Interest);
			}
		}
	}

	/// <summary>
	/// 리프레시 셋팅
	/// </summary>
	private void SetRefresh()
	{
		if (null != uiRefresh)
		{
			uiRefresh.Apply();
		}
	}

	/// <summary>
	/// 버튼 활성/비활성
	/// </summary>
	/// <param name="button"></param>
	/// <param name="isEnable"></param>
	private void SetButtonEnable(Button button, bool isEnable)
	{
		UIUtil.SetButtonEnabled(button, isEnable);
		if (null != button)
		{
			// The graphic colour follows the enabled state, so a disabled button also looks
			// disabled.
			button.SetColorSetter(!isEnable ? ColorSetter.State.DisableGraphic : ColorSetter.State.NormalGraphic);
		}
	}

	/// <summary>
	/// 서브 탭 셋팅
	/// </summary>
	private void SetTab()
	{
		if (null != uiTab)
		{
			// Gets the tab list for AuctionInterest and marks that tab as the current one.
			uiTab.Apply(MyClub.Utility.GetSubSceneTypeList(MyClubSubScene.Type.AuctionInterest), MyClubSubScene.Type.AuctionInterest);
		}
	}

	/// <summary>
	/// EMPTY 활성
	/// </summary>
	private void SetActiveEmpty()
	{
		// The panel shows if either the interest list or the goods list is empty. Its text is
		// 930783 when there are no interests at all and 930815 when interests exist but no goods
		// came back.
		UIUtil.SetActive(go_Empty, interestMgr.isEmptyInterest || interestMgr.isEmptyGoods);
		UIUtil.SetText(text_Empty, !interestMgr.isEmptyInterest ? 930815 : 930783);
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

	/// <summary>이전</summary>
	public void OnClickPrev()
	{
		if (null != onClickPrev)
		{
			onClickPrev();
		}
	}

	/// <summary>다음</summary>
	public void OnClickNext()
	{
		if (null != onClickNext)
		{
			onClickNext();
		}
	}

	/// <summary>상세</summary>
	public void OnClickDetailPlayer()
	{
		if (null != onClickDetailPlayer)
		{
			onClickDetailPlayer();
		}
	}

	/// <summary>새로고침</summary>
	private void OnClickRefresh()
	{
		if (null != onClickRefresh)
		{
			onClickRefresh();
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
}
