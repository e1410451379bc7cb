/*
 * Waiting popup shown while a versus match is searched. Open activates it through MainUI, shows it
 * with four localized labels and stores the cancel callback. Cancelling by button or shut plays a
 * sound, calls the callback and hides.
 */
using System;

using UnityEngine;
using UnityEngine.UI;


using Manage;

public class MyClubVersusMatchWaitingUI : UIBase
{
    [SerializeField] private Text text_Name                 = null;
    [SerializeField] private Text text_Waiting              = null;
    [SerializeField] private Text text_Desc                 = null;
    [SerializeField] private Text text_Cancel               = null;

    public Action onClickCancel;

    public static MyClubVersusMatchWaitingUI Open(Action onClickCancel)
    {
        MyClubVersusMatchWaitingUI ui = MainUI.ActiveUI<MyClubVersusMatchWaitingUI>(UI.MyClubVersusMatchWaitingUI, new UIResc("MyClub", "Contents/MyClubVersus", "MyClubVersusMatchWaitingUI"), 920, true);
        if (null != ui)
        {
            ui.Apply();
            ui.onClickCancel = onClickCancel;
        }

        return ui;
    }

    /// <summary>
    /// Hides only, without the sound or the cancel callback, unlike OnClickCancel.
    /// </summary>
    public static void Close()
    {
        MyClubVersusMatchWaitingUI ui = MainUI.GetUI<MyClubVersusMatchWaitingUI>(UI.MyClubVersusMatchWaitingUI);
        if(null != ui)
        {
            ui.Closed();
        }
    }

    /// <summary>
    /// Shutting counts as a cancel so the callback still fires; it returns false.
    /// </summary>
    public override bool Shuts()
    {
        this.OnClickCancel();
        return false;
    }

    public void Apply()
    {
        SetActive(true);

        UIUtil.SetText(this.text_Name, 930271);
        UIUtil.SetText(this.text_Waiting, 930272);
        UIUtil.SetText(this.text_Desc, 930273);
        UIUtil.SetText(this.text_Cancel, 930308);
    }

    public void Closed()
    {
        SetActive(false);
    }

    public void OnClickCancel()
    {
        AppSound.PlayUISound(UIEffectSound.Cancel);

        if (null != this.onClickCancel)
            this.onClickCancel();

        Closed();
    }
}
