/*
 * Drives the user profile popup, which owns the detail, emblem, skin, play board, play pattern and
 * mastery panels and the SetInfo data they display. A profile opens in two steps: Open finds or
 * creates the popup, stores a SetInfo and sends an account info request, then Active shows, clears
 * and applies the popup, or only refreshes its panels if it is already visible. Child panels read
 * the shared state through the static GetSetInfo. Equip, shop and name-change actions go out as
 * protocol requests rather than editing the local state.
 */
using Net;
using System;
using UnityEngine;
using UnityEngine.UI;

//-------------------------------------------------------------------------------
public class UserInfoBoxUI : UIBase
{
    [SerializeField]
    private PopupFrameUI uiFrame;
    [SerializeField]
    private Unit.UnitStringUI uiString;

    private SetInfo setInfo;

    [SerializeField]
    private UserInfoDetailUI detailUI;
    [SerializeField]
    private UserInfoEmblemBoxUI emblemBoxUI;
    [SerializeField]
    private UserInfoPlayBoardUI playBoardUI;
    [SerializeField]
    private UserInfoPlayPatternUI playPatternUI;
    [SerializeField]
    private UserInfoSkinBoxUI skinBoxUI;
    [SerializeField]
    private UserInfoSkinPreviewUI skinPreviewUI;

    [SerializeField]
    private UserInfoMasteryUI attributeUI;

    public Action<int> onEmblemChange = null;
    public Action<int> onSkinChange = null;

    [SerializeField]
    private GameObject[] goHideBtnGroup;

    /// <summary>
    /// Holds every value the profile panels read; a fresh instance has all nested objects
    /// allocated, and Reset clears them in place.
    /// </summary>
    public class SetInfo
    {
        /// <summary>
        /// Extends User.Account with profile fields; Reset clears division, emblem and skin IDs on
        /// top of the base reset and leaves the creation flags, myClubOverall and
        /// achievementCompleteCount untouched.
        /// </summary>
        public class Account : User.Account
        {
            public int division;
            public int emblemTID;
            public int skinTID;

            public bool isMyClubCreate;
            public bool isLeagueCreate;
            public int myClubOverall;

            public int achievementCompleteCount;

            public Account() : base()
            {
            }

            public void Reset()
            {
                base.Reset();

                division = 0;
                emblemTID = 0;
                skinTID = 0;
            }
        }

        public class Season
        {
            public int seasonSeries;
            public int seasonLevel;
            public int rank;
            public bool isPostSeason;
            public int win;
            public int lose;
            public int draw;
            public int roundNumber;

            /// <summary>
            /// The raw seasonSeries number is returned typed as SeriesType, with no range check.
            /// </summary>
            public LeagueSeason.SeriesType seriesType { get { return (LeagueSeason.SeriesType)seasonSeries; } }

            public void CleanUp()
            {
                seasonSeries = 0;
                seasonLevel = 0;
                rank = 0;
                isPostSeason = false;
                win = 0;
                lose = 0;
                draw = 0;
                roundNumber = 0;
            }
        }

        public class League
        {
            public int teamTID;
            public int overall;
            public int leagueSeries;
            public int leagueLevel;
            public int rank;
            public bool isPostSeason;
            public int win;
            public int lose;
            public int draw;
            public int famePoint;
            public long leagueMoney;

            public void CleanUp()
            {
                teamTID = 0;
                overall = 0;
                leagueSeries = 0;
                leagueLevel = 0;
                rank = 0;
                isPostSeason = false;
                win = 0;
                lose = 0;
                draw = 0;
                famePoint = 0;
                leagueMoney = 0;
            }
        }

        /// <summary>
        /// The constructor runs CleanUp so both achievement states exist from the start; CleanUp
        /// replaces them with new objects and leaves weeklyRank as it is.
        /// </summary>
        public class ChallengeInfo
        {
            public int weeklyRank;
            public Challenge.AchievementState allUserAchievement;
            public Challenge.AchievementState myAchievement;

            public ChallengeInfo()
            {
                CleanUp();
            }

            /// <summary>
            /// Each validity check is a plain greater-than-zero test, so zero or negative values
            /// count as absent.
            /// </summary>
            public bool isValidWeeklyRank { get { return 0 < weeklyRank; } }
            public bool isValidTotalAchievement { get { return 0 < allUserAchievement.curr; } }
            public bool isValidMyAchievement { get { return 0 < myAchievement.curr; } }

            public void CleanUp()
            {
                allUserAchievement = new Challenge.AchievementState();
                myAchievement = new Challenge.AchievementState();
            }
        }

        public int tab;

        public bool enabledPlayBoardTab = false;
        public bool enabledPlayPatternTab = false;
        public bool enabledSkin = false;

        public Account account;
        public User.Union union;
        public User.Record myClubRecord;
        public User.Record leagueRecord;
        public User.Record[] quickMatchRecord;
        public QuickMatch.Record[] quickMatchWLD;
        public int myClubTeamTID;
        public int myClubTeamOverall;
        public MyClub.Versus versus;
        public Season season;
        public League league;

        public ChallengeInfo challengeInfo;

        public SetInfo()
        {
            account = new Account();

            union = new User.Union();

            myClubTeamTID = 0;
            myClubTeamOverall = 0;

            if (null == myClubRecord)
                myClubRecord = new User.Record();
            if (null == leagueRecord)
                leagueRecord = new User.Record();
            
            if (null == quickMatchRecord)
            {
                // Three records are allocated; Reset indexes exactly three entries, so a
                // replacement array must hold at least three.
                quickMatchRecord = new User.Record[3];
                for (int i = 0; i < 3; ++i)
                    quickMatchRecord[i] = new User.Record();
            }
            quickMatchWLD = new QuickMatch.Record[3];
            for (int i = 0; i < quickMatchWLD.Length; ++i)
                quickMatchWLD[i] = new QuickMatch.Record();

            versus = new MyClub.Versus();

            season = new Season();

            league = new League();

            if (null == challengeInfo)
                challengeInfo = new ChallengeInfo();
        }

        /// <summary>
        /// These proxies forward to account: with a null account the getters return 0 or false and
        /// the setters do nothing.
        /// </summary>
        public int emblemTID 
        { 
            get 
            { 
                return null == account ? 0 : account.emblemTID; 
            }
            set
            {
                if (null != account)
                    account.emblemTID = value;
            }
        }

        public int skinTID
        {
            get
            {
                return null == account ? 0 : account.skinTID;
            }
            set
            {
                if (null != account)
                    account.skinTID = value;
            }
        }

        public bool isMyClubCreate
        {
            get
            {
                return null == account ? false : account.isMyClubCreate;
            }
            set
            {
                if (null != account)
                    account.isMyClubCreate = value;
            }
        }

        public bool isLeagueCreate
        {
            get
            {
                return null == account ? false : account.isLeagueCreate;
            }
            set
            {
                if (null != account)
                    account.isLeagueCreate = value;
            }
        }

        /// <summary>
        /// Compares the shown account's ID with the local user's; this decides the hidden button
        /// group and the record panel's messages.
        /// </summary>
        public bool isMine
        {
            get
            {
                return (account.accountID == Singleton<UserInfo>.Inst.accountID);
            }
        }

        /// <summary>
        /// Clears records, versus, season, league and challenge data in place; account, union and
        /// tab keep their values.
        /// </summary>
        public void Reset()
        {
            myClubTeamTID = 0;
            myClubTeamOverall = 0;

            if (null != myClubRecord)
                myClubRecord.Reset();
            if (null != leagueRecord)
                leagueRecord.Reset();

            if (null != quickMatchRecord)
            {
                for (int i = 0; i < 3; ++i)
                    quickMatchRecord[i].Reset();
            }
            for (int i = 0; i < quickMatchWLD.Length; ++i)
                quickMatchWLD[i].Reset();

            versus.CleanUp();

            season.CleanUp();

            league.CleanUp();

            if (null != challengeInfo)
                challengeInfo.CleanUp();
        }
    }

    /// <summary>
    /// Never returns null: with no popup, or a popup without state, it returns a new default
    /// SetInfo, and writes to that object are not stored anywhere.
    /// </summary>
    public static UserInfoBoxUI.SetInfo GetSetInfo()
    {
        var userInfoBox = MainUI.GetUI<UserInfoBoxUI>(UI.UserInfoBoxUI);
        if(null != userInfoBox)
        {
            var curInfo = userInfoBox.setInfo;
            return ((null == curInfo) ? new UserInfoBoxUI.SetInfo() : curInfo);
        }

        return new UserInfoBoxUI.SetInfo();
    }
    
#region Static Public
    public static UserInfoBoxUI inst
    {
        get
        {
            return MainUI.GetUI<UserInfoBoxUI>(UI.UserInfoBoxUI);
        }
    }

    /// <summary>
    /// Stores a fresh, reset SetInfo on the first tab before the request goes out, so GetSetInfo
    /// returns empty state rather than the previous profile's data while the reply is pending;
    /// Apply is not called here.
    /// </summary>
    public static void Open(int accountID)
    {
        var userInfoBox = MainUI.GetUI<UserInfoBoxUI>(UI.UserInfoBoxUI);
        if (null == userInfoBox)
            userInfoBox = MainUI.ActiveUI<UserInfoBoxUI>(UI.UserInfoBoxUI, new UIResc("MainMenu", "UserInfoBoxUI"), 950);

        userInfoBox.setInfo = new SetInfo();
        userInfoBox.setInfo.Reset();
        userInfoBox.setInfo.tab = 0;
        Singleton<DataGlobalProtocol>.Inst.OnSend_R_ACCOUNT_GAMEINFO(accountID);
    }

    /// <summary>
    /// Keeps the caller's SetInfo as given, with no Reset and no tab change, then sends the same
    /// request.
    /// </summary>
    public static void Open(UserInfoBoxUI.SetInfo setInfo, int accountID)
    {
        var userInfoBox = MainUI.GetUI<UserInfoBoxUI>(UI.UserInfoBoxUI);
        if (null == userInfoBox)
            userInfoBox = MainUI.ActiveUI<UserInfoBoxUI>(UI.UserInfoBoxUI, new UIResc("MainMenu", "UserInfoBoxUI"), 950);

        userInfoBox.setInfo = setInfo;
        Singleton<DataGlobalProtocol>.Inst.OnSend_R_ACCOUNT_GAMEINFO(accountID);
    }

    /// <summary>
    /// Returns null for a null setInfo. If the popup is already visible it only refreshes the
    /// panels and doesn't store the passed setInfo; otherwise it shows the popup, clears the panels
    /// and applies the new state, in that order so old content is gone before Apply runs.
    /// </summary>
    public static UserInfoBoxUI Active(UserInfoBoxUI.SetInfo setInfo)
    {
        if (null == setInfo)
            return null;

        var userInfoBox = MainUI.GetUI<UserInfoBoxUI>(UI.UserInfoBoxUI);
        if (null == userInfoBox)
            userInfoBox = MainUI.ActiveUI<UserInfoBoxUI>(UI.UserInfoBoxUI, new UIResc("MainMenu", "UserInfoBoxUI"), 950);

        if (null != userInfoBox)
        {
            
            if (userInfoBox.isActive)
            {
                userInfoBox.RefreshUIs();
            }
            else
            {
                userInfoBox.SetActive(true);

                userInfoBox.Clear();
                userInfoBox.Apply(setInfo);
            }
        }        

        return userInfoBox;
    }

	public static void Refresh()
	{
        var userInfoBox = MainUI.GetUI<UserInfoBoxUI>(UI.UserInfoBoxUI);
        if (null != userInfoBox)
            userInfoBox.RefreshUIs();
    }

    public static void Close()
    {
        var userInfoBox = MainUI.GetUI<UserInfoBoxUI>(UI.UserInfoBoxUI);
        if (null != userInfoBox)
            userInfoBox.OnClickClose();
    }
#endregion

    #region prop
    public UserInfoMasteryUI MasteryUI
    {
        get {
            return attributeUI;
        }
    }
    #endregion

    #region UIBase

    /// <summary>
    /// Sets the four string slots, then wires each child panel's callbacks back to this popup, so
    /// emblem and skin equip clicks end in OnEmblemChange and OnSkinChange.
    /// </summary>
    public override void Init()
    {
        base.Init();

        if (uiFrame != null)
            uiFrame.Init();

        Unit.UnitStringUI.Set(uiString, 0, 929126);
        Unit.UnitStringUI.Set(uiString, 1, 929127);
        Unit.UnitStringUI.Set(uiString, 2, 929128);
        Unit.UnitStringUI.Set(uiString, 3, 929292);

        detailUI.Init();
        detailUI.onClickOpenEmblemBoxUI = OnClickOpenEmblemBoxUI;
        detailUI.onClickOpenSkinBoxUI = OnClickOpenSkinBoxUI;
        detailUI.onClickGoUnion = OnClickGoUnion;

        emblemBoxUI.Init();
        emblemBoxUI.onClickShop = OnClickShop;
        emblemBoxUI.onClickEquip = OnEmblemChange;
        emblemBoxUI.onClickAppMove = OnClickAppMove;

        playBoardUI.Init();
        playPatternUI.Init();

        skinBoxUI.Init();
        skinBoxUI.onClickShop = OnClickShop;
        skinBoxUI.onClickEquip = OnSkinChange;
        skinBoxUI.onClickAppMove = OnClickAppMove;
        skinPreviewUI.Init();

        if (null != attributeUI)
            attributeUI.Init();

    }

    public override void Clear()
    {
        if (null != detailUI)
            detailUI.Clear();
        if (null != playBoardUI)
            playBoardUI.Clear();
        if (null != playPatternUI)
            playPatternUI.Clear();

        if (null != attributeUI)
            attributeUI.Clear();

        base.Clear();
    }

    /// <summary>
    /// Handles a close request one layer at a time: the shop detail box first, then the emblem box,
    /// skin box and skin preview through their own Shuts, then the mastery effect popup, and only
    /// then the profile itself. Every path returns true.
    /// </summary>
    public override bool Shuts()
    {
        if(MainUI.IsActiveUI(UI.ShopDetailBoxUI))
        {
            MainUI.InactiveUI<ShopDetailBoxUI>(UI.ShopDetailBoxUI);
            return true;
        }

        if (emblemBoxUI.Shuts())
            return true;
        if (skinBoxUI.Shuts())
            return true;

        if (skinPreviewUI.Shuts())
            return true;

        var masteryEffectBoxUI = MainUI.GetUI<MasteryEffectBoxUI>(UI.MasteryEffectBoxUI);
        if (null != masteryEffectBoxUI && masteryEffectBoxUI.isActive)
        {
            masteryEffectBoxUI.ClosePopup();
            return true;
        }

        OnClickClose();
        return true;
    }

    #endregion UIBase

    /// <summary>
    /// Hides every panel, then switches on the toggle for setInfo.tab when that index is below
    /// tgMainTab's length; a larger index leaves all toggles as they were.
    /// </summary>
    public void Apply(UserInfoBoxUI.SetInfo setInfo)
    {
        this.setInfo = setInfo;

        if (uiFrame != null)
        {
            uiFrame.SetTeamLogoByTeamTID(setInfo.myClubTeamTID);
            // Another user's profile gets a title formatted with their account name, the local
            // user's own profile a fixed title string.
            if (setInfo.account.accountID != Singleton<UserInfo>.Inst.accountID)
                uiFrame.SetTitle(Manage.Utility.GetStringFormat(929155, setInfo.account.accountName));
            else uiFrame.SetTitle(929101);
        }

        detailUI.SetActive(false);
        emblemBoxUI.Setup();
        emblemBoxUI.SetActive(false);
        playBoardUI.SetActive(false);
        playPatternUI.SetActive(false);
        skinBoxUI.SetActive(false);
        skinPreviewUI.SetActive(false);
        attributeUI.SetActive(false);

        if (setInfo.tab < tgMainTab.Length)
        {
            tgMainTab[setInfo.tab].isOn = true;

        }

        // Buttons in goHideBtnGroup appear only on the local user's own profile.
        if (null != goHideBtnGroup)
        {
            foreach (var c in goHideBtnGroup)
                UIUtil.SetActive(c, setInfo.isMine);
        }
    }

    /// <summary>
    /// Re-applies each panel from the shared state without hiding or showing any; MasteryUI returns
    /// attributeUI.
    /// </summary>
    public void RefreshUIs()
    {
        if (null != detailUI)
            detailUI.Apply();
        if (null != emblemBoxUI)
            emblemBoxUI.Apply();
        if (null != skinBoxUI)
            skinBoxUI.Apply();
        if (null != playBoardUI)
            playBoardUI.Apply();
        if (null != playPatternUI)
            playPatternUI.Apply();
        if (null != MasteryUI)
            MasteryUI.Refresh();
    }

    #region OnClick
    /// <summary>
    /// Runs the refresh, setting and top-bar updates before hiding; the UserInfoBoxNoti setting is
    /// set to false on every close.
    /// </summary>
    public void OnClickClose()
    {
        RefreshUI.Refresh(3);
        GameSetting.UpdateSetting(SettingType.UserInfoBoxNoti, false);
        MainTopUI.Refresh();

        SetActive(false);
    }

    public void OnClickOpenEmblemBoxUI()
    {
        // Sends the content-enter notification before the box is shown.
        GProtocol.OnSend_N_MISSION_CONTENTS_ENTER(PROTOCOL_TYPE.N_ACCOUNT_ENTER_EMBLEM);

        emblemBoxUI.SetActive(true);
    }

    public void OnClickOpenSkinBoxUI()
    {
        GProtocol.OnSend_N_MISSION_CONTENTS_ENTER(PROTOCOL_TYPE.N_ACCOUNT_ENTER_SKIN);

        skinBoxUI.SetActive(true);
    }

    public void OnClickOpenSkinPreviewUI(int skinTID)
    {
        // Shows the preview before applying the skin ID to it.
        skinPreviewUI.SetActive(true);
        skinPreviewUI.Apply(skinTID);
    }

    public void OnClickGoUnion()
    {
        MessageBoxUI.Open(MsgType.Ok, Manage.Utility.GetString(992003), 0f);
    }

    public void OnClickShop(int linkID)
    {
        Singleton<DataGlobalProtocol>.Inst.OnSend_R_SHOP_ELEMENT(linkID);
    }

    /// <summary>
    /// Sends no request when the chosen emblem matches setInfo.emblemTID; the local state isn't
    /// changed here either way.
    /// </summary>
    public void OnEmblemChange(int _emblemTID)
    {
        if (_emblemTID == setInfo.emblemTID)
            return;

        Singleton<DataGlobalProtocol>.Inst.OnSend_R_ACCOUNT_EQUIP_EMBLEM(_emblemTID);
    }

    public void OnSkinChange(int skinTID)
    {
        if (skinTID == setInfo.skinTID)
            return;

        Singleton<DataGlobalProtocol>.Inst.OnSend_R_ACCOUNT_EQUIP_SKIN(skinTID);
    }

    public void OnClickNameChange()
    {
        var curr = Singleton<UserInfo>.Inst.nameChangeCount;
        var max = Singleton<UserInfo>.Inst.maxNameChangeCount;
        // Blocks the dialog once the change count reaches the maximum: with a maximum of 3 and 3
        // changes used, only the message box opens.
        if(max <= curr)
        {
            MessageBoxUI.Open(MsgType.Ok, 928026);
            return;
        }

        // Returns without opening when no dialog state is available; otherwise that state is reset
        // and given the free-change flag and both request senders before Open.
        var setInfo = UserNameChangeBoxUI.GetSetInfo();
        if (null == setInfo)
            return;

        setInfo.Reset();
        setInfo.isFreeChange = Singleton<UserInfo>.Inst.IsFreeNameChange();
        setInfo.onPacketNameCheck = Singleton<DataGlobalProtocol>.Inst.OnSend_R_ACCOUNT_NAMECHECK;
        setInfo.onPacketNameChange = Singleton<DataGlobalProtocol>.Inst.OnSend_R_ACCOUNT_CHANGE_NAME;

        UserNameChangeBoxUI.Open(setInfo);

        // Clears the detail panel's notification once the dialog has been opened.
        if (null != detailUI)
            detailUI.RefreshNoti(false);
    }

    public void OnClickGoVSCOMPlay()
    {
        // Each quick match and MyClub handler loads its scene with the mode enum cast to int.
        AppScene.Load(SceneType.QuickMatchScene, (int)QuickMatch.Type.VsCom, true);
    }

    public void OnClickGoVSRandomPlay()
    {
        AppScene.Load(SceneType.QuickMatchScene, (int)QuickMatch.Type.VsRandom, true);
    }

    public void OnClickGoVSFriendPlay()
    {
        AppScene.Load(SceneType.QuickMatchScene, (int)QuickMatch.Type.VsFriend, true);
    }

    public void OnClickGoMyClubActionPlay()
    {
        AppScene.Load(SceneType.MyClubScene, (int)MyClubScene.Type.VersusTeamAction, true);
    }

    public void OnClickGoMyClubHighlightPlay()
    {
        AppScene.Load(SceneType.MyClubScene, (int)MyClubScene.Type.VersusTeamHighlightMovie, true);
    }

    public void OnClickGoMyClubSeasonPlay()
    {
        AppScene.Load(SceneType.MyClubScene, (int)MyClubScene.Type.VersusMatchSeason, true);
    }
    #endregion

    public void OnClickAppMove(int type)
    {
        AppMove.Action(type);
    }

    /// <summary>
    /// OnClickMastery indexes this array directly, so it needs at least four toggles.
    /// </summary>
    [SerializeField]
    private ToggleEx[] tgMainTab;

    public void OnClickMastery()
    {
        // Applies the mastery panel only while the fourth toggle is on, so the call does nothing
        // while any other tab is selected.
        if (tgMainTab[3].isOn && null != attributeUI)
            attributeUI.Apply();
    }
}
