/*
 * Shows a head coach's lineup adjustments and stat bonuses on two pages, with left and right
 * arrows moving between them. Apply with a coach stores it and opens page 1 through ChangePage.
 * ChangePage clamps the page, loads that page's effect data from the coach (page 1 preferEff, page
 * 2 dispreferEff), then fills the player slots, the three stat blocks and the middle bar, in that
 * order. Apply with kind and effect data redraws the current page from passed-in or stored data
 * without reading the coach. All these steps share currStatPage and currEffectData, and a
 * currStatPage of 0 means no page has been chosen yet.
 */
using Manage;
using UnityEngine;
using UnityEngine.UI;

public class TeamManageHeadCoachAdjustUI : UIBase 
{
    /// <summary>
    /// AdjustKind selects which titles and stats an AddStatUI shows: the pitcher and batter kinds
    /// fill four title and stat texts, the common kind fills two.
    /// </summary>
    public enum AdjustKind
    {
        None = 0,
        Picther,
        Better,
        Common
    }


    [System.Serializable]
    public class SlotUI
    {
        public Image image_Bg;
        public Text text_adjust;
        public ColorSetter ColorSetter_Image;
        public ColorSetter ColoreSetter_Text;

        /// <summary>
        /// Toggles only the text and the background; the color setters keep whatever state SetSlot
        /// last gave them.
        /// </summary>
        public void SetActive(bool isActive)
        {
            UIUtil.SetActive(text_adjust, isActive);
            UIUtil.SetActive(image_Bg, isActive);
        }
    }


    [System.Serializable]
    public class AdjustPlayerUI
    {
        public SlotUI[] uiSlots;
        public GameObject go_This;

        /// <summary>
        /// With null data every slot shows placeholder string 930104 in Custom2 colors and keeps
        /// its current visibility. Otherwise slot a maps to data.targets[a]. Slots past the end of
        /// targets are hidden. A negative target, or one with no lineup definition row, falls back
        /// to the placeholder. For example, three slots with targets {5, -1} give slot 0 the row
        /// for 5, slot 1 the placeholder, and slot 2 is hidden.
        /// </summary>
        public void Apply(MyClubHeadCoachEffectData data)
        {
            if(data == null)
            {
                for (int a = 0; a < uiSlots.Length; ++a)
                    SetSlot(a, 930104, ColorSetter.State.Custom2);
                return;
            }

            for (int a = 0; a < uiSlots.Length; ++a)
            {
                if (data.targets.Length <= a)
                    uiSlots[a].SetActive(false);
                else
                {
                    uiSlots[a].SetActive(true);

                    if (data.targets[a] < 0)
                        SetSlot(a, 930104, ColorSetter.State.Custom2);
                    else
                    {
                        MyClubLineupDefineData setData = MyClubLineupDefineTBL.GetData(data.targets[a]);
                        if (setData == null)
                            SetSlot(a, 930104, ColorSetter.State.Custom2);
                        else
                        {
                            // Each lineup entry flagged isAdjust writes the slot again, so with
                            // several such entries the last one's pitcher flag decides the color.
                            // With none, the slot keeps the text and colors it had before.
                            for (int b = 0; b < setData.lineup.Count; ++b)
                            {
                                if (setData.lineup[b].isAdjust)
                                {
                                    bool isPitcher = setData.lineup[b].isPitcher;
                                    SetSlot(a, setData.stringID,
                                        isPitcher ? ColorSetter.State.Custom5 : ColorSetter.State.Custom4);
                                }
                            }
                        }
                    }                                
                }
            }
        }
        /// <summary>
        /// Out-of-range indexes are ignored; the text and the background always receive the same
        /// color state.
        /// </summary>
        private void SetSlot(int idx, int stringID, ColorSetter.State state)
        {
            if (uiSlots.Length <= idx) return;
            UIUtil.SetText(uiSlots[idx].text_adjust, stringID);
            uiSlots[idx].ColoreSetter_Text.SetColor(state);
            uiSlots[idx].ColorSetter_Image.SetColor(state);
        }
    }


    [System.Serializable]
    public class AddStatUI
    {
        public Text[] text_Title;
        public Text[] text_Stats;

        /// <summary>
        /// A null addStat only dashes the stat texts and leaves the titles as they were.
        /// </summary>
        public void Apply(AdjustKind adjustKind, StatUnit addStat)
        {
            if (addStat != null)
                SetStats(adjustKind, addStat);
            else
                NullSetting();
        }

        /// <summary>
        /// Writes the titles for the kind and blanks the values; addStat is not read and None
        /// writes nothing. The pitcher and batter kinds index 0 to 3 and the common kind 0 to 1, so
        /// both text arrays need at least that many entries.
        /// </summary>
        public void EmptyValues(AdjustKind adjustKind, StatUnit addStat)
        {
            if (text_Stats == null || text_Stats.Length <= 0)
                return;

            switch (adjustKind)
            {
                case AdjustKind.Picther:
                    {
                        UIUtil.SetText(text_Title[0], string.Format(Utility.GetString(900006)));
                        UIUtil.SetText(text_Title[1], string.Format(Utility.GetString(900007)));
                        UIUtil.SetText(text_Title[2], string.Format(Utility.GetString(900008)));
                        UIUtil.SetText(text_Title[3], string.Format(Utility.GetString(900009)));

                        UIUtil.SetText(text_Stats[0], string.Empty);
                        UIUtil.SetText(text_Stats[1], string.Empty);
                        UIUtil.SetText(text_Stats[2], string.Empty);
                        UIUtil.SetText(text_Stats[3], string.Empty);
                    }
                    break;
                case AdjustKind.Better:
                    {
                        UIUtil.SetText(text_Title[0], string.Format(Utility.GetString(900000)));
                        UIUtil.SetText(text_Title[1], string.Format(Utility.GetString(900001)));
                        UIUtil.SetText(text_Title[2], string.Format(Utility.GetString(900002)));
                        UIUtil.SetText(text_Title[3], string.Format(Utility.GetString(900003)));

                        UIUtil.SetText(text_Stats[0], string.Empty);
                        UIUtil.SetText(text_Stats[1], string.Empty);
                        UIUtil.SetText(text_Stats[2], string.Empty);
                        UIUtil.SetText(text_Stats[3], string.Empty);
                    }
                    break;
                case AdjustKind.Common:
                    {
                        UIUtil.SetText(text_Title[0], string.Format(Utility.GetString(900004)));
                        UIUtil.SetText(text_Title[1], string.Format(Utility.GetString(900005)));

                        UIUtil.SetText(text_Stats[0], string.Empty);
                        UIUtil.SetText(text_Stats[1], string.Empty);
                    }
                    break;
            }
        }

        private void SetStats(AdjustKind adjustKind, StatUnit addStat)
        {
            if (text_Stats == null || text_Stats.Length <= 0)
                return;

            // All ten stats are read whatever the kind; only the four or two that belong to
            // adjustKind are drawn below.
            int controlStat = addStat.Get(PlayerStat.P_Control);
            int ballPower = addStat.Get(PlayerStat.P_BallPower);
            int staminaStat = addStat.Get(PlayerStat.P_Stamina);
            int mental = addStat.Get(PlayerStat.P_Mental);            
            int constract = addStat.Get(PlayerStat.B_Contact);
            int power = addStat.Get(PlayerStat.B_Power);
            int standIn = addStat.Get(PlayerStat.B_BattingEye);
            int sence = addStat.Get(PlayerStat.R_Sense);            
            int defence = addStat.Get(PlayerStat.D_Defense);
            int throwStat = addStat.Get(PlayerStat.D_Throw);

            switch (adjustKind)
            {
                case AdjustKind.Picther:
                    {
                        UIUtil.SetText(text_Title[0], string.Format(Utility.GetString(900006)));
                        UIUtil.SetText(text_Title[1], string.Format(Utility.GetString(900007)));
                        UIUtil.SetText(text_Title[2], string.Format(Utility.GetString(900008)));
                        UIUtil.SetText(text_Title[3], string.Format(Utility.GetString(900009)));
                        DrawStatText(text_Stats[0], controlStat);
                        DrawStatText(text_Stats[1], ballPower);
                        DrawStatText(text_Stats[2], staminaStat);
                        DrawStatText(text_Stats[3], mental);
                    }
                    break;
                case AdjustKind.Better:
                    {
                        UIUtil.SetText(text_Title[0], string.Format(Utility.GetString(900000)));
                        UIUtil.SetText(text_Title[1], string.Format(Utility.GetString(900001)));
                        UIUtil.SetText(text_Title[2], string.Format(Utility.GetString(900002)));
                        UIUtil.SetText(text_Title[3], string.Format(Utility.GetString(900003)));
                        DrawStatText(text_Stats[0], constract);
                        DrawStatText(text_Stats[1], power);
                        DrawStatText(text_Stats[2], standIn);
                        DrawStatText(text_Stats[3], sence);
                    }
                    break;
                case AdjustKind.Common:
                    {
                        UIUtil.SetText(text_Title[0], string.Format(Utility.GetString(900004)));
                        UIUtil.SetText(text_Title[1], string.Format(Utility.GetString(900005)));
                        DrawStatText(text_Stats[0], defence);
                        DrawStatText(text_Stats[1], throwStat);
                    }
                    break;
            }
        }

        /// <summary>
        /// A nonzero stat uses format 930539 and zero uses 930548, each receiving the value as
        /// argument {0}; for example, a stat of 0 picks 930548.
        /// </summary>
        private void DrawStatText(Text text, int stat)
        {
            UIUtil.SetText(text, string.Format(Utility.GetString(stat != 0 ? 930539 : 930548), stat));
        }

        /// <summary>
        /// Puts "-" into every stat text and leaves the titles unchanged.
        /// </summary>
        private void NullSetting()
        {
            for (int a = 0; a < text_Stats.Length; ++a)
                UIUtil.SetText(text_Stats[a], "-");
        }
    }

    /// <summary>
    /// The three AddStatUI blocks all receive the same StatUnit, and each shows only its own kind's
    /// subset.
    /// </summary>
    [SerializeField] private AdjustPlayerUI uiAdjustPlayer = null;
    [SerializeField] private AddStatUI uiPitcherStat = null;
    [SerializeField] private AddStatUI uiBatterStat = null;
    [SerializeField] private AddStatUI uiCommonStat = null;

    [SerializeField] private GameObject go_LeftArrow = null;
    [SerializeField] private GameObject go_RightArrow = null;
    [SerializeField] private GameObject go_LeftArrowLight = null;
    [SerializeField] private GameObject go_RightArrowLight = null;
    [SerializeField] private Text text_MiddleBarLeft = null;
    [SerializeField] private Text text_MiddleBarRight = null;
    [SerializeField] private Text text_MiddleBarCenter = null;

    [SerializeField] private CanvasGroup cg_Stat = null;

    // current
    private MyClub.TeamHeadCoach currCoachInfo = null;
    /// <summary>
    /// The effect shown by the slots and stat blocks; it is set from the coach on page changes or
    /// from the effectData passed to Apply.
    /// </summary>
    private MyClubHeadCoachEffectData currEffectData = null;
    /// <summary>
    /// Stays 0 until a page is chosen; ChangePage only produces 1 and 2, while SetCurrentPage
    /// stores any nonzero value without clamping.
    /// </summary>
    private int currStatPage = 0;

    /// <summary>
    /// Clears every section first, then ChangePage(1) redraws from this coach, so a new coach
    /// always starts on page 1. ChangePage reads info.coachInfo.teamTID, so info and its coachInfo
    /// are expected to be non-null.
    /// </summary>
    public void Apply(MyClub.TeamHeadCoach info)
    {
        currCoachInfo = info;
        NullSetting();
        ChangePage(1);
    }

    /// <summary>
    /// Redraws the chosen page from the given data without consulting currCoachInfo; the middle bar
    /// uses kindData.teamTID. If no page was set yet, page 1 is chosen. Because SetCurrentPage
    /// stores any nonzero page, the second check always passes whenever the first one ran.
    /// </summary>
    public void Apply(MyClubHeadCoachKindData kindData, MyClubHeadCoachEffectData effectData)
    {
        if(kindData == null)
        {
            NullSetting();
            return;
        }

        if (currStatPage == 0)
            SetCurrentPage(1);

        if(currStatPage != 0)
        {
            // A non-null effectData replaces currEffectData; otherwise this shows whatever
            // RefreshCurrentEffectData last stored.
            if (effectData != null)
                currEffectData = effectData;
            SetAdjustPlayer(currEffectData);
            SetAdjust(kindData.teamTID);
            SetAddStat(currStatPage);
        }
    }

    /// <summary>
    /// Resets each stat block to its titles with blank values; any block that is unassigned is
    /// skipped.
    /// </summary>
    public void EmptyStatValues()
    {
        if (uiPitcherStat != null)
            uiPitcherStat.EmptyValues(AdjustKind.Picther, null);

        if (uiBatterStat != null)
            uiBatterStat.EmptyValues(AdjustKind.Better, null);

        if (uiCommonStat != null)
            uiCommonStat.EmptyValues(AdjustKind.Common, null);
    }

    /// <summary>
    /// Page 1 loads the coach's preferEff and page 2 its dispreferEff; other pages or a null coach
    /// leave currEffectData unchanged.
    /// </summary>
    private void RefreshCurrentEffectData()
    {
        if(currCoachInfo != null)
        {
            switch (currStatPage)
            {
                case 1:
                    currEffectData = currCoachInfo.preferEff;
                    break;
                case 2:
                    currEffectData = currCoachInfo.dispreferEff;
                    break;
            }
        }
    }

    /// <summary>
    /// A teamTID below 1, such as the one NullSetting passes, returns before touching the middle
    /// bar or the arrows. Page 1 hides the left text and puts the team name in the center; page 2
    /// shows the left text and a fixed center string. Both side texts are filled afterwards
    /// regardless of page, so switching pages only changes which one is visible.
    /// </summary>
    private void SetAdjust(int teamTID)
    {
        if (teamTID < 1)
            return;

        string teamName = Manage.Utility.GetTeamNameFromTeamTID(teamTID, false, true);
        switch(currStatPage)
        {
            case 1:
                {
                    UIUtil.SetActive(text_MiddleBarLeft, false);
                    UIUtil.SetActive(text_MiddleBarRight, true);
                    UIUtil.SetText(text_MiddleBarCenter, string.Format(Utility.GetString(930540), teamName));
                }
                break;
            case 2:
                {
                    UIUtil.SetActive(text_MiddleBarLeft, true);
                    UIUtil.SetActive(text_MiddleBarRight, false);
                    UIUtil.SetText(text_MiddleBarCenter, 930541);
                }
                break;
        }
               
        UIUtil.SetText(text_MiddleBarLeft, string.Format(Utility.GetString(930542), teamName));
        UIUtil.SetText(text_MiddleBarRight, 930543);

        AdjustPage();      
    }   

    /// <summary>
    /// Lights the arrow that leads to the other page: the right one on page 1, the left one on page
    /// 2 or above. Page 0 changes neither arrow.
    /// </summary>
    private void AdjustPage()
    {
        const int max = 2;
        if (currStatPage == 1)
        {
            ColorSetterUtil.SetColorSetter(go_LeftArrow, ColorSetter.State.Custom1);
            ColorSetterUtil.SetColorSetter(go_RightArrow, ColorSetter.State.Custom0);

            go_LeftArrowLight.SetActive(false);
            go_RightArrowLight.SetActive(true);            
        }
        else if (currStatPage >= max)
        {
            ColorSetterUtil.SetColorSetter(go_LeftArrow, ColorSetter.State.Custom0);
            ColorSetterUtil.SetColorSetter(go_RightArrow, ColorSetter.State.Custom1);

            go_LeftArrowLight.SetActive(true);
            go_RightArrowLight.SetActive(false);
        }
    }

    private void SetAdjustPlayer(MyClubHeadCoachEffectData effectInfo)
    {
        if(uiAdjustPlayer != null)
            uiAdjustPlayer.Apply(effectInfo);
    }

    /// <summary>
    /// The stat row comes from currEffectData.addStatID, so currEffectData must be set before this
    /// runs, and all three blocks must be assigned. A missing row leaves the blocks unchanged, and
    /// the page parameter is not read.
    /// </summary>
    private void SetAddStat(int currentStatPage)
    {
        if (uiPitcherStat != null && uiBatterStat != null && uiCommonStat != null)
        {
            MyClubHeadCoachStatData statData = MyClubHeadCoachStatTBL.GetData(currEffectData.addStatID);
            if (statData != null)
            {
                uiPitcherStat.Apply(AdjustKind.Picther, statData.addStat);
                uiBatterStat.Apply(AdjustKind.Better, statData.addStat);
                uiCommonStat.Apply(AdjustKind.Common, statData.addStat);
            }
        }
    }

    /// <summary>
    /// Sets each section to its empty look. The SetAdjust(0) call returns at its teamTID guard, so
    /// the middle bar keeps its current text.
    /// </summary>
    private void NullSetting()
    {
        SetAdjust(0);

        if (uiAdjustPlayer != null)
            uiAdjustPlayer.Apply(null);

        if (uiPitcherStat != null && uiBatterStat != null)
        {
            uiPitcherStat.Apply(AdjustKind.Picther, null);
            uiBatterStat.Apply(AdjustKind.Better, null);
            uiCommonStat.Apply(AdjustKind.Common, null);
        }
    }

    /// <summary>
    /// With only two pages, these handlers allow just a move from 2 to 1 and, on the right, from 0
    /// or 1 to the next page.
    /// </summary>
    public void OnClickLeftPage()
    {
        if (currStatPage > 1)
            ChangePage(currStatPage - 1);
    }

    public void OnClickRightPage()
    {
        const int max = 2;
        if (currStatPage < max)
            ChangePage(currStatPage + 1);
    }

    /// <summary>
    /// Only stores the page, with no clamping or redraw; the next Apply with kind data draws it.
    /// Zero is ignored, so a chosen page is never reset to unset.
    /// </summary>
    public void SetCurrentPage(int page)
    {
        if( page != 0 )
            currStatPage = page;
    }

    /// <summary>
    /// Uses the enum's numeric value as the page number; None is ignored.
    /// </summary>
    public void SetCurrentPage(CoachStatType statType)
    {
        if (statType != CoachStatType.None)
            currStatPage = (int)statType;
    }

    /// <summary>
    /// Clamps the page into 1..2, so 3 becomes 2 and 0 becomes 1. The effect data is refreshed
    /// first because the slot and stat steps read currEffectData. SetAdjust runs last because it
    /// also updates the arrows for the new page.
    /// </summary>
    private void ChangePage(int changePage)
    {
        const int max = 2;
        currStatPage = changePage;
        currStatPage = Mathf.Clamp(currStatPage, 1, max);

        RefreshCurrentEffectData();
        SetAdjustPlayer(currEffectData);
        SetAddStat(currStatPage);
        SetAdjust(currCoachInfo.coachInfo.teamTID);
    }
}
