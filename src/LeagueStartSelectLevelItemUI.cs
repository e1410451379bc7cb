/*
 * Shows one difficulty row from a LeagueSettingDifficult. Apply stores the difficulty and fills
 * the name, description and emblem. SetSelect toggles the highlight, and OnClickItem reports the
 * stored difficulty to onSelectItem, so Apply has to run before a click carries a real value.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.U2D;

/// <summary>
/// One difficulty of the league start's level list (as MyClubSeasonStartSelectLevelItemUI is for the
/// season); a click hands its difficulty to onSelectItem.
/// </summary>
public class LeagueStartSelectLevelItemUI : UIBase
{
    [SerializeField] private Image image_Emblem = null;
    [SerializeField] private Text text_Name = null;
    [SerializeField] private Text text_Desc = null;
    [SerializeField] private GameObject go_Select = null;

    public Action<int> onSelectItem { get; set; }
    public int difficult { get; private set; }

    public void Apply(LeagueSettingDifficult data)
    {
        // Kept so that OnClickItem can report it later; until Apply runs it stays 0.
        difficult = data.difficult;
        UIUtil.SetText(text_Name, data.difficultName);
        UIUtil.SetText(text_Desc, data.gameCountString);

        if (null != image_Emblem)
        {
            // The atlas is loaded only when an emblem image is wired.
            SpriteAtlas atlas = Singleton<AssetManager>.Inst.LoadAssetRes<SpriteAtlas>(RESOURCE_TYPE.UI, "UIAtlas", string.Empty, "SeasonLevelIcon");
            UIUtil.SetImageWithAtlas(image_Emblem, atlas, data.difficultIconName);
        }
    }

    public void SetSelect(bool isSelect)
    {
        UIUtil.SetActive(go_Select, isSelect);
    }

    public void OnClickItem()
    {
        // With no listener set, a click does nothing.
        if (null != onSelectItem)
            onSelectItem(difficult);
    }
}
