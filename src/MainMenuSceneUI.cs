/*
 * Drives the main menu screen. Init wires the banner, the today panel, the mode-info panels and
 * the mode buttons, and loads three time-of-day backgrounds into the blender; Apply then fills the
 * banner, the today panel and the page, and applies the current skin. The screen has two pages:
 * mode buttons only report a choice through onViewContents, NextPage shows that mode's info panel
 * on the second page, and PrevPage returns to the first. Entering from an info panel goes out
 * through onEnterContents. Update checks the skin time every frame and blends the background when
 * it changes, and ChangeSkin is registered with RefreshUI under key 2 so it runs again on refresh.
 */
using System;
using UnityEngine.UI;
using Unit;

public class MainMenuSceneUI : UIManager
{
	/// <summary>
	/// Order matters here. Init gives each modeInfoUIs entry its index as the contents number, and
	/// ApplyPage shows the panel whose index equals the cast value, so modeInfoUIs[i] must sit at
	/// its Contents position. Max means no mode and matches no panel when the array has at most six
	/// entries.
	/// </summary>
	public enum Contents 
	{
		QuickMatch,
		MyClub,
		League,
		ClubUnion,
		EventMatch,
		Challenge,
		Max,
	};

	private enum Page
	{
		First,
		Second,
	}

	[UnityEngine.HeaderAttribute("COMMON")]
    [UnityEngine.SerializeField]
	UnitStringUI unitString = null;
	[UnityEngine.SerializeField]
	UnitTextureBlend unitBlender = null;
	[UnityEngine.SerializeField]
	Image image_BG = null;
	[UnityEngine.SerializeField]
	Text text_SkinName = null;

	[UnityEngine.SerializeField]
	UnityEngine.GameObject go_FirstGroup = null;
	[UnityEngine.SerializeField]
	UnityEngine.GameObject go_SecondGroup = null;

	[UnityEngine.HeaderAttribute("BODY GROUP")]
    [UnityEngine.SerializeField]
	MainMenuBannerUI bannerUI = null;
    [UnityEngine.SerializeField]
	MainMenuTodayUI todayUI = null;

	[UnityEngine.SerializeField]
	MainMenuModeInfoUI[] modeInfoUIs = null;

	[UnityEngine.SerializeField]
	MainMenuModeBtnUI MCButtonUI = null;
	[UnityEngine.SerializeField]
	MainMenuModeBtnUI LMButtonUI = null;
	[UnityEngine.SerializeField]
	MainMenuModeBtnUI QMButtonUI = null;
	[UnityEngine.SerializeField]
	MainMenuModeBtnUI EMButtonUI = null;
	[UnityEngine.SerializeField]
	MainMenuModeBtnUI CMButtonUI = null;
	
	public Action<Contents> onViewContents = null;
	public Action<Contents> onEnterContents = null;
	public Action<bool> onLockBackKey = null;

	Page currPage = Page.First;
	/// <summary>
	/// Reads and writes the skin time through GameSetting, so the assignment in Update saves the
	/// new value as a setting, not just in this object.
	/// </summary>
	SkinTime currSkinTime { get { return (SkinTime)GameSetting.nSkinTime; } set { GameSetting.UpdateSetting(SettingType.SkinTime, (int)value); } }
	public MainMenuModeInfoUI.MainMenuInfo mainMenuInfo { get; private set; }

	public override void Init()
	{
        NewBases(1);
		base.Init();

		currPage = Page.First;

		mainMenuInfo = new MainMenuModeInfoUI.MainMenuInfo();

		InitString();

		if (null != bannerUI)
			bannerUI.Init();

		if (null != todayUI)
			todayUI.Init();

		for (int i = 0; i < modeInfoUIs.Length; ++i)
		{
			modeInfoUIs[i].Init();
			modeInfoUIs[i].SetContentsNo(i);
			modeInfoUIs[i].onEnter = OnEnterContents;
		}

		if(null != MCButtonUI)
        {
			MCButtonUI.ApplyName(929057, 929058);
			MCButtonUI.onAction = OnMyClub;
		}

		if(null != LMButtonUI)
        {
			LMButtonUI.ApplyName(929059, 929060);
			LMButtonUI.onAction = OnLeagueMode;
		}

		if(null != QMButtonUI)
        {
			QMButtonUI.ApplyName(929061, 929062);
			QMButtonUI.onAction = OnQuickMatch;
		}

		if(null != EMButtonUI)
        {
			EMButtonUI.ApplyName(929063, 929064);
			EMButtonUI.onAction = OnEventMode;
		}

		if(null != CMButtonUI)
        {
			CMButtonUI.ApplyName(929068, 929069);
			CMButtonUI.onAction = OnChallenge;
        }

		// The backgrounds are added in the order morning, afternoon, night, which gives indices 0,
		// 1 and 2. These must line up with the int values of SkinTime, since Update and ChangeSkin
		// pass those casts as indices.
		if (null != unitBlender)
		{
			unitBlender.AddSprite(Manage.Skin.Utility.GetResource(SkinType.Main_BG_Morning));
			unitBlender.AddSprite(Manage.Skin.Utility.GetResource(SkinType.Main_BG_Afternoon));
			unitBlender.AddSprite(Manage.Skin.Utility.GetResource(SkinType.Main_BG_Night));
            unitBlender.Init();
		}

		// Key 2 is the handle that Clear removes, so the two numbers must stay the same.
		RefreshUI.Add(ChangeSkin, 2, 0);
    }

	public override void Clear()
	{
        RefreshUI.Remove(2);
	}

	void Update()
	{
		SkinTime prevSkinTime;
        // The out value is the skin time the skin utility reports now. When it equals the stored
        // time the method returns at once, so a blend only runs on a change.
        if (IsChangeBackGround(out prevSkinTime) == false)
            return;

		if(null != unitBlender)
        {
			// Blends from the stored time's texture to the new one over 1.0, then stores the new
			// time, which also updates GameSetting.
			unitBlender.PlayTo((int)currSkinTime, (int)prevSkinTime, 1.0f);
			currSkinTime = prevSkinTime;
        }
	}

	public void Apply()
    {
		ApplyBanner();
		ApplyToday();
		ApplyPage();

		ChangeSkin();
	}

	void ApplyToday()
    {		
		if (null != todayUI)
			todayUI.Apply();
	}

	void ApplyBanner()
    {
		// An empty banner list gets a default entry, so the banner UI always has at least one item
		// to show.
		if (BannerManager.Inst.Count <= 0)
			BannerManager.Inst.Add("M_BANNER_003");

		if (null != bannerUI)
			bannerUI.Apply();
	}

	void ApplyPage(Contents contents = Contents.Max)
	{
        // currPage alone decides which group is visible; contents only picks the header string and
        // the info panel.
        UIUtil.SetActive(go_FirstGroup, currPage == Page.First);
		UIUtil.SetActive(go_SecondGroup, currPage == Page.Second);

		int nameTID = 929003;
		switch (contents)
		{
			case Contents.QuickMatch:
				nameTID = 929004;
				SetQuickMatchString();
				break;
			case Contents.MyClub:
				nameTID = 929008;
				break;
			case Contents.League:
				nameTID = 929012;
				break;
			case Contents.ClubUnion:
				nameTID = 929016;
				break;
			case Contents.EventMatch:
				nameTID = 929020;
				break;
			case Contents.Challenge:
				nameTID = 929074;
				break;
		}

		MainTopUI.Active(nameTID);
        MainTopUI.DisableHome();
        // The back button is hidden only on the first page; on the second page this code leaves it
        // alone.
        if (currPage == Page.First)
        {
            MainTopUI.HideBackButton();
        }

        for (int i = 0; i < modeInfoUIs.Length; ++i)
		{
            // Only the panel at index (int)contents is switched on. With the default Max, which
            // PrevPage passes, every panel of a six-entry array is hidden. For
            // NextPage(Contents.League), the header uses 929012 and panel 2 is the only one shown.
            UIUtil.SetActive((UIBase)modeInfoUIs[i], (int)contents == i);
            if (modeInfoUIs[i].isActive)
                modeInfoUIs[i].Apply();
		}
	}

	public void ApplyPageInfo()
    {
		for (int i = 0; i < modeInfoUIs.Length; ++i)
		{
			if (modeInfoUIs[i].isActive)
				modeInfoUIs[i].ApplyMainInfo(mainMenuInfo);
		}
	}

	/// <summary>
	/// Does nothing when the second page is already showing, so showing another mode needs PrevPage
	/// first.
	/// </summary>
	public void NextPage(Contents contents)
    {
		if (currPage == Page.Second)
			return;

		currPage = Page.Second;

		ApplyPage(contents);
	}

	/// <summary>
	/// Returns whether a page was actually left, so a caller can tell if a back press was used
	/// here.
	/// </summary>
	public bool PrevPage()
    {
		if (currPage == Page.First)
			return false;

		currPage = Page.First;

		ApplyPage();

		return true;
	}

	/// <summary>
	/// Fills unitString slots 0 to 27. Slots 24 and 25 get the same two strings as slots 26 and 27.
	/// </summary>
	void InitString()
	{
		InitStringUI(0, 929005);
		InitStringUI(1, 929006);
		InitStringUI(2, 929007);

		InitStringUI(3, 929009);
		InitStringUI(4, 929010);
		InitStringUI(5, 929011);

		InitStringUI(6, 929013);
		InitStringUI(7, 929014);
		InitStringUI(8, 929015);
		
		InitStringUI(9, 929017);
		InitStringUI(10, 929018);
		InitStringUI(11, 929019);

		InitStringUI(12, 929021);
		InitStringUI(13, 929022);
		InitStringUI(14, 929023);
		
		InitStringUI(15, 929073);
		InitStringUI(16, 929070);
		InitStringUI(17, 929071);

		InitStringUI(18, 929024);
		InitStringUI(19, 929025);
		InitStringUI(20, 929026);
		InitStringUI(21, 929027);
		InitStringUI(22, 929028);
		InitStringUI(23, 929072);

		InitStringUI(24, 929065);
		InitStringUI(25, 929066);

		InitStringUI(26, 929065);
		InitStringUI(27, 929066);

	}

	/// <summary>
	/// Writes slots 0 to 2 and 18 again with the ids InitString gave them, each time the quick
	/// match page opens.
	/// </summary>
	void SetQuickMatchString()
    {
		InitStringUI(0, 929005);
		InitStringUI(1, 929006);
		InitStringUI(2, 929007);
		InitStringUI(18, 929024);
	}

	void InitStringUI(int index, int index2, params object[] param)
	{
        UnitStringUI.Set(unitString, index, index2, param);
	}

	void ChangeSkin()
	{
		UIUtil.SetText(text_SkinName, 929067, Manage.Skin.Utility.GetCurrentSkinName());
		
        if(null != MCButtonUI)
			MCButtonUI.ApplySkinImage(Manage.Skin.Utility.GetResource(SkinType.Main_MyClubBtn));
		
		if (null != LMButtonUI)
			LMButtonUI.ApplySkinImage(Manage.Skin.Utility.GetResource(SkinType.Main_LeagueBtn));

		unitBlender.ChangeTexture(0, Manage.Skin.Utility.GetResource(SkinType.Main_BG_Morning));
		unitBlender.ChangeTexture(1, Manage.Skin.Utility.GetResource(SkinType.Main_BG_Afternoon));
		unitBlender.ChangeTexture(2, Manage.Skin.Utility.GetResource(SkinType.Main_BG_Night));
		// After the three background textures are swapped for the current skin's resources, this
		// reapplies the texture for the stored skin time.
		unitBlender.SetTexture((int)currSkinTime);

		for (int i = 0; i < modeInfoUIs.Length; ++i)
		{
			modeInfoUIs[i].Refresh();
		}
	}

	bool IsChangeBackGround(out SkinTime skinTime)
    {
		skinTime = Manage.Skin.Utility.GetCurrentSkinTime();
		if (skinTime == currSkinTime)
			return false;

		return true;
	}

	void OnQuickMatch() 
	{
		if(null != this.onViewContents)
			this.onViewContents(Contents.QuickMatch);
	}

	void OnMyClub()
    {
		if (null != this.onViewContents)
			this.onViewContents(Contents.MyClub);
	}

	void OnLeagueMode() 
	{			
		if (null != this.onViewContents)
			this.onViewContents(Contents.League);
	}

	void OnEventMode() 
	{ 
		if (null != this.onViewContents)
			this.onViewContents(Contents.EventMatch);
	}

	void OnChallenge()
    {
		if (null != this.onViewContents)
			this.onViewContents(Contents.Challenge);
	}

	public void OnClickFriendlyMatch()
    {
		FriendInviteBoxUI.SetInfo info = new FriendInviteBoxUI.SetInfo();
		info.inviteType = FriendInviteBoxUI.InviteType.QuickMatch;
		info.curMainTab = FriendInviteBoxUI.MainTab.Friend;

		FriendInviteBoxUI.Open(info);
	}

	public void OnOKSound()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);
    }

	public void OnUnlockBack()
    {
		if (null != onLockBackKey)
			onLockBackKey(false);
	}

	/// <summary>
	/// content is the index that Init passed to SetContentsNo; it is cast straight to Contents.
	/// </summary>
	void OnEnterContents(int content)
	{		
		AppSound.PlayUISound(UIEffectSound.Ok);

		if (null != onEnterContents)
			onEnterContents((Contents)content);
	}

	public void OnMainMenuGuide()
	{
		MainMenuGuideUI.Open(null);
	}
}
