/*
 * Shows a popup with the season results and rewards for one versus mode. Open activates the popup
 * through MainUI, fills it from a MyClubVersusSeasonReward and stores the close callback; a null
 * reward closes the popup at once. SetSlots maps five SlotUI entries to grade, overall rank,
 * successive wins, homerun and strikeout. Each slot shows a label, a rank line, either a grade
 * icon or a value, and a reward item from the weekly result tables, or a no-reward text when no
 * reward is found. Closing plays the cancel sound, hides the popup and calls onClickClose.
 */
using Manage;
using Net;
using System;
using Unit;
using UnityEngine;
using UnityEngine.UI;

public class MyClubVersusSeasonRewardBoxUI : UIBase
{
    /// <summary>
    /// Slot kinds. For Rank to StrikeOut, the kind numbers that SetRankReward sends to the rank
    /// reward table equal these values. Grade uses a separate table.
    /// </summary>
    public enum Type
    {
        Grade = 0,
        Rank,
        Succesive,
        Homerun,
        StrikeOut,
    }

    [Serializable]
    public class SlotUI
    {
        public Text text_Type;
        public Text text_Point;
        public Text text_Rank;
        public Image image_Grade;
        public Text text_Fail;
        public UnitItemUI uiItem;

        public void Init()
        {
            if (null != uiItem)
            {
                uiItem.Init();
            }

            UIUtil.SetText(text_Fail, 931166);       // 보상 없음
        }

        public void Apply(MyClub.VersusType vsType, MyClubVersusSeasonRewardBoxUI.Type type, int rank, int point)
        {
            SetType(type);
            SetRank(rank);
            // The Grade slot reads point as grade points, then finds the grade and its reward. The
            // other kinds show point as a count and look up their reward by rank.
            switch (type)
            {
                case MyClubVersusSeasonRewardBoxUI.Type.Grade:
                    SetGrade(vsType, point);
                    SetGradeReward(vsType, point);
                    break;
                case MyClubVersusSeasonRewardBoxUI.Type.Rank:
                case MyClubVersusSeasonRewardBoxUI.Type.Succesive:
                case MyClubVersusSeasonRewardBoxUI.Type.Homerun:
                case MyClubVersusSeasonRewardBoxUI.Type.StrikeOut:
                    SetPoint(type, point);
                    SetRankReward(vsType, type, rank);
                    break;
            }
        }

        private void SetType(MyClubVersusSeasonRewardBoxUI.Type type)
        {
            switch (type)
            {
                case MyClubVersusSeasonRewardBoxUI.Type.Grade:
                    UIUtil.SetText(text_Type, 931157);      // 그레이드 보상
                    break;
                case MyClubVersusSeasonRewardBoxUI.Type.Rank:
                    UIUtil.SetText(text_Type, 931158);      // 전체 랭킹 보상
                    break;
                case MyClubVersusSeasonRewardBoxUI.Type.Succesive:
                    UIUtil.SetText(text_Type, 931159);      // 연승 랭킹 보상
                    break;
                case MyClubVersusSeasonRewardBoxUI.Type.Homerun:
                    UIUtil.SetText(text_Type, 931160);      // 홈런 랭킹 보상
                    break;
                case MyClubVersusSeasonRewardBoxUI.Type.StrikeOut:
                    UIUtil.SetText(text_Type, 931161);      // 탈삼진 랭킹 보상
                    break;
            }
        }

        private void SetRank(int rank)
        {
            // A rank of 0 or less shows a fixed string instead. SetSlots gives the grade slot -1,
            // so that slot shows this string.
            UIUtil.SetText(text_Rank, 0 >= rank ? Manage.Utility.GetString(931167) : Manage.Utility.GetStringFormat(931165, rank));
        }

        private void SetGrade(MyClub.VersusType vsType, int point)
        {
            // The grade is the table row that matches the point total for this versus type. If
            // there is none, both the grade text and the icon are hidden.
            MyClubVersusGradePointData data = MyClubVersusGradePointTBL.GetDataByPoint((int)vsType, point);
            if (null != data)
            {
                UIUtil.SetText(text_Point, data.name);

                UIUtil.SetActive(text_Point, true);
                UIUtil.SetActive(image_Grade, true);
                UIUtil.SetImage(image_Grade, MyClub.Utility.GetMyClubAtlas(), data.icon);
            }
            else
            {
                UIUtil.SetActive(image_Grade, false);
                UIUtil.SetActive(text_Point, false);
            }
        }

        private void SetPoint(MyClubVersusSeasonRewardBoxUI.Type type, int point)
        {
            // A value slot shows text and hides the grade icon.
            UIUtil.SetActive(text_Point, true);
            UIUtil.SetActive(image_Grade, false);

            switch (type)
            {
                case MyClubVersusSeasonRewardBoxUI.Type.Grade:
                    break;
                case MyClubVersusSeasonRewardBoxUI.Type.Rank:
                    // A point of 0 or less shows "-". For example, a successive count of 7 is
                    // formatted as "7" and a count of 0 as "-".
                    UIUtil.SetText(text_Point, Manage.Utility.GetStringFormat(931162, 0 >= point ? "-" : point.ToString()));
                    break;
                case MyClubVersusSeasonRewardBoxUI.Type.Succesive:
                    UIUtil.SetText(text_Point, Manage.Utility.GetStringFormat(931163, 0 >= point ? "-" : point.ToString()));
                    break;
                case MyClubVersusSeasonRewardBoxUI.Type.Homerun:
                    UIUtil.SetText(text_Point, Manage.Utility.GetStringFormat(931164, 0 >= point ? "-" : point.ToString()));
                    break;
                case MyClubVersusSeasonRewardBoxUI.Type.StrikeOut:
                    UIUtil.SetText(text_Point, Manage.Utility.GetStringFormat(931164, 0 >= point ? "-" : point.ToString()));
                    break;
            }
        }

        private void SetGradeReward(MyClub.VersusType vsType, int point)
        {
            // Two lookups: the point total gives a grade, and that grade's kind is the key into
            // the grade reward table. A miss at either step shows the no-reward text.
            MyClubVersusGradePointData gradeData = MyClubVersusGradePointTBL.GetDataByPoint((int)vsType, point);
            if (null == gradeData)
            {
                SetActiveReward(false);
                return;
            }

            MyClubVersusWeeklyResultGradeData data = MyClubVersusWeeklyResultGradeTBL.GetData((int)vsType, gradeData.kind);
            if (null == data)
            {
                SetActiveReward(false);
                return;
            }

            SetActiveReward(true);
            SetReward(data.item);
        }

        private void SetRankReward(MyClub.VersusType vsType, MyClubVersusSeasonRewardBoxUI.Type type, int rank)
        {
            // Grade keeps kind 0, but Apply sends only the four ranked kinds here, mapped to 1 to
            // 4.
            int kind = 0;
            switch (type)
            {
                case MyClubVersusSeasonRewardBoxUI.Type.Grade:
                    break;
                case MyClubVersusSeasonRewardBoxUI.Type.Rank:
                    kind = 1;
                    break;
                case MyClubVersusSeasonRewardBoxUI.Type.Succesive:
                    kind = 2;
                    break;
                case MyClubVersusSeasonRewardBoxUI.Type.Homerun:
                    kind = 3;
                    break;
                case MyClubVersusSeasonRewardBoxUI.Type.StrikeOut:
                    kind = 4;
                    break;
            }

            // The rank reward table is keyed by versus type, kind and the slot's rank. No row
            // means no reward.
            MyClubVersusWeeklyResultRankData data = MyClubVersusWeeklyResultRankTBL.GetData((int)vsType, kind, rank);
            if (null == data)
            {
                SetActiveReward(false);
                return;
            }

            SetActiveReward(true);
            SetReward(data.item);
        }

        private void SetReward(ItemUnitEx item)
        {
            if (null != uiItem)
            {
                uiItem.Apply(item, UnitItemUI.NameType.NAMELINEXCOUNT);
            }
        }

        /// <summary>
        /// Sets the no-reward text and the item view to opposite states.
        /// </summary>
        private void SetActiveReward(bool isReward)
        {
            UIUtil.SetActive(text_Fail, !isReward);
            UIUtil.SetActive(uiItem, isReward);
        }
    }

    [SerializeField]
    private Unit.UnitStringUI stringUIs;

    [SerializeField]
    private PopupFrameUI uiFrame;
    [SerializeField]
    private SlotUI[] uiSlots;

    [SerializeField]
    private Text text_SeasonDesc;

    public Action onClickClose;

    public static MyClubVersusSeasonRewardBoxUI Open(MyClubVersusSeasonReward reward, Action onClickClose)
    {
        // The popup is activated through MainUI with its resource location, and the result is
        // null-checked before use.
        MyClubVersusSeasonRewardBoxUI ui = MainUI.ActiveUI<MyClubVersusSeasonRewardBoxUI>(UI.MyClubVersusSeasonRewardBoxUI, new UIResc("MyClub", "Contents/MyClubVersus", "MyClubVersusSeasonRewardBoxUI"), 920, true, false);
        if (null != ui)
        {
            // Apply runs before onClickClose is stored, so a null reward closes the popup without
            // calling the callback passed to this Open.
            ui.Apply(reward);
            ui.onClickClose = onClickClose;
        }

        return ui;
    }

    public static void Close()
    {
        MyClubVersusSeasonRewardBoxUI ui = MainUI.GetUI<MyClubVersusSeasonRewardBoxUI>(UI.MyClubVersusSeasonRewardBoxUI);
        if (null != ui)
        {
            ui.Closed();
        }
    }

    public override void Init()
    {
        base.Init();

        if (null != uiFrame)
        {
            uiFrame.Init();
        }

        SetStaticUIs();
    }

    public override void Clear()
    {
        base.Clear();
    }

    /// <summary>
    /// Closes through the same path as the close button and returns true.
    /// </summary>
    public override bool Shuts()
    {
        Closed();
        return true;
    }

    private void SetStaticUIs()
    {
        Unit.UnitStringUI.Set(stringUIs, 0, 931170);            // 그레이드 보상
        Unit.UnitStringUI.Set(stringUIs, 1, 931171);            // 전체 랭킹 보상
        Unit.UnitStringUI.Set(stringUIs, 2, 931172);            // 연승 랭킹 보상
        Unit.UnitStringUI.Set(stringUIs, 3, 931173);            // 홈런 랭킹 보상
        Unit.UnitStringUI.Set(stringUIs, 4, 931174);            // 탈삼진 랭킹 보상
    }

    public void Apply(MyClubVersusSeasonReward reward)
    {
        if (null == reward)
        {
            Closed();
            return;
        }

        SetTitle(reward);
        SetSlots(reward);
    }

    private void SetTitle(MyClubVersusSeasonReward reward)
    {
        string type = string.Empty;
        // Only Action and Highlight have a name. Any other type leaves an empty name in the title
        // and the description.
        switch (reward.type)
        {
            case MyClub.VersusType.Action:
                type = Utility.GetString(929048);
                break;
            case MyClub.VersusType.Highlight:
                type = Utility.GetString(929049);
                break;
        }

        if (null != uiFrame)
        {
            uiFrame.SetTitle(Manage.Utility.GetStringFormat(931168, type));           // %s 시즌 보상
        }

        UIUtil.SetText(text_SeasonDesc, Manage.Utility.GetStringFormat(931169, type, reward.seasonIdx));       // %s, %s
    }

    private void SetSlots(MyClubVersusSeasonReward reward)
    {
        // Every slot is initialized again before filling, which resets its item view and no-reward
        // text.
        for (int i = 0; i < uiSlots.Length; i++)
        {
            uiSlots[i].Init();
        }

        // Slot index maps to a fixed kind, so uiSlots needs at least five entries. The overall
        // rank slot shows gradePoint as its value.
        uiSlots[0].Apply(reward.type, Type.Grade, -1, reward.gradePoint);
        uiSlots[1].Apply(reward.type, Type.Rank, reward.rank, reward.gradePoint);
        uiSlots[2].Apply(reward.type, Type.Succesive, reward.succesiveRank, reward.succesiveCount);
        uiSlots[3].Apply(reward.type, Type.Homerun, reward.homerunRank, reward.homerunCount);
        uiSlots[4].Apply(reward.type, Type.StrikeOut, reward.strikeOutRank, reward.strikeOutCount);
    }

    #region Button CallBack
    public void Closed()
    {
        AppSound.PlayUISound(UIEffectSound.Cancel, true, 0f, 0f);

        // The popup is hidden before onClickClose runs, so the callback sees it already inactive.
        SetActive(false);
        if (null != onClickClose)
        {
            onClickClose();
        }
    }
    #endregion
}
