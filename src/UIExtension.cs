/*
 * Extension forms of UI setters, so callers can write text.SetUIText(...) or
 * button.SetEnable(...); the text forms forward to UIUtil, the others act directly, and each
 * leaves a null target untouched.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Call forms of UIUtil's helpers on the controls themselves.
/// </summary>
public static class UIExtension
{
    public static void SetUIText(this Text text, string str)
    {
        UIUtil.SetText(text, str);
    }

    public static void SetUIText(this Text text, int stringID)
    {
        UIUtil.SetText(text, stringID);
    }

    public static void SetActiveGameObject(this Component component, bool active)
    {
        if (null != component)
            component.gameObject.SetActive(active);
    }

    public static void SetEnable(this Button button, bool enable)
    {
        if (null != button)
            button.interactable = enable;
    }
}
