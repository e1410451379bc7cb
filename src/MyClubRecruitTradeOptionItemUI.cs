/*
 * Shows one trade option button as an image from the option table and toggles its selection.
 * Clicking an unselected option reports its TID, and clicking a selected one reports 0.
 */
using System;
using Gong.UI;
using Manage;
using UnityEngine;
using UnityEngine.U2D;
using UnityEngine.UI;

public class MyClubRecruitTradeOptionItemUI : UIBase
{
    [SerializeField]
    Button button;

    [SerializeField]
    UISprite image_Name;

    [SerializeField]
    UISprite[] image_Colors;

    public Action<int> onOptionSelect { get; set; }

    public int optionTID { get; private set; }

    bool isSelect;

    public void Apply(int optionTID)
    {
        // Stored before the table check, so a hidden option still keeps the requested TID.
        this.optionTID = optionTID;

        MyClubCombinationOptionData data = MyClubCombinationOptionTBL.GetData(optionTID);
        // Missing or inactive options hide the item.
        if (data == null || !data.isActive)
        {
            SetActive(false);
            return;
        }


        SpriteAtlas atlas = Singleton<AssetManager>.Inst.LoadAssetRes<SpriteAtlas>(RESOURCE_TYPE.UI, "UIAtlas", string.Empty, "QuickMatch");
        image_Name.SetImage(atlas, data.engNameResc);

        SetSelect(false);
    }

    public void SetEnable(bool bEnable)
    {
        button.SetEnable(bEnable);
    }

    public void SetSelect(bool bSelect)
    {
        isSelect = bSelect;

        for (int i = 0; i < image_Colors.Length; ++i)
        {
            image_Colors[i].SetColorOption(isSelect ? ColorUnit.State.LightYellow : ColorUnit.State.LightGray);
        }
    }

    public void OnClickOption()
    {
        if (onOptionSelect == null)
        {
            return;
        }

        // The item does not flip isSelect itself; the listener must call SetSelect for the next
        // click to report the other value.
        onOptionSelect((isSelect==false) ? optionTID : 0);
    }

    public void OnClickSound()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
    }
}
