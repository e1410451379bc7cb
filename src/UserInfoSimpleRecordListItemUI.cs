/*
 * Formats one list row with a bottom area and a right area. The bottom shows either the single
 * TypeA label or the TypeB layout with its mid and rear labels. The right shows exactly one of a
 * state label, an atlas sprite or a money-formatted number. Overloads that take a string ID
 * resolve it through Manage.Utility.GetString and delegate to the string versions.
 */
using Manage;
using UnityEngine;
using UnityEngine.UI;

public class UserInfoSimpleRecordListItemUI : UIBase
{
    [Header("Bottom")]
    [SerializeField]	Gong.UI.UILabel	label_TypeA;		// 타입 A
    [SerializeField]	Gong.UI.UILabel	label_TypeB;		// 타입 B

    [SerializeField]	Gong.UI.UILabel	label_TypeB_Mid;            // 타입 B Mid
    [SerializeField]	Gong.UI.UILabel	label_TypeB_Rear;           // 타입 B Rear

    [Header("Right")]
    [SerializeField]	Gong.UI.UILabel		label_State;			// 상태
    [SerializeField]	Gong.UI.UISprite	sprite_Image;			// 이미지
    [SerializeField]	Gong.UI.UILabel		label_Number;			// 숫자

    public void ApplyBottom(int stringTID)
    {
        ApplyBottom(Manage.Utility.GetString(stringTID));
    }

    /// <summary>
    /// Hides TypeB so only one bottom layout is visible at a time.
    /// </summary>
    public void ApplyBottom(string explain)
    {
        UIUtil.SetActive(label_TypeA, true);
        UIUtil.SetActive(label_TypeB, false);

        UIUtil.SetText(label_TypeA, explain);
    }

    public void ApplyBottom(int mid, int stringTID)
    {
        ApplyBottom(mid, Manage.Utility.GetString(stringTID));
    }

    public void ApplyBottom(int mid, string rear)
    {
        UIUtil.SetActive(label_TypeA, false);
        UIUtil.SetActive(label_TypeB, true);

        // TypeB gets the fixed string 929208, the mid label formats mid with 929167, and the rear
        // text is written as given.
        UIUtil.SetText(label_TypeB,     929208);
        UIUtil.SetText(label_TypeB_Mid, Manage.Utility.GetStringFormat(929167, mid ));
        UIUtil.SetText(label_TypeB_Rear, rear );
    }

    public void ApplyRight_State(int stringTID)
    {
        ApplyRight_State(Manage.Utility.GetString(stringTID));
    }

    /// <summary>
    /// Each right-side method activates its own widget and hides the other two, so the last call
    /// decides what shows.
    /// </summary>
    public void ApplyRight_State(string text)
    {
        UIUtil.SetActive(label_State,   true);
        UIUtil.SetActive(sprite_Image,  false);
        UIUtil.SetActive(label_Number,  false);

        UIUtil.SetText(label_State, text);
    }

    public void ApplyRight_Image(UnityEngine.U2D.SpriteAtlas atlas, string imageFileName)
    {
        UIUtil.SetActive(label_State,   false);
        UIUtil.SetActive(sprite_Image,  true);
        UIUtil.SetActive(label_Number,  false);

        UIUtil.SetImageWithAtlas(sprite_Image, atlas, imageFileName);
    }

    public void ApplyRight_Number(int number)
    {
        UIUtil.SetActive(label_State,   false);
        UIUtil.SetActive(sprite_Image,  false);
        UIUtil.SetActive(label_Number,  true);

        UIUtil.SetText(label_Number, Manage.Utility.GetMoneyText(number));
    }
}
