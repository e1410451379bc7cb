/*
 * Runs the club auction interest-list screen: it hooks the interest view's events to its own
 * handlers, builds a search from the player's interest entries, and asks the server for result
 * pages. Enter hides the view, creates a fresh searchInfo, fills it through OnDefaultSearch and
 * requests page 1. Apply later shows and fills the view. The page, prev, next, refresh and expiry
 * handlers all re-send the favorite search with the current searchInfo lists and a page derived
 * from interestMgr.currPage, so they rely on Enter having run first. Exit clears the view and the
 * manager's page data before base.Exit.
 */
using System;
using System.Collections.Generic;

using MyClub;


/// <summary>
/// 내 클럽 경매 (관심목록) 씬
/// </summary>
public class MyClubAuctionInterestScene : MyClubSubScene, IScene
{
	public MyClubAuctionInterestScene( MyClubScene root, Type type, bool bRootScene, bool bBackScene ) : base( root, type, bRootScene, bBackScene ) { }

	public MyClubAuctionInterestSceneUI subSceneUI { get; private set; }

	public AuctionSearchInfo	searchInfo { get; private set; }	// 관심목록 경매 검색정보

	/// <summary>
	/// Read through the MyClubManager singleton on every access; the view class reads the same
	/// path, so both see the same page, goods and interest state.
	/// </summary>
	private AuctionInterest interestMgr
	{
		get { return Singleton<MyClubManager>.Inst.auctionMgr.interest; }
	}
	

	public override void Enter()
	{
		base.Enter();
		MainTopUI.Active(930824, null, null);

		// ActiveSubSceneUI can return null, which is why every later use of subSceneUI is guarded.
		subSceneUI = sceneUI.ActiveSubSceneUI<MyClubAuctionInterestSceneUI>(MyClubSceneUI.UIType.AuctionInterest);
		if (null != subSceneUI)
		{
			subSceneUI.Init();
			subSceneUI.onGoodsAction = OnGoodsAction;
			subSceneUI.onGoodsExpire = OnGoodsExpire;
			subSceneUI.onClickPrev = OnClickPrev;
			subSceneUI.onClickNext = OnClickNext;
			subSceneUI.onClickRefresh = Refresh_Timer;
			subSceneUI.onClickDetailPlayer = OnClickDetailPlayer;
			subSceneUI.onClickInterest = OnClickInterest;
			subSceneUI.onCardLongPress = OnCardLongPress;
			subSceneUI.onClickTab = OnClickSceneChange;

			// The view stays hidden until Apply sets it active and fills it.
			subSceneUI.SetActive(false);
		}

		// A new searchInfo on each Enter means no filter carries over from a previous visit.
		searchInfo = new AuctionSearchInfo();
		OnDefaultSearch();
		// The first request always asks for page 1, using the lists OnDefaultSearch just built.
		sceneProtocol.OnSend_R_AUCTION_FAVORITE_SEARCH(searchInfo.lstRes, 1, searchInfo.lstsellType);
	}

	public override void Exit()
	{
		if (null != subSceneUI)
			subSceneUI.Clear();
		subSceneUI = null;

		sceneUI.InactiveSubSceneUI<MyClubAuctionInterestSceneUI>(MyClubSceneUI.UIType.AuctionInterest);
		// The manager's page data is cleared on Exit so the next Enter does not start from stale
		// results.
		interestMgr.ClearPage();
		base.Exit();
	}

	/// <summary>
	/// Back and OnBack behave the same: both switch to the main menu sub-scene and report the back
	/// action as handled.
	/// </summary>
	public override bool Back()
	{
		scene.ChangeSubScene(Type.MainMenu);
		return true;
	}

	public bool OnBack()
	{
		scene.ChangeSubScene(Type.MainMenu);
		return true;
	}

	/// <summary>
	/// Always returns false, so this scene handles no move requests.
	/// </summary>
	public bool OnMove(int subScene, int subTab)
	{
		return false;
	}

	public void Apply()
	{
		if (null != subSceneUI)
		{
			subSceneUI.SetActive(true);
			subSceneUI.Apply();
		}
	}

	public void Refresh()
	{
		if (null != subSceneUI)
		{
			subSceneUI.Refresh();
		}
	}

	/// <summary>
	/// This is also the view's refresh-button handler: it updates the refresh button state, then
	/// re-requests the page the manager is currently on.
	/// </summary>
	public void Refresh_Timer()
	{
		if (null != subSceneUI)
		{
			subSceneUI.Refresh_Timer();
		}
		sceneProtocol.OnSend_R_AUCTION_FAVORITE_SEARCH(searchInfo.lstRes, interestMgr.currPage, searchInfo.lstsellType);
	}

	/***********************************************************************************************
	** 내부 함수
	***********************************************************************************************/
	/// <summary>기본 검색</summary>
	public void OnDefaultSearch()
	{
		// Clear runs before the loops append, so the lists are rebuilt on every call.
		searchInfo.Clear();
		// Adds sell types 0 and 1, so the default search covers both, giving the list {0, 1}.
		for (int i = 0; i < 2; ++i)
		{
			searchInfo.lstsellType.Add((byte)i);
		}
		// Copies the first currCount interest entries into the search and expects currCount not to
		// exceed lstInterest.Count.
		for (int i = 0; i < interestMgr.currCount; ++i)
		{
			searchInfo.lstRes.Add(interestMgr.lstInterest[i]);
		}
	}

	/// <summary>타이머 행동</summary>
	private void OnGoodsAction(MyClub.AuctionGoods goods)
	{
		// A goods timer action only sends that goods' tradeNo to ask for its latest info.
		sceneProtocol.OnSend_R_AUCTION_GOODS_INFO(goods.tradeNo);
	}

	/// <summary>타이머</summary>
	private void OnGoodsExpire(AuctionGoods goods)
	{
		// When a goods entry expires, the whole current page is requested again rather than
		// changed locally.
		sceneProtocol.OnSend_R_AUCTION_FAVORITE_SEARCH(searchInfo.lstRes, interestMgr.currPage, searchInfo.lstsellType);
	}

	/// <summary>관심 버튼</summary>
	private void OnClickInterest(PlayerBase pBase)
	{
		// OnInterestCheck gets the remove callback first and the add callback second; which one
		// runs is decided inside it.
		Utility.OnInterestCheck(pBase, (cardTID) =>
		{
			sceneProtocol.OnSend_R_AUCTION_FAVORITE_PLAYER_REMOVE(cardTID);
		}, 
		(cardTID) =>
		{
			sceneProtocol.OnSend_R_AUCTION_FAVORITE_PLAYER_ADD(cardTID);
		});
	}

	/// <summary>선수카드 오랜시간 터치</summary>
	private void OnCardLongPress(PlayerBase pBase)
	{
		if (null == pBase)
		{
			return;
		}
		// The shared static setInfo object is changed in place before Open, so fields set by other
		// callers are overwritten here.
		PlayerDetailBoxUI.SetInfo info = PlayerDetailBoxUI.setInfo;
		info.isMyPlayer = false;
		info.pBase = pBase;
		info.currType = PlayerDetailBoxUI.UIType.Stat;
		PlayerDetailBoxUI.Open(info);
	}

	/// <summary>이전 버튼</summary>
	private void OnClickPrev()
	{
		// The page is not bounds-checked here; the view disables Prev on the first page and Next
		// on the last page.
		sceneProtocol.OnSend_R_AUCTION_FAVORITE_SEARCH(searchInfo.lstRes, interestMgr.currPage - 1, searchInfo.lstsellType);
	}

	/// <summary>다음 버튼</summary>
	private void OnClickNext()
	{
		sceneProtocol.OnSend_R_AUCTION_FAVORITE_SEARCH(searchInfo.lstRes, interestMgr.currPage + 1, searchInfo.lstsellType);
	}

	/// <summary>상세 버튼</summary>
	private void OnClickDetailPlayer()
	{
		// GetSelCardTID gives 0 when no single card is selected.
		var ui = MyClubAuctionInterestBoxUI.Open(GetSelCardTID());
		if (null != ui)
		{
			ui.onClickCancel = OnClickRemove;
			ui.onClickSell = OnClickInterestSearch;
		}
	}

	/// <summary>관심선수 옥션</summary>
	private void OnClickInterestSearch(MyClub.AuctionSearchInfo info)
	{
		// After CopyTo with the box's info, the search is reissued from page 1 with this scene's
		// searchInfo lists.
		searchInfo.CopyTo(info);
		sceneProtocol.OnSend_R_AUCTION_FAVORITE_SEARCH(searchInfo.lstRes, 1, searchInfo.lstsellType);
	}

	/// <summary>삭제 버튼</summary>
	private void OnClickRemove(int cardTID)
	{
		sceneProtocol.OnSend_R_AUCTION_FAVORITE_PLAYER_REMOVE(cardTID);
	}

	/// <summary>탭 버튼</summary>
	private void OnClickSceneChange(MyClubSubScene.Type type)
	{
		scene.ChangeSubScene(type);
	}

	/// <summary>
	/// Returns lstRes[0] only when the search holds exactly one card and there is more than one
	/// interest entry. For example, lstRes {1234} with 3 interests gives 1234, the same with 1
	/// interest gives 0, and the default search over 3 interests gives 0.
	/// </summary>
	private int GetSelCardTID()
	{
		if (null == searchInfo)
		{
			return 0;
		}

		if (1 == searchInfo.lstRes.Count)
		{
			if (1 == interestMgr.lstInterest.Count)
			{
				return 0;
			}
			return searchInfo.lstRes[0];
		}

		return 0;
	}
}
