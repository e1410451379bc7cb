/*
 * Lists the top players for one record category per tab, for either pitchers or batters. Apply
 * sets isBatter, resets to tab 0, labels the tabs and calls OnTabChange. Every tab switch, whether
 * from a tab or from the Next and Prev buttons, goes through OnTabChange, which highlights the
 * tab, updates the buttons and rebuilds the rows. Rebuilding selects the first row through
 * OnPlayerChange, which highlights the matching row by cardUID and shows the large card.
 * ConvertToPage reads isBatter, so isBatter must be set before the tabs and rows are applied.
 */
using UnityEngine;
using UnityEngine.UI;
using Unit;
using System;
using LeagueSeason;
using UnitEnum;
using Manage.Record;

public class SeasonSeriesResultPlayerRankUI : UIBase
{
	[SerializeField]
	private UnitStringUI unit_Strings = null;

	[Space]
	[SerializeField]
	private SeasonSeriesResultTabItemUI[] tabItems = null;

	[Space]
	[SerializeField]
	private SeasonSeriesResultPlayerRankItemUI[] rankItems = null;

	[Space]
	[SerializeField]
	private GameObject cardRoot = null;

	[Space]
	[SerializeField]
	private Button button_Next = null;
	[SerializeField]
	private Button button_Prev = null;

	// ----------------------------------------------------

	private PlayerCard_Large cardUI = null;
	/// <summary>
	/// Index into tabItems and the input to ConvertToPage.
	/// </summary>
	private int curPageNo = 0;
	/// <summary>
	/// Set only in Apply.
	/// </summary>
	private bool isBatter = false;

	// ----------------------------------------------------

	private MyClub.Season seasonMgr { get { return Singleton<MyClubManager>.Inst.season; } }
	private LeagueSeason.ScheduleManager scheduleMgr { get { return seasonMgr.scheduleMgr; } }

	// ----------------------------------------------------

	public override void Init()
	{
		base.Init();
		InitString();
	}

	private void InitString()
	{
		UnitStringUI.Set(unit_Strings, 0, 939005); // 랭킹
		UnitStringUI.Set(unit_Strings, 1, 939021); // 고/저경기 수
		UnitStringUI.Set(unit_Strings, 2, 939022); // 고/저타수
		UnitStringUI.Set(unit_Strings, 3, 939023); // 팀명
	}

	public void Apply(bool bBatter)
	{
		// 초기화
		isBatter = bBatter;
		curPageNo = 0;

		ApplyString();
		ApplyTabs();

		// 초기 세팅 (-> 아래 함수 호출됨)
		OnTabChange(curPageNo);
	}

	private void ApplyString()
	{
		UnitStringUI.Set(unit_Strings, 4, isBatter ? 932053 : 932052);
		UnitStringUI.Set(unit_Strings, 5, 900508); // 확인
	}

	private void ApplyTabs()
	{
		// The tab count comes from tabItems. ConvertToPage maps indexes 0 to 7 and returns None
		// beyond that, and also returns None for a pitcher at index 7.
		for (int i = 0; i < tabItems.Length; i++)
		{
			var page = ConvertToPage(i);
			var name = Manage.Record.Utility.GetRecordName(page);
			
			tabItems[i].Apply(i, name);
			// Each tab calls OnTabChange, and RefreshTabItem matches tabs by the index given here.
			tabItems[i].onSelectTab = OnTabChange;
		}
	}

	private void RefreshTabItem(int index)
	{
		foreach (var item in tabItems)
		{
			item.SetValue((index == item.index) ? true : false);
		}
	}

	private void ApplyItems()
	{
		// 페이지 타입
		var page = ConvertToPage(curPageNo);

		// 타입에 해당하는 정보
		var topInfos = scheduleMgr.playerRecRanking.GetTopPlayers(page, isBatter, rankItems.Length);

		// 아이템 셋
		for (int i = 0; i < rankItems.Length; i++)
		{
			// Every row is hidden first. Rows past the returned count, or whose player is not
			// found, stay hidden.
			UIUtil.SetActive(rankItems[i], false);

			if (topInfos.Count <= i) { continue; }

			// 선수 & 팀정보
			Team seasonTeam = null;
			var seasonPlayer = scheduleMgr.teamMgr.FindPlayerInTeam(topInfos[i].cardUID, out seasonTeam); 
			if (null == seasonPlayer) { continue; }

			// 적용
			rankItems[i].Apply(topInfos[i].ranking, seasonPlayer, seasonTeam.teamTID, page, topInfos[i].record);
			rankItems[i].onSelectItem = OnPlayerChange;

			// 활성화
			UIUtil.SetActive(rankItems[i], true);
		}

		// 첫번째 선수는 기본 셋
		if (null != rankItems &&
			null != rankItems[0])
		{
			// When the first row is hidden because no players were found, null is passed, which
			// hides the card and clears every highlight.
			OnPlayerChange(rankItems[0].isActive ? rankItems[0].playerBase : null);
		}
	}

	private void RefreshItem(int cardUID)
	{
		foreach (var item in rankItems)
		{
			// A null player reaches here as cardUID 0, so a row stays highlighted only if its
			// player's cardUID is 0.
			item.SetValue((null != item.playerBase && cardUID == item.playerBase.cardUID) ? true : false);
		}
	}

	private void RefreshCard(PlayerBase pBase)
	{
		// 카드인스턴스
		if (null == cardUI &&
			null != cardRoot)
		{
			// 인스턴스화
			cardUI = Instantiate(AppResc.playerCard_Large);

			// 트랜스폼 셋
			cardUI.transform.SetParent(cardRoot.transform);

			// 사이즈, 위치
			cardUI.transform.localScale = Vector3.one;
			cardUI.transform.localPosition = Vector3.zero;
			cardUI.rectTransform.anchoredPosition = Vector3.zero;
		}

		if (null == cardUI) { return; }

		// 선수 없음
		if (null == pBase)
		{
			UIUtil.SetActive(cardUI, false);
			return;
		}

		// 선수 있음
		UIUtil.SetActive(cardUI, true);
		cardUI.SetPlayer(pBase);
	}

	/// <summary>
	/// With 8 tabs, page 7 disables Next and page 0 disables Prev.
	/// </summary>
	private void RefreshButton()
	{
		// Next 버튼
		UIUtil.SetButtonEnabled(button_Next, (curPageNo == tabItems.Length - 1) ? false : true);

		// Prev 버튼
		UIUtil.SetButtonEnabled(button_Prev, (curPageNo == 0) ? false : true);
	}
	
	// ----------------------------------------------------

	public void OnClickNextPage()
	{
		// Clamping keeps the page in range: with 8 tabs at page 7, Clamp(8, 0, 7) gives 7 and the
		// same page is rebuilt.
		OnTabChange(Mathf.Clamp(curPageNo + 1, 0, tabItems.Length - 1));
	}

	public void OnClickPrevPage()
	{
		OnTabChange(Mathf.Clamp(curPageNo - 1, 0, tabItems.Length - 1));
	}


	// ----------------------------------------------------

	/// <summary>
	/// 탭 변경할 때, Call
	/// </summary>
	private void OnTabChange(int tabIdx)
	{
		// 마지막 페이지
		curPageNo = tabIdx;

		// curPageNo is set before this, so RefreshButton and ApplyItems read the new page.
		RefreshTabItem(tabIdx);
		RefreshButton();

		ApplyItems();
	}

	/// <summary>
	/// 선수 변경할 때, Call
	/// </summary>
	private void OnPlayerChange(PlayerBase pBase)
	{
		// 0 stands for no player when matching rows.
		RefreshItem((null == pBase) ? 0 : pBase.cardUID);
		RefreshCard(pBase);
	}

	/// <summary>
	/// Tab index to record category, for example tab 3 gives B_SLGAVG for batters and P_WHIP for
	/// pitchers.
	/// </summary>
	private UnitEnum.PlayerRecord ConvertToPage(int pageNo)
	{
		switch (pageNo)
		{
		case 0: return isBatter ? PlayerRecord.B_AVG : PlayerRecord.P_ERA;					// 타율,	평균자책점
		case 1: return isBatter ? PlayerRecord.B_RBI : PlayerRecord.P_PSaveRatio;			// 타점,	세이브성공률
		case 2: return isBatter ? PlayerRecord.B_Run : PlayerRecord.P_Win;					// 득점,	승리
		case 3: return isBatter ? PlayerRecord.B_SLGAVG : PlayerRecord.P_WHIP;				// 장타율,	WHIP
		case 4: return isBatter ? PlayerRecord.B_ISO : PlayerRecord.P_Lose;					// 순장타율,패
		case 5: return isBatter ? PlayerRecord.B_HIT : PlayerRecord.P_QualityStart;			// 안타,	퀄리티스타트
		case 6: return isBatter ? PlayerRecord.B_WAR : PlayerRecord.P_OppSlugging;			// WAR,		피장타율
		case 7: return isBatter ? PlayerRecord.B_Homerun : PlayerRecord.None;				// 홈런
		default: return PlayerRecord.None;
		}
	}	
}
