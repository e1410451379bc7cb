using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

using UnityEngine.UI.Extensions;

using Unit;

/// <summary>
/// AuctionSearchDetailListUI
/// 상세검색 리스트 화면 (무한스크롤 or LoopScroll 등으로 조정.)
/// </summary>
public class AuctionSearchDetailListUI : UIBase
{
	/// <summary>
	/// The highlighted entry sits this many cells below the top index that the loop scroll reports.
	/// </summary>
	private const int SCROLL_SELECT_OFFSET = 2;
	private const int LIMITED_MAX_ITEM_COUNT = 5;
	/// <summary>
	/// The loop scroll holds every item this many times so there are enough cells to wrap. With 7
	/// items it has 14 cells.
	/// </summary>
	private const int INFINITE_MULTIFLY_COUNT = 2;

	#region infinite_object
	[Header("Infinite")]
	[SerializeField]
	private GameObject infiniteScrollGroup = null;
	[SerializeField]
	private ScrollSnap infiniteScrollSnap = null;
	[SerializeField]
	private LoopScrollRect infiniteScrollRect = null;
	[SerializeField]
	private UnitLoopScrollUI infiniteLoopScrollUI = null;
	#endregion

	#region limited_object
	[Header("Limited")]
	[SerializeField]
	private GameObject limitedScrollGroup = null;
	[SerializeField]
	private VerticalScrollSnap limitedScrollSnap = null;
	[SerializeField]
	private ScrollRect limitedScrollRect = null;
	[SerializeField]
	private UnitScrollRectUI limitedScrollRectUI = null;
	#endregion

	[Header("Common")]
	[SerializeField]
	private Text text_HeadTitle = null;
	[SerializeField]
	private int headTitleStringID = 0;

	private ScrollType scrollType = ScrollType.Limit;

	private List<AuctionSearchDetailItemUI> detailItemUIList = null;
	private AuctionSearchDetailItemUI prevDetailItemUI = null;

	private Auction.Search.DetailListSetInfo setInfo;
	private int itemCount = 0;

	/// <summary>
	/// Last top index handled. Starting at -1 means the first callback at index 0 or above is never
	/// skipped.
	/// </summary>
	private int topIndex = - 1;

	/// <summary>
	/// 스크롤 변경이 끝났을 때
	/// </summary>
	public System.Action<long> onPageChangeEnd = null;

	/// <summary>
	/// 스크롤이 변경되었을 때
	/// </summary>
	public System.Action<long> onPageChanged = null;

	public int infiniteItemCount
	{
		get
		{
			return itemCount * INFINITE_MULTIFLY_COUNT;
		}
	}

	/// <summary>
	/// Init function
	/// </summary>
	public override void Init()
	{
		base.Init();
	}
	/// <summary>
	/// when start cell view completely, change ScrollSnap Page like center.
	/// </summary>
	public void OnStartFromScrollSnap()
	{
		// Top page itemCount - 2 puts cell itemCount, the first cell of the second copy, under the
		// highlight. With 7 items the page is 5 and the centred entry is item 0.
		infiniteScrollSnap.ChangePage(itemCount - SCROLL_SELECT_OFFSET);
	}

	/// <summary>
	/// 스크롤에 사용되는 리스트의 정보를 세팅받는다.
	/// </summary>
	/// <param name="setInfo"></param>
	public void Apply(Auction.Search.DetailListSetInfo setInfo)
	{
		this.setInfo = setInfo;

		itemCount = setInfo.lstItems.Count;
		
		// Up to five items use the plain snapping scroll, and six or more use the loop scroll. An
		// empty list takes the plain path and nothing gets highlighted.
		if (itemCount > LIMITED_MAX_ITEM_COUNT)
		{
			ApplyForInfinite();
		}
		else
		{
			ApplyForLimit();
		}

		UIUtil.SetText(text_HeadTitle, Manage.Utility.GetString(headTitleStringID));
	}

	/// <summary>
	/// Apply for infinite
	/// 무한 스크롤 세팅.
	/// </summary>
	private void ApplyForInfinite()
	{
		detailItemUIList = new List<AuctionSearchDetailItemUI>();
		detailItemUIList.Clear();

		// Applies the opening page again once the cell view has finished starting.
		infiniteScrollSnap.onStart = OnStartFromScrollSnap;
		limitedScrollRectUI.ScrollRectObject = infiniteScrollRect;

		// object on/off.
		UIUtil.SetActive(limitedScrollGroup, false);
		UIUtil.SetActive(infiniteScrollGroup, true);
		scrollType = ScrollType.Infinite;

		// apply
		if (null != infiniteLoopScrollUI)
		{
			// Cleared first so that calling Apply again does not stack a second handler.
			infiniteLoopScrollUI.onChangingItem.RemoveAllListeners();
			infiniteLoopScrollUI.onChangingItem.AddListener(OnPageChangedInInfiniteScroll);
		}

		if (null != infiniteLoopScrollUI)
		{
			List<UnitLoopScrollItem> itemList = infiniteLoopScrollUI.Apply(infiniteItemCount);

			for (int i = 0; i < INFINITE_MULTIFLY_COUNT; ++i)
			{
				for (int j = 0; j < itemCount; ++j)
				{
					// Cell i * itemCount + j shows item j, so both copies list the items in the
					// same order.
					UnitLoopScrollItem unitItem = itemList[(i * itemCount) + (j)];
					unitItem.Apply((i * itemCount) + (j));

					AuctionSearchDetailItemUI detailItem = unitItem as AuctionSearchDetailItemUI;

					detailItemUIList.Add(detailItem);

					// apply.
					if (null != detailItem)
					{
						detailItem.Apply(setInfo.lstItems[j]);
					}
				}
			}
		}

		infiniteScrollSnap.ChangePage(itemCount - SCROLL_SELECT_OFFSET);

		// Cell itemCount is the centred cell of the opening page set above.
		SetDetailItemColor(itemCount);
	}

	/// <summary>
	/// Apply for limit
	/// 무한 스크롤이 아닌 일반 스크롤.
	/// </summary>
	private void ApplyForLimit()
	{
		// refresh only color for selected item.
		if (null != limitedScrollSnap &&
			scrollType == ScrollType.Limit &&
			null != detailItemUIList && detailItemUIList.Count > 0 &&
			detailItemUIList.Count == itemCount &&
			limitedScrollSnap.CurrentPage == itemCount - 1)
		{
			// When the list is already built and resting on the first item's page, only the
			// node contents and highlight are refreshed and the nodes are kept.
			for (int i = 0; i < itemCount; i++)
			{
				if (null != detailItemUIList[i])
				{
					detailItemUIList[i].Apply(setInfo.lstItems[itemCount - i - 1]);
				}
			}
			SetDetailItemColor(itemCount - 1);
			return;
		}

		detailItemUIList = new List<AuctionSearchDetailItemUI>();
		detailItemUIList.Clear();

		limitedScrollRectUI.ScrollRectObject = limitedScrollRect;

		// remove objects.
		if (null != limitedScrollRectUI)
		{
			limitedScrollRectUI.Init();
			limitedScrollRectUI.RemoveAll();
		}

		// 모든 노드를 삭제.
		GameObject[] gos;
		limitedScrollSnap.RemoveAllChildren(out gos);

		// 모든 Node들을 Destroy시켜줌. (Remove가 Destroy해주지 않아 직접 호출.)
		foreach (GameObject go in gos)
		{
			GameObject.Destroy(go);
		}

		// object on/off.
		UIUtil.SetActive(infiniteScrollGroup, false);
		UIUtil.SetActive(limitedScrollGroup, true);
		scrollType = ScrollType.Limit;

		// 노드 생성.
		int startPage = 0;
		{
			for (int i = 0; i < setInfo.lstItems.Count; i++)
			{
				// Node i shows item itemCount - 1 - i, so with 4 items node 3 shows item 0.
				AuctionSearchDetailItemUI detailItem = limitedScrollRectUI.AddItem<AuctionSearchDetailItemUI>();
				if (detailItem != null)
				{
					// 현재 포지션의 index를 구하면서 상하 반전.
					detailItem.Apply(setInfo.lstItems[itemCount - i - 1]);
				}

				detailItemUIList.Add(detailItem);
			}

			// The last page holds item 0, so the list opens on the first item.
			startPage = itemCount - 1;

			// The snap is set up on that page, with the page listener and highlight applied.
			if (null != limitedScrollSnap)
			{
				limitedScrollSnap.StartingScreen = startPage;

				limitedScrollSnap.Initialize();
				limitedScrollSnap.OnSelectionPageChangedEvent.RemoveListener(OnPageChangedInLimitedScroll);
				limitedScrollSnap.OnSelectionPageChangedEvent.AddListener(OnPageChangedInLimitedScroll);
				limitedScrollSnap.UpdateLayout();
				limitedScrollSnap.GoToScreen(startPage);

				SetDetailItemColor(startPage);
			}
		}
	}

	/// <summary>
	/// when infinite listview was changed, 
	/// </summary>
	public void OnPageChangedInInfiniteScroll(int index)
	{
		// Only a change of top index notifies and recolors.
		if (topIndex == index)
		{
			return;
		}

		topIndex = index;

		// offset 2 + index
		int currIndex = index + SCROLL_SELECT_OFFSET;

		// calc minus start
		if (currIndex < 0)
		{
			// A negative index wraps by one item count. With 7 items, top index -3 gives -1 and
			// then 6.
			currIndex = itemCount + currIndex;
		}

		if (null != onPageChanged)
		{
			// The ID uses the item position in the data, while the highlight uses the cell
			// position across both copies. With 7 items, currIndex 9 reports item 2 and highlights
			// cell 9.
			onPageChanged.Invoke(setInfo.lstItems[currIndex % itemCount].ID);
		}

		SetDetailItemColor(currIndex % infiniteItemCount);
	}

	/// <summary>
	/// when limited listview was changed, 
	/// </summary>
	public void OnPageChangedInLimitedScroll(int currPage)
	{
		// reverse list.
		int index = itemCount - 1 - currPage;

		if (null != onPageChanged)
		{
			// Page p shows item itemCount - 1 - p because the nodes were added in reverse. The
			// highlight index is the page itself.
			onPageChanged.Invoke(setInfo.lstItems[index].ID);
		}

		SetDetailItemColor(currPage);
	}

	private void SetDetailItemColor(int index)
	{
		// Nothing to highlight on an empty or unbuilt list.
		if (null == detailItemUIList || detailItemUIList.Count <= 0)
		{
			return;
		}

		// 이전 노드 색상 제거.
		if (null != prevDetailItemUI)
		{
			// Only one node is highlighted at a time, so the previous one is cleared before the
			// new one is set.
			prevDetailItemUI.ApplyColor(false);
		}

		// 신규 노드 색상 적용.
		if (null != detailItemUIList[index])
		{
			detailItemUIList[index].ApplyColor(true);
		}

		prevDetailItemUI = detailItemUIList[index];
	}

	#region ENUM
	/// <summary>
	/// ScrollType
	/// </summary>
	public enum ScrollType
	{
		/// <summary>
		/// 5개 이하 제어.
		/// </summary>
		Limit = 0,

		/// <summary>
		/// 6개 이상에서 무한 제어.
		/// </summary>
		Infinite,
	}
	#endregion
}
