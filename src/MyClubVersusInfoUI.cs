/*
 * Shows the current versus mode's grade, win points and rank, or placement-match progress, and
 * lets the player pick an inning option before pressing ready. Init must run first because it
 * creates lstUseInning, which Apply clears on each call. Apply stores the VersusInfo and resets
 * the selection, shows inning buttons only for the Action type, then fills the info area and the
 * inning rows. The selection is kept as a table tID, found by mapping a button index through
 * lstUseInning. The ready, rank and record handlers pass the stored versus type to callbacks set
 * by the owner, and the grade handler opens the grade box.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

using Gong.UI;

using Manage;
using Unit;

public class MyClubVersusInfoUI : UIBase
{
    /// <summary>
    /// One serialized inning button row, holding its button, foreground sprite and name label.
    /// </summary>
    [Serializable]
    public class InningItem
    {
        public UIButton button                      = null;
        public UISprite image_FG                    = null;
        public UILabel text_Name                    = null;

        /// <summary>
        /// A null row hides the button; otherwise the row starts unselected and shows the localized
        /// name for data.stringID.
        /// </summary>
        public void Apply(MyClubVersusKindInningData data)
        {
            if (data == null)
            {
                SetActive(false);
                return;
            }
            this.SetSelect(false);
            UIUtil.SetText(this.text_Name, Manage.Utility.GetString(data.stringID));
        }

        /// <summary>
        /// Selected rows use the Custom1 color state and unselected rows use Custom0, on both
        /// sprite and label; a part left unassigned is skipped.
        /// </summary>
        public void SetSelect(bool bSelect)
        {
            ColorUnit.State state = bSelect ? ColorUnit.State.Custom1 : ColorUnit.State.Custom0;

            if (null != image_FG)
                image_FG.SetColorOption(state);
            if (null != this.text_Name)
                this.text_Name.SetColorOption(state);
        }

        public void SetActive(bool bActive)
        {
            UIUtil.SetActive(button, bActive);
        }
    }

    [SerializeField] private UnitStringUI stringUIs             = null;
    [SerializeField] private Image image_Grade                  = null;
    [SerializeField] private Text text_Grade                    = null;
    [SerializeField] private Text text_Point                    = null;
    [SerializeField] private Text text_Rank                     = null;
    [SerializeField] private Text text_HighlightDesc            = null;
    [SerializeField] private Button button_Ready                = null;
    /// <summary>
    /// Fixed set of inning buttons; table rows beyond this count are dropped in SetInning.
    /// </summary>
    [SerializeField] private InningItem[] ui_Innings            = null;
    [SerializeField] private Button button_grade = null;
    [SerializeField] private Button button_rank = null;
    [SerializeField] private Button button_rec = null;
    [SerializeField] private Text text_placementInfo = null;

    /// <summary>
    /// Set only by Apply; the click handlers read it, so they depend on Apply having run with
    /// non-null info.
    /// </summary>
    private MyClub.VersusInfo versusInfo                        = null;
    /// <summary>
    /// Holds a table tID, not a button index; it is 0 when no used row exists at the chosen index.
    /// </summary>
    private int selInning;

    public System.Action<int> onClickRank                      = null;
    public System.Action<int> onClickRecord                    = null;
    public Action<int, int, bool> onClickReady                  = null;

    /// <summary>
    /// Inning rows actually shown, in button order, so lstUseInning[i] belongs to ui_Innings[i].
    /// </summary>
    private List<MyClubVersusKindInningData> lstUseInning      = null;

    public override void Init()
    {
        base.Init();

        SetStaicUIs();

        this.lstUseInning = new List<MyClubVersusKindInningData>();
    }

    void SetStaicUIs()
    {
        UnitStringUI.Set(this.stringUIs, 0, 930259);
        UnitStringUI.Set(this.stringUIs, 1, 930260);
        UnitStringUI.Set(this.stringUIs, 2, 930261);
        UnitStringUI.Set(this.stringUIs, 3, 930336);

        UIUtil.SetText(this.text_HighlightDesc, 930263);
    }

    public void Apply(MyClub.VersusInfo info, bool isPlacement)
    {
        // Null info returns early and keeps the previous versusInfo and selection.
        if(info == null)
        {
            return;
        }

        // Default sent by OnClickReady for non-Action types, since SetInning only replaces it for
        // Action.
        this.selInning = 1;
        this.versusInfo = info;
        this.lstUseInning.Clear();

        // Inning buttons appear only for the Action type; the highlight description shows in their
        // place otherwise.
        SetActiveInningSelect(MyClub.VersusType.Action == info.type);

        SetInfo(isPlacement);
        SetInning(isPlacement);

        // The ready button label differs between starting a new run and continuing one
        // (isContinue).
        UIUtil.SetButtonName(this.button_Ready, !info.isContinue ? 930262 : 930717);
    }

    /// <summary>
    /// Outside placement this shows the grade name, the formatted win points and the rank; during
    /// placement it shows the current round against the max round count. The grade, rank and record
    /// buttons are then disabled and the grade texts are hidden while in placement.
    /// </summary>
    void SetInfo(bool isPlacement)
    {
        if (!isPlacement)
        {
            UIUtil.SetText(this.text_Grade, versusInfo.curRank.name);
            UIUtil.SetText(this.text_Point, Manage.Utility.GetStringFormat(930264, Manage.Utility.GetMoneyText(versusInfo.curRank.winPoint)));
            // A rank below 1, for example 0, shows a fixed string instead of the number.
            UIUtil.SetText(this.text_Rank, versusInfo.curRank.rank < 1 ? Manage.Utility.GetString(934018) : versusInfo.curRank.rank.ToString());

            // The icon is looked up by versus type and grade; with no matching row the previous
            // image stays.
            MyClubVersusGradePointData data = MyClubVersusGradePointTBL.GetData((int)versusInfo.type, versusInfo.curRank.grade);
            if (data != null)
            {
                UIUtil.SetImage(this.image_Grade, MyClub.Utility.GetMyClubAtlas(), data.icon);
            }
        }
        else
        {
            UIUtil.SetText(this.text_placementInfo, Manage.Utility.GetStringFormat(931180, Singleton<MyClubManager>.Inst.placementMatchRec.GetCurrRound(versusInfo.type), MyClubCommonDefineTBL.GetData(MyClubCommonDefineData.VERSUS_PLACEMENT_MATCH_MAX_COUNT)));
        }

        this.button_grade.interactable = !isPlacement;
        this.button_rank.interactable = !isPlacement;
        this.button_rec.interactable = !isPlacement;
        UIUtil.SetActive(this.text_placementInfo, isPlacement);
        UIUtil.SetActive(this.text_Grade, !isPlacement);
        UIUtil.SetActive(this.text_Point, !isPlacement);
        UIUtil.SetActive(this.text_Rank, !isPlacement);
        UIUtil.SetActive(this.image_Grade, !isPlacement);

    }

    /// <summary>
    /// Runs only for the Action type. It walks the type's table rows in order and takes those with
    /// isOn, up to ui_Innings.Length, applying each to the next button. Example: rows A on, B off,
    /// C on with two buttons gives button0 = A, button1 = C and lstUseInning = [A, C].
    /// </summary>
    void SetInning(bool isPlacement)
    {
        if (this.versusInfo.type == MyClub.VersusType.Action)
        {
            int useInningCount = 0;
            var useInnings = MyClubVersusKindInningTBL.GetDatasByType((int)this.versusInfo.type);
            if (null != useInnings)
            {
                for (int i = 0; i < useInnings.Count; ++i)
                {
                    if (useInnings[i].isOn && useInningCount < this.ui_Innings.Length)
                    {
                        this.lstUseInning.Add(useInnings[i]);
                        this.ui_Innings[useInningCount].Apply(useInnings[i]);
                        ++useInningCount;
                    }
                }
            }

            // Defaults the selection to the first used row's tID, or 0 when no row is on.
            this.selInning = ConvertInning(0);

            if (null != this.ui_Innings && 0 < this.ui_Innings.Length)
            {
                // In normal mode the first useInningCount buttons are shown and index 0 is
                // highlighted. In placement mode only the button at index 1 is shown and
                // highlighted.
                int selectIdx = isPlacement ? 1 : 0;
                for (int i = 0; i < this.ui_Innings.Length; ++i)
                {
                    if(isPlacement == false)
                    {
                        UIUtil.SetActive(ui_Innings[i].button, i < useInningCount);
                    }
                    else
                    {
                        UIUtil.SetActive(ui_Innings[i].button, i == selectIdx);
                    }
                }
                ui_Innings[selectIdx].SetSelect(true);
            }
        }
    }

    /// <summary>
    /// Turns every inning button on or off together, and sets the highlight description to the
    /// opposite state.
    /// </summary>
    void SetActiveInningSelect(bool isAction)
    {
        for (int i = 0; i < this.ui_Innings.Length; ++i)
        {
            this.ui_Innings[i].SetActive(isAction);
        }
        
        UIUtil.SetActive(this.text_HighlightDesc, !isAction);
    }

    /// <summary>
    /// Sends the versus type as an int, the selected inning tID and isContinue; it does nothing
    /// when the selection is negative or no callback is set.
    /// </summary>
    public void OnClickReady()
    {
        if (this.selInning < 0)
            return;

        if (null != this.onClickReady)
            this.onClickReady((int)this.versusInfo.type, this.selInning, this.versusInfo.isContinue);
    }

    public void OnClickGrade()
    {
        MyClubVersusGradeBoxUI.Open(versusInfo);
    }

    public void OnClickRank()
    {
        if (null != this.onClickRank)
            this.onClickRank((int)this.versusInfo.type);
    }

    public void OnClickRecord()
    {
        if (null != this.onClickRecord)
            this.onClickRecord((int)this.versusInfo.type);
    }

    /// <summary>
    /// inningIdx is a button index. The mapped tID is stored, and only that button is highlighted.
    /// </summary>
    public void OnClickInning(int inningIdx)
    {
        this.selInning = ConvertInning(inningIdx);

        for (int i = 0; i < this.ui_Innings.Length; ++i)
        {
            this.ui_Innings[i].SetSelect(inningIdx == i);
        }
    }

    /// <summary>
    /// Returns the tID of the used row at idx, or 0 when idx is past the end. Example: with 2 used
    /// rows, idx 2 gives 0.
    /// </summary>
    int ConvertInning(int idx)
    {
        if (this.lstUseInning.Count <= idx)
            return 0;
        return lstUseInning[idx].tID;
    }
}
