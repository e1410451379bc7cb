/*
 * Shared UI setters grouped as activity, text, button and toggle, image, slider and color, and
 * child cleanup. Each one leaves a null target untouched. The overloads chain: an int string-table
 * ID or a format is first turned into a string through Manage.Utility or string.Format, then
 * passed to the plain setter, which stores null as an empty string. Button and toggle labels are
 * found as the first Text among their children.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.U2D;
using UnityEngine.Events;

/// <summary>
/// UI 공용 함수. 모든 함수는 null 대상을 받으면 아무것도 하지 않는다.
/// 숫자 인자는 문자열 테이블 ID(Manage.Utility.GetString)로 읽는다.
/// </summary>
public static class UIUtil
{
    #region Active
    public static void SetActive(GameObject go, bool active)
    {
        if (null == go) return;
        if (go.activeSelf != active) go.SetActive(active);
    }

    /// <summary>UIBase는 자신의 SetActive로 켜고 끈다(isActive 갱신).</summary>
    public static void SetActive(Component comp, bool active)
    {
        if (null == comp) return;
        // A UIBase is switched through its own virtual SetActive so that subclass overrides run;
        // any other component toggles its GameObject through the overload above, which skips the
        // call when nothing would change.
        UIBase ui = comp as UIBase;
        if (null != ui) ui.SetActive(active);
        else SetActive(comp.gameObject, active);
    }

    /// <summary>Texts and images are called with the argument named is_active.</summary>
    public static void SetActive(Graphic graphic, bool is_active)
    {
        // The cast selects the Component overload; without it, overload resolution would pick this
        // Graphic method again and it would recurse forever.
        SetActive((Component)graphic, is_active);
    }
    #endregion

    #region Text
    public static void SetText(Text text, string str)
    {
        if (null == text) return;
        text.text = str ?? string.Empty;
    }

    public static void SetText(Text text, int stringID)
    {
        SetText(text, Manage.Utility.GetString(stringID));
    }

    public static void SetText(Text text, int stringID, params object[] args)
    {
        SetText(text, Manage.Utility.GetStringFormat(stringID, args));
    }

    public static void SetText(Text text, string format, params object[] args)
    {
        // Formats before the target is checked; for example, format "{0}/{1}" with 3 and 5 gives
        // "3/5".
        SetText(text, string.Format(format, args));
    }

    public static void SetText(InputField input, string str)
    {
        if (null == input) return;
        input.text = str ?? string.Empty;
    }
    #endregion

    #region Button / Toggle
    public static void SetButtonEnabled(Button button, bool bEnabled)
    {
        if (null == button) return;
        button.interactable = bEnabled;
    }

    public static void SetButtonEnabled(GameObject go, bool bEnabled)
    {
        if (null == go) return;
        SetButtonEnabled(go.GetComponent<Button>(), bEnabled);
    }

    public static void SetButtonName(Button button, string name)
    {
        if (null == button) return;
        // Passing true includes inactive children, so a label that is currently hidden is still
        // named.
        SetText(button.GetComponentInChildren<Text>(true), name);
    }

    public static void SetButtonName(Button button, int stringID)
    {
        SetButtonName(button, Manage.Utility.GetString(stringID));
    }

    /// <summary>앞서 걸린 리스너를 모두 지우고 action 하나만 건다.</summary>
    public static void SetButtonAction(Button button, UnityAction action)
    {
        if (null == button) return;
        // Clearing first means repeated calls replace the action instead of stacking it. A null
        // action leaves the button with no runtime listener. RemoveAllListeners does not remove
        // listeners set up in the Inspector.
        button.onClick.RemoveAllListeners();
        if (null != action) button.onClick.AddListener(action);
    }

    public static void SetToggleName(Toggle toggle, string name)
    {
        if (null == toggle) return;
        SetText(toggle.GetComponentInChildren<Text>(true), name);
    }

    public static void SetToggleName(Toggle toggle, int stringID)
    {
        SetToggleName(toggle, Manage.Utility.GetString(stringID));
    }

    public static void SetToggleEnabled(Toggle toggle, bool bEnabled)
    {
        if (null == toggle) return;
        toggle.interactable = bEnabled;
    }
    #endregion

    #region Image
    public static void SetImage(Image image, Sprite sprite, bool bNativeSize = false)
    {
        if (null == image) return;
        image.sprite = sprite;
        // Native size copies the sprite's rect into sizeDelta, so a 64x32 sprite makes the image
        // 64x32. With a null sprite the current size is kept.
        if (bNativeSize && null != sprite)
            image.rectTransform.sizeDelta = new Vector2(sprite.rect.width, sprite.rect.height);
    }

    public static void SetImage(Image image, SpriteAtlas atlas, string spriteName, bool bNativeSize = false)
    {
        // A null atlas returns before the image is touched, so the old sprite stays. Otherwise
        // whatever GetSprite returns for the name is assigned.
        if (null == image || null == atlas) return;
        SetImage(image, atlas.GetSprite(spriteName), bNativeSize);
    }

    /// <summary>텍스처 번들 bundleName/path의 spriteName을 읽어 넣는다.</summary>
    public static void SetImage(Image image, string bundleName, string path, string spriteName, bool bNativeSize = false)
    {
        if (null == image) return;
        // The sprite is loaded from the named texture bundle through AssetManager, and whatever
        // the load returns is assigned.
        SetImage(image, Singleton<AssetManager>.Inst.LoadAssetRes<Sprite>(RESOURCE_TYPE.Texture, bundleName, path, spriteName), bNativeSize);
    }

    public static void SetImageWithAtlas(Image image, SpriteAtlas atlas, string spriteName)
    {
        SetImage(image, atlas, spriteName, false);
    }

    /// <summary>이미지에 붙은 UnitImage가 가진 아틀라스.</summary>
    public static SpriteAtlas GetAtlas(Image image)
    {
        if (null == image) return null;
        UnitImage atlasImage = image.GetComponent<UnitImage>();
        // Gives null when the image has no UnitImage component.
        return null != atlasImage ? atlasImage.spriteAtlas : null;
    }

    public static void SetRawImage(RawImage image, Texture texture)
    {
        if (null == image) return;
        image.texture = texture;
    }

    public static void SetRawImage(RawImage image, Sprite sprite)
    {
        // A null sprite clears the texture.
        SetRawImage(image, null != sprite ? sprite.texture : null);
    }
    #endregion

    #region Slider / Color
    public static void SetSlider(Slider slider, float value)
    {
        if (null == slider) return;
        slider.value = value;
    }

    public static void SetSlider(Slider slider, int value, int min, int max)
    {
        if (null == slider) return;
        // The range is set before the value so that the value is clamped to the new range; for
        // example, min 0, max 10 and value 15 leaves the slider at 10.
        slider.minValue = min;
        slider.maxValue = max;
        slider.value = value;
    }

    public static void SetColor(Graphic graphic, Color color)
    {
        if (null == graphic) return;
        graphic.color = color;
    }

    /// <summary>colorID는 ColorRegister의 색상 ID.</summary>
    public static void SetColor(Graphic graphic, int colorID)
    {
        // The ID is turned into a color through ColorRegister.GetColor before the null check.
        SetColor(graphic, ColorRegister.GetColor(colorID));
    }
    #endregion

    public static void DestroyChildren(Transform parent)
    {
        if (null == parent) return;
        // Iterates by index from the last child down to the first. Destroy takes effect after the
        // current update, so every child is still counted during the loop.
        for (int i = parent.childCount - 1; i >= 0; i--)
            Object.Destroy(parent.GetChild(i).gameObject);
    }
}
