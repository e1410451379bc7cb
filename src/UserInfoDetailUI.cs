using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
///  로비 - 유저 인포 박스 상세 정보 창
/// </summary>
public class UserInfoDetailUI : UIBase
{
    [SerializeField]
    private Unit.UnitStringUI uiString;

    [SerializeField]
    private Unit.UnitTeamUI unitTeam;            // 유저의 유닛 정보 UI 

    [SerializeField]
    private Image imgSignature;                  // 유저 시그니쳐 이미지

    [SerializeField]
    private Text txtUserName;                    // 유저의 이름

    [SerializeField]
    private GameObject goNotiIcon;               // 노티 아이콘

    [SerializeField]
    private ContentSizeFitter txtLevelSizeFilter; // 유저 레벨 ui size 갱신

    [SerializeField]
    private Text txtLevel;                        // 유저 레벨

    [SerializeField]
    private Image imgUserInfoSkin;                // 유저의 인포 스킨

    [SerializeField]
    private Image imgUserEmblem;                  // 유저의 계정 엠블럼

    [SerializeField]
    private Button btnChangeEmblem;               // 엠블럼 변경 버튼

    [SerializeField]
    private Image imgUnionEmblem;                 // 유저의 클랜 엠블럼

    [SerializeField]
    private Text txtUnionName;                    // 유저의 클랜 이름

    [SerializeField]
    private Button btnGoUnion;                    // 클랜 이동 버튼

    [SerializeField]
    private Slider expGaugeUI;                    // 경험치 게이지 UI

    [SerializeField]
    private Text text_EXPUI;                      // 경험치 텍스트 UI

    [SerializeField]
    private UserSimpleRecordUI simpleRecordUI;    // 유저 간략 전적 ui.

    public Action onClickOpenEmblemBoxUI;         // 엠블럼 박스 열기 콜백
    public Action onClickOpenSkinBoxUI;           // 스킨 박스 열기 콜백.
    public Action onClickGoUnion;                 // 클랜 페이지 이동

    /// <summary>
    /// 초기화
    /// </summary>
    public override void Init()
    {
        base.Init();

        uiString.Apply();
        if (null != simpleRecordUI)
        {
            simpleRecordUI.Initialize(4);
            simpleRecordUI.SetSelected(0);
        }
    }

    //! 클리어
    public override void Clear()
    {
        base.Clear();
    }

    //! 액티브 전환
    public override void SetActive(bool value)
    {
        base.SetActive(value);

        if (value)
        {
            Apply();
        }
    }

	RewardExpUI.SetInfo expUISetInfo = new RewardExpUI.SetInfo();


    /// <summary>
    /// 유저 인포 적용
    /// </summary>
    public void Apply()
    {
        // Apply does nothing while isActive is false, so SetActive(true) redraws the panel after
        // base.SetActive has run.
        if (!isActive)
        {
            return;
        }

        // Every section below reads the same snapshot, so they all show one account.
        UserInfoBoxUI.SetInfo setInfo = UserInfoBoxUI.GetSetInfo();

        ApplySkin(setInfo);
        ApplyExpUI(setInfo);        
        ApplyUnion(setInfo);
        ApplyRecord(setInfo);
        ApplyEmblem(setInfo);

        UIUtil.SetText(txtUserName, setInfo.account.accountName);
        UIUtil.SetText(txtLevel, setInfo.account.accountLevel);

        // Runs after the level text is set, so the fitter sizes to the new text.
        if (null != txtLevelSizeFilter)
        {
            txtLevelSizeFilter.SetLayoutHorizontal();
        }

        // Follows the stored setting that RefreshNoti writes, so the icon keeps its state across
        // redraws.
        UIUtil.SetActive(goNotiIcon, GameSetting.GetSetting_Bool(SettingType.UserInfoBoxNoti));
    }

    /// <summary>
    /// 유저 스킨 적용
    /// </summary>
    /// <param name="setInfo"></param>
    private void ApplySkin(UserInfoBoxUI.SetInfo setInfo)
    {
        UIUtil.SetImage(imgUserInfoSkin, Manage.Skin.Utility.GetImage_UserInfoSkin(setInfo.skinTID), true);
    }

    /// <summary>
    /// EXP UI 적용
    /// </summary>
    /// <param name="setInfo"></param>
    private void ApplyExpUI(UserInfoBoxUI.SetInfo setInfo)
    {
        if (null == expGaugeUI)
        {
            return;
        }

        UserLevelData currLvData = null;
        // Returns the experience gained within the current level. When no level row is found, the
        // gauge and text keep their earlier values.
        long currLevelExp = Manage.Utility.GetCurrLevelExp(setInfo.account.accountExp, out currLvData);

        if (currLvData != null)
        {
            expGaugeUI.value = Manage.Utility.GetCurrLevelExpRate(setInfo.account.accountExp);

            // At the top level, a fixed string replaces the experience amount.
            bool isMaxLevel     = (Singleton<UserLevelTBL>.Inst.maxLevel == currLvData.level);

            string expTxt       = (isMaxLevel == true) ? Manage.Utility.GetString(929156) : Manage.Utility.GetMoneyText(currLevelExp);

			// The percentage is truncated, not rounded: a gauge value of 0.456 shows 45.
			UIUtil.SetText(text_EXPUI, Manage.Utility.GetStringFormat(929206, expTxt, (int)(expGaugeUI.value * 100))); 
        }
    }

    /// <summary>
    /// 엠블럼 적용
    /// </summary>
    /// <param name="setInfo"></param>
    private void ApplyEmblem(UserInfoBoxUI.SetInfo setInfo)
    {
        UserEmblemData data = UserEmblemListTBL.GetData(setInfo.emblemTID);
        if (data != null)
        {
            // If the emblem TID is not in the table, the image and the change button keep their
            // earlier state.
            UIUtil.SetImage(imgUserEmblem, Manage.Emblem.Utility.GetUserEmblem(data.TID), false);

            //! 버튼 제어를 UI 쪽에서 한다!
            UIUtil.SetActive(btnChangeEmblem, setInfo.account.accountID == Singleton<UserInfo>.Inst.accountID);
        }
    }

    /// <summary>
    /// 클랜 부분 제어
    /// </summary>
    /// <param name="setInfo"></param>
    private void ApplyUnion(UserInfoBoxUI.SetInfo setInfo)
    {
        // The clan button is shown only on the local user's own profile.
        UIUtil.SetActive(btnGoUnion, (setInfo.account.accountID == Singleton<UserInfo>.Inst.accountID));
        // A union UID of 0 means no clan and shows a fixed string instead of a name.
        UIUtil.SetText(txtUnionName, (setInfo.union.UID != 0) ? setInfo.union.name : Manage.Utility.GetString(929103));
    }

    /// <summary>
    /// 간략 정보 ui 적용
    /// </summary>
    /// <param name="setInfo"></param>
    private void ApplyRecord(UserInfoBoxUI.SetInfo setInfo)
    {
        simpleRecordUI.Apply(setInfo);
    }

    // ##############################################################
    // Event
    // ##############################################################
    #region Event
    /// <summary>
    /// EMBLEM 버튼 클릭
    /// </summary>
    public void OnClickOpenEmblemBoxUI()
    {
        // These callbacks are optional. A click does nothing when none is set.
        if (onClickOpenEmblemBoxUI != null)
        {
            onClickOpenEmblemBoxUI();
        }
    }

    /// <summary>
    /// SKIN 버튼 클릭
    /// </summary>
    public void OnClickOpenSkinBoxUI()
    {
        if (onClickOpenSkinBoxUI != null)
        {
            onClickOpenSkinBoxUI();
        }
    }

    /// <summary>
    /// 클랜 페이지로 가는 버튼 클릭
    /// </summary>
    public void OnClickGoUnion()
    {
        if (onClickGoUnion != null)
        {
            onClickGoUnion();
        }
    }
    #endregion
    //##################################################################################

    //! Noti창 갱신
    public void RefreshNoti(bool isActive)
    {
        // The flag is saved as well as shown, so the next Apply keeps the same icon state.
        GameSetting.UpdateSetting(SettingType.UserInfoBoxNoti, isActive);
        UIUtil.SetActive(goNotiIcon, isActive);
    }
}
