/*
 * Fills one guide entry's title and value text through UIUtil.SetText, using the strings
 * MainMenuGuideUI passes in from its string table.
 */
using Manage;
using UnityEngine;
using UnityEngine.UI;

public class GuidePartsUI : UIBase
{
    [SerializeField]
    Image image;
    [SerializeField]
    Text text_Title;
    [SerializeField]
    Text text_Value;

    // ------------------------------------------------------------------------
    // public.
    // ------------------------------------------------------------------------
    public void Apply(string imageName, string title, string value)
    {
        UIUtil.SetText(text_Title, title);
        UIUtil.SetText(text_Value, value);
    }
}
