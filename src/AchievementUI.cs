/*
 * Shows achievements in three levels: a paged strip of root buttons, a scroll list of branches for
 * the selected root, and a scroll list of items for the selected branch. Every slot UI is created
 * once in Init at fixed counts and later re-filled and shown or hidden. A selection flows down
 * SelectRoot, UpdateRoot, SelectBranch, UpdateBranch and UpdateItem, sharing rootIndex,
 * branchIndex, prevRootUI and prevBranchUI. FocusCategory only stores target indexes and scroll
 * flags, which the next Refresh applies.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Unit;
using UnityEngine;
using UnityEngine.UI;

public class AchievementUI : MissionUI
{
	/// <summary>
	/// Values are used as bit flags: LockScrollPosition is 1 and Focusing is 2, so FocusCategory's
	/// combination is 3 and each flag is tested with a bitwise AND.
	/// </summary>
	private enum ScrollUpdateOption
	{
		None,
		LockScrollPosition,
		Focusing,
	}

	/// <summary>
	/// Number of root slots per page and the divisor for page and slot arithmetic, so it must be
	/// above zero.
	/// </summary>
	[SerializeField]
	private int rootDisplayCount;

	[SerializeField]
	private GameObject group_rootParent;

	[SerializeField]
	private AchievementRootUI achievementRootUIPrefab;

	[SerializeField]
	private Button button_RootPagePrev;

	[SerializeField]
	private Button button_RootPageNext;

	[SerializeField]
	private Text text_TotalCompleteCount;

	[SerializeField]
	private Text text_clearCount;

	/// <summary>
	/// UpdateItem uses entries 0 and 1 alternately for uncleared rows and entry 2 for cleared rows,
	/// so at least three are needed.
	/// </summary>
	[SerializeField]
	private Sprite[] sprite_ItemUIBgs;

	[SerializeField]
	private RectTransform contents_Branch;

	[SerializeField]
	private RectTransform contents_Item;

	[SerializeField]
	private UnitScrollRectUI branchScrollRectUI;

	[SerializeField]
	private UnitScrollRectUI itemScrollRectUI;

	private AchievementRootUI[] rootUIs;

	private AchievementBranchUI[] branchUIs;

	private AchievementItemUI[] itemUIs;

	/// <summary>
	/// SelectRoot compares against this to skip reselecting, and because slots are reused on every
	/// page it must be cleared when the page changes.
	/// </summary>
	private AchievementRootUI prevRootUI;

	private AchievementBranchUI prevBranchUI;

	private Achievement.Root currentRoot;

	private Achievement.Branch currentBranch;

	private List<Achievement.Item> currentItemList;

	private List<Achievement.Branch> lstDisplayBranch;

	private List<Achievement.Item> lstDisplayItem;

	private int rootIndex;

	private int branchIndex;

	private int itemIndex;

	private int rootPage;

	private AchievementUI.ScrollUpdateOption updateOption;

	private Achievement achievement
	{
		get
		{
			return Singleton<MissionManager>.Inst.achievement;
		}
	}

	public override void Init()
	{
		base.Init();
		this.InitRootUIs();
		this.InitBranchUIs();
		this.InitItemUIs();

		UIUtil.SetText(this.text_TotalCompleteCount, Manage.Utility.GetStringFormat(990957, new object[]
		{
		    string.Empty,
			string.Empty
		}));

		UIUtil.SetText(this.text_clearCount, Manage.Utility.GetStringFormat(990956, new object[]
		{
			string.Empty
		}));
	}

	private void InitRootUIs()
	{
		this.rootUIs = new AchievementRootUI[this.rootDisplayCount];
		for (int i = 0; i < this.rootDisplayCount; i++)
		{
			this.rootUIs[i] = UIBase.MakeUI<AchievementRootUI>(this.group_rootParent, new UIResc("Mission", "Achievement", "AchievementRootUI", this.achievementRootUIPrefab), true, false);
			if (null != this.rootUIs[i])
			{
				this.rootUIs[i].Init();
				UIUtil.SetActive(this.rootUIs[i], false);
			}
		}
	}

	private void InitBranchUIs()
	{
		// UpdateBranch indexes branchUIs by branch position, so no root's branch count may exceed
		// this value.
		int maxBranchCount = Singleton<AchievementCategoryTBL>.Inst.branchMaxPerRoot;
		this.branchUIs = new AchievementBranchUI[maxBranchCount];
		if (null != this.branchScrollRectUI)
		{
			this.branchScrollRectUI.Init();
			for (int i = 0; i < maxBranchCount; i++)
			{
				this.branchUIs[i] = this.branchScrollRectUI.AddItem<AchievementBranchUI>();
				if (null != this.branchUIs[i])
				{
					this.branchUIs[i].Init();
					UIUtil.SetActive(this.branchUIs[i], false);
				}
			}
		}
	}

	private void InitItemUIs()
	{
		// UpdateItem indexes itemUIs by item position, so no branch may hold more items than this
		// value.
		int maxItemCount = Singleton<AchievementTBL>.Inst.countMaxPerCategory;
		this.itemUIs = new AchievementItemUI[maxItemCount];
		if (null != this.itemScrollRectUI)
		{
			this.itemScrollRectUI.Init();
			for (int i = 0; i < maxItemCount; i++)
			{
				this.itemUIs[i] = this.itemScrollRectUI.AddItem<AchievementItemUI>();
				if (null != this.itemUIs[i])
				{
					this.itemUIs[i].Init();
					UIUtil.SetActive(this.itemUIs[i], false);
				}
			}
		}
	}

	public override void Apply()
	{
		// Opening the tab starts at the first root and branch; clearing the previous highlights
		// first lets SelectRoot's same-slot check pass.
		this.rootIndex = 0;
		this.branchIndex = 0;
		this.currentBranch = null;
		this.currentRoot = null;
		this.ResetPrevRootUI();
		this.ResetPrevBranchUI();
		this.SelectRoot(this.rootIndex, this.branchIndex, AchievementUI.ScrollUpdateOption.None);

		Singleton<DataGlobalProtocol>.Inst.OnSend_R_MISSION_ACHIEVEMENT_INFO();

	}

	public override void Refresh()
	{
		Debug.Log("리프레시 호출");
		base.Apply();
	    var currentCount = 0;
	    var cPlatinumCount = 0;
	    var cBronzeCount = 0;
        // GetItemCount returns the three counts through out parameters; platinum and current fill
        // the two placeholders of the total label, and bronze fills the clear label.
        achievement.GetItemCount(out currentCount, out cBronzeCount, out cPlatinumCount);

        UIUtil.SetText(this.text_TotalCompleteCount, Manage.Utility.GetStringFormat(990957, new object[]
	    {
	        cPlatinumCount,
	        currentCount
	    }));
	    UIUtil.SetText(this.text_clearCount, Manage.Utility.GetStringFormat(990956, new object[]
	    {
	        cBronzeCount
	    }));
        // Clearing the selection and highlights makes SelectRoot rebuild at the stored indexes
        // instead of returning early, and updateOption carries any focus set by FocusCategory.
        this.currentBranch = null;
		this.currentRoot = null;
		this.ResetPrevRootUI();
		this.ResetPrevBranchUI();
		this.SelectRoot(this.rootIndex, this.branchIndex, this.updateOption);
	}

	public void ApplyRootPageButtons()
	{
		// With rootDisplayCount 4, index 3 is on the first page, so Prev is disabled; Next is
		// disabled when the index is on the last page.
		bool isFirstPage = this.rootIndex < this.rootDisplayCount;
		// With 10 roots and 4 slots, index 5 gives (1+1)*4 = 8, below 10, so Next stays enabled;
		// index 9 gives 12, so Next is disabled.
		bool isLastPage = (this.rootIndex / this.rootDisplayCount + 1) * this.rootDisplayCount >= this.achievement.lstRoot.Count;
		UIUtil.SetButtonEnabled(this.button_RootPagePrev, !isFirstPage);
		UIUtil.SetButtonEnabled(this.button_RootPageNext, !isLastPage);
	}

	private void SelectRoot(int rootIndex, int branchIndex = 0, AchievementUI.ScrollUpdateOption updateOption = AchievementUI.ScrollUpdateOption.None)
	{
		// An index outside lstRoot changes nothing, which is also the case after
		// FindCategoryIndexFromItem finds no match.
		if (!Manage.Utility.IsVaildListItem<Achievement.Root>(this.achievement.lstRoot, rootIndex))
		{
			return;
		}
		this.currentRoot = this.achievement.lstRoot[rootIndex];
		int rootUIIndexFromRootIndex = this.GetRootUIIndexFromRootIndex(rootIndex);
		// Slots repeat on every page, so this test also matches the same slot position on another
		// page; MovePage, Apply and Refresh clear prevRootUI first so their switch still happens.
		// currentRoot is already updated at this point.
		if (this.rootUIs[rootUIIndexFromRootIndex] == this.prevRootUI)
		{
			return;
		}
		if (null != this.contents_Branch)
		{
			this.contents_Branch.anchoredPosition = Vector2.zero;
		}

		if (null != this.prevBranchUI)
		{
			this.prevBranchUI.Select(false);
		}


		// Clearing this lets SelectBranch highlight the new root's branch even when it uses the
		// same slot as before.
		this.prevBranchUI = null;

		if (null != this.prevRootUI)
		{
			this.prevRootUI.Select(false);
		}
		this.rootUIs[rootUIIndexFromRootIndex].Select(true);
		this.prevRootUI = this.rootUIs[rootUIIndexFromRootIndex];

		this.UpdateRoot(rootIndex, branchIndex);
		this.ApplyRootPageButtons();
	}

	private void SelectBranch(int branchIndex)
	{
		this.branchIndex = branchIndex;
		if (this.currentRoot == null)
		{
			return;
		}
		if (Manage.Utility.IsVaildListItem<Achievement.Branch>(this.currentRoot.lstBranch, branchIndex))
		{
			this.currentBranch = this.currentRoot.lstBranch[branchIndex];
			// Clicking the branch that is already highlighted returns here without refreshing the
			// item list.
			if (this.branchUIs[branchIndex] == this.prevBranchUI)
			{
				return;
			}
			if (null != this.prevBranchUI)
			{
				this.prevBranchUI.Select(false);
			}
			this.branchUIs[branchIndex].Select(true);
			this.prevBranchUI = this.branchUIs[branchIndex];
		}
		else
		{
			// An invalid index leaves no branch selected, so UpdateBranch passes null and
			// UpdateItem hides all item slots.
			this.currentBranch = null;
		}
		this.UpdateBranch(this.currentRoot.lstBranch);
	}

	private void UpdateRoot(int index, int branchIndex = 0)
	{
		List<Achievement.Root> lstRoot = this.achievement.lstRoot;
		this.rootIndex = index;
		// With 4 slots, index 6 gives page 1 and first index 4, so slots 0 to 3 show roots 4 to 7,
		// stopping early if the list ends.
		this.rootPage = this.rootIndex / this.rootDisplayCount;
		int firstRootIndex = this.rootPage * this.rootDisplayCount;
		int i = 0;
		while (i < this.rootDisplayCount)
		{
			int slotRootIndex = firstRootIndex + i;
			if (slotRootIndex >= lstRoot.Count)
			{
				break;
			}
			if (null != this.rootUIs[i])
			{
				AchievementRootUI.SetInfo setInfo = default(AchievementRootUI.SetInfo);
				setInfo.index = slotRootIndex;
				setInfo.onClickRoot = new Action<int>(this.OnClickRoot);
				setInfo.root = lstRoot[slotRootIndex];
				this.rootUIs[i].Apply(setInfo);
				UIUtil.SetActive(this.rootUIs[i], true);
			}
			i++;
		}
		// rootUIs has rootDisplayCount entries, so this runs only when roots span more than one
		// page; with a single page the unused slots keep the inactive state set in InitRootUIs.
		if (lstRoot.Count > this.rootUIs.Length)
		{
			while (i < this.rootDisplayCount)
			{
				if (null != this.rootUIs[i])
				{
					UIUtil.SetActive(this.rootUIs[i], false);
				}
				i++;
			}
		}
		this.SelectBranch(branchIndex);
	}

	private void UpdateBranch(List<Achievement.Branch> lstBranch)
	{
		int i = 0;
		while (i < lstBranch.Count)
		{
			if (null != this.branchUIs[i])
			{
				AchievementBranchUI.SetInfo setInfo = default(AchievementBranchUI.SetInfo);
				setInfo.index = i;
				setInfo.onClickBranch = new Action<int>(this.OnClickBranch);
				setInfo.branch = lstBranch[i];
				this.branchUIs[i].Apply(setInfo);
				this.branchUIs[i].Apply(setInfo);
				UIUtil.SetActive(this.branchUIs[i], true);
			}
			i++;
		}
		while (i < this.branchUIs.Length)
		{
			UIUtil.SetActive(this.branchUIs[i], false);
			i++;
		}
		this.currentItemList = ((this.currentBranch == null) ? null : this.currentBranch.lstItem);
		// Focusing scrolls the branch list so the selected branch's row comes into view, using the
		// height of itemObject's RectTransform as the row height.
		if ((this.updateOption & AchievementUI.ScrollUpdateOption.Focusing) == AchievementUI.ScrollUpdateOption.Focusing)
		{
			RectTransform viewport = this.branchScrollRectUI.scrollRect.viewport;
			RectTransform content = this.branchScrollRectUI.scrollRect.content;
			RectTransform itemRect = this.branchScrollRectUI.itemObject.GetComponent<RectTransform>();
			this.ForceScrollPosition(viewport, content, itemRect, this.branchIndex);
		}
		this.UpdateItem(this.currentItemList);
	}

	private void UpdateItem(List<Achievement.Item> lstItem)
	{
		int i = 0;

		if (lstItem != null)
		{
			// orderby sorts a new list by the state enum's order and keeps the original order
			// among equal states, so the branch's own list is not reordered.
			var info = from item in lstItem orderby item.state select item;
			lstItem = info.ToList();
			int unclearedRow = 0;
			while (i < lstItem.Count)
			{
				if (null != this.itemUIs[i])
				{
					AchievementItemUI.SetInfo setInfo = default(AchievementItemUI.SetInfo);
					setInfo.index = i;
					Sprite sprite = null;
					if (lstItem[i].state == MissionItem.State.Clear)
					{
						sprite = this.sprite_ItemUIBgs[2];
					}
					else
					{
						// Only uncleared rows advance unclearedRow, so their backgrounds alternate
						// 0, 1, 0, 1 with no gaps left by cleared rows.
						sprite = this.sprite_ItemUIBgs[unclearedRow % 2];
						unclearedRow++;
					}
					setInfo.sprite_Bg = sprite;
					setInfo.onUpdateScroll = new Action<Vector2>(this.OnUpdateScroll);
					setInfo.onComplete = new Action<Achievement.Item>(this.OnComplete);
					setInfo.onMove = new Action<int>(this.OnMove);
					setInfo.item = lstItem[i];
					this.itemUIs[i].Apply(setInfo);
					UIUtil.SetActive(this.itemUIs[i], true);
				}
				i++;
			}
		}
		while (i < this.itemUIs.Length)
		{
			UIUtil.SetActive(this.itemUIs[i], false);
			i++;
		}
		// Without LockScrollPosition the item list returns to the top; with it the position is
		// kept unless Focusing also asks to scroll to itemIndex.
		if ((this.updateOption & AchievementUI.ScrollUpdateOption.LockScrollPosition) != AchievementUI.ScrollUpdateOption.LockScrollPosition && null != this.contents_Item)
		{
			this.contents_Item.anchoredPosition = Vector2.zero;
		}
		else if ((this.updateOption & AchievementUI.ScrollUpdateOption.Focusing) == AchievementUI.ScrollUpdateOption.Focusing)
		{
			RectTransform viewport = this.itemScrollRectUI.scrollRect.viewport;
			RectTransform content = this.itemScrollRectUI.scrollRect.content;
			RectTransform itemRect = this.itemScrollRectUI.itemObject.GetComponent<RectTransform>();
			this.ForceScrollPosition(viewport, content, itemRect, this.itemIndex);
		}
	}

	private int GetRootUIIndexFromRootIndex(int rootIndex)
	{
		return rootIndex % this.rootDisplayCount;
	}

	private int GetRootIndexFromRootPage(int rootPage)
	{
		return rootPage * this.rootDisplayCount;
	}

	private void ResetPrevRootUI()
	{
		if (null != this.prevRootUI)
		{
			this.prevRootUI.Select(false);
			this.prevRootUI = null;
		}
	}

	private void ResetPrevBranchUI()
	{
		if (null != this.prevBranchUI)
		{
			this.prevBranchUI.Select(false);
			this.prevBranchUI = null;
		}
	}

	private void MovePage(int page)
	{
		this.ResetPrevRootUI();
		// From page 1 with 4 slots, Next targets root 8 and Prev targets root 0, the first root of
		// each page; an index past either end makes SelectRoot return, so this relies on
		// ApplyRootPageButtons disabling the buttons at the ends.
		this.SelectRoot(this.GetRootIndexFromRootPage(this.rootPage) + this.rootDisplayCount * page, 0, AchievementUI.ScrollUpdateOption.None);
	}

	public void FocusCategory(Achievement.Item item)
	{
		int foundRootIndex;
		int foundBranchIndex;
		int foundItemIndex;
		// Records where the item lives and sets LockScrollPosition plus Focusing; nothing is
		// redrawn until the next Refresh reads these fields.
		this.FindCategoryIndexFromItem(item, out foundRootIndex, out foundBranchIndex, out foundItemIndex);
		this.rootIndex = foundRootIndex;
		this.branchIndex = foundBranchIndex;
		this.itemIndex = foundItemIndex;
		this.updateOption = AchievementUI.ScrollUpdateOption.LockScrollPosition | AchievementUI.ScrollUpdateOption.Focusing;
	}

	public void FindCategoryIndexFromItem(Achievement.Item item, out int rootIndex, out int branchIndex, out int itemIndex)
	{
		List<Achievement.Root> lstRoot = this.achievement.lstRoot;
		rootIndex = 0;
		branchIndex = 0;
		itemIndex = 0;
		// Searches roots, branches and items in order, comparing by reference, and returns on the
		// first match with its three indexes. If nothing matches, the loops end with rootIndex
		// equal to the root count and the other two at zero.
		while (rootIndex < lstRoot.Count)
		{
			List<Achievement.Branch> lstBranch = lstRoot[rootIndex].lstBranch;
			while (branchIndex < lstBranch.Count)
			{
				List<Achievement.Item> lstItem = lstBranch[branchIndex].lstItem;
				while (itemIndex < lstItem.Count)
				{
					if (item == lstItem[itemIndex])
					{
						return;
					}
					itemIndex++;
				}
				itemIndex = 0;
				branchIndex++;
			}
			branchIndex = 0;
			rootIndex++;
		}
	}

	public void ForceScrollPosition(RectTransform viewport, RectTransform content, RectTransform item, int index)
	{
		// A forced layout pass first makes the sizes include slots activated in this update.
		Canvas.ForceUpdateCanvases();
		Vector2 sizeDelta = content.sizeDelta;
		// Example: with content 1000 high, a viewport of 400 and rows of 100, index 5 scrolls to
		// 500, while index 8 would need 800 and is clamped to 600, the furthest the content can
		// move.
		float maxScroll = sizeDelta.y - viewport.sizeDelta.y;
		if (item.sizeDelta.y * (float)index > maxScroll)
		{
			content.anchoredPosition = new Vector2(content.anchoredPosition.x, maxScroll);
		}
		else
		{
			content.anchoredPosition = new Vector2(content.anchoredPosition.x, item.sizeDelta.y * (float)index);
		}
	}

	public void OnClickPrevPage()
	{
		this.MovePage(-1);
	}

	public void OnClickNextPage()
	{
		this.MovePage(1);
	}

	public void OnClickRoot(int index)
	{
		this.updateOption = AchievementUI.ScrollUpdateOption.None;
		this.SelectRoot(index, 0, AchievementUI.ScrollUpdateOption.None);
	}

	public void OnClickBranch(int index)
	{
		this.updateOption = AchievementUI.ScrollUpdateOption.None;
		this.SelectBranch(index);
	}

	public void OnComplete(Achievement.Item item)
	{
		if (item == null)
		{
			return;
		}
		// The reward request names one achievement by its table group and step, wrapped in a
		// one-entry list.
		Achievement.RewardSerialize rewardSerialize = new Achievement.RewardSerialize();
		Achievement.RewardSerialize.AchievementInfo achievementInfo = new Achievement.RewardSerialize.AchievementInfo();
		achievementInfo.group = item.tblData.group;
		achievementInfo.step = item.step;
		rewardSerialize.lstAchievementInfo = new List<Achievement.RewardSerialize.AchievementInfo>();
		rewardSerialize.lstAchievementInfo.Add(achievementInfo);
		Singleton<DataGlobalProtocol>.Inst.OnSend_R_MISSION_ACHIEVEMENT_REWARD(rewardSerialize);
	}

	public void OnMove(int linkType)
	{
		AppMove.Action(linkType);
	}

	public void OnUpdateScroll(Vector2 position)
	{
		if (null != this.itemScrollRectUI)
		{
			Canvas.ForceUpdateCanvases();
			// When y lies more than a viewport height below zero, the content moves up by the
			// overflow: a viewport of 400 and y of -450 give -50, which raises
			// content.anchoredPosition.y by 50.
			if (position.y < -this.itemScrollRectUI.scrollRect.viewport.sizeDelta.y)
			{
				float y = position.y + this.itemScrollRectUI.scrollRect.viewport.sizeDelta.y;
				this.itemScrollRectUI.scrollRect.content.anchoredPosition = new Vector2(this.itemScrollRectUI.scrollRect.content.anchoredPosition.x, this.itemScrollRectUI.scrollRect.content.anchoredPosition.y - y);
			}
		}
	}

	protected override void ApplyString()
	{
	}
}
