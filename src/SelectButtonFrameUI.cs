using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A frame of two choices (the quick match's home/away field): each side shows its string, and
/// the chosen side shows its selected frame.
/// </summary>
public class SelectButtonFrameUI : UIBase
{
    [SerializeField] Text text_Left = null;
    [SerializeField] Text text_Right = null;
    [SerializeField] GameObject go_LeftSelect = null;
    [SerializeField] GameObject go_RightSelect = null;

    /// <summary>Shows leftStringID and rightStringID, with the left side chosen when isLeft.</summary>
    public void Apply(int leftStringID, int rightStringID, bool isLeft)
    {
        UIUtil.SetText(text_Left, leftStringID);
        UIUtil.SetText(text_Right, rightStringID);
        UIUtil.SetActive(go_LeftSelect, isLeft);
        UIUtil.SetActive(go_RightSelect, !isLeft);
    }
}
