/*
 * Runs a popup where the player picks one of two upgrade options for a player, shows the cost of
 * each, and reports the choice to a caller. Open activates the shared box and calls Init, which
 * builds the large card once and sets the fixed labels. Open then calls Apply, which resets the
 * choice and fills the description, frame, player views and both costs, and finally stores the
 * callback. The two toggles share the type field: 1 for the first, 2 for the second, 0 for none.
 * OnClickOk passes a non-zero type to the callback and hides the box.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using Unit;
using System;
using DG.Tweening;
using Manage;

public class PlayerDetailUpgradeBoxUI : UIBase
{
    //. 진행 설명 문자 표시
    [SerializeField] UnitStringUI stringUIs = null;

    //. 나머지 프레임 처리 UI
    [SerializeField] PopupFrameUI uiFrame = null;

    //. 설명 문구 - 전체 설명
    [SerializeField] Text text_Desc = null;

    //. 현재 버튼 ui
    [SerializeField] Text text_Button = null;

    [SerializeField] Unit.UnitPlayerUI uiPlayer = null;
    [SerializeField] Unit.UnitTeamUI uiTeam = null;
    [SerializeField] PlayerDetailUpgradeBoxUI.DescUI uiDesc = null;
    [SerializeField] Image image_NormalMoneyIcon = null;
    [SerializeField] Text text_NormalMoneyValue = null;
    [SerializeField] Toggle toggle_Normal = null;

    [SerializeField] Image image_UniqueMoneyIcon = null;
    [SerializeField] Text text_UniqueMoneyValue = null;
    [SerializeField] Toggle toggle_Unique = null;

    /// <summary>
    /// Current choice: 0 for none, 1 from toggle_Normal, 2 from toggle_Unique; the same values are
    /// the table types used by SetMoney.
    /// </summary>
    int type = 0;

    [SerializeField] GameObject goRoot_Card = null;
    PlayerCard_Large uiCard = null;

    public Action<int> onClickOk;

    /// <summary>
    /// Returns null, with no setup done, when the box cannot be activated; the callback is stored
    /// last, after Apply has filled the views.
    /// </summary>
    public static PlayerDetailUpgradeBoxUI Open(PlayerBase pBase, Action<int> onClickOk)
    {
        var ui = MainUI.ActiveUI<PlayerDetailUpgradeBoxUI>(UI.PlayerDetailUpgradeBoxUI,
                     new UIResc("PlayerDetail", "PlayerDetailUpgradeBoxUI"), 950, true, false);
        if (null != ui)
        {
            ui.Init();
            ui.Apply(pBase);
            ui.onClickOk = onClickOk;
        }

        return ui;
    }

    public static void Close()
    {
        var ui = MainUI.GetUI<PlayerDetailUpgradeBoxUI>(UI.PlayerDetailUpgradeBoxUI);
        if (null != ui)
        {
            ui.Closed();
        }
    }

    public override void Init()
    {
        base.Init();

        if (null != uiFrame)
        {
            uiFrame.Init();
        }

        // Created only once, so repeated Init calls on the same box reuse the card; scale and
        // position are reset because SetParent keeps the world placement by default.
        if (null == uiCard)
        {
            uiCard = 
            GameObject.Instantiate<PlayerCard_Large>(AppResc.playerCard_Large);
            uiCard.transform.SetParent(goRoot_Card.transform);
            uiCard.transform.localScale = Vector3.one;
            uiCard.transform.localPosition = Vector3.zero;
        }

        SetStaticUIs();
    }

    public override void Clear()
    {
        base.Clear();
    }

    public override bool Shuts()
    {
        Closed();

        return false;
    }

    private void SetStaticUIs()
    {
        UnitStringUI.Set(stringUIs, 0, 930247);
        UnitStringUI.Set(stringUIs, 1, 930248);

        // Slots 2 and 3 get the same two IDs as slots 0 and 1.
        UnitStringUI.Set(stringUIs, 2, 930247);
        UnitStringUI.Set(stringUIs, 3, 930248);

        UIUtil.SetToggleName(toggle_Normal, 930249);
        UIUtil.SetToggleName(toggle_Unique, 930250);

        //. 930251
        UIUtil.SetText(text_Desc, 930251);

        //. 930212
        UIUtil.SetText(text_Button, 930212);
    }

    /// <summary>
    /// Clears the choice and sets both toggles off with the Custom1 color, so each Apply starts
    /// with nothing selected.
    /// </summary>
    private void Reset()
    {
        this.type = 0;

        if (null != toggle_Normal)
        {
            toggle_Normal.isOn = false;
            SetToggle(toggle_Normal, ColorSetter.State.Custom1);
        }

        if (null != toggle_Unique)
        {
            toggle_Unique.isOn = false;
            SetToggle(toggle_Unique, ColorSetter.State.Custom1);
        }
    }

    public void Apply(PlayerBase pBase)
    {
        Reset();

        if (uiDesc != null)
        {
            uiDesc.Apply();
        }

        SetFrame();
        SetPlayer(pBase);
        SetMoney(1);
        SetMoney(2);
    }

    private void SetFrame()
    {
        if (uiFrame == null)
        {
            return;
        }

        uiFrame.Apply(930200);
    }

    private void SetPlayer(PlayerBase pBase)
    {
        if (null != uiCard)
        {
            uiCard.SetPlayer(pBase);
        }

        if (null != uiPlayer)
        {
            uiPlayer.SetActive(true);
            uiPlayer.Apply(pBase);
        }

        if (null != uiTeam)
        {
            uiTeam.Apply(TeamUnit.BuildByGroupTID(pBase.teamGroupTID));
        }
    }

    /// <summary>
    /// For type 1 or 2, looks up the promote row and shows its money value and icon on the matching
    /// side. A missing row hides the value text and returns. A negative money type also hides the
    /// text, but the value and icon are still set. Any other type does nothing.
    /// </summary>
    private void SetMoney(int type)
    {
        MyClubPromoteData data = MyClubPromoteTBL.GetDataByType(type);

        switch (type)
        {
            case 1:
                if (data == null)
                {
                    UIUtil.SetActive(text_NormalMoneyValue, false);
                    return;
                }
                else
                {
                    UIUtil.SetActive(text_NormalMoneyValue, data.moneyType < 0 ? false : true);
                    Manage.Utility.SetMoneyValue(text_NormalMoneyValue, data.moneyType, data.moneyValue, true);
                    Manage.Utility.SetMoneyIcon(image_NormalMoneyIcon, data.moneyType);
                }
                break;
            case 2:
                if (data == null)
                {
                    UIUtil.SetActive(text_UniqueMoneyValue, false);
                    return;
                }
                else
                {
                    UIUtil.SetActive(text_UniqueMoneyValue, data.moneyType < 0 ? false : true);
                    Manage.Utility.SetMoneyValue(text_UniqueMoneyValue, data.moneyType, data.moneyValue, true);
                    Manage.Utility.SetMoneyIcon(image_UniqueMoneyIcon, data.moneyType);
                }
                break;
        }
    }

    private void SetToggle(Toggle ui, ColorSetter.State stat)
    {
        if (null != ui)
        {
            ColorSetterUtil.SetColorSetter(ui, stat);
        }
    }

    /// <summary>
    /// Works like a radio button: turning this on selects 1 and sets the other toggle's color to
    /// Custom1, and turning it off drops back to 0. Only colors are changed here, not the other
    /// toggle's isOn.
    /// </summary>
    public void OnClickNormal(bool isOn)
    {
        this.type = isOn ? 1 : 0;

        SetToggle(toggle_Normal, isOn ? ColorSetter.State.Custom2 : ColorSetter.State.Custom1);
        SetToggle(toggle_Unique, ColorSetter.State.Custom1);
    }

    public void OnClickUnique(bool isOn)
    {
        this.type = isOn ? 2 : 0;

        SetToggle(toggle_Unique, isOn ? ColorSetter.State.Custom2 : ColorSetter.State.Custom1);
        SetToggle(toggle_Normal, ColorSetter.State.Custom1);
    }

    /// <summary>
    /// With no choice the box just closes. With a choice it closes only after a listener has
    /// received the type, so with no listener set it stays open.
    /// </summary>
    public void OnClickOk()
    {
        if (this.type < 1)
        {
            Closed();
            return;
        }

        if (onClickOk != null)
        {
            onClickOk(this.type);

            Closed();
        }
    }

    public void Closed()
    {
        SetActive(false);
    }

    [System.Serializable]
    public class DescSlotUI
    {
        public Text text_Type;
        public Text text_Value;
        /// <summary>
        /// Shows the class name and the summed probability for the given type and class; when no
        /// rows are found, both texts are left unchanged.
        /// </summary>
        public void Apply(int type, int classTID)
        {
            List<MyClubPromoteData> data = MyClubPromoteTBL.GetDatas(type, classTID);
            if (data != null)
            {
                UIUtil.SetText(text_Type, GetTypeName(classTID));
                UIUtil.SetText(text_Value, Manage.Utility.GetStringFormat(930328, 
                    Manage.Utility.GetMoneyText(GetPercent(data))));
            }
        }

        string GetTypeName(int classTID)
        {
            PlayerDefineClassData data = PlayerDefineClassTBL.GetData(classTID);
            if (data != null)
            {
                return data.name;
            }

            return string.Empty;
        }

        /// <summary>
        /// Sums getProb over the rows and scales by 0.000001 before rounding, e.g. two rows of
        /// 1,500,000 give 3,000,000 and then 3.
        /// </summary>
        long GetPercent(List<MyClubPromoteData> lst)
        {
            long getProb = 0;

            for (int iter = 0; iter < lst.Count; iter++)
            {
                getProb += lst[iter].getProb;
            }

            return Manage.Utility.RoundToInt(getProb * 0.000001f);
        }
    }

    [System.Serializable]
    public class DescUI
    {
        //. 일반 / 고급 특원
        //. 일반 / 시즌
        //. 특별 / 고급 특원
        //. 특별 / 시즌

        public DescSlotUI uiNormalHighGrade; 
        public DescSlotUI uiNormalSeasonable; 
        public DescSlotUI uiUniqueHighGrade; 
        public DescSlotUI uiUniqueSeasonable; 

        /// <summary>
        /// Fills four slots, each pairing type 1 or 2 with class 201 or 202; a slot left unassigned
        /// is skipped.
        /// </summary>
        public void Apply()
        {
            if (uiNormalHighGrade != null)
            {
                uiNormalHighGrade.Apply(1, 201);
            }

            if (uiNormalSeasonable != null)
            {
                uiNormalSeasonable.Apply(1, 202);
            }

            if (uiUniqueHighGrade != null)
            {
                uiUniqueHighGrade.Apply(2, 201);
            }

            if (uiUniqueSeasonable != null)
            {
                uiUniqueSeasonable.Apply(2, 202);
            }
        }
    }
}
