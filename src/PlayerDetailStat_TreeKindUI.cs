/*
 * One card-kind entry in the tree list: it shows the kind's icon and class background from sprite
 * atlases, marks whether it is the current kind, and reports presses to its owner.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.U2D;

public class PlayerDetailStat_TreeKindUI : UIBase
{
    [SerializeField] private Image image_Icon;
    [SerializeField] private Image image_Bg;
    [SerializeField] private Image image_Bg_Class;

    private PlayerData pData;

    public Action<PlayerData> onClickIcon;

    public void Apply(int cardKindTID, PlayerData data)
    {
        if (data == null)
        {
            SetActive(false);
            return;
        }

        // The stored data feeds the icon, background and press handlers; a null entry hides itself
        // and keeps its previous data.
        this.pData = data;
        SetIcon();
        SetBg();
        SetActiveMyKind(cardKindTID);
    }

    private void SetIcon()
    {
        PlayerCardResouceData resData = PlayerCardResouceTBL.GetData(pData.cardKindTID);
        if (resData == null)
            return;

        SpriteAtlas atlas = Singleton<AssetManager>.Inst.LoadAssetRes<SpriteAtlas>(RESOURCE_TYPE.UI, "UIAtlas", "", "PlayerCardIcon");
        string iconName = resData.cardKindIcon;
        if (this.image_Icon != null)
        {
            UIUtil.SetImageWithAtlas(image_Icon, atlas, iconName);
        }
    }

    private void SetBg()
    {
        MyClubCardTreeData data = MyClubCardTreeTBL.GetData(pData.cardClassTID);
        if (data != null)
        {
            SpriteAtlas atlas = Singleton<AssetManager>.Inst.LoadAssetRes<SpriteAtlas>(RESOURCE_TYPE.UI, "UIAtlas", "", "MyClubCardTreeIcon");
            
            if (null != atlas)
            {
                UIUtil.SetImage(image_Bg_Class, atlas, data.bgName);
                UIUtil.SetImage(image_Bg, atlas, "MC_CIRCLE_EMPTY");
            }
        }
        else
        {
            UIUtil.SetActive(image_Bg_Class, false);
        }
    }

    /// <summary>
    /// Runs after SetBg, so the class background ends up visible only for the current kind, even
    /// when SetBg has just hidden it for missing tree data.
    /// </summary>
    private void SetActiveMyKind(int cardKindTID)
    {
        UIUtil.SetActive(image_Bg_Class, cardKindTID == pData.cardKindTID);
    }

    /// <summary>
    /// The listener receives this entry's data on press and null on release, which lets it tell
    /// when the press ends.
    /// </summary>
    public void OnPressIcon()
    {
        if (null != onClickIcon)
            onClickIcon(pData);
    }

    public void OnReleaseIcon()
    {
        if (null != onClickIcon)
            onClickIcon(null);
    }
}
