/*
 * A challenge button with a background sprite and a name label set in the inspector. Each setter
 * passes its serialized reference to a UIUtil helper.
 */
using UnityEngine;
using Gong.UI;

public class ChallengeButtonUI : UIBase
{
    #region Field
    [SerializeField] private UnityEngine.UI.Button button;
    [SerializeField] private UISprite sprite_Bg;
    [SerializeField] private UILabel label_Name;
    #endregion Field

    #region Property
    public UISprite mSprite_Bg { get { return sprite_Bg; } }
    #endregion Property

    #region Method
    public void SetEnable(bool isEnble) { UIUtil.SetButtonEnabled(button, isEnble); }
    public void SetBg(UnityEngine.U2D.SpriteAtlas atlas, string name) { UIUtil.SetImage(sprite_Bg, atlas, name); }
    public void SetName(string name) { UIUtil.SetText(label_Name, name); }
    /// <summary>
    /// Does nothing when no label is assigned.
    /// </summary>
    public void SetNameColor(Gong.UI.ColorUnit.State state)
    {
        if (null != label_Name)
            label_Name.SetColorOption(state);
    }
    #endregion Method
}
