using UnityEngine;
using UnityEngine.UI;
using System;
using Unit;

// ---------------------------------------------------------------------------------------- //
// 내 구단 메인 메뉴 플레이 선택 하는 곳 UI
// ---------------------------------------------------------------------------------------- //
public class MyClubMainMenuPlaySelectSceneUI : UIBase
{
	// Inspector
	[SerializeField] UnitStringUI	stringUIs = null;


	[SerializeField] Text			text_SeasonDesc = null;
	[SerializeField] Slider			slider_Season = null;
	[SerializeField] Image			image_SliderBar = null;

	// Callback
	public System.Action<MyClubSubScene.Type, bool>		onClickContents = null;





	// 프로퍼티

	MyClubManager myClubMgr {
		get { return Singleton<MyClubManager>.Inst; }
	}

	// 시즌 프로퍼티
	MyClub.Season seasonMgr {
		get { return myClubMgr.season; }
	}




	// 초기화
	public override void Init()
	{
		base.Init();



	}

	public override void Clear()
	{

		base.Clear();
	}


	// 적용
	public void Apply() {
		SetStaticUIs();
		SetSeason();
	}

	// 고정 UI 설정
	void SetStaticUIs() {
		UnitStringUI.Set(stringUIs, 0, 931102);	// 대결
		UnitStringUI.Set(stringUIs, 1, 931103);	// 시즌
		UnitStringUI.Set(stringUIs, 2, 931104);	// 홈런 더비 (준비중)
		UnitStringUI.Set(stringUIs, 3, 931105);	// 대결 턴매치 (준비중)
		UnitStringUI.Set(stringUIs, 4, 931106);	// 하이라이트 대결
		UnitStringUI.Set(stringUIs, 5, 931107);	// 액션 대결
		UnitStringUI.Set(stringUIs, 6, 931108);	// 시즌 (미사용 텍스트)
		UnitStringUI.Set(stringUIs, 7, 931109);	// 준비 중입니다. (홈런 더비)
		UnitStringUI.Set(stringUIs, 8, 931109);	// 준비 중입니다. (대결 터금매치)
	}

	// 시즌 설정
	void SetSeason() {

		// 시즌이 생성된 상태
		if( myClubMgr.season.isCreate ) {

			// With no difficulty row for the schedule level, the description and slider keep
			// whatever they showed before.
			SeasonSettingDifficult setting = SeasonSettingDifficultTBL.GetData(seasonMgr.scheduleMgr.level);
			if( setting == null ) {
				return;
			}


			LeagueSeason.SeriesType seriesType = seasonMgr.scheduleMgr.seriesType;
			string groupName = setting.levelName;							// 리그명
			string seriesName = MyClub.Utility.GetSeriesName(seriesType);	// 시리즈명
			int gameCount = setting.gameCount;								// 시리즈 게임 수
			int roundNum = seasonMgr.scheduleMgr.roundNumber;				// 현재 시리즈 라운드 수


			// The bar colour is chosen by difficulty level 1 to 4; any other level leaves the
			// previous colour.
			switch( setting.level ) {
			// 하
			case 1:
				UIUtil.SetColor(image_SliderBar, 42);
				break;

			// 중 (스페셜 게임)
			case 2:
				UIUtil.SetColor(image_SliderBar, 31);
				break;

			// 상
			case 3:
				UIUtil.SetColor(image_SliderBar, 21);
				break;

			// 최상
			case 4:
				UIUtil.SetColor(image_SliderBar, 16);
				break;
			}


			// Only the regular season shows the progress slider; result, postseason and unknown
			// series hide it.
			switch( seriesType ) {
			// 정규시즌 결과
			case LeagueSeason.SeriesType.PennantResult:
			// 포스트시즌 결과
			case LeagueSeason.SeriesType.SeriesResult:
				UIUtil.SetText(text_SeasonDesc, Manage.Utility.GetStringFormat( 930480, groupName, seriesName ));
				UIUtil.SetActive(slider_Season, false);
				break;

			// 정규시즌
			case LeagueSeason.SeriesType.PennantRace:
				UIUtil.SetText(text_SeasonDesc, Manage.Utility.GetStringFormat( 930478, groupName, seriesName, roundNum, gameCount ));
				UIUtil.SetActive(slider_Season, true);

				slider_Season.minValue = (float)0;
				// The slider runs from 0 to the series game count, so round 5 of a 10-game series
				// fills it halfway.
				slider_Season.maxValue = (float)gameCount;
				slider_Season.value = (float)roundNum;
				break;

			// 포스트시즌
			case LeagueSeason.SeriesType.PostSeason_C:
			case LeagueSeason.SeriesType.PostSeason_B:
			case LeagueSeason.SeriesType.PostSeason_A:
			case LeagueSeason.SeriesType.PostSeason_S:
				UIUtil.SetText(text_SeasonDesc, Manage.Utility.GetStringFormat( 930479, groupName, seriesName ));
				UIUtil.SetActive(slider_Season, false);
				break;

			// 알 수 없음
			default:
				UIUtil.SetText(text_SeasonDesc, Manage.Utility.GetStringFormat( 930481, groupName, seriesName ));
				UIUtil.SetActive(slider_Season, false);
				break;
			}

		}
		else {
			// With no season created, the slider is hidden and a fixed string is shown instead.
			UIUtil.SetActive(slider_Season, false);

			// 아직 시즌이 시작되지 않았습니다.
			UIUtil.SetText(text_SeasonDesc, 930169);
		}
	}


	// 버튼 클릭
	// 하이라이트 버튼
	public void OnClickVersus_Highlight() {
		OnClickContents(MyClubSubScene.Type.VersusHighlight);
	}
	// 액션 버튼
	public void OnClickVersus_Action() {
		OnClickContents(MyClubSubScene.Type.VersusAction);
	}
	// 시즌 버튼
	public void OnClickSeason() {
		// The pennant screen opens when a season exists, and the series screen opens when none
		// exists.
		OnClickContents(myClubMgr.season.isCreate ? MyClubSubScene.Type.PlaySeason_Pennant : MyClubSubScene.Type.PlaySeason_Series);
	}
	// 홈런더비 버튼
	public void OnClickHomerunDerby() {
		// Home run derby and turn versus only route back to the main menu.
		OnClickContents(MyClubSubScene.Type.MainMenu);
	}
	// 턴 대결 버튼
	public void OnClickTurnVersus() {
		OnClickContents(MyClubSubScene.Type.MainMenu);
	}

	void OnClickContents( MyClubSubScene.Type type ) {
		if ( null != onClickContents ) {
			// The forced flag is always false from these buttons.
			onClickContents(type, false);
		}
	}
}
