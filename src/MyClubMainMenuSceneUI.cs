using UnityEngine;
using UnityEngine.UI;
using System;
using MyClub;
using Unit;
using Manage;

// ---------------------------------------------------------------------------------------- //
// 내 구단 메인 메뉴 UI
// ---------------------------------------------------------------------------------------- //
public class MyClubMainMenuSceneUI : UIBase
{
	// Inspector
	[SerializeField] UnitStringUI	stringUIs = null;

	[SerializeField] Text			text_Overall = null;
	[SerializeField] Text			text_AuctionDesc = null;
	[SerializeField] Image			image_TeamBG = null;						// 팀 배경 이미지 (로비)
	[SerializeField] UnitTeamUI		unit_Team = null;							// 팀 정보

	[SerializeField] MainMenuBannerUI	uiBanner_Shop = null;					// 상점 배너
	[SerializeField] MainMenuBannerUI	bannerUI = null;						// 일반 프로모션 배너


	// 이벤트
	public System.Action<MyClubSubScene.Type, bool> onClickContents = null;

	// 상점 열기
	public System.Action onOpenShop = null;





	// 내부 데이터
	public MyClubManager myClubMgr {
		get { return Singleton<MyClubManager>.Inst; }
	}

	// 시즌 프로퍼티
	public MyClub.Season seasonMgr {
		get { return myClubMgr.season; }
	}




	// 초기화
	public override void Init() {
		base.Init();

		// 고정 UI 설정
		SetStaticUIs();

		if( null != bannerUI ) {
			bannerUI.Init();
		}
		if( null != uiBanner_Shop ) {
			uiBanner_Shop.Init();
		}
	}

	public override void Clear() {

		base.Clear();
	}



	// 고정 UI 설정
	void SetStaticUIs() {
		UnitStringUI.Set(stringUIs, 0, 931110);	// 덱 전력
		UnitStringUI.Set(stringUIs, 1, 931111);	// 지금 스카우트로 도전해 보세요!

		UnitStringUI.Set(stringUIs, 2, 930164);	// 훈련
		UnitStringUI.Set(stringUIs, 3, 930161);	// 스카우트
		UnitStringUI.Set(stringUIs, 4, 930168);	// 리셋
		UnitStringUI.Set(stringUIs, 5, 930832);	// 선수 성장
		UnitStringUI.Set(stringUIs, 6, 930833);	// 투수 리드
		UnitStringUI.Set(stringUIs, 7, 930834);	// 타자 리드
	}


	// 설정
	public void Apply() {
		// Each step stands alone; an early return inside one does not stop the steps after it.
		SetTeamManage();	// 팀 관리 정보
		SetImages();		// 배경 이미지 설정
		SetShop();			// 상점
		SetAuctionDesc();	// 무료 영입권
		SetBanner_Main();	// 메인 배너 설정
		SetBanner_MyClubShop();	// 내 구단 상점 배너 설정
	}

	// 팀 관리 정보 설정
	void SetTeamManage() {
		UIUtil.SetText(text_Overall, myClubMgr.mainRosterOverall);

		if( null == unit_Team ) {
			return;
		}

		unit_Team.Apply(myClubMgr.teamTID);
	}

	// 이미지 설정
	void SetImages() {
		MyClubTeamResourceData myTeam = MyClubTeamResourceTBL.GetData(myClubMgr.teamGroupTID);
		// With no team resource row, the lobby background keeps its previous sprite.
		if( myTeam == null ) {
			return;
		}

		// 배경 이미지
		UIUtil.SetImage(image_TeamBG, Manage.Utility.GetSpriteTeamLobby(myTeam.lobbyRescName), false);
	}

	// 상점
	void SetShop() {
	}

	// 문구
	void SetAuctionDesc() {
		// The free-recruit text is cleared and hidden each time Apply runs.
		UIUtil.SetText(text_AuctionDesc, string.Empty);

		UIUtil.SetActive(text_AuctionDesc, false);
	}

	// 메인 배너 설정
	void SetBanner_Main() {

		// Default banners are added only when the banner manager is empty. Because the main banner
		// step runs first, the shop banner IDs are added only if that list is still empty.
		if( Singleton<BannerManager>.Inst.Count <= 0 ) {
			Singleton<BannerManager>.Inst.Add("M_BANNER_001");	// 판매 중인 리치 카드
			Singleton<BannerManager>.Inst.Add("M_BANNER_002");	// 판매 중인 선물버틀러
		}

		if( null != bannerUI ) {
			bannerUI.Apply();
		}
	}

	// 내 구단 상점 배너 설정
	void SetBanner_MyClubShop() {

		if( Singleton<BannerManager>.Inst.Count <= 0 ) {
			Singleton<BannerManager>.Inst.Add("MC_SHOP_B_001");	// 훈련 배너
			Singleton<BannerManager>.Inst.Add("MC_SHOP_B_002");	// 슈퍼 끝판 배너
		}

		if( null != uiBanner_Shop ) {
			uiBanner_Shop.Apply();
		}
	}



	// ------------------------------------------------------------------------------ //
	// 버튼 이벤트들

	// 플레이 선택 버튼
	public void OnClickPlaySelect() {
		AppSound.PlayUISound(UIEffectSound.Ok);

		if( null != onClickContents ) {
			onClickContents(MyClubSubScene.Type.PlaySelect, false);
		}
	}

	// 팀 관리 버튼
	public void OnClickTeamManage() {
		if( null != onClickContents ) {
			onClickContents(MyClubSubScene.Type.TeamManageLineup, false);
		}
	}

	// 상점 버튼
	public void OnClickShop() {
		AppSound.PlayUISound(UIEffectSound.Ok);

		if( null != onOpenShop ) {
			onOpenShop();
		}
	}


	// 영입 버튼
	public void OnClickAuction() {
		AppSound.PlayUISound(UIEffectSound.Ok);

		if( null != onClickContents ) {
			onClickContents(MyClubSubScene.Type.AuctionRecruit, false);
		}
	}

	// 자유계약선수 버튼
	public void OnClickFAPlayer() {
		AppSound.PlayUISound(UIEffectSound.Ok);

		if( null != onClickContents ) {
			onClickContents(MyClubSubScene.Type.RecruitFAPlayer, false);
		}
	}

	// 이적 버튼
	public void OnClickTrade() {
		AppSound.PlayUISound(UIEffectSound.Ok);

		if( null != onClickContents ) {
			onClickContents(MyClubSubScene.Type.RecruitTrade, false);	// 이적 거래 화면 표시
		}
	}

	// 이벤트 모드 버튼
	public void OnClickEventMode() {
		AppSound.PlayUISound(UIEffectSound.Ok);

		// Event mode goes through the app-wide move action rather than a club sub-scene.
		AppMove.Action(4000);
	}

	// 훈련 버튼
	public void OnClickTraining() {
		AppSound.PlayUISound(UIEffectSound.Ok);

		if( null != onClickContents ) {
			onClickContents(MyClubSubScene.Type.PromoteTraining, false);
		}
	}
}
