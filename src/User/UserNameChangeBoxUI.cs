/*
 * Drives the user name change popup and several small user-profile pieces: record pages and their
 * tab buttons, per-pitch hit and use rates, and the account, uniform, record, emblem and equipment
 * data kept for a user. In the popup, typed text is checked locally after a two-second pause or on
 * submit. Only text that passes is handed to the caller's check callback, and the server's return
 * code, fed back through the static Refresh, decides the result text, icons and whether the change
 * button is enabled. UserSimpleRecordUI finds its child buttons and pages, numbers them by
 * hierarchy order and shows the page whose number matches the clicked button. EmblemManager builds
 * on EquipManager, keeps per-category filter counts, and registers an expiry action with
 * EventTimer when the first emblem is added, removing it when Remove empties the list or on Reset.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// User name change box UI
/// </summary>
public class UserNameChangeBoxUI : UIBase
{
	/// <summary>
	/// String
	/// </summary>
	[SerializeField] Unit.UnitStringUI				unit_Strings;

    /// <summary>
    /// Outcome of a name check, set either by the local checks in OnClientChecking or from a server
    /// return code. None means nothing has been checked yet, and only OK enables the change button.
    /// </summary>
    public enum NameCheck
    {
        None,

        OK,

        LengthFail,

        SPCharFail,

        SlangFail,

        OverlapFail,

		Error,
	}

    /// <summary>
    /// State shared between the caller and the popup. The popup writes inputName as the user types
    /// and reads nameCheckRes when redrawing. The caller supplies the two callbacks that send the
    /// name to the server and reports the server's answer through returnCode.
    /// </summary>
    public class SetInfo
    {
        public string inputName;

        public NameCheck nameCheckRes;

		public bool isFreeChange;

		/// <summary>
		/// Called with the name only after it passes the local checks. The server's reply reaches
		/// the popup through the static Refresh, which assigns returnCode.
		/// </summary>
		public System.Action<string>	onPacketNameCheck;

        public System.Action<string>	onPacketNameChange;

        public SetInfo() { }

        /// <summary>
        /// Write-only: assigning a return code replaces nameCheckRes with the matching NameCheck,
        /// so a Refresh must follow before the change is shown.
        /// </summary>
        public Net.ReturnCode returnCode
        {
            set { SetReturnCode(value); }
        }

        /// <summary>
        /// Clears the name, result, both callbacks and the free-change flag so one instance can be
        /// reused for a later opening.
        /// </summary>
        public void Reset()
        {		
            inputName		= null;
			nameCheckRes	= NameCheck.None;
			onPacketNameCheck  = null;

			onPacketNameChange = null;

			isFreeChange = false;
        }

        private void SetReturnCode(Net.ReturnCode retCode)
        {
			// Maps server codes onto the same NameCheck values the local checks produce, so both
			// sources share one set of messages. Any code not listed here becomes Error.
			switch (retCode)
			{
				case Net.ReturnCode.S_SUCCESS: nameCheckRes = NameCheck.OK; break;

				case Net.ReturnCode.E_STRING_INVAILED_LENGTH: nameCheckRes = NameCheck.LengthFail; break;

				case Net.ReturnCode.E_STRING_INVAILED: nameCheckRes = NameCheck.SPCharFail; break;

				case Net.ReturnCode.E_STRING_EXISTS_SLANG: nameCheckRes = NameCheck.SlangFail; break;

				case Net.ReturnCode.E_ACCOUNT_DUPLICATED_NAME: nameCheckRes = NameCheck.OverlapFail; break;

				default: nameCheckRes = NameCheck.Error; break;
			}
        }
    }

    #region UI Array and Serialize.


    [SerializeField]
    PopupFrameUI					frameUI;
    [SerializeField]
    InputField						input_Name;
    [SerializeField]
    Button							button_Change;
    [SerializeField]
    Text							text_Result;
    [SerializeField]
    Image							image_OKIcon;
    [SerializeField]
    Image							image_FailIcon;
    [SerializeField]
    Text							text_Desc;
    [SerializeField]
    Text							text_ButtonName;
    #endregion

    private SetInfo mSetInfo;

    /// <summary>
    /// Returns the open popup's SetInfo when there is one. Otherwise it returns a new empty
    /// instance that no popup holds, so changes to it are not shown until it is passed to Open.
    /// </summary>
    public static SetInfo GetSetInfo()
    {
		UserNameChangeBoxUI ui = MainUI.GetUI<UserNameChangeBoxUI>(UI.UserNameChangeBoxUI);
		if (null != ui)
		{
			SetInfo info = ui.mSetInfo;
			return info == null ? new SetInfo() : info;
		}
		
		return new SetInfo();
	}

	public static UserNameChangeBoxUI Open(SetInfo setInfo)
	{
		// A null SetInfo opens nothing and returns null, since Apply and every input handler read
		// from it.
		if (setInfo == null)
			return null;

		// Activates or creates the popup through MainUI and applies the info at once, which fills
		// the input field and draws the current result.
		UserNameChangeBoxUI ui = MainUI.ActiveUI<UserNameChangeBoxUI>(UI.UserNameChangeBoxUI, new UIResc("MainMenu", string.Empty, "UserNameChangeBoxUI"), 950, true, false);
		if (null != ui)
			ui.Apply(setInfo);

		return ui;
	}

	/// <summary>
	/// Receives the server's answer to a name check. The code becomes a NameCheck on the shared
	/// SetInfo and the popup is redrawn. When the popup is not found, it does nothing and returns
	/// null.
	/// </summary>
	public static UserNameChangeBoxUI Refresh(Net.ReturnCode retCode)
	{
		UserNameChangeBoxUI ui = MainUI.GetUI<UserNameChangeBoxUI>(UI.UserNameChangeBoxUI);
		if (null != ui)
		{
			ui.mSetInfo.returnCode = retCode;
			ui.Refresh();
		}

		return ui;
	}

	public static void Close()
	{
		UserNameChangeBoxUI ui = MainUI.GetUI<UserNameChangeBoxUI>(UI.UserNameChangeBoxUI);
		if (null != ui)
			ui.ClosePopup();
	}

	#region Initialize

	/// <summary>
	/// Sets up the frame and fixed strings once; content for each opening comes from Apply.
	/// </summary>
	public override void Init()
	{
		base.Init();

		InitFrame();
		InitString();
	}

	/// <summary>
	/// Closing always succeeds, so true is returned to report the shut request as handled.
	/// </summary>
	public override bool Shuts()
	{
		ClosePopup();
		return true;
	}

	void InitString()
	{
		Unit.UnitStringUI.Set(unit_Strings, 0, 928011);
    }

    void InitFrame()
	{
        // A missing frame reference is skipped rather than stopping initialisation.
        if (null == frameUI)
			return;

		frameUI.Init();
		frameUI.Apply(928009);
	}
	#endregion

	/// <summary>
	/// Cancels any pending delayed name check first, so it cannot fire on a hidden popup and send a
	/// request.
	/// </summary>
	private void ClosePopup()
	{
		CancelInvoke();
		SetActive(false);
	}

	public void Apply(SetInfo setInfo)
	{
		// The SetInfo is stored before the null test, so a null argument also drops the previous
		// one.
		mSetInfo = setInfo;
		if (mSetInfo == null)
			return;

		if (null != input_Name)
		{
            // Restores the typed name from SetInfo, while the placeholder shows the current
            // account name whenever the field is empty.
            input_Name.text = mSetInfo.inputName;
			(input_Name.placeholder as Text).text = Singleton<UserInfo>.Inst.accountName;
        }

        // The description carries the change limit and is hidden when maxCount is zero or below,
        // the same case in which SetButtonState uses its single fixed label.
        UIUtil.SetText(text_Desc, 928023, maxCount);
        UIUtil.SetActive(text_Desc, 0 < maxCount);

        Refresh();
	}

    /// <summary>
    /// Redraws text, icons and button from nameCheckRes alone. It reads mSetInfo without a null
    /// test, so it must run only after Apply has stored a SetInfo.
    /// </summary>
    public void Refresh()
    {
        SetResultText(mSetInfo.nameCheckRes);
        SetResultIcon(mSetInfo.nameCheckRes);
        SetButtonState(mSetInfo.nameCheckRes);
    }

    /// <summary>
    /// Both counts are read from UserInfo on every use, so a redraw after a change picks up the new
    /// values.
    /// </summary>
    private int changeCount => Singleton<UserInfo>.Inst.nameChangeCount;

    private int maxCount => Singleton<UserInfo>.Inst.maxNameChangeCount;

    /// <summary>
    /// Only an OK result enables the change button, so a name can be submitted only after the
    /// latest check, local or server, has passed.
    /// </summary>
    private void SetButtonState(NameCheck result)
    {
        // Set button name
        if (maxCount <= 0)
        {
            UIUtil.SetText(text_ButtonName, 928024);
        }
        else
        {
            // When a limit exists, the label is formatted with the used and maximum counts, for
            // example 1 and 3.
            UIUtil.SetText(text_ButtonName, 928025, changeCount, maxCount);
        }

        // set button interactable
        UIUtil.SetButtonEnabled(button_Change, (result == NameCheck.OK));
    }

    private void SetResultText(NameCheck result)
    {
        UIUtil.SetText(text_Result, GetResultStringID(result));
    }

    /// <summary>The text of a name check's result (the login's account creation shows it too).</summary>
    public static int GetResultStringID(NameCheck result)
    {
        // SPCharFail and SlangFail share one message, so the user is not told which rule failed.
        // Every NameCheck value has a case, so the starting zero is never returned for a defined
        // value.
        int stringID = 0;
        switch (result)
        {
            case NameCheck.None: stringID = 928010; break;
            case NameCheck.OK: stringID = 928020; break;
            case NameCheck.LengthFail: stringID = 928014; break;
            case NameCheck.SPCharFail: case NameCheck.SlangFail: stringID = 928012; break;
            case NameCheck.OverlapFail: stringID = 928013; break;

			case NameCheck.Error: stringID = 928021; break;
		}
        return stringID;
    }

    private void SetResultIcon(NameCheck result)
    {
        UIUtil.SetActive(image_OKIcon, result == NameCheck.OK);
        // The OK and fail icons never show together, and None shows neither, so an empty field has
        // no icon.
        UIUtil.SetActive(image_FailIcon, result != NameCheck.None && result != NameCheck.OK);
    }

    /// <summary>
    /// 클라이언트 체크
    /// </summary>
    /// <param name="value"></param>
    private NameCheck OnClientChecking(string value)
    {
        // The checks run in a fixed order and the first failure wins, so a name that is both too
        // long and holds a special character reports SPCharFail. An empty name returns None rather
        // than a failure, bringing back the starting prompt.
        if (string.IsNullOrEmpty(value))
            return NameCheck.None;

        // 특수문자 체크 : 영문/숫자
        if (Manage.Utility.IsCheckSpecialText(value))
            return NameCheck.SPCharFail;

        // Length limits come from the user settings table. Any nonzero result from
        // IsCheckTextLength, whether too short or too long, is reported as LengthFail.
        int min = UserSettingDefineTBL.GetData(UserSettingDefineData.NameCharacterCountMin);
        int max = UserSettingDefineTBL.GetData(UserSettingDefineData.NameCharacterCountMax);
        if (Manage.Utility.IsCheckTextLength(value, min, max) != 0)
            return NameCheck.LengthFail;

        // (비속어 체크)
        if (CommonSlangTBL.IsContain(value))
            return NameCheck.SlangFail;

        return NameCheck.OK;
    }

    #region Input fields
    private void OnSendNameCheck()
    {
        // Runs after the typing pause or on submit. A name that fails locally is shown at once and
        // never reaches the server. A passing name leaves nameCheckRes as it was until the
        // server's answer arrives, so the button keeps its earlier state meanwhile.
        CancelInvoke();

        NameCheck check = OnClientChecking(mSetInfo.inputName);
        if (check != NameCheck.OK)
        {
            mSetInfo.nameCheckRes = check;
            Refresh();
            return;
        }

        if (mSetInfo.onPacketNameCheck != null)
            mSetInfo.onPacketNameCheck(mSetInfo.inputName);
    }

    /// <summary>
    /// Debounces typing: each change cancels the pending check and schedules a new one two seconds
    /// later. With keystrokes at 0 s and 1.5 s, the check runs once, at 3.5 s.
    /// </summary>
    public void OnChangeInputValue(string value)
    {
        CancelInvoke();

        mSetInfo.inputName = value;
        // Invoke finds the method by this name string, so renaming OnSendNameCheck requires
        // changing the string as well.
        Invoke("OnSendNameCheck", 2.0f);
    }

    public void OnSubmitInputValue(string value)
    {
        // Submitting skips the delay and checks at once, after cancelling any scheduled check so
        // the check does not run twice.
        CancelInvoke();

        mSetInfo.inputName = value;
        OnSendNameCheck();
    }
    #endregion

    public void OnClickChange()
    {
        // Cancels a scheduled check so it cannot overwrite the result while the change request is
        // sent with the stored name.
        CancelInvoke();

        if (mSetInfo.onPacketNameChange != null)
            mSetInfo.onPacketNameChange(mSetInfo.inputName);
    }

    public void OnClickClose()
    {
        ClosePopup();
    }

    #region Sound
    public void OnOkSound()
    {
		// Plays the shared OK UI sound; neither sound hook changes popup state.
		AppSound.PlayUISound(UIEffectSound.Ok, true, 0f, 0f);
    }
	public void OnCancelSound()
	{
		AppSound.PlayUISound(UIEffectSound.Cancel, true, 0f, 0f);
	}
	#endregion
}

/// <summary>
/// Keeps hit rates per pitch type, grouped by an integer dataType. A group is created the first
/// time a value is stored for it.
/// </summary>
public class UserPitchHitRate
{
    public class RateData
    {
        public RateData(int dataType)
        {
            this.dataType = dataType;
            this.dataList = new PitchHitRate();

            // Registers pitch types 0 through 7 up front, so every group has a slot for each of
            // the eight types before any rate is set.
            for (int i = 0; i < 8; i++)
            {
                dataList.AddPitchType((PitchType)i);
            }
        }

        public int dataType { get; private set; }

        public PitchHitRate dataList { get; private set; }

        public void SetData(PitchType pitchType, float rate)
        {
            dataList.SetHitRate(pitchType, rate);
        }

        public float GetData(PitchType pitchType)
        {
            return dataList == null ? 0.0f : dataList.GetPitchHitRate(pitchType);
        }
    }

    public UserPitchHitRate()
    {
        this.rateList = new List<RateData>();
    }

    public List<RateData> rateList { get; private set; }

    /// <summary>
    /// Uses the first group with a matching dataType, or adds a new one when none exists. For
    /// example, SetData(2, type, 0.3f) on an empty list adds group 2 and stores 0.3 in it.
    /// </summary>
    public void SetData(int dataType, PitchType pitchType, float rateValue)
    {
        RateData rateData = null;
               
        foreach(var eachRate in this.rateList)
        {
            if (eachRate.dataType == dataType)
            {
                rateData = eachRate;
                break;
            }
        }

        if (rateData == null)
        {
            rateData = new RateData(dataType);
            this.rateList.Add(rateData);
        }

        rateData.SetData(pitchType, rateValue);        
    }

    public float GetData(int dataType, PitchType pitchType)
    {
        foreach (var eachRate in this.rateList)
        {
            if (eachRate.dataType == dataType)
            {
                return eachRate.GetData(pitchType);
            }
        }

        // A dataType with no group returns 0 rather than failing.
        return 0.0f;
    }
}


/// <summary>
/// 사용자 구종 사용 비율
/// </summary>
public class UserPitchUseRate : PitchUseRate
{
	public UserPitchUseRate() : base()
	{
		// Starts all eight pitch types, 0 through 7, at a count of 0.
		for (int i = 0; i < 8; i++)
		{
			AddPitchType((PitchType)i, 0);
		}
	}

	/// <summary>
	/// Updates the first entry whose type matches, then stops. A type missing from pitchData is
	/// ignored without error.
	/// </summary>
	public void SetPitchCount(PitchType type, int count)
	{
		foreach (PitchUseRateData each in pitchData)
		{
			if (each.type == type)
			{
				each.count = count;
				break;
			}
		}
	}
}
public class UserSimpleRecordAchievementPageUI : UserSimpleRecordPageUI
{
	[SerializeField]	Unit.UnitStringUI		stringUI;
	[SerializeField]	Text					text_TotalValue;
	[SerializeField]	Text					text_CurrValue;
	[SerializeField]	DiamondGaugeUI			gaugeUI;

	#region UI
	public override void Apply(UserInfoBoxUI.SetInfo setInfo)
	{
		if(null != stringUI)
			stringUI.Apply();

		int totalCount, subCount, value;
		// Only totalCount is taken from MissionManager. The value it fills is replaced on the next
		// line by the viewed account's completed count.
		Singleton<MissionManager>.Inst.achievement.GetItemCount(out totalCount, out subCount, out value);
		value = setInfo.account.achievementCompleteCount;

		// The gauge fill is the completed share; for example, 30 of 120 gives 0.25.
		if (null != gaugeUI)
			gaugeUI.Apply((float)value / (float)totalCount, true);

        UIUtil.SetText(text_TotalValue, Manage.Utility.GetStringFormat(929238, totalCount));
		UIUtil.SetText(text_CurrValue, Manage.Utility.GetStringFormat(929239, value));
    }
    #endregion //UI
}
/// <summary>
/// A tab button that reports its index through onClick and shows selection by switching colorSetter
/// between its Left and Right states.
/// </summary>
public class UserSimpleRecordButtonUI : UIBase
{
	[SerializeField]	ColorSetter		colorSetter;
	[SerializeField]	int				id;

	public System.Action<int>	onClick;

	/// <summary>
	/// UserSimpleRecordUI assigns the index from the button's order among its siblings, matching
	/// the page with the same index.
	/// </summary>
	public void Initialize(int id)
	{
		this.id = id;
	}

	public void Apply()
	{
	}

	public void SetSelected(bool isEnable)
	{
		// A selected button maps to the Left state and an unselected one to Right.
		colorSetter.SetColor(isEnable ? ColorSetter.State.Left : ColorSetter.State.Right);
	}

	public void SetSelected(int id)
	{
		SetSelected(this.id == id ? true : false);
	}

	public void OnClick()
	{
		if (onClick != null)
			onClick(id);
	}
}
public class UserSimpleRecordChallengePageUI : UserSimpleRecordPageUI
{
	[SerializeField]	Unit.UnitStringUI					uiString;
	[SerializeField]	UserInfoSimpleRecordListItemUI		totalUI;
	[SerializeField]	UserInfoSimpleRecordListItemUI		myUI;
	[SerializeField]	UserInfoSimpleRecordListItemUI		rankUI;

	public override void Apply(UserInfoBoxUI.SetInfo setInfo)
	{
		if(null != uiString)
			uiString.Apply();

		ApplyTotalAchieve(totalUI, setInfo);
		ApplyMyAchieve(myUI, setInfo);
		ApplyRank(rankUI, setInfo);
	}

	/// <summary>
	/// Each row shows a number when its data is valid and a status message otherwise. The bottom
	/// caption is fixed for each row.
	/// </summary>
	public void ApplyTotalAchieve(UserInfoSimpleRecordListItemUI target, UserInfoBoxUI.SetInfo setInfo)
	{
		if (null != target)
		{
			if(setInfo.challengeInfo.isValidTotalAchievement)
				target.ApplyRight_Number(setInfo.challengeInfo.allUserAchievement.curr);
			else
				target.ApplyRight_State(929218);
            
            target.ApplyBottom(929214);
		}
	}
	
	public void ApplyMyAchieve(UserInfoSimpleRecordListItemUI target, UserInfoBoxUI.SetInfo setInfo)
	{
		if (null != target)
		{
			if (setInfo.challengeInfo.isValidMyAchievement)
				target.ApplyRight_Number(setInfo.challengeInfo.myAchievement.curr);
			else
				target.ApplyRight_State(929219);

            target.ApplyBottom(929215);
		}
	}

	public void ApplyRank(UserInfoSimpleRecordListItemUI target, UserInfoBoxUI.SetInfo setInfo)
	{
		if (null != target)
		{
			// An invalid weekly rank shows one message on the viewer's own profile and another on
			// someone else's.
			if(setInfo.challengeInfo.isValidWeeklyRank)
				target.ApplyRight_Number(setInfo.challengeInfo.weeklyRank);
			else
				target.ApplyRight_State(setInfo.isMine ? 929220 : 929241);

			target.ApplyBottom(929217);
		}
	}
}
/// <summary>
/// 챔피언스 리그 UI
/// </summary>
public class UserSimpleRecordChampionshipPageUI : UserSimpleRecordPageUI
{
	#region State Defines
	[SerializeField]	Unit.UnitStringUI		stringUI;
	[SerializeField]	Gong.UI.UISprite		sprite_Emblem;

	[Header("Active")]
	[SerializeField]	GameObject	activeGroup;

	[Header("InActive")]
	[SerializeField]	GameObject	inActiveGroup;
	#endregion

	public override void Apply(UserInfoBoxUI.SetInfo setInfo)
	{
		if(null != stringUI)
			stringUI.Apply();

		// enabled is fixed at false, so this page always shows the inactive group and hides the
		// active one.
		bool enabled = false;
		
		UIUtil.SetActive(activeGroup, enabled);
		UIUtil.SetActive(inActiveGroup, !enabled);
    }

}
public class UserSimpleRecordMultiItemUI : UIBase
{
	[SerializeField] Unit.UnitStringUI	stringUI;

	[SerializeField]	Text				text_TopTitle;
	[SerializeField]	Text				text_MidTitle;
	[SerializeField]	Text				text_BotTitle;

	[SerializeField]	Image				image_MidImage;
	[SerializeField]	Image				image_MidImageEff;

	[SerializeField]	GameObject			[]enableGroup;
	[SerializeField]	Text				text_InActive;

	public override void Init()
	{
		stringUI.Apply();
    }

	/// <summary>
	/// Shows every object in enableGroup and hides the inactive text, or the reverse.
	/// </summary>
	public void SetState(bool active)
	{
		for(int i = 0;i<enableGroup.Length;++i)
			UIUtil.SetActive(enableGroup[i], active);

		UIUtil.SetActive(text_InActive, !active);
    }
	
	public void Apply(string midTitle, string botTitle, string inActiveString, string midImageName, int midImageEffColorID)
	{
		UIUtil.SetText(text_MidTitle, midTitle);
		UIUtil.SetText(text_BotTitle, botTitle);
        UIUtil.SetText(text_InActive, inActiveString);
		// The middle image is taken from the club atlas by name, and the effect image is coloured
		// by a colour ID.
		UIUtil.SetImage(image_MidImage, MyClub.Utility.GetMyClubAtlas(), midImageName, false);
        UIUtil.SetColor(image_MidImageEff, midImageEffColorID);
	}
}
public class UserSimpleRecordMyClubPageUI : UserSimpleRecordPageUI
{
	[SerializeField]	Unit.UnitStringUI					uiString;
	[SerializeField]	UserInfoSimpleRecordListItemUI		myClubUI;
	[SerializeField]	UserInfoSimpleRecordListItemUI		actionUI;
	[SerializeField]	UserInfoSimpleRecordListItemUI		highlight;

	#region UI
	public override void Apply(UserInfoBoxUI.SetInfo setInfo)
	{
		if(null != uiString)
			uiString.Apply();

		ApplyMyClub(setInfo);
		ApplyAction(setInfo);
		ApplyHighlight(setInfo);
    }

	public void ApplyMyClub(UserInfoBoxUI.SetInfo setInfo)
	{
		if (null != myClubUI)
		{
			// When a club has been created, the row shows its overall rating. Otherwise it shows a
			// status message chosen by whether this is the viewer's own profile.
			bool isCreate = setInfo.isMyClubCreate;
			if (isCreate)
			{
                myClubUI.ApplyBottom(929209);
				myClubUI.ApplyRight_Number(setInfo.account.myClubOverall);
			}
			else
			{
                myClubUI.ApplyBottom(929187);
				myClubUI.ApplyRight_State(setInfo.isMine ? 929212 : 929244);
			}
		}
	}

	public void ApplyAction(UserInfoBoxUI.SetInfo setInfo)
	{
		if (null != actionUI)
		{
			// A rank above zero counts as a ranked result and shows the rank, grade name and grade
			// icon. Zero or below falls back to status text.
			bool enabled = 0 < setInfo.versus.action.curRank.rank;
			if (enabled)
			{
				actionUI.ApplyBottom(setInfo.versus.action.curRank.rank, MyClub.Utility.GetVersusGradeName(setInfo.versus.action));
				actionUI.ApplyRight_Image(MyClub.Utility.GetMyClubAtlas(), MyClub.Utility.GetVersusGradeIcon(setInfo.versus.action));
			}
			else
			{
				// Without a rank, the bottom caption covers four cases made from two flags: own
				// profile and club created. The right side depends only on own profile.
				if (setInfo.isMine)
                    actionUI.ApplyBottom(setInfo.isMyClubCreate ? 929172 : 929171);
				else
                    actionUI.ApplyBottom(setInfo.isMyClubCreate ? 929192 : 929187);

                actionUI.ApplyRight_State(setInfo.isMine ? 929213 : 929242);
            }
		}
	}

	public void ApplyHighlight(UserInfoBoxUI.SetInfo setInfo)
	{
		if (null != highlight)
		{
			// Same layout as ApplyAction, using the highlight results and its own set of messages.
			bool enabled = 0 < setInfo.versus.highlight.curRank.rank;
			if (enabled)
			{
				highlight.ApplyBottom(setInfo.versus.highlight.curRank.rank, MyClub.Utility.GetVersusGradeName(setInfo.versus.highlight));
				highlight.ApplyRight_Image(MyClub.Utility.GetMyClubAtlas(), MyClub.Utility.GetVersusGradeIcon(setInfo.versus.highlight));
			}
			else
			{
				if (setInfo.isMine)
                    highlight.ApplyBottom(setInfo.isMyClubCreate ? 929233 : 929231);
				else
                    highlight.ApplyBottom(setInfo.isMyClubCreate ? 929234 : 929232);

                highlight.ApplyRight_State(setInfo.isMine ? 929235 : 929243);
            }
		}
	}
	#endregion //UI
}

/// <summary>
/// Base page of the record view. Subclasses override Apply to fill themselves from the shared
/// SetInfo, and visibility follows the selected index.
/// </summary>
public class UserSimpleRecordPageUI : UIBase
{
	[SerializeField]	protected int	id;

	#region API
	public virtual void Initialize(int id)
	{
		this.id = id;
	}

	public virtual void Apply(UserInfoBoxUI.SetInfo setInfo)
	{
	}

	public void SetSelected(bool isSelect)
	{
		SetActive(isSelect);
	}

	public void SetSelected(int id)
	{
		// Only the page whose id equals the selection stays active. With ids 0 to 3 and a
		// selection of 2, pages 0, 1 and 3 are hidden.
		SetActive(this.id == id ? true : false);
	}
	#endregion //API
}

public class UserSimpleRecordUI : UIBase
{
	/// <summary>
	/// Filled by Initialize, which must run before Apply or SetSelected, since SetSelected loops
	/// over these arrays without a null test.
	/// </summary>
	UserSimpleRecordButtonUI[]			buttonUIs;
	UserSimpleRecordPageUI[]			pageUIs;
	GameObjectPool						btnPool;

	[SerializeField]	Unit.UnitStringUI	stringUI;
	[SerializeField]	GameObject			buttonContentRoot;
	[SerializeField]	GameObject			buttonItemPrefab;

	#region UI
	public void Apply(UserInfoBoxUI.SetInfo setInfo)
	{
		if(null != pageUIs)
		{
			for (int i= 0; i<pageUIs.Length; i++)
				pageUIs[i].Apply(setInfo);
		}
					
		// Fills every page, including hidden ones, then returns to the first tab.
		SetSelected(0);
	}

	public void Initialize(int count)
	{
		Init();

		if (null != stringUI)
			stringUI.Apply();

		// Buttons are gathered from active children only, while pages below include inactive ones
		// because unselected pages are hidden. Ids follow hierarchy order, so the nth button
		// drives the nth page.
		buttonUIs = transform.GetComponentsInChildren<UserSimpleRecordButtonUI>();
		if(null != buttonUIs)
		{
			for (int i = 0; i<buttonUIs.Length; i++)
			{
				buttonUIs[i].Initialize(i);
				buttonUIs[i].onClick = OnClickContents;
			}
		}

		pageUIs = transform.GetComponentsInChildren<UserSimpleRecordPageUI>(true);
		if(null != pageUIs)
		{
			for (int i = 0; i<pageUIs.Length; i++)
				pageUIs[i].Initialize(i);
		}

		// Selects the first tab, so exactly one page is visible after setup.
		SetSelected(0);
	}
	#endregion //UI

	#region API
	public void SetSelected(int id)
	{
		foreach (var each in buttonUIs)
			each.SetSelected(id);

		foreach (var each in pageUIs)
			each.SetSelected(id);
	}
	#endregion //API

	public void OnClickContents(int id)
	{
		SetSelected(id);
    }
}

namespace User
{
	public class Account
	{
		#region Property
		public int accountID { get; set; }
		public string accountName { get; set; }
		public long accountExp { get; set; }
		/// <summary>
		/// Level is not stored. It is looked up from accountExp through UserLevelTBL on every read,
		/// so setting accountExp is enough to change it.
		/// </summary>
		public int accountLevel => UserLevelTBL.GetLevel(accountExp);

		#endregion Property

		#region method
		public void Reset()
		{
			accountID = 0;
			accountName = null;
			accountExp = 0;
		}

        #endregion method
        
    }
}

namespace User
{
    using Net;
    using Match;

    /// <summary>
    /// Uniform data management class by users
    /// </summary>
    public class Uniform
    {
        /// <summary>
        /// TIDs lists owned uniforms.
        /// </summary>
        List<int> TIDs = new List<int>();
        /// <summary>
        /// Holds one chosen uniform per game mode, indexed by the mode's integer value and sized
        /// for values 0 to 5.
        /// </summary>
        int[] currentTID = new int[6];

        /// <summary>
        /// Returns the owned uniform TID at the given index.
        /// </summary>
        public int this[int i]
        {
            get
            {
                if (TIDs == null)
                    return 0;

                return TIDs[i];
            }
        }

        /// <summary>
        /// Add a uniform.
        /// </summary>
        /// <param name="TID">Uniform TID to add</param>
        public void Add(int TID)
        {
            if(TIDs == null)
                TIDs = new List<int>();

            TIDs.Add(TID);
        }

        /// <summary>
        /// Initialize all data.
        /// </summary>
        public void Reset()
        {
            if(TIDs == null)
                TIDs = new List<int>();

            // Clears owned uniforms but leaves the current choice for each mode untouched.
            TIDs.Clear();
        }

        /// <summary>
        /// Set the current uniform.
        /// </summary>
        /// <param name="gameMode">Game mode</param>
        /// <param name="TID">Uniform TID</param>
        /// <returns>TID exists</returns>
        public bool SetCurrent(GameMode gameMode, int TID)
        {
            // A TID becomes current only if it is owned. Otherwise the slot keeps its previous
            // value and false is returned.
            for (int i = 0; i < TIDs.Count; ++i)
            {
                if (TIDs[i] == TID)
                {
                    currentTID[(int)gameMode] = TID;
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Returns the current uniform TID.
        /// </summary>
        /// <param name="gameMode">Game mode</param>
        /// <returns>Uniform TID</returns>
        public int GetCurrent(GameMode gameMode)
        {
            // Returns 0 for a mode that was never set.
            return currentTID[(int)gameMode];
        }
    }
}

namespace User
{
	using Net;

	public class Record
	{
		public UserPlayPattern playPattern { get; private set; }
		public PitcherRecord pitcherRecord { get; private set; }
		public BatterRecord batterRecord { get; private set; }
		public UserPitchHitRate userPitchHitRate { get; private set; }
		public UserPitchUseRate userPitchUseRate { get; private set; }

		public Record()
		{
			if (playPattern == null)
				playPattern = new UserPlayPattern();

			// Every sub-record starts empty or at zero counts.
			pitcherRecord = new PitcherRecord(0, 0, 0);
			batterRecord = new BatterRecord(0, 0, 0);
			userPitchHitRate = new UserPitchHitRate();
			userPitchUseRate = new UserPitchUseRate();
		}

		#region API
		public void Reset()
		{
			// Resets the play pattern and the pitcher and batter records. The hit-rate and
			// use-rate objects keep their data.
			if (playPattern != null)
				playPattern.Reset();

			pitcherRecord.Reset();
			batterRecord.Reset();
		}
		#endregion //API
    }
}

namespace User
{
	using Net;

	/// <summary>
	/// Emblem classes
	/// </summary>
	public class EmblemBase : EquipBase
	{
		public UserEmblemData tblData { get; private set; }

		public bool isDefault
		{
			get { return tblData != null ? tblData.isDefault : false; }
		}

		public bool isOnDisplay
		{
			get { return tblData != null ? tblData.isOnDisplay : false; }
		}

		public string name
		{
			get { return tblData != null ? Manage.Utility.GetStringFormat(tblData.nameStringTID) : string.Empty; }
		}

		public string description
		{
			get { return tblData != null ? Manage.Utility.GetStringFormat(tblData.descriptionStringTID) : string.Empty; }
		}

		public string imageName
		{
			get { return tblData != null ? tblData.rescName : string.Empty; }
		}

		public int linkID
		{
			get { return tblData != null ? tblData.linkID : -1; }
		}

		public EmblemBase(int TID, bool isUsed, bool isPeriod, int expireHour, int remainExpireSecond)
			: base(TID, isUsed, isPeriod, expireHour, remainExpireSecond)
		{
			// The table row is looked up once by TID when the emblem is created. Every property
			// above falls back to false, an empty string or -1 when no row exists.
			tblData = UserEmblemListTBL.GetData(TID);
		}
	}
}

namespace User
{
    using Net;

    /// <summary>
    /// Emblem management class
    /// </summary>
    public class EmblemManager : EquipManager<EmblemBase>
    {
        private FilterModule<UserEmblemData> filter = new FilterModule<UserEmblemData>();

        /// <summary>
        /// Storage Management Class Initialization.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();
            // The filter starts from the emblem table, counting only entries that are not default,
            // not AI and on display. Filter 0 is then added once more.
            filter.Initialzie(UserEmblemListTBL.GetList(), (data) => { return !data.isDefault && !data.isAI && data.isOnDisplay; });
            filter.Add(0);
        }

        /// <summary>
        /// Initialize the storage management class.
        /// </summary>
        public override void Reset()
        {
            base.Reset();
            filter.Reset();
            Singleton<EventTimer>.Inst.RemoveAction(EventTimer.Type.User_Emblem);
        }

        /// <summary>
        /// Add management data.
        /// </summary>
        /// <param name="item">Emblem class</param>
        public override void Add(EmblemBase item)
        {
            if (item == null) return;
            // The expiry check is registered with EventTimer only when the first emblem arrives,
            // so one action serves the whole list.
            if (equipList.Count < 1)
            {
                Singleton<EventTimer>.Inst.AddAction(EventTimer.Type.User_Emblem, 1, DistroyExpireEquips, true);
            }

            base.Add(item);

            // An emblem with no table data is kept but not counted in a filter.
            if (null != item.tblData)
            {
                filter.Add(item.tblData.filterType);
            }
        }

        /// <summary>
        /// Remove management data.
        /// </summary>
        /// <param name="TID">Emblem TID to remove</param>
        public override bool Remove(int TID)
        {
            // The filter count is lowered before the base removal, while Get can still find the
            // item.
            EmblemBase item = Get(TID);
            if(item != null && item.tblData != null)
            {
                filter.Remove(item.tblData.filterType);
            }

            // The timer action is dropped once the list is empty. The method returns true whether
            // or not the base removal found the TID.
            if (base.Remove(TID) && equipList.Count <= 0)
            {
                Singleton<EventTimer>.Inst.RemoveAction(EventTimer.Type.User_Emblem);
            }

            return true;
        }

        /// <summary>
        /// Inspect expired items and remove management data.
        /// </summary>
        public override void DistroyExpireEquips()
        {
            base.DistroyExpireEquips();

            // When no emblem is current after expired ones are removed, the default emblem becomes
            // current and the top bar and main board are refreshed. The user info box is updated
            // only when it shows the user's own profile.
            if (current == null)
            {
                SetCurrent(UserEmblemListTBL.GetDefaultTID());

                var info = UserInfoBoxUI.GetSetInfo();
                if (info.isMine)
                {
                    info.emblemTID = GetCurrentTID();
                    UserInfoBoxUI.Refresh();
                }

                MainTopUI.Refresh();
                RefreshUI.Refresh(RefreshUI.Type.mainBoard);
            }
        }

        /// <summary>
        /// Returns a list of active filters.
        /// </summary>
        /// <returns>Active filter list</returns>
        public override List<int> GetActiveFilterList()
        {
            return filter.GetActiveFilterList();
        }
    }
}

namespace User
{
    using Net;

    /// <summary>
    /// Equipment class base.
    /// </summary>
    public class EquipBase
    {
        /// <summary>
        /// Item TID
        /// </summary>
        public int TID { get; private set; }

        /// <summary>
        /// Currently in use.
        /// </summary>
        public bool isUsed { get; private set; }

        /// <summary>
        /// Time-limited item.
        /// </summary>
        public bool isPeriod { get; private set; }

        /// <summary>
        /// Valid time in hours
        /// </summary>
        public int expireHour { get; private set; }

        /// <summary>
        /// Remaining effective seconds
        /// </summary>
        public int remainExpireSecond { get; private set; }

        /// <summary>
        /// Valid
        /// </summary>
        public bool isValid { get; set; }

        /// <summary>
        /// Equipped state.
        /// </summary>
        public bool isEquip { get; private set; }

        /// <summary>
        /// Expiration timer.
        /// </summary>
        public ExpireTimer expireTimer = new ExpireTimer();

        /// <summary>
        /// Equipment Base Constructor
        /// </summary>
        /// <param name="TID">TID of item</param>
        /// <param name="isUsed">You are currently using</param>
        /// <param name="isPeriod">Time-limited item</param>
        /// <param name="expireHour">Validity time</param>
        /// <param name="remainExpireSecond">Remaining expiration seconds</param>
        public EquipBase(int TID, bool isUsed, bool isPeriod, int expireHour, int remainExpireSecond)
        {
            this.TID = TID;
            // TID is fixed at construction. All other state goes through Modify, so construction
            // and later updates start the timer by the same rule.
            Modify(isUsed, isPeriod, expireHour, remainExpireSecond);
        }

        /// <summary>
        /// Sets the equipped state.
        /// </summary>
        /// <param name="isEquip">Equipped state</param>
        public void SetEquipState(bool isEquip)
        {
            // Equipping is refused while isValid is false, which is its default until a caller
            // sets it, so SetEquipState(true) on a new item leaves isEquip false.
            this.isEquip = isValid ? isEquip : false;
        }

        /// <summary>
        /// Modify data.
        /// </summary>
        /// <param name="isUsed">Current Use</param>
        /// <param name="isPeriod">Time-limited item</param>
        /// <param name="expireHour">Validity</param>
        /// <param name="remainExpireSecond">Remaining expiration time to target</param>
        public void Modify(bool isUsed, bool isPeriod, int expireHour, int remainExpireSecond)
        {
            // The timer starts only for an item that is both in use and time-limited, counting
            // down remainExpireSecond. In every other case the timer is left as it was.
            this.isUsed = isUsed;
            this.isPeriod = isPeriod;
            this.expireHour = expireHour;
            this.remainExpireSecond = remainExpireSecond;

            // 기간제가 만료되지 않았으면 타이머를 돌린다.
            if (this.isUsed == true)
                if (isPeriod == true)
                {
                    expireTimer.Active(this.remainExpireSecond);
                }
        }
    }
}
