/*
 * Runs a reward popup as a sequence of pages: experience gain, level-up reward and mission reward.
 * Each page is a child UI registered as a state in a TStateManager that Update advances every
 * frame. Open activates the popup, and Apply loads a caller-built SetInfo into every page and
 * switches to its startType. Each page reports touches through OnClickTouch, which asks
 * SetInfo.GetNextType for the following page and refreshes the title and description. When the
 * next type is Finish, or the popup is shut, OnClickClose hides it, runs the caller's onClose and
 * clears that SetInfo.
 */
using System;
using Gong.UI;
using UnityEngine;
using Unit;

public class RewardEffectBoxUI : UIBase
{

    [SerializeField]
    UILabel label_Title = null;
    [SerializeField]
    UILabel label_Desc = null;
    [SerializeField]
    UnitStringUI stringUIs = null;
    [SerializeField]
    RewardExpUI uiExp = null;
    [SerializeField]
    RewardItemUI uiLevelUp = null;
    [SerializeField]
    RewardItemUI uiMission = null;

    /// <summary>
    /// Holds the SetInfo passed to Apply by reference, so the caller's own object is the one that
    /// is read, changed and finally cleared.
    /// </summary>
    SetInfo mSetInfo = null;
    /// <summary>
    /// Created in Init. Apply dereferences it without a check, so Init has to have run before
    /// Apply.
    /// </summary>
    TStateManager<Type> stateMgr = null;

    public enum Type
    {
        None = 0,

        Exp,
        LevelUpReward,
        MissionReward,

        Finish,
    }

    // 팝업으로서 참조
    public static SetInfo setInfo
    {
        // Returns the existing popup's SetInfo when the UI object exists and holds one. Otherwise
        // it returns a fresh SetInfo that is not stored, for the caller to fill and pass to Open.
        get
        {
            var ui = MainUI.GetUI<RewardEffectBoxUI>(UI.RewardEffectBoxUI);
            if (null != ui && null != ui.mSetInfo)
                return ui.mSetInfo;

            return new SetInfo();
        }
    }

    // 팝업으로서 호출
    public static RewardEffectBoxUI Open(RewardEffectBoxUI.SetInfo setInfo, Action onClose)
    {
        // A null setInfo returns null without touching any UI. onClose is assigned after Apply, so
        // it replaces any onClose already on the passed object.
        if (null == setInfo)
            return null;

        var ui = MainUI.ActiveUI<RewardEffectBoxUI>
        (
            UI.RewardEffectBoxUI, 
            new UIResc("Common", "Base/RewardEffectBoxUI"), 
            950, 
            true
        );

        if (null != ui)
        {
            ui.Apply(setInfo);
            ui.mSetInfo.onClose = onClose;
        }
        return ui;
    }

    public override void Init()
    {
        base.Init();

        if (null == stateMgr)
            stateMgr = new TStateManager<Type>();

        if (null != uiExp)
        {
            uiExp.Init();
            // All three pages report touches here with their own type, and that report drives the
            // page sequence.
            uiExp.onClickTouch = OnClickTouch;
        }

        if (null != uiLevelUp)
        {
            uiLevelUp.Init();
            uiLevelUp.onClickTouch = OnClickTouch;
        }

        if (null != uiMission)
        {
            uiMission.Init();
            uiMission.onClickTouch = OnClickTouch;
        }

        // Apply later replaces this with the start page's title through SetTitle.
        UIUtil.SetText(label_Title, "화면을 터치해주세요");
    }

    public override void Clear()
    {
        base.Clear();
    }

    public override bool Shuts()
    {
        // Shutting the popup goes through the same close path as a touch on the last page.
        OnClickClose();
        return true;
    }

    void SetStaticUIs()
    {
        UnitStringUI.Set(stringUIs, 0, 990863);
        UnitStringUI.Set(stringUIs, 1, 990863);
        UnitStringUI.Set(stringUIs, 2, 990863);
    }

    void Update()
    {
        if(null != stateMgr)
            stateMgr.Update();
    }

    public void Apply(RewardEffectBoxUI.SetInfo setInfo)
    {
        // 텍스트 설정
        SetStaticUIs();

        mSetInfo = setInfo;

        // 상태 설정
        stateMgr.ChangeState(Type.None);
        stateMgr.Destroy();

        stateMgr.Add(Type.Exp, uiExp);
        stateMgr.Add(Type.LevelUpReward, uiLevelUp);
        stateMgr.Add(Type.MissionReward, uiMission);

        // Exp UI 는 특수하게 SetInfo 설정시 바로 출력되는 것이 아니라 타이머와 터치로 동작되기에

        if (null != uiExp)
            uiExp.Apply(mSetInfo.expSetInfo);

        if(null != uiLevelUp)
            uiLevelUp.Apply(mSetInfo.levelUpSetInfo);

        if(null != uiMission)
            uiMission.Apply(mSetInfo.missionSetInfo);

        SetTitle(mSetInfo.startType);

        // Entering startType shows that page. With the default None, no page is entered.
        stateMgr.ChangeState(mSetInfo.startType);
    }

    void SetTitle(Type type)
    {
        UIUtil.SetText(label_Title, mSetInfo.GetTitle(type));
        UIUtil.SetText(label_Desc, mSetInfo.GetDesc(type));
    }

    void OnClickTouch(Type type)
    {
        // For example, after the Exp page the next page is LevelUpReward if levelUpSetInfo is
        // valid, otherwise MissionReward if missionSetInfo is valid. If neither is valid, the
        // result is Finish and the popup closes.
        var next = mSetInfo.GetNextType(type);
        if (Type.Finish == next)
        {
            OnClickClose();
            return;
        }

        stateMgr.ChangeState(next);
        SetTitle(next);
    }

    // 닫기
    public void OnClickClose()
    {
        // The SetInfo is captured before hiding because onClose may call Open again and replace
        // mSetInfo.
        var closingInfo = mSetInfo;
        SetActive(false);

        if (null != closingInfo.onClose)
            closingInfo.onClose();

        // Clears the caller-owned SetInfo in place, unless onClose opened the popup again on it.
        if (closingInfo != mSetInfo || !isActive)
            closingInfo.Clear();
    }

    /// <summary>
    /// Describes one popup run for a caller: data for each page, the first page to show and the
    /// close callback. Clear resets it so it can be reused.
    /// </summary>
    public class SetInfo
    {
        public RewardExpUI.SetInfo expSetInfo = null;
        public RewardItemUI.SetInfo levelUpSetInfo = null;
        public RewardItemUI.SetInfo missionSetInfo = null;
        
        public Type startType = Type.None;
        public Action onClose = null;

        /// <summary>
        /// Every page info is created here, so GetNextType, GetTitle, GetDesc and SetLevelUp can
        /// read them without null checks.
        /// </summary>
        public SetInfo()
        {
            if (null == expSetInfo)
                expSetInfo = new RewardExpUI.SetInfo();
            expSetInfo.Clear();

            if (null == levelUpSetInfo)
                levelUpSetInfo = new RewardItemUI.SetInfo();
            levelUpSetInfo.Clear();

            if (null == missionSetInfo)
                missionSetInfo = new RewardItemUI.SetInfo();
            missionSetInfo.Clear();

            startType = Type.None;
            onClose = null;
        }

        public void Clear()
        {
            if(null != expSetInfo) expSetInfo.Clear();
            if (null != levelUpSetInfo) levelUpSetInfo.Clear();
            if (null != missionSetInfo) missionSetInfo.Clear();

            startType = Type.None;
            onClose = null;
        }

        // 레벨업시 표기될 레벨업 보상 추가
        public void SetLevelUp()
        {
            // expSetInfo's levels have to be filled first. isSameLevel needs a positive start
            // level, so the unset default of -1 does not count as the same level and continues to
            // the table lookup.
            if (expSetInfo.isSameLevel)
                return;

            // 레벨업시 레벨업 보상 출력 UI 설정
            var data = UserLevelTBL.GetDataByLevel(expSetInfo.endLevel);
            if (null == data)
                return;

            // The gift comes from the row for the reached level, endLevel. It is added only when
            // the item reports itself valid, and the level-up info is then tagged with its page
            // type.
            var askItem = new ItemUnitEx(data.giftItemID, data.giftItemValue);
            if (null != askItem && askItem.isValid)
            {
                levelUpSetInfo.type = Type.LevelUpReward;
                levelUpSetInfo.Add(askItem);
            }
        }

        // 다음 단계
        public Type GetNextType(Type type)
        {
            // MissionReward, and any type not listed, falls through to Finish.
            switch (type)
            {
                case Type.Exp:
                    // 레벨업 보상이 있다.
                    if (levelUpSetInfo.isVaild)
                        return Type.LevelUpReward;
                    // 미션 보상이 있다
                    else if (missionSetInfo.isVaild)
                        return Type.MissionReward;
                    break;
                case Type.LevelUpReward:
                    // 미션 보상이 있다
                    if (missionSetInfo.isVaild)
                        return Type.MissionReward;
                    break;
                case Type.MissionReward:
                    break;

            }

            return Type.Finish;
        }

        // 페이즈별 타이틀/설명 구분
        public string GetTitle(Type type)
        {
            switch (type)
            {
                // A titleID of 1 or more is looked up as a string ID, otherwise the literal title
                // is used. For example, the default -1 falls back to title, which starts empty.
                // Types without a page give an empty string.
                case Type.Exp:              return 1 <= expSetInfo.titleID ? Manage.Utility.GetString(expSetInfo.titleID) : expSetInfo.title;
                case Type.MissionReward:    return 1 <= missionSetInfo.titleID ? Manage.Utility.GetString(missionSetInfo.titleID) : missionSetInfo.title;
                case Type.LevelUpReward:    return 1 <= levelUpSetInfo.titleID ? Manage.Utility.GetString(levelUpSetInfo.titleID) : levelUpSetInfo.title;
            }

            return string.Empty;
        }

        public string GetDesc(Type type)
        {
            switch (type)
            {
                // Follows the same rule as GetTitle, using descID and desc.
                case Type.Exp:              return 1 <= expSetInfo.descID ? Manage.Utility.GetString(expSetInfo.descID) : expSetInfo.desc;
                case Type.MissionReward:    return 1 <= missionSetInfo.descID ? Manage.Utility.GetString(missionSetInfo.descID) : missionSetInfo.desc;
                case Type.LevelUpReward:    return 1 <= levelUpSetInfo.descID ? Manage.Utility.GetString(levelUpSetInfo.descID) : levelUpSetInfo.desc;
            }

            return string.Empty;
        }
    }
}
