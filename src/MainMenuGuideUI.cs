/*
 * Main-menu guide overlay. The static Open activates the UI, and Apply fills four GuidePartsUI
 * entries from string-table pairs and stores the close callback. OnClose hides the overlay and
 * then runs that callback. AttatchUI moves an entry onto a target Transform while keeping it under
 * this overlay.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Manage;

public class MainMenuGuideUI : UIBase
{
    [SerializeField]
    Image image_BackGround;

    [SerializeField]
    GuidePartsUI emblemUI;
    [SerializeField]
    GuidePartsUI menuUI;
    [SerializeField]
    GuidePartsUI friendUI;
    [SerializeField]
    GuidePartsUI contentUI;

    public Action onClose;

    // ------------------------------------------------------------------------
    // Unity-Function
    // ------------------------------------------------------------------------
    public override void Init()
    {
        base.Init();
    }

    // ------------------------------------------------------------------------
    // public.
    // ------------------------------------------------------------------------
    public void Apply(Action onClose)
    {
        // Stored on every Apply, replacing any earlier callback.
        this.onClose = onClose;

        if(null != emblemUI)
        {
            // Each entry takes a title ID followed by the next ID as its text, and every call
            // passes an empty image name.
            emblemUI.Apply(string.Empty, Utility.GetString(992006), Utility.GetString(992007));
        }
        if(null != menuUI)
        {
            menuUI.Apply(string.Empty, Utility.GetString(992008), Utility.GetString(992009));
        }
        if(null != friendUI)
        {
            friendUI.Apply(string.Empty, Utility.GetString(992010), Utility.GetString(992011));
        }
        if(null != contentUI)
        {
            contentUI.Apply(string.Empty, Utility.GetString(992012), Utility.GetString(992013));
        }
    }

    // 지시기 붙이기.
    public void AttatchUI(GuidePartsUI ui, Transform attatchTarget)
    {
        if (null == ui || null == attatchTarget)
            return;

        // Setting parent keeps the world position, so this parent swap puts the entry exactly on
        // the target's origin and then returns it under this object at that spot.
        ui.transform.parent = attatchTarget;
        ui.transform.localPosition = Vector3.zero;
        ui.transform.parent = transform;
    }

    // 지시기 닫기.
    public void OnClose()
    {
        // The overlay is hidden before the callback runs, so the callback sees it already
        // inactive.
        SetActive(false);

        if(onClose != null)
        {
            onClose();
        }
    }

    // static
    public static void Open(Action onClose)
    {
        MainMenuGuideUI mainMenuGuideUI = MainUI.ActiveUI<MainMenuGuideUI>(UI.MainMenuGuideUI, new UIResc("MainMenu", "MainMenuGuideUI"), 950, true, false);
        // If ActiveUI returns null, Apply is skipped and onClose is never stored.
        if(null != mainMenuGuideUI)
        {
            mainMenuGuideUI.Apply(onClose);
        }
    }
}
