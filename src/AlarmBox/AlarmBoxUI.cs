using UnityEngine.UI;

namespace AlarmBox
{
    public enum TextType
    {
        OnlyText,
        IconText,
    }

    /// <summary>
    /// None is for a box with no buttons, Ok for one button, OkCancel for two.
    /// </summary>
    public enum ButtonType
    {
        None,
        Ok,
        OkCancel
    }

    public enum ButtonID
    {
        Ok,
        Cancel,

        // the names the protocol handlers use for the action button
        Confirm = Ok,
        Left = Ok,
    }
}
