/*
 * Shows one of six season-result pages inside a single popup, with at most one page visible at a
 * time. Open activates the popup through MainUI and passes it a SetInfo. Apply stores that
 * SetInfo, saves the top bar state and sets up the top bar with a close action, then RefreshPage
 * hides every page and fills and shows the page named by curPage. Init builds each page's sub-UI
 * in a slot indexed by PageUI and starts with all of them hidden. ClosePopup restores the top bar
 * state saved in Apply before hiding, so those two calls work as a pair. GetSetInfo lets other
 * code read the stored SetInfo.
 */
using UnityEngine;
using UnityEngine.UI;
using Unit;
using Manage;

public class SeasonSeriesResultBoxUI : UIManager
{
	/// <summary>
	/// Each value is also a slot index in Init. Max is the slot count, and as curPage it means no
	/// page, which makes RefreshPage close the popup.
	/// </summary>
	public enum PageUI
	{
		PitcherRank,
		BatterRank,
		GoldenGloves,
		SeiresMVP,
		PennantRaceRank,
		PostSeasonRank,

		Max,
	}

	public class SetInfo
	{
		/// <summary>
		/// Defaults to Max, so a SetInfo whose page is never set closes the popup as soon as it is
		/// applied.
		/// </summary>
		public PageUI curPage = PageUI.Max;
		/// <summary>
		/// Only the MVP page reads this flag, to choose between the season award and the series
		/// award.
		/// </summary>
		public bool isPostSeason = false;
	}

	private SeasonSeriesResultPlayerRankUI pitcherRankUI = null;
	private SeasonSeriesResultPlayerRankUI batterRankUI = null;
	private SeasonSeriesResultGoldenGlovesUI goldenGlovesUI = null;
	private SeasonSeriesResultMVPUI seiresMVPUI = null;
	private SeasonSeriesResultPRRankUI pennantRankUI = null;
	private SeasonSeriesResultPSRankUI postSeasonRankUI = null;

	/// <summary>
	/// Stays null until Apply runs, and Apply(null) sets it back to null.
	/// </summary>
	private SetInfo mSetInfo = null;


	// ----------------------------------------------------

	/// <summary>
	/// 현재 셋팅 정보
	/// </summary>
	public static SetInfo GetSetInfo()
	{
		var ui = MainUI.GetUI<SeasonSeriesResultBoxUI>(UI.SeasonSeriesResultBoxUI);
		if (null != ui)
		{
			var setInfo = ui.mSetInfo;
			// When the popup is missing or has not been applied yet, a fresh default SetInfo is
			// returned and not stored, so callers never get null.
			return (null == setInfo) ? new SetInfo() : setInfo;
		}
		else
		{
			return new SetInfo();
		}
	}

	/// <summary>
	/// 현재 경기 결과창 활성화
	/// </summary>
	public static SeasonSeriesResultBoxUI Open(SetInfo setInfo)
	{
		// A null SetInfo returns null without activating anything.
		if (null == setInfo) { return null; }

		// 활성화
		var ui = MainUI.ActiveUI<SeasonSeriesResultBoxUI>(
			UI.SeasonSeriesResultBoxUI,
			new UIResc("MyClub", "Contents/MyClubSeason/SeasonResult", "SeasonSeriesResultBoxUI"),
			899, true);

		// 세팅
		if (null != ui) { ui.Apply(setInfo); }

		// This is null when ActiveUI gives no instance; Apply is then skipped.
		return ui;
	}

	/// <summary>
	/// 시즌 결과창 닫기
	/// </summary>
	public static void Close()
	{
		var ui = MainUI.GetUI<SeasonSeriesResultBoxUI>(UI.SeasonSeriesResultBoxUI);
		if (null != ui) { ui.ClosePopup(); }
	}

	// ----------------------------------------------------
	// ui create
	// ----------------------------------------------------
	public override void Init()
	{
		// 부모 초기화
		NewBases((int)PageUI.Max);
		// NewBases sizes the slots to PageUI.Max before base.Init, so the Active calls below get
		// one slot for each PageUI value.
		base.Init();

		// page 0. 투수기록
		pitcherRankUI = Active<SeasonSeriesResultPlayerRankUI>((int)PageUI.PitcherRank, new UIResc("PitcherRankUI"));
		// A page is initialised only if it was created. A missing page stays null, and RefreshPage
		// then shows nothing for it.
		if (null != pitcherRankUI) { pitcherRankUI.Init(); }

		// page 1. 타자기록
		batterRankUI = Active<SeasonSeriesResultPlayerRankUI>((int)PageUI.BatterRank, new UIResc("BatterRankUI"));
		if (null != batterRankUI) { batterRankUI.Init(); }

		// page 2. 골든글러브
		goldenGlovesUI = Active<SeasonSeriesResultGoldenGlovesUI>((int)PageUI.GoldenGloves, new UIResc("GoldenGlovesUI"));
		if (null != goldenGlovesUI) { goldenGlovesUI.Init(); }

		// page 3. 우수선수상
		seiresMVPUI = Active<SeasonSeriesResultMVPUI>((int)PageUI.SeiresMVP, new UIResc("MVPPlayerUI"));
		if (null != seiresMVPUI) { seiresMVPUI.Init(); }

		// page 4. 페넌트레이스 순위
		pennantRankUI = Active<SeasonSeriesResultPRRankUI>((int)PageUI.PennantRaceRank, new UIResc("PennantRaceRankUI"));
		if (null != pennantRankUI) { pennantRankUI.Init(); }

		// page 5. 포스트시즌 순위
		postSeasonRankUI = Active<SeasonSeriesResultPSRankUI>((int)PageUI.PostSeasonRank, new UIResc("PostSeasonRankUI"));
		if (null != postSeasonRankUI) { postSeasonRankUI.Init(); }

		// off all
		SetActiveAll(false);
	}

	/// <summary>
	/// Closes through the same path as the X button, top bar restore included, and returns true.
	/// </summary>
	public override bool Shuts()
	{
		ClosePopup();
		return true;
	}

	// ----------------------------------------------------

	public void Apply(SetInfo setInfo)
	{
		// 정보 셋팅
		mSetInfo = setInfo;
		// mSetInfo is assigned before this check, so a null argument clears the stored info and
		// does nothing else.
		if (null == setInfo) { return; }

		// 서브페이지 넘어가면서, 타이틀 유지
		MainTopUI.SavePrevInfo();

		// 상단
		MainTopUI.Active(932070, ClosePopup);
		// The top bar shows string 932070, its back action is ClosePopup, and the home button is
		// disabled while the popup is open.
		MainTopUI.DisableHome();

		// 페이지
		RefreshPage(mSetInfo.curPage);
	}

	/// <summary>
	/// Every page is hidden first, so pages never overlap. If the requested page object is null,
	/// the case breaks and the popup stays open with no page visible.
	/// </summary>
	private void RefreshPage(PageUI page)
	{
		// off all
		SetActiveAll(false);

		// just one on
		switch (page)
		{
		case PageUI.PitcherRank:
			{
				if (null == pitcherRankUI) { break; }

				// This argument is the bBatter flag of SeasonSeriesResultPlayerRankUI, so one
				// class serves both lists: false gives pitcher categories and true gives batter
				// categories.
				pitcherRankUI.Apply(false);
				UIUtil.SetActive(pitcherRankUI, true);

			}break;
		case PageUI.BatterRank:
			{
				if (null == batterRankUI) { break; }

				batterRankUI.Apply(true);
				UIUtil.SetActive(batterRankUI, true);

			}break;
		case PageUI.GoldenGloves:
			{
				if (null == goldenGlovesUI) { break; }

				goldenGlovesUI.Apply();
				UIUtil.SetActive(goldenGlovesUI, true);

			}break;
		case PageUI.SeiresMVP:
			{
				if (null == seiresMVPUI) { break; }

				seiresMVPUI.Apply(mSetInfo.isPostSeason);
				UIUtil.SetActive(seiresMVPUI, true);

			}break;
		case PageUI.PennantRaceRank:
			{
				if (null == pennantRankUI) { break; }

				pennantRankUI.Apply();
				UIUtil.SetActive(pennantRankUI, true);

			}break;
		case PageUI.PostSeasonRank:
			{
				if (null == postSeasonRankUI) { break; }

				postSeasonRankUI.Apply();
				UIUtil.SetActive(postSeasonRankUI, true);

			}break;
		// Max, the SetInfo default, closes the popup instead of showing a page.
		case PageUI.Max:
			{
				// close popup
				ClosePopup();
			}break;
		}
	}


	// ----------------------------------------------------
	private void ClosePopup()
	{
		// Restores the top bar state that Apply saved with SavePrevInfo.
		MainTopUI.LoadPrevInfo();

		SetActive(false);
	}

	/// <summary>
	/// X버튼 클릭 -> ClosePopup
	/// </summary>
	public void OnClickClose()
	{
		ClosePopup();
	}


	// ----------------------------------------------------
	// Sound
	// ----------------------------------------------------

	// ok 버튼
	public void OnOkSound()
	{
		AppSound.PlayUISound(UIEffectSound.Ok, true);
	}

	// 선택 변경
	public void OnMenuSelect()
	{
		AppSound.PlayUISound(UIEffectSound.MenuSelect, true);
	}

	// 팝업 역할 or 취소버튼
	public void OnCancelSound()
	{
		AppSound.PlayUISound(UIEffectSound.Cancel, true);
	}
}
