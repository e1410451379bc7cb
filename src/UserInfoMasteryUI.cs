/*
 * Drives a paged mastery screen. Init builds a fixed pool of five slot views in the scroll rect
 * and loads the step rows for the starting mastery type. Apply resets to page zero and fills the
 * slots, and the Prev/Next, tab and reset handlers drive later changes. The slot-info list,
 * current page and max page are shared state: GetSlotSetInfoList recomputes maxPage each time it
 * runs, so a tab change must reload the list before ApplySlotUIs and RefreshDisplay read the page
 * bounds. Each filled slot info gets OnActiveDescription as its callback, so long-press tooltips
 * from unit views come back here to be shown and positioned.
 */
using Manage;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UserInfoMasteryUI : UIBase
{
	/// <summary>
	/// Size of the slot pool and the number of step rows shown per page; page p shows rows p*5
	/// through p*5+4.
	/// </summary>
	const int ITEM_COUNT = 5;

	[SerializeField]
	Unit.UnitStringUI				unitStringUI;
	[SerializeField]
	private Unit.UnitScrollRectUI	unitScrollRectUI;

	[SerializeField]
	private RectTransform		contents;
	
	[SerializeField]
	private ToggleEx[] toggles;

	[SerializeField]
	private Text	text_LevelUpPoint;
	[SerializeField]
	private Button	button_Prev;
	[SerializeField]
	private Button	button_Next;
	[SerializeField]
	private Button	button_Reset;

	[SerializeField]
	private Sprite[] sprite_Heads;

	[SerializeField]
	private GameObject content;

	[SerializeField]
	private HorizontalLayoutGroup	horizontalLayoutGroup;
	[Header("Mastery Description Tooltip")]
	[SerializeField]
	private GameObject		image_MasteryDescBackground;
	[SerializeField]
	private GameObject		go_AttributeDescrpition;
	[SerializeField]
	private Text			text_MasteryTitle;
	[SerializeField]
	private Text			text_MasteryList;
	[SerializeField]
	private RectTransform	rc_AttributeDescrpition;

	[SerializeField] private Gong.UI.UISprite				uiSprite_ChallengeSample;

	/// <summary>
	/// Pool of slot views created once in Init and reused by ApplySlotUIs for every page and tab.
	/// </summary>
	private UserInfoMasterySlotUI[]						masterySlotUIs;
	private List<UserInfoMasterySlotUI.SetInfo>			lstSlotInfo;

	private Mastery.Type		currentMasteryType;
	private int					currentPage;
	/// <summary>
	/// Zero-based index of the last page; for example, 12 rows give (12-1)/5 = 2, which means three
	/// pages. SetPage keeps currentPage within 0..maxPage.
	/// </summary>
	private int					maxPage;
	private User.MasteryManager	masteryMgr;

	/// <summary>
	/// True only while the tooltip object exists and is active; unit views check this so a tap is
	/// ignored while a description is open.
	/// </summary>
	public bool isEnabledDescription
	{
		get
		{
			bool value = true;
			return (null != go_AttributeDescrpition) && (value == go_AttributeDescrpition.activeSelf);
		}
	}

	public override void Init()
	{
		base.Init();


		if (null != unitStringUI)
		{
			unitStringUI.Apply();
		}

		currentMasteryType	= Mastery.Type.MyClub;
		// The manager is cached here for the later point, reset and level-up lookups.
		masteryMgr			= Singleton<UserInfo>.Inst.masteryMgr;
		
		if( null != unitScrollRectUI )
		{
			unitScrollRectUI.Init();

			// Slots are created only when the scroll rect is assigned; otherwise masterySlotUIs
			// stays null and ApplySlotUIs returns early.
			masterySlotUIs = new UserInfoMasterySlotUI[ITEM_COUNT];
			for (int i = 0; i < ITEM_COUNT; ++i)
			{
				masterySlotUIs[i]					= unitScrollRectUI.AddItem<UserInfoMasterySlotUI>();
				// Each slot gets z = -i, which changes only its depth; x and y keep their layout
				// position.
				masterySlotUIs[i].rectTransform.localPosition	= new Vector3(masterySlotUIs[i].rectTransform.localPosition.x, masterySlotUIs[i].rectTransform.localPosition.y, -i);
			}
		}

		// Loading the list here also sets maxPage before the first page is drawn.
		lstSlotInfo = GetSlotSetInfoList(currentMasteryType);
	}

	public override bool Shuts()
	{
		SetActive(false);

		return true;
	}


	public void Apply()
	{
		// 도전 과제 UI 를 비활성화한다 . 
		UIUtil.SetActive( uiSprite_ChallengeSample, false );
		// Any open tooltip is hidden whenever the screen is reapplied.
		UIUtil.SetActive(go_AttributeDescrpition, false);

		ApplyPage();
		ApplySlotUIs(lstSlotInfo, currentPage);

		Singleton<DataGlobalProtocol>.Inst.OnSend_R_ACCOUNT_PLAYBOARD_MASTERY(0);
	}


	/// <summary>
	/// Turns every toggle off and then turns the first one on, so only that toggle ends up on. It
	/// also resets the page to zero without touching currentMasteryType or the loaded list.
	/// </summary>
	private void ApplyPage()
	{
		foreach(ToggleEx toggle in toggles)
		{
			if (null != toggle)
			{
				toggle.isOn = false;
			}
		}
		if (null != toggles && 0 < toggles.Length && null != toggles[0])
		{
			toggles[0].isOn = true;
		}

		currentPage	= 0;
	}

	/// <summary>
	/// Fills the pool for one page. Views are walked in reverse: row i of the page goes to view
	/// Length-1-i, so the first row lands in the last view. isMaxPage compares currentPage, not
	/// page, so callers set currentPage before calling.
	/// </summary>
	private void ApplySlotUIs(List<UserInfoMasterySlotUI.SetInfo> lstSetInfo, int page)
	{
		if (null == lstSetInfo || 0 > lstSetInfo.Count || null == masterySlotUIs || null == contents)
		{
			return;
		}
		
		for (int i = 0; i != masterySlotUIs.Length; ++i)
		{
			if (null == masterySlotUIs[i])
			{
				continue;
			}

			// remainCount reduces to i because page*ITEM_COUNT is a multiple of five. The hide
			// test therefore reads: not the first row, a row count that is not a multiple of five,
			// and i at or past the leftover count. For example, 12 rows leave 2 on the last page,
			// so views for i = 2..4 are hidden. An empty list hides every view.
			int maxCount    = page * ITEM_COUNT + i;
			var isMaxPage   = (currentPage == maxPage);
			var remainCount = maxCount % ITEM_COUNT;
			var maxRemain   = (lstSetInfo.Count) % ITEM_COUNT;
			var isCurrentPageIsMaxPage = (remainCount != 0 && maxRemain != 0 && i >= maxRemain) == true || lstSetInfo.Count == 0;;


			if (isMaxPage == true && isCurrentPageIsMaxPage == true)
			{
				UIUtil.SetActive(masterySlotUIs[masterySlotUIs.Length - 1 - i], false);
				continue;
			}

			UIUtil.SetActive(masterySlotUIs[masterySlotUIs.Length - 1 - i], true);

            // Guards the list index; a view left active here without a row keeps whatever content
            // it last had.
            int index = page * ITEM_COUNT + i;
            if (index >= lstSetInfo.Count)
            {
                continue;
            }

            // The callback is set on the shared info before Apply, so unit views inside the slot
            // can report long presses back to OnActiveDescription.
            lstSetInfo[index].onActiveDescription = OnActiveDescription;
            masterySlotUIs[masterySlotUIs.Length - 1 - i].Apply(lstSetInfo[index]);
		}

		// The scroll content snaps back to the origin after each fill.
		contents.anchoredPosition = new Vector2(0f, 0f);
	}


	/// <summary>
	/// Redraws the slot contents and the point, paging and reset controls for the current type
	/// without rebuilding the list.
	/// </summary>
	public void Refresh()
	{
		RefreshSlots();
		RefreshDisplay(currentMasteryType);
	}

	private void RefreshDisplay(Mastery.Type type)
	{
		// Prev is enabled only above page 0, and Next only below maxPage.
		UIUtil.SetText		(text_LevelUpPoint,			masteryMgr.GetCore(currentMasteryType).remainPoint);
		UIUtil.SetButtonEnabled(button_Prev,			0 < currentPage);
		UIUtil.SetButtonEnabled(button_Next,			currentPage < maxPage);
		UIUtil.SetButtonEnabled(button_Reset,			masteryMgr.GetCore(currentMasteryType).IsPossibleReset());
	}
	
	private void RefreshSlots()
	{
		for (int i = 0; i < masterySlotUIs.Length; ++i)
		{
			if( null != masterySlotUIs[i] )
				masterySlotUIs[i].Refresh();
		}
	}

	/// <summary>
	/// Refreshes only the first slot that owns a unit view with this id, passing that slot's lock
	/// state; the loop stops at the first match.
	/// </summary>
	private void RefreshUnit(int masteryTID)
	{
		for (int i = 0; i < masterySlotUIs.Length; ++i)
		{
			if (null != masterySlotUIs[i])
			{
				UserInfoMasteryUnitUI masteryUnitUI = masterySlotUIs[i].GetUnitUI(masteryTID);
				if( null != masteryUnitUI)
				{
					masteryUnitUI.Refresh(masterySlotUIs[i].isLock);
					break;
				}
			}
		}
	}

	/// <summary>
	/// Shows or hides the shared tooltip beside the pressed unit. A null mastery or a missing
	/// tooltip rect does nothing. On show the tooltip is parented under the pivot; on hide it goes
	/// back under this object.
	/// </summary>
	public void OnActiveDescription( bool isActive, Mastery.MasteryBase masteryBase, RectTransform pivot )
	{
		if( null == masteryBase )
		{
			return;
		}
		
		if( null != rc_AttributeDescrpition )
		{						
			UIUtil.SetActive( image_MasteryDescBackground, isActive );

			UIUtil.SetActive( go_AttributeDescrpition, isActive );
			
			UIUtil.SetText( text_MasteryTitle, isActive == false ? string.Empty : masteryBase.tooltipTitle );
			UIUtil.SetText( text_MasteryList, isActive == false ? string.Empty : masteryBase.tooltipDescription );
			
			 // Forces a layout pass so the sizeDelta read below reflects the newly set text.
			 Canvas.ForceUpdateCanvases();

			// width 값을 조사하기 위해선 한 프레임 기다려야 하는데 그러기 뭐해서 canvas의 scaleFactor를 곱해줌.
			float scaleFactor = MainUI.GetCanvas().scaleFactor;

			this.rc_AttributeDescrpition.position	= pivot.position;

			float width = this.rc_AttributeDescrpition.sizeDelta.x;
			width *= scaleFactor;

			// Shifts the tooltip left by its overflow. For example, x 900 and width 200 on a
			// 1000-wide screen overflow by 100, which moves x to 800.
			if (this.rc_AttributeDescrpition.position.x + width > Screen.width)
			{
				this.rc_AttributeDescrpition.position	= new Vector2(this.rc_AttributeDescrpition.position.x - (this.rc_AttributeDescrpition.position.x + width - Screen.width), this.rc_AttributeDescrpition.position.y);
			}

			rc_AttributeDescrpition.SetParent( isActive == false ? base.gameObject.transform : pivot);
		}
	}


	/// <summary>
	/// Builds one slot info per step-table row of the given type, in table order, and sets maxPage
	/// as a side effect. If the table lookup returns null, it returns null and leaves maxPage
	/// unchanged.
	/// </summary>
	private List<UserInfoMasterySlotUI.SetInfo> GetSlotSetInfoList(Mastery.Type type)
	{
		List<UserInfoMasterySlotUI.SetInfo> lstSlotSetInfo = new List<UserInfoMasterySlotUI.SetInfo>();

		List<UserMasteryStepData> lstStepData = UserMasteryStepTBL.GetList((UserMasteryStepData _data) => { return _data.type == (int)type; });
		if (null == lstStepData)
		{
			return null;
		}

		for (int i = 0; i < lstStepData.Count; ++i)
		{
			UserInfoMasterySlotUI.SetInfo info = new UserInfoMasterySlotUI.SetInfo();
			info.data			= lstStepData[i];
			lstSlotSetInfo.Add(info);
		}
		maxPage = (lstSlotSetInfo.Count > 0 ? lstSlotSetInfo.Count - 1 : 0) / ITEM_COUNT;

		return lstSlotSetInfo;
	}


	// UI Event
	public void OnClickPrev()
	{
		SetPage(currentPage - 1);
	}

	// UI Event
	public void OnClickNext()
	{
		SetPage(currentPage + 1);
	}

	/// <summary>
	/// Clamps to 0..maxPage, so Prev on page 0 or Next on the last page just redraws the same page.
	/// </summary>
	private void SetPage(int page)
	{
		currentPage		= page;
		currentPage		= Mathf.Clamp(currentPage, 0, maxPage);
		ApplySlotUIs(lstSlotInfo, currentPage);
		RefreshDisplay(currentMasteryType);
	}


	// UI Event
	public void OnClickPointReset()
	{
		// Looks up the reset cost row for the current type and asks for confirmation; with no cost
		// row, no box opens.
		User.MasteryManager.Core core = masteryMgr.GetCore(currentMasteryType);
		UserMasteryResetTBLData tbl = UserMasteryResetTBL.GetData((UserMasteryResetTBLData _data) => { return _data.type == (int)currentMasteryType; });
		if (null == tbl)
		{
			return;
		}
		
		MessageBoxUI.Open( MsgType.OkCancel,
			   (id)=> { 
					   if (id == MsgID.Ok)
					   {
						   // The reset request is sent only when the held amount of that currency
						   // covers the cost; otherwise a message names the missing currency.
						   if (Singleton<UserInfo>.Inst.GetMoney((MoneyType)tbl.currencyType) < tbl.currencyValue)
						   {
						        MessageBoxUI.Open( MsgType.Ok, Utility.GetStringFormat(930919, Utility.GetMoneyString((MoneyType)tbl.currencyType)));
						       return;
						   }
						   else
							    Singleton<DataGlobalProtocol>.Inst.OnSend_R_ACCOUNT_MASTERY_PAGE_RESET((int)currentMasteryType);
					   }
			   }, 
			   Utility.GetStringFormat(929301, tbl.currencyValue, Utility.GetMoneyString((MoneyType)tbl.currencyType)));
	}


	// UI Event
	public void OnClickEffectPopup()
	{
		var setInfo = new MasteryEffectBoxUI.SetInfo();
		{
			// The effect box tab index is the mastery type value minus one.
			setInfo.currentTab	= (MasteryEffectBoxUI.Tab)((int)currentMasteryType - 1);
			setInfo.isLarge		= false;
		}

		MasteryEffectBoxUI.Open(setInfo);
	}


	// UI Event
	public void OnToggleMyClub()
	{
		ChangeTab(Mastery.Type.MyClub);
	}

	// UI Event
	public void OnToggleChallenge()
	{
		ChangeTab(Mastery.Type.Challenge);
	}

	/// <summary>
	/// Order matters here: the page is reset and the list reloaded, which recomputes maxPage,
	/// before the slots are filled and the controls refreshed.
	/// </summary>
	private void ChangeTab(Mastery.Type type)
	{
		currentMasteryType = type;
		currentPage = 0;

		lstSlotInfo = GetSlotSetInfoList(type);
		ApplySlotUIs(lstSlotInfo, 0);
		Refresh();

		// The challenge sample sprite is visible only on the Challenge tab.
		UIUtil.SetActive( uiSprite_ChallengeSample, type == Mastery.Type.Challenge );
	}



}
