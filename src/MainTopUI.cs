using UnityEngine;
using System;
using System.Text;
using UnityEngine.UI;


/// <summary>
/// Top navigation bar. currTopInfo mirrors what is shown, so SavePrevInfo and LoadPrevInfo can put
/// a screen's bar back.
/// </summary>
public class MainTopUI : UIBase
{
	//--------------------------------------------------------------------------------
	//
	// UI 컨텐츠
	//--------------------------------------------------------------------------------
	//-컨트롤-
	[HeaderAttribute("Common")]
	[SerializeField]											// <summary> 다국어 스트링 담당 유닛. </summary>
	private Unit.UnitStringUI unit_String;
	[SerializeField]											// <summary> 뒤로 가기 버튼. </summary>
	private Button button_Back;
	[SerializeField]											// <summary> 뒤로 가기 버튼의 이미지. </summary>
	private Image image_Back;
	[SerializeField]											// <summary> 뒤로 가기 버튼 뒤의 배경 이미지. 실제 적용하지는 않는다. </summary>
	private Image image_BackBG;
	[SerializeField]											// <summary> 메뉴 타이틀. </summary>
	private Text text_Title;
	[SerializeField]											// <summary> 상점버튼. </summary>
	private Button button_Shop;
	[SerializeField]                                            // <summary> 유저정보창을 여는 버튼.(이모지) </summary>
	private Button button_UserInfo;
	[HeaderAttribute("Account Info")]
	[SerializeField]                                            // <summary> 이모지.(?) </summary>
	private Image image_Emblem;
	[SerializeField]                                            // <summary>재화 - 골드.(유저가 가진 골드 수) </summary>
	private Text text_Gold;
	[SerializeField]                                            // <summary>재화 - 캐시.(유저가 가진 캐쉬 수) </summary>
	private Text text_Cach;
	[SerializeField]											// <summary>재화 - 마일리지.(유저가 가진 마일리지 수) </summary>
	private Text text_Mileage;
	[SerializeField]											// <summary>재화 - 통합!</summary>
	private GameObject[] go_ShowMileage;
	[SerializeField]											// <summary>재화 - 통합!</summary>
	private GameObject[] go_HideMileage;

	[SerializeField]                                            // <summary> 이모지의 노티피케이션. </summary>
	private GameObject go_EmblemNoti;
	[HeaderAttribute("User Name Text")]
	[SerializeField]
	private Text text_Level;
	[SerializeField]
	private Text text_Name;
	[SerializeField]
	private UnityEngine.UI.ContentSizeFitter fitter_Name;
	[SerializeField]
	private float userNameMaxWidth;
	[HeaderAttribute("Quick Menu")]
	[SerializeField]											// <summary> 유저미션창 오픈 버튼. </summary>
	private GameObject go_Block;
	[SerializeField]											// <summary> 유저 미션창, 우편, 우체통 버튼들 묶음. </summary>
	private GameObject go_QuickMenu;
	[SerializeField]											// <summary> 경품추첨버튼. </summary>
	private Toggle toggle_Quick;    // 퀵메뉴 토글 On일 땐 다른 요소들 클릭 못하게 하기 위해 Toggle 사용.
	[SerializeField]											// <summary> 경품추첨버튼 열림/선택 이미지. </summary>
	private Image image_QuickMenuOn;
	[SerializeField]											// <summary> 경품추첨버튼 닫힘 이미지. </summary>
	private Image image_QuickMenuOff;
	[SerializeField]											// <summary> 경품추첨버튼 뒤 밝은 회색 배경. </summary>
	private Image image_QuickMenuBG;
	[SerializeField]											// <summary> 경품추첨버튼 활성화 효과에 사용하는 파란 이미지. 현재는 쓰이지 않음. </summary>
	private Image image_QuickMenuHighlight;
	[SerializeField]											// <summary> 메인메뉴 홈버튼. </summary>
	private Button button_home;
	[SerializeField]											// <summary> 노티 표시 오브젝트. </summary>
	private GameObject[] go_AlarmNotis;
	[SerializeField]											// <summary> 읽지 않은 메시지 노티 카운트 표시. </summary>
	private Text text_AlarmCount;

	//--------------------------------------------------------------------------------
	//
	// 멤버 변수
	//--------------------------------------------------------------------------------
	// 상태 변수
	MainTopInfo currTopInfo;											// <summary> 현재 상태 </summary>
	MainTopInfo prevTopInfo;                                            // <summary> 현재 상태의 이전 상황</summary>
	bool isOpenQuick = false;											// <summary> 빠른 메뉴(경품추첨버튼+유저미션창 오픈 버튼들) 오픈 여부. </summary>
	string curTitle;													// <summary> 가끔 뭔가 새로고침해서 갱신해야 하는 일이 있을 때 사용. 언제 사용하는지 잘 모름. </summary>

	//--------------------------------------------------------------------------------
	//
	// 생성자
	//--------------------------------------------------------------------------------
	public MainTopUI()
	{
		// Both states are created at construction, so currTopInfo and prevTopInfo are never null
		// when the static calls run.
		currTopInfo = new MainTopInfo();
		prevTopInfo = new MainTopInfo();

		isOpenQuick = false;
	}

	//--------------------------------------------------------------------------------
	//
	// 멤버 레퍼런스.
	//--------------------------------------------------------------------------------
	public static MainTopUI instance { get; set; }                      // <summary> 인스턴스. </summary>
	UserInfo userInfo { get { return Singleton<UserInfo>.Inst; } }		// <summary> 유저 정보.(닉네임, emoji, 재화 수....) </summary>

	//--------------------------------------------------------------------------------
	//
	// 상단 네비게이션 표시/관리
	//--------------------------------------------------------------------------------
	//-On
	public static void Active(int titleTID, Action onBack = null, Action onClose = null)						// <summary> string 아이디 인수로 받는 버튼. </summary>
	{
		Active(Manage.Utility.GetString(titleTID), onBack, onClose);											// 상단 네비게이션 표시.
	}
	public static void Active(string title, Action onBack = null, Action onClose = null)						// <summary> string 인수로 받는 버튼. </summary>
	{
		if (null == instance)
			return;

		UIUtil.SetActive(instance, true);

		// Reset first, so flags and callbacks from the previous screen do not carry over. Back,
		// shop, info and home are then switched on, and mileage and the quick menu are switched
		// off.
		instance.currTopInfo.Reset();

		instance.currTopInfo.isActive = true;
		instance.currTopInfo.onBack = onBack;
		instance.currTopInfo.onClose = onClose;

		instance.ApplyString();																					// <summary> unit_String을 초기화. 현재는 별짓을 안 하고 있음. </summary>
		instance.SetTitle(title);																				// <summary> TITLE을 갱신.(캐릭터 배치 -> 캐릭터 리스트에서 타이틀이 이상하게 표시되던 문제 해결)</summary>
		instance.UpdateInfo();																					// <summary> Info 갱신. (닉네임, emoji, 재화 수....) 여기서 text_Level.text = userIfo ... 이런 식으로 text값을 갱신한다. </summary>
		instance.SetMileageState(false);                                                                        // <summary> go_ShowMileage, go_HideMileage 활성/비활성 설정. </summary>
		instance.SetQuickState(false);                                                                          // <summary> go_QuickMenu, go_Block, toggle_Quick의 활성 여부 설정. (퀵메뉴 오픈 여부) </summary>
		instance.SetBackButtonState(true);																		// <summary> button_Back, image_Back를 활성화 함으로서 back 버튼 On. </summary>
		instance.SetShopButtonState(true);																		// <summary> button_Shop 활성화. </summary>
		instance.SetInfoButtonState(true);																		// <summary> button_UserInfo 활성화. </summary>
		instance.SetHomeButtonState(true);																		// <summary> button_home 활성화. </summary>
		instance.RefreshNotiCount();																			// <summary> go_AlarmNotis, text_AlarmCount 갱신. </summary>
	}

	//-Off
	public static void Hide()
	{
		if (null == instance)
			return;

		instance.currTopInfo.Reset();
		// The state is reset before hiding, so a later LoadPrevInfo from a snapshot taken now
		// would keep the bar hidden.
		UIUtil.SetActive(instance, false);
	}

	//Refreash
	public static void Refresh()
	{
		if (null == instance)
			return;

		instance.UpdateInfo();
	}

	
	//-------------------------------------------------------------------------------
	//
	// 개별적 처리.
	//-------------------------------------------------------------------------------
	public static void HideBackButton()									// <summary> Back 버튼 비활성화하는 성질. </summary>
	{
		if (null == instance)
			return;

		instance.SetBackButtonState(false);
	}

	//-------------------------------------------------------------------------------
	public static void ShowBackButton()									// <summary> Back 버튼 활성화 성질. </summary>
	{
		if (null == instance)
			return;

		instance.SetBackButtonState(true);
	}

	//-------------------------------------------------------------------------------
	public static void ShowMileage()                                    // <summary> SetMileageState(true). </summary>
	{
		if (null == instance)
			return;

		instance.SetMileageState(true);
	}

	//-------------------------------------------------------------------------------
	public static void DisableShop()                                    // <summary> SetShopButtonState(false). 상점버튼 비활성화. </summary>
	{
		if (null == instance)
			return;

		instance.SetShopButtonState(false);
	}

	//-------------------------------------------------------------------------------
	public static void DisableHome()                                    // <summary> SetHomeButtonState(false). 홈버튼 비활성화. </summary>
	{
		if (null == instance)
			return;

		instance.SetHomeButtonState(false);
	}

	//-------------------------------------------------------------------------------
	public static void DisableUserInfo()                                // <summary> SetInfoButtonState(false). 유저정보버튼 비활성화. </summary>
	{
		if (null == instance)
			return;

		instance.SetInfoButtonState(false);
	}
	//-------------------------------------------------------------------------------
	public static void SavePrevInfo()									// <summary> 현재 상태를 저장. </summary>
	{
		if (null == instance)
			return;

		// Snapshot of the current state. The onBack and onClose delegates are shared, not copied.
		// isBlockSceneChange is not copied.
		instance.prevTopInfo = instance.currTopInfo.Clone();
	}
	//-------------------------------------------------------------------------------
	public static void LoadPrevInfo()									// <summary> 저장한 이전 상태를 로드. </summary>
	{
		if (null == instance)
			return;

		// If the saved state was inactive, the bar is hidden and nothing else is restored.
		instance.currTopInfo.Reset();                                   // <summary> 현재상태를 일단 완전 초기화. </summary>
		instance.currTopInfo.isActive = instance.prevTopInfo.isActive;  // <summary> prevTopInfo로부터 MainTopInfo 내 각종 정보를 불러온다. </summary>
		UIUtil.SetActive(instance, instance.prevTopInfo.isActive);      // <summary> Action 등의 onBack, onClose 등을 제외한 뒤로 가기 버튼 여부, 경품 추첨버튼 여부, 상점버튼 여부 등을 로드하고 Canvas를 Active/NOActive. </summary>

		if (!instance.prevTopInfo.isActive)
			return;

		instance.currTopInfo.onBack = instance.prevTopInfo.onBack;
		instance.currTopInfo.onClose = instance.prevTopInfo.onClose;

		instance.ApplyString();                                                                                 // <summary> unit_String을 초기화. 현재는 별 짓을 안 하고 있음. </summary>
		instance.SetTitle(instance.prevTopInfo.title);                                                          // <summary> Title을 복구. (캐릭터 배치 -> 캐릭터 선택(퀘스트...)타이틀이 이상하게 표시되던 문제 해결)</summary>
		instance.UpdateInfo();                                                                                  // <summary> 유저 정보 갱신.</summary>
		instance.SetMileageState(instance.prevTopInfo.isMileage);												// <summary> 마일리지 표시 복구.</summary>
		// The quick menu open state is not saved, so a restore always leaves it closed.
		instance.SetQuickState(false);                                                                          // <summary> 퀵메뉴 비활성화.</summary>
		instance.SetBackButtonState(instance.prevTopInfo.isBackBtn);											// <summary> 뒤로가기버튼 복구.</summary>
		instance.SetShopButtonState(instance.prevTopInfo.isShopEnable);											// <summary> 상점버튼 복구.</summary>
		instance.SetInfoButtonState(instance.prevTopInfo.isInfoEnable);											// <summary> 버튼 복구.</summary>
		instance.SetHomeButtonState(instance.prevTopInfo.isHomeEnable);											// <summary> 홈버튼 복구.</summary>
		instance.RefreshNotiCount();                                                                            // <summary> 노티 갱신.</summary>

		// The snapshot is spent here. A second LoadPrevInfo without a new SavePrevInfo finds
		// isActive false and hides the bar.
		instance.prevTopInfo.Reset();                                                                           // <summary> 이전 상황 초기화. </summary>
	}

	//-------------------------------------------------------------------------------
	public static void RefreshNoti()                                    // <summary> RefreshNotiCount(). </summary>
	{
		if (null == instance)
			return;

		instance.RefreshNotiCount();
	}

	//-------------------------------------------------------------------------------
	//
	// 멤버 함수.
	//-------------------------------------------------------------------------------
	void ApplyString()
	{
		Unit.UnitStringUI.Set(unit_String, 0, 990401);
	}

	//-------------------------------------------------------------------------------
	void SetTitle(string title)                                         // <summary> 타이틀 갱신. </summary>
	{
		// Writes into instance rather than this, so the recorded title follows the static
		// instance.
		instance.currTopInfo.title = title;
		UIUtil.SetText(text_Title, title);
	}

	//-------------------------------------------------------------------------------
	void UpdateInfo()																// <summary> 유저 정보(재화) 갱신. </summary>
	{
		//유저 닉네임, 레벨, 재화 Text
		UIUtil.SetText(text_Level, userInfo.account.accountLevel);
		UIUtil.SetText(text_Name, userInfo.accountName);
		UIUtil.SetText(text_Gold, Manage.Utility.GetNumberString(userInfo.GetMoney(MoneyType.Gold)));
		UIUtil.SetText(text_Cach, Manage.Utility.GetNumberString(userInfo.GetMoney(MoneyType.Cash)));
		UIUtil.SetText(text_Mileage, Manage.Utility.GetNumberString(userInfo.GetMoney(MoneyType.Mileage)));
		
		//이모지
		UIUtil.SetImage(image_Emblem, Manage.Emblem.Utility.GetUserEmblem(userInfo.emblemTID), false);
		// The emblem notification marker follows the UserInfoBoxNoti game setting, not the message
		// count.
		UIUtil.SetActive(go_EmblemNoti, GameSetting.GetSetting_Bool(SettingType.UserInfoBoxNoti));

		RefreshSkin();
		// Runs after the name text is set, because the fit check reads the new preferredWidth.
		RefreshUserName();
	}

	//-------------------------------------------------------------------------------
	void Update()
	{
		// Debug.	상단 아바타 닉네임 등 갱신 테스트를 위한 Debug 코드.
		if (Input.GetKeyDown(KeyCode.F5))
			UpdateInfo();
	}

	//-------------------------------------------------------------------------------
	void SetMileageState(bool bShow)                                    // <summary> 경품추첨권 표시 여부. </summary>
	{
		// The flag is recorded first so SavePrevInfo captures it. Every object in the show list
		// gets the opposite state to the hide list.
		currTopInfo.isMileage = bShow;

		for (int i = 0; i < go_ShowMileage.Length; ++i)
			UIUtil.SetActive(go_ShowMileage[i], bShow);

		for (int i = 0; i < go_HideMileage.Length; ++i)
			UIUtil.SetActive(go_HideMileage[i], !bShow);
	}

	//-------------------------------------------------------------------------------
	void SetQuickState(bool bShow)                                      // <summary> 빠른 메뉴(경품추첨버튼+유저미션창 오픈 버튼들) On/Off. </summary>
	{
		isOpenQuick = bShow;
		// Toggle raises onValueChanged only on a real change. If it is wired to OnQuickMenu, the
		// re-entry sets the same value again.
		toggle_Quick.isOn = bShow;
		UIUtil.SetActive(go_QuickMenu, bShow);
		// go_Block is shown together with the quick menu, so other elements cannot be clicked
		// while it is open.
		UIUtil.SetActive(go_Block, bShow);
	}

	//-------------------------------------------------------------------------------
	void SetBackButtonState(bool bShow)                                 // <summary> 뒤로 가기 버튼 On/Off. </summary>
	{
		currTopInfo.isBackBtn = bShow;
		UIUtil.SetButtonEnabled(button_Back, bShow);
		UIUtil.SetActive(image_Back, bShow);
	}

	//-------------------------------------------------------------------------------
	void SetShopButtonState(bool bEnable)                               // <summary> 상점버튼 On/Off. </summary>
	{
		currTopInfo.isShopEnable = bEnable;
		UIUtil.SetButtonEnabled(button_Shop, bEnable);
	}

	//-------------------------------------------------------------------------------
	void SetInfoButtonState(bool bEnable)                               // <summary> 유저 정보창 열기 버튼 On/Off. </summary>
	{
		currTopInfo.isInfoEnable = bEnable;
		UIUtil.SetButtonEnabled(button_UserInfo, bEnable);
	}

	//-------------------------------------------------------------------------------
	void SetHomeButtonState(bool bEnable)                               // <summary> 메인메뉴 이동 버튼 On/Off. </summary>
	{
		currTopInfo.isHomeEnable = bEnable;
		UIUtil.SetButtonEnabled(button_home, bEnable);
	}

	//-------------------------------------------------------------------------------
	void RefreshNotiCount()                                             // <summary> 노티 갱신. </summary>
	{
		int toDelNotiCount = Singleton<GameNotiManager>.Inst.newNotiMessageCount;

		for (int i = 0; i < go_AlarmNotis.Length; ++i)                  // <summary> go_AlarmNotis 갱신. </summary>
			UIUtil.SetActive(go_AlarmNotis[i], (0 < toDelNotiCount) ? true : false);

		// Example: 0 shows "0", 99 shows "99", and 100 or more shows "99+".
		UIUtil.SetText(text_AlarmCount, (100 <= toDelNotiCount) ? "99+" : toDelNotiCount.ToString());                // <summary> text_AlarmCount의 숫자 갱신. </summary>
	}

	//-------------------------------------------------------------------------------
	void RefreshSkin()                                                  // <summary> UI 버튼 색상 갱신. </summary>
	{
		SpriteState state = new SpriteState();                          // <summary> button_Back. </summary>
		// The highlighted and disabled states use the normal sprite, so only pressing changes the
		// look.
		state.highlightedSprite = Manage.Skin.Utility.GetResource(SkinType.TopMenuBar_LeftBtn_Normal, -1);
		state.pressedSprite = Manage.Skin.Utility.GetResource(SkinType.TopMenuBar_LeftBtn_Press, -1);
		state.disabledSprite = Manage.Skin.Utility.GetResource(SkinType.TopMenuBar_LeftBtn_Normal, -1);
		button_Back.spriteState = state;
		UIUtil.SetImage(image_BackBG, Manage.Skin.Utility.GetResource(SkinType.TopMenuBar_LeftBtn_Normal, -1), true);

		state = new SpriteState();                                      // <summary> toggle_Quick. </summary>
		state.highlightedSprite = Manage.Skin.Utility.GetResource(SkinType.TopMenuBar_RightBtn_Normal, -1);
		state.pressedSprite = Manage.Skin.Utility.GetResource(SkinType.TopMenuBar_RightBtn_Press, -1);
		state.disabledSprite = Manage.Skin.Utility.GetResource(SkinType.TopMenuBar_RightBtn_Normal, -1);
		toggle_Quick.spriteState = state;
		UIUtil.SetImage(image_QuickMenuOn, Manage.Skin.Utility.GetResource(SkinType.TopMenuBar_RightBtn_Press, -1), true);
		UIUtil.SetImage(image_QuickMenuOff, Manage.Skin.Utility.GetResource(SkinType.TopMenuBar_RightBtn_Normal, -1), true);

		UIUtil.SetImage(image_QuickMenuBG, Manage.Skin.Utility.GetResource(SkinType.TopMenuBar_Base, -1), false);
		UIUtil.SetImage(image_QuickMenuHighlight, Manage.Skin.Utility.GetResource(SkinType.TopMenuBar_Highlight, -1), true);
	}

	//-------------------------------------------------------------------------------
	private void RefreshUserName()
	{
		// Names wider than userNameMaxWidth get a fixed width with best-fit shrinking. Shorter
		// names go back to the preferred size with overflow.
		if (text_Name.preferredWidth > userNameMaxWidth)											//닉네임 길이가 userNameMaxWidth 보다 크면 Resize
		{
			fitter_Name.horizontalFit = UnityEngine.UI.ContentSizeFitter.FitMode.Unconstrained;		// 우주 제일 큰 글자 최대 범위 사이즈
			text_Name.rectTransform.sizeDelta = new Vector2(userNameMaxWidth, text_Name.rectTransform.sizeDelta.y);
			text_Name.horizontalOverflow = HorizontalWrapMode.Wrap;
			text_Name.verticalOverflow = VerticalWrapMode.Truncate;
			text_Name.resizeTextForBestFit = true;
		}
		else																						//닉네임 길이가 userNameMaxWidth 보다 크지 않으면 원상복구
		{
			fitter_Name.horizontalFit = UnityEngine.UI.ContentSizeFitter.FitMode.PreferredSize;
			text_Name.horizontalOverflow = HorizontalWrapMode.Overflow;
			text_Name.verticalOverflow = VerticalWrapMode.Overflow;
			text_Name.resizeTextForBestFit = false;
		}
	}

	//--------------------------------------------------------------------------------
	//
	// UI Event Handler
	//--------------------------------------------------------------------------------

	//-------------------------------------------------------------------------------
	//빠른 메뉴 : 경품추첨버튼+유저미션창 오픈 버튼들
	public void OnQuickMenu(bool isOn)                                  // <pamammeter> true : 버튼 눌림 상태. false : 버튼 안 눌림. </pamammeter>
	{
		SetQuickState(isOn);
	}

	//-------------------------------------------------------------------------------
	//미션창 오픈 등의 행동 시 빠른 메뉴 창 닫기
	public void OnCloseQuickMenu()
	{
		SetQuickState(false);
	}

	//-------------------------------------------------------------------------------
	public void OnOpenShop()
	{
		SetQuickState(false);

		ShopBox.SetInfo setInfo = ShopBoxUI.GetSetInfo();
		if (setInfo != null)
		{
			ShopIntroData data = ShopIntroTBL.GetData(ShopIntro.MainTop);
			// Without intro data the shop opens on tab 0, sub 0. A null setInfo is passed to Open
			// as is.
			int tab = (data == null) ? 0 : data.shopKind;
			int sub = (data == null) ? 0 : data.shopCategory;

			setInfo.Set(tab, sub);
		}

		ShopBoxUI.Open(setInfo);
	}

	//-------------------------------------------------------------------------------
	//UI 클로즈 버튼 클릭 이벤트
	public void OnBack()
	{
		// While scene change is blocked, back does nothing and plays no sound.
		if (currTopInfo.isBlockSceneChange)
			return;

		AppSound.PlayUISound(UIEffectSound.Cancel);

		if (currTopInfo.onBack != null)
		{
			// A screen's own onBack replaces the app-wide back handling.
			currTopInfo.onBack();
		}
		else
		{
			AppMaster.OnBack();
		}
	}

	//-------------------------------------------------------------------------------
	public void OnOption()
	{
		SetQuickState(false);
		OptionUI.Open(null);
	}

	//-------------------------------------------------------------------------------
	public void OnFriend()
	{
		SetQuickState(false);

		FriendBox.SetInfo info = FriendBoxUI.GetSetInfo();
		info.Reset();
		info.curMainTab = FriendBox.MainTab.Friend;
		info.curReqTab = FriendBox.ReqSubTab.Recv;
		FriendBoxUI.Open(info);
	}

	//-------------------------------------------------------------------------------
	public void OnMission()
	{
		SetQuickState(false);

		MissionBoxUI.SetInfo info = new MissionBoxUI.SetInfo();
		info.currentTab = MissionBoxUI.MissionTab.Daily;
		MissionBoxUI.Open(info);
	}

	//-------------------------------------------------------------------------------
	public void OnBoard()
	{
		// The quick menu is not closed here.
		MessageBoxUI.Open(MsgType.Ok, Manage.Utility.GetString(992004));
	}

	//-------------------------------------------------------------------------------
	public void OnMailBox()
	{
		SetQuickState(false);

		MailInvenBoxUI.Open();
	}

	//-------------------------------------------------------------------------------
	public void OnAlarm()
	{
		// Everything is marked read before the refresh, so the counter drops to 0 before the
		// message list opens.
		Singleton<GameNotiManager>.Inst.ReadAll();
		RefreshNotiCount();

		SetQuickState(false);

		GameNotiMessageUI.Open();
	}

	//-------------------------------------------------------------------------------
	public void OnHome()
	{
		SetQuickState(false);

		// onClose runs before the scene changes.
		if (currTopInfo.onClose != null)
		{
			currTopInfo.onClose();
		}

		// Already on the main menu, this steps back a page instead of reloading the scene.
		if (AppScene.sceneType != SceneType.MainMenuScene)
		{
			AppScene.Load(SceneType.MainMenuScene, true);
		}
		else
		{
			MainMenuScene mainMenu = AppScene.scene as MainMenuScene;
			mainMenu.sceneUI.PrevPage();
		}
	}

	//-------------------------------------------------------------------------------
	//내 정보창
	public void OnUserInfoBox()
	{
		UserInfoBoxUI.Open(Singleton<UserInfo>.Inst.accountID);
	}

	//--------------------------------------------------------------------------------
	public void BlockSceneChange(bool enabled)
	{
		if (null != button_Back)
		{
			button_Back.interactable = (!enabled);
			ColorSetterUtil.SetColorSetter(button_Back, enabled ? ColorSetter.State.Disable : ColorSetter.State.Normal);
		}

		if (null != toggle_Quick)
		{
			toggle_Quick.interactable = (!enabled);
			ColorSetterUtil.SetColorSetter(toggle_Quick, enabled ? ColorSetter.State.Disable : ColorSetter.State.Normal);
		}

		// Reset does not clear this flag, so Active and Hide leave the block in place until
		// BlockSceneChange(false).
		currTopInfo.isBlockSceneChange = enabled;
	}

	//--------------------------------------------------------------------------------
	public bool	IsBlockSceneChange()
	{
		return ((null != currTopInfo) && (currTopInfo.isBlockSceneChange == true));
	}

	//--------------------------------------------------------------------------------
	//
	//  MainTopInfo.
	//--------------------------------------------------------------------------------	
	public class MainTopInfo
	{
		public bool isActive;
		public string title;
		public bool isMileage;
		public bool isBackBtn;
		/// <summary>
		/// These defaults match Reset. isBackBtn starts false here, but Reset sets it to true.
		/// </summary>
		public bool isShopEnable = true;
		public bool isInfoEnable = true;
		public bool isHomeEnable = true;
		public bool isBlockSceneChange;
		public System.Action onBack;
		public System.Action onClose;


		//--------------------------------------------------------------------------------
		/// <summary>
		/// TopUI 상태 리셋.
		/// </summary>
		public void Reset()
		{
			isActive = false;
			title = null;
			isMileage = false;
			isBackBtn = true;
			isShopEnable = true;
			isInfoEnable = true;
			isHomeEnable = true;
			onBack = null;
			onClose = null;
		}

		//--------------------------------------------------------------------------------
		/// <summary>
		/// TopUI 상태 복제.
		/// </summary>
		public MainTopInfo Clone()
		{
			MainTopInfo clone = new MainTopInfo();
			clone.isActive = isActive;
			clone.title = title;
			clone.isBackBtn = isBackBtn;
			clone.isMileage = isMileage;
			clone.isShopEnable = isShopEnable;
			clone.isInfoEnable = isInfoEnable;
			clone.isHomeEnable = isHomeEnable;
			clone.onBack = onBack;
			clone.onClose = onClose;

			return clone;
		}
	}



}
