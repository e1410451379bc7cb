/*
 * One page of the looping main-menu banner. Apply maps the scroll index to a BannerManager entry
 * and shows its sprite. It hides the item when the entry or its sprite is missing.
 */
using Manage;

using UnityEngine;
using UnityEngine.UI;

public class MainMenuBannerItemUI : Unit.UnitLoopScrollItem
{
    [SerializeField]
    Image image_Banner;

    // ------------------------------------------------------------------------
    // Property
    // ------------------------------------------------------------------------
    public int bannerIndex { get; private set; }
    /// <summary>
    /// Fetches the singleton on every access instead of keeping a reference.
    /// </summary>
    public BannerManager bannerMgr { get { return Singleton<BannerManager>.Inst; } }

    // ------------------------------------------------------------------------
    // public
    // ------------------------------------------------------------------------
    public override void Apply(int index)
    {
        base.Apply(index);
        bannerIndex = index;

        BannerBase banner = bannerMgr.Get(bannerIndex);
        if (banner == null)
        {
            SetActive(false);
            return;
        }

        // An empty resource name returns null without any load attempt, so such a banner is
        // hidden.
        Sprite bannerSprite = GetSpriteBanner(banner.rescName);
        if (null == bannerSprite)
        {
            SetActive(false);
            return;
        }

        if (null != image_Banner)
            UIUtil.SetImage(image_Banner, bannerSprite, true);
    }

    Sprite GetSpriteBanner(string rescName)
    {
        if (true == string.IsNullOrEmpty(rescName))
            return null;
        // Loads the sprite from the Banner group of texture resources, using the banner's resource
        // name.
        return Singleton<AssetManager>.Inst.LoadAssetRes<Sprite>(RESOURCE_TYPE.Texture, "Banner", rescName);
    }
}
