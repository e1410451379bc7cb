/*
 * Notice box shown before placement matchmaking. Open stores the callback, then Apply sets the
 * three texts. Every way of closing (button, shut or the static Close) goes through Closed, which
 * plays the cancel sound, hides the box and calls onMatchMaking. Dismissing the box is therefore
 * what continues into matchmaking.
 */
using System;

using UnityEngine;
using UnityEngine.UI;


using Manage;
using Unit;

public class MyClubVersusPlacementMatchBoxUI : UIBase
{
    [SerializeField] private Image image_Icon = null;
    [SerializeField] private Text text_Desc = null;
    [SerializeField] private Text text_Warning = null;
    [SerializeField] private Text text_Skip = null;
    public Action onMatchMaking;

    public static MyClubVersusPlacementMatchBoxUI Open(Action onMatchMaking)
    {
        MyClubVersusPlacementMatchBoxUI ui = MainUI.ActiveUI<MyClubVersusPlacementMatchBoxUI>(UI.MyClubVersusPlacementMatchBoxUI, new UIResc("MyClub", "Contents/MyClubVersus", "MyClubVersusPlacementMatchBoxUI"), 920, true);
        if (null != ui)
        {
            ui.onMatchMaking = onMatchMaking;
            ui.Apply();
        }

        return ui;
    }

    public static void Close()
    {
        MyClubVersusPlacementMatchBoxUI ui = MainUI.GetUI<MyClubVersusPlacementMatchBoxUI>(UI.MyClubVersusPlacementMatchBoxUI);
        if(null != ui)
        {
            ui.Closed();
        }
    }

    public override bool Shuts()
    {
        Closed();
        return true;
    }

    public void Apply()
    {
        UIUtil.SetText(this.text_Desc, 930361);
        UIUtil.SetText(this.text_Warning, 930362);
        UIUtil.SetText(this.text_Skip, 990711);
    }

    /// <summary>
    /// The callback runs after hiding, and each call to Closed calls it again.
    /// </summary>
    public void Closed()
    {
        AppSound.PlayUISound(UIEffectSound.Cancel);
        SetActive(false);

        if (null != this.onMatchMaking)
            this.onMatchMaking();
    }

    public void OnClickClose()
    {
        Closed();
    }
}
