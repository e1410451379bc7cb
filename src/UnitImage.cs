/*
 * An Image that takes its sprite from a SpriteAtlas by name. It keeps both the atlas reference and
 * the atlas name in serialized fields, so the atlas can be loaded again through the asset manager
 * when the reference is null. Every instance SetSprite path ends in the parameterless SetSprite,
 * which resolves the atlas first and then looks up the sprite. The static overloads find the
 * component on a GameObject or transform and forward to it.
 */
using UnityEngine;
using UnityEngine.U2D;
using UnityEngine.UI;

/// <summary>
/// Atlas에 있는 이미지 설정 유닛
/// </summary>
public class UnitImage : Image
{
    [SerializeField][HideInInspector]
    private SpriteAtlas mAtlas = null;

    [SerializeField][HideInInspector]
    private string mSpriteName = null;

    /// <summary>
    /// Name of mAtlas, kept in step by OnChangedAtlas; SetAtlas uses it to load the atlas when
    /// mAtlas is null.
    /// </summary>
    [SerializeField]
    [HideInInspector]
    private string mAtlasName = null;


    /// <summary>
    /// 사용할 SpriteAtlas
    /// </summary>
    public SpriteAtlas spriteAtlas
    {
        get { return mAtlas; }
        // Setting this does not update mAtlasName, so OnChangedAtlas must be called afterwards.
        set { mAtlas = value; }
    }

    /// <summary>
    /// SpriteAtlas 안에 뿌려질 Sprite 이름
    /// </summary>
    public string spriteName
    {
        get { return mSpriteName; }
        set { mSpriteName = value; }
    }

    protected override void Awake()
    {
        base.Awake();
        // Applies the serialized atlas and sprite name as soon as the component wakes.
        SetSprite();        
    }

    #region System

    /// <summary>
    /// 설정된 Sprite로 표시
    /// </summary>
    public void SetSprite()
    {
        SetAtlas();

        // An empty name leaves an existing sprite in place; when there is no sprite yet, the
        // lookup still runs with the empty name.
        if (string.IsNullOrEmpty(mSpriteName) && null != sprite)
            return;

        if (null == mAtlas)
            return;

        // The atlas result is assigned as is and replaces the current sprite.
        sprite = mAtlas.GetSprite(mSpriteName);
    }

    /// <summary>
    /// Sprite 이름 변경
    /// </summary>
    public void SetSprite(string spriteName)
    {
        mSpriteName = spriteName;
        SetSprite();
    }

    /// <summary>
    /// Atlas와 Sprite를 함께 변경
    /// AssetManager에서 Atlas를 로딩한 뒤 Sprite를 변경한다.
    /// </summary>
    public void SetSprite(string atlasName, string spriteName)
    {
        // The atlas loads first, so the sprite name is looked up in the new atlas.
        LoadAtals(atlasName);
        SetSprite(spriteName);
    }

    /// <summary>
    /// Atlas와 Sprite를 함께 변경
    /// 직접 Atlas를 셋팅한 뒤 Sprite를 변경한다.
    /// </summary>
    public void SetSprite(SpriteAtlas atlas, string spriteName)
    {
        mAtlas = atlas;
        mSpriteName = spriteName;
        // Syncs mAtlasName before the lookup; a null atlas clears the name, so SetSprite then
        // attempts no reload and leaves the sprite unchanged.
        OnChangedAtlas();
        SetSprite();
    }

    /// <summary>
    /// Atlas가 변경된 경우 호출 해야 함
    /// </summary>
    public void OnChangedAtlas()
        => mAtlasName = (null != mAtlas) ? mAtlas.name : string.Empty;

    /// <summary>
    /// Atlas가 없으면 Sprite를 설정할 수 없다
    /// </summary>
    void SetAtlas()
    {
        if (null != mAtlas)
            return;

        // With neither a reference nor a name there is nothing to load, and SetSprite then stops
        // at its null check.
        if (string.IsNullOrEmpty(mAtlasName))
            return;

        LoadAtals(mAtlasName);
    }

    void LoadAtals(string atlasName)
    {
        // mAtlas is replaced by whatever the asset manager returns, and the stored name is then
        // taken from that result.
        mAtlas = Singleton<AssetManager>.Inst.LoadAssetRes<SpriteAtlas>(RESOURCE_TYPE.UI, "UIAtlas", string.Empty, atlasName);

        OnChangedAtlas();
    }
    #endregion



    #region Static
    /// <summary>
    /// UnitImage를 찾아서 SpriteName 변경한다.
    /// </summary>
    /// <param name="target">해당 게임 오브젝트</param>
    /// <param name="spriteName">표시할 이미지 이름</param>
    public static bool SetSprite(GameObject target, string spriteName)
    {
        if (null == target)
            return false;

        // GetComponent returns null when no UnitImage is attached, and the overload it forwards to
        // turns that into false.
        var image = target.GetComponent<UnitImage>();

        return SetSprite(image, spriteName);
    }

    public static bool SetSprite(GameObject target, SpriteAtlas atlas, string spriteName)
    {
        if (null == target)
            return false;

        var image = target.GetComponent<UnitImage>();

        return SetSprite(image, atlas, spriteName);
    }

    public static bool SetSprite(Transform target, string spriteName)
    {
        if (null == target)
            return false;

        var image = target.GetComponent<UnitImage>();

        return SetSprite(image, spriteName);
    }

    public static bool SetSprite(Transform target, SpriteAtlas atlas, string spriteName)
    {
        if (null == target)
            return false;

        var image = target.GetComponent<UnitImage>();

        return SetSprite(image, atlas, spriteName);
    }

    public static bool SetSprite(RectTransform target, string spriteName)
    {
        if (null == target)
            return false;

        var image = target.GetComponent<UnitImage>();

        return SetSprite(image, spriteName);
    }

    public static bool SetSprite(RectTransform target, SpriteAtlas atlas, string spriteName)
    {
        if (null == target)
            return false;

        var image = target.GetComponent<UnitImage>();

        return SetSprite(image, atlas, spriteName);
    }

    /// <summary>
    /// Returns true whenever an image exists, even if no sprite was found in the atlas.
    /// </summary>
    public static bool SetSprite(UnitImage image, string spriteName)
    {
        if (null == image)
            return false;

        image.SetSprite(spriteName);
        return true;
    }

    public static bool SetSprite(UnitImage image, SpriteAtlas atlas, string spriteName)
    {
        if (null == image)
            return false;

        image.SetSprite(atlas, spriteName);
        return true;
    }
    #endregion
}
