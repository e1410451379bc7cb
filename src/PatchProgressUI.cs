/*
 * Serializable bundle of a progress bar's root object, slider and status text, used by
 * PatchStateUI for its two bars.
 */
using Manage;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class PatchProgressUI
{
    [SerializeField]
    GameObject root;
    [SerializeField]
    Slider slider;
    [SerializeField]
    Text text_State;

    public float value
    {
        set
        {
            if (null != slider)
                slider.value = value;
        }
        get
        {
            // Reads the slider directly, so slider must be assigned, even though the setter skips
            // a missing one.
            return slider.value;
        }
    }

    public string text
    {
        set
        {
            UIUtil.SetText(text_State, value);
        }
    }

    public void SetActive(bool active)
    {
        UIUtil.SetActive(root, active);
    }
}
