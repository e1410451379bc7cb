/*
 * Matchmaking popup listing the grades the search covers. Open activates it through MainUI,
 * applies the info and stores the cancel callback. Apply sets the labels, fills the cells with the
 * search-section grades in ascending order, marks the player's grade cell active and shows the
 * player's grade name. Cancelling by button or shut plays a sound, calls the callback and hides;
 * the static Close only hides.
 */
using System;

using UnityEngine;
using UnityEngine.UI;


using Manage;
using Unit;

public class MyClubVersusMatchMakingUI : UIBase
{
    [SerializeField] private Text txt_MyGrade                           = null;
    [SerializeField] private UnitStringUI uiString;
    [SerializeField] private MyClubVersusMatchMakingItemUI[] items      = null;

    public Action onClickCancel;

    public static MyClubVersusMatchMakingUI Open(Action onClickCancel, MyClub.VersusInfo vsInfo)
    {
        MyClubVersusMatchMakingUI ui = MainUI.ActiveUI<MyClubVersusMatchMakingUI>(UI.MyClubVersusMatchMakingUI, new UIResc("MyClub", "Contents/MyClubVersus", "MyClubVersusMatchMakingUI"), 920, true);
        if (null != ui)
        {
            ui.Apply(vsInfo);
            ui.onClickCancel = onClickCancel;
        }

        return ui;
    }

    public static void Close()
    {
        MyClubVersusMatchMakingUI ui = MainUI.GetUI<MyClubVersusMatchMakingUI>(UI.MyClubVersusMatchMakingUI);
        if(null != ui)
        {
            ui.Closed();
        }
    }

    /// <summary>
    /// Routes the generic shut through OnClickCancel so the cancel callback still fires, then
    /// returns false.
    /// </summary>
    public override bool Shuts()
    {
        this.OnClickCancel();
        return false;
    }

    public void Apply(MyClub.VersusInfo vsInfo)
    {
        SetString();
        InitItems(vsInfo);
        Refresh(vsInfo, vsInfo.gradeTID);

        UIUtil.SetText(this.txt_MyGrade, Manage.Utility.GetStringFormat(930364, MyClub.Utility.GetVersusGradeName(vsInfo)));

        SetActive(true);
    }

    void SetString()
    {
        UnitStringUI.Set(this.uiString, 0, 930363);
        UnitStringUI.Set(this.uiString, 1, 920048);
        UnitStringUI.Set(this.uiString, 2, 930365);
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

    /// <summary>
    /// The grade row for the current type and grade lists the covered grade TIDs in
    /// searchSectionTID. These are sorted ascending and given to the cells by index, so
    /// items.Length must not exceed that array's length.
    /// </summary>
    void InitItems(MyClub.VersusInfo vsInfo)
    {
        MyClubVersusGradePointData data = MyClubVersusGradePointTBL.GetData((int)vsInfo.type, vsInfo.curRank.grade);
        if (vsInfo == null)
            return;
        int[] sortTids = this.SortByGrade(data.searchSectionTID);

        for (int i = 0; i < this.items.Length; ++i)
        {
            if (null != this.items[i])
                this.items[i].Apply(vsInfo, sortTids[i]);
        }
    }

    /// <summary>
    /// Only the cell whose gradeTID equals the given one is switched to active; other cells keep
    /// the state set in Apply.
    /// </summary>
    public void Refresh(MyClub.VersusInfo vsInfo, int gradeTID)
    {
        for (int i = 0; i < this.items.Length; ++i)
        {
            if (null != this.items[i] && gradeTID == this.items[i].gradeTID)
                this.items[i].Refresh(true, gradeTID == this.items[i].gradeTID);
        }
    }

    /// <summary>
    /// Each value's slot is the count of distinct values smaller than it. Example: [30, 10, 20]
    /// gets slots 2, 0, 1 and gives [10, 20, 30]. Equal values land in the same slot, so with
    /// duplicates the trailing slots stay 0.
    /// </summary>
    int[] SortByGrade(int[] target)
    {
        int[] result = new int[target.Length];

        for (int i = 0; i < target.Length; ++i)
        {
            int ranking = 0;

            for (int j = 0; j < target.Length; ++j)
            {
                if (target[i] == target[j])
                    continue;

                if (target[i] > target[j])
                {
                    ranking++;
                }
            }

            result[ranking] = target[i];
        }
        return result;
    }
}
