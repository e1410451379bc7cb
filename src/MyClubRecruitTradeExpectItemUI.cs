/*
 * Shows one expected trade result, a card kind or a card class with its probability, and reports
 * its TID when clicked. Selection is drawn only through SetSelect, and both Apply paths reset it
 * to unselected.
 */
using System;
using Gong.UI;

using Manage;
using UnityEngine;

public class MyClubRecruitTradeExpectItemUI : UIBase
{
    [SerializeField]
    UISprite image_Select;
    [SerializeField]
    UISprite image_Light;
    [SerializeField]
    UILabel text_Name;
    [SerializeField]
    UILabel text_Prob;

    public int TID { get; private set; }

    public Action<int> onSelectItem { get; set; }

    public void ApplyByKind(int cardKindTID, int prob)
    {
        PlayerDefineKindData data = PlayerDefineKindTBL.GetData(cardKindTID);
        // An unknown TID returns early, leaving the texts and the previous TID unchanged.
        if (data == null) return;

        TID = data.tID;

        // The raw value is scaled down by a million and shown to two decimals, so 1234567 becomes
        // 1.23.
        var percent = prob * 0.000001;


        text_Name.SetUIText(data.name);
        text_Prob.SetUIText(Manage.Utility.GetStringFormat(930130, percent.ToString("0.00")));

        SetSelect(false);
    }

    public void ApplyByClass(int cardClassTID, int prob)
    {
        PlayerDefineClassData data = PlayerDefineClassTBL.GetData(cardClassTID);
        if (data == null) return;

        TID = data.tID;

        var percent = prob * 0.000001;


        text_Name.SetUIText(data.name);
        text_Prob.SetUIText(Manage.Utility.GetStringFormat(930130, percent.ToString("0.00")));

        SetSelect(false);
    }

    public void SetProbColor(ColorUnit.State state)
    {
        if (null == text_Prob) return;
        text_Prob.SetColorOption(state);
    }

    public void SetSelect(bool bSelect)
    {
        // Selected items are yellow and others gray, and the color goes on both the select image
        // and the light image.
        ColorUnit.State state = bSelect ? ColorUnit.State.LightYellow : ColorUnit.State.LightGray;

        if (null != image_Select) image_Select.SetColorOption(state);
        if (null != image_Light) image_Light.SetColorOption(state);
    }

    public void OnClickItem()
    {
        if (onSelectItem == null) return;

        // Passes the TID stored by the last successful Apply, which is 0 before any.
        onSelectItem(TID);
    }

    public void OnClickSound()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
    }
}
