/*
 * One main-menu mode button. It shows a Korean and an English name from string IDs plus an
 * optional skin image, and runs onAction when clicked. OnOKSound plays the UI OK sound separately
 * from the click action.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Manage;

/// <summary>
/// 메인 메뉴 모드 버튼
/// </summary>
public class MainMenuModeBtnUI : UIBase
{
    [SerializeField]
    Text text_NameKOR;
    [SerializeField]
    Text text_NameENG;
    [SerializeField]
    Image image_SkinImage;

    // ------------------------------------------------------------------------
    // Property
    // ------------------------------------------------------------------------
    public Action onAction { get; set; }

    // ------------------------------------------------------------------------
    // public.
    // ------------------------------------------------------------------------
    // Text 정보 셋팅.
    public void ApplyName(int korNameID, int engNameID)
    {
        // Both texts are set from string-table IDs through UIUtil.
        UIUtil.SetText(text_NameKOR, korNameID);
        UIUtil.SetText(text_NameENG, engNameID);
    }

    // 스킨 이미지 정보 셋팅.
    public void ApplySkinImage(Sprite skin)
    {
        // A null skin hides the image and leaves its previous sprite in place.
        UIUtil.SetActive(image_SkinImage, null != skin);
        if(null != skin)
        {
            UIUtil.SetImage(image_SkinImage, skin);
        }
    }

    // ------------------------------------------------------------------------
    // Event.
    // ------------------------------------------------------------------------
    public void OnClickMenu()
    {
        // Clicks that come before onAction is assigned do nothing.
        if(null != onAction)
        {
            onAction();
        }
    }
    
    public void OnOKSound()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
    }
}
