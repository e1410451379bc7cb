/*
 * Shows the top-ranked players for one record category. There are two panels, pitcher and batter,
 * both RecordUI instances, and two tabs switch between them. Init prepares both panels and sends
 * their dropdown changes out through onClickPitcherFilter and onClickBatterFilter; tab clicks
 * raise onClickPitcher or onClickBatter. None of these events changes the ranking on screen. The
 * panels are filled only by Refresh, which applies the data to the panel picked by data.isPitcher,
 * hides the other panel and sets the tab toggles and tints to match.
 */
using Manage;
using Net;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MyClubVersusRecordTopRankUI : UIBase
{
    /// <summary>
    /// Record types in the order of GetRecordName and the filter dropdown.
    /// </summary>
    public enum PitcherType { FIP = 0, SO, AVG, QS }
    /// <summary>
    /// Batter record types use the same 0 to 3 indexes as GetRecordName and the dropdown options.
    /// </summary>
    public enum BatterType { AVG = 0, HR, OBP, RBI }

    [Serializable]
    public class RecordUI
    {
        public Unit.UnitStringUI stringUIs;
        public Text text_Record;
        public MyClubVersusRecordTopRankListItemUI[] uiSlots;
        public DropdownEx dropdown_Filter;

        public GameObject go_CardRoot;
        public GameObject go_Rank;
        public GameObject go_This;

        public Action<int> onClickFilter;

        /// <summary>
        /// Created once by Init under go_CardRoot and reused for every selected player.
        /// </summary>
        private PlayerCard_Large uiCard;

        /// <summary>
        /// The dropdown index last applied or picked, which is also the record type. OnClickFilter
        /// compares against it so that repeat picks are skipped.
        /// </summary>
        private int selFilter;

        public void Init()
        {
            if (null == uiCard)
            {
                uiCard = UnityEngine.Object.Instantiate<PlayerCard_Large>(AppResc.playerCard_Large);
                uiCard.transform.SetParent(go_CardRoot.transform);
                uiCard.transform.localScale = Vector3.one;
                uiCard.transform.localPosition = Vector3.zero;
                UIUtil.SetActive(uiCard, false);
            }

            if (dropdown_Filter != null)
            {
                // Removing the listeners first stops a second Init from registering OnClickFilter
                // twice.
                dropdown_Filter.onValueChanged.RemoveAllListeners();
                dropdown_Filter.onValueChanged.AddListener(OnClickFilter);
            }

            UIUtil.SetActive(go_Rank, false);

            SetStaticUIs();
            // -1 matches no dropdown index, so the first real pick counts as a change.
            selFilter = -1;
        }

        private void SetStaticUIs()
        {
            Unit.UnitStringUI.Set(stringUIs, 0, 930603);
            Unit.UnitStringUI.Set(stringUIs, 1, 930604);
            Unit.UnitStringUI.Set(stringUIs, 2, 930605);
            Unit.UnitStringUI.Set(stringUIs, 3, 930606);
        }

        // isPitcher, recordType
        public void Apply(MyClub.VersusTopRank data)
        {
            UIUtil.SetActive(uiCard, false);

            // The helpers run in this order so the card is hidden before SetSlots selects row 0,
            // which shows that row's player again.
            SetType(data.isPitcher, data.recordType);
            SetPlayer(null);
            SetFilter(data);
            SetSlots(data);
        }

        private void SetType(bool isPitcher, int type)
        {
            UIUtil.SetText(text_Record, GetRecordName(isPitcher, type));
        }

        private void SetPlayer(PlayerBase pBase)
        {
            if (null == pBase)
            {
                UIUtil.SetActive(uiCard, false);
                return;
            }

            if (null != uiCard)
            {
                UIUtil.SetActive(uiCard, true);
                uiCard.SetPlayer(pBase);
            }
        }

        private void SetFilter(MyClub.VersusTopRank data)
        {
            if (null == dropdown_Filter)
            {
                return;
            }

            dropdown_Filter.ClearOptions();
            List<string> lst = new List<string>();
            // Builds four options with indexes 0 to 3, so the dropdown index equals the record
            // type. For example, batter type 2 puts the on-base percentage name at index 2 and
            // selects it.
            for (int i = 0; i < 4; i++)
            {
                lst.Add(GetRecordName(data.isPitcher, i));
            }
            dropdown_Filter.AddOptions(lst);

            // selFilter is updated before the dropdown value. If that assignment raises
            // onValueChanged, OnClickFilter sees no change and does not call onClickFilter.
            selFilter = data.recordType;
            dropdown_Filter.value = selFilter;
        }

        private void SetSlots(MyClub.VersusTopRank data)
        {
            UIUtil.SetActive(go_Rank, true);
            for (int i = 0; i < uiSlots.Length; i++)
            {
                // Rows past the end of data.lst are hidden. With five slots and three entries,
                // slots 3 and 4 are hidden. An empty list leaves the card hidden.
                if (data.lst.Count <= i)
                {
                    UIUtil.SetActive(uiSlots[i], false);
                    continue;
                }

                UIUtil.SetActive(uiSlots[i], true);
                uiSlots[i].onClickSlot = OnClickSlot;
                uiSlots[i].Apply(i, data.lst[i]);
                // The first row is selected by default, which puts the top player on the card.
                if (i == 0)
                {
                    uiSlots[i].OnClickSlot(true);
                }
            }
        }

        private string GetRecordName(bool isPitcher, int type)
        {
            if (isPitcher)
            {
                switch (type)
                {
                    case 0: return Manage.Utility.GetString(900121); // 방어율            // Earned run average
                    case 1: return Manage.Utility.GetString(900125); // 삼진              // Strikeout
                    case 2: return Manage.Utility.GetString(900149); // 피안타율           // Batting average against
                    case 3: return Manage.Utility.GetString(900130); // 퀄리티스타트       // Quality start
                }
            }
            else
            {
                switch (type)
                {
                    case 0: return Manage.Utility.GetString(900106); // 타율              //Batting average
                    case 1: return Manage.Utility.GetString(900112); // 홈런              // Home run
                    case 2: return Manage.Utility.GetString(900108); // 출루율            // On-base percentage
                    case 3: return Manage.Utility.GetString(900114); // 타점              // Runs batted in
                }
            }

            // Any type outside 0 to 3 gives an empty name.
            return string.Empty;
        }

        /// <summary>
        /// Raises onClickFilter with the new record type only when it differs from selFilter.
        /// </summary>
        private void OnClickFilter(int type)
        {
            if (selFilter != type)
            {
                selFilter = type;

                if (null != onClickFilter)
                {
                    onClickFilter(selFilter);
                }
            }
        }

        private void OnClickSlot(PlayerBase pBase)
        {
            SetPlayer(pBase);
        }

        public void SetActive(bool isActive)
        {
            UIUtil.SetActive(go_This, isActive);
        }
    }

    public Action<bool> onClickTab;
    public Action<bool, int> onClickFilter;

    public Action onClickPitcher;
    public Action onClickBatter;

    public Action<int> onClickPitcherFilter;
    public Action<int> onClickBatterFilter;

    [SerializeField]
    private RecordUI uiPitcher;
    [SerializeField]
    private RecordUI uiBatter;

    [SerializeField]
    private Toggle toggle_Pitcher;
    [SerializeField]
    private Toggle toggle_Batter;

    public override void Init()
    {
        base.Init();

        if (uiPitcher != null)
        {
            uiPitcher.Init();
            uiPitcher.onClickFilter = OnClickPitcherFilter;
        }

        if (uiBatter != null)
        {
            uiBatter.Init();
            uiBatter.onClickFilter = OnClickBatterFilter;
        }

        if (null != toggle_Pitcher)
        {
            UIUtil.SetToggleName(toggle_Pitcher, 900038);
            ColorSetterUtil.SetColorSetter(toggle_Pitcher, ColorSetter.State.Custom0);
        }

        if (null != toggle_Batter)
        {
            UIUtil.SetToggleName(toggle_Batter, 900063);
            ColorSetterUtil.SetColorSetter(toggle_Batter, ColorSetter.State.Custom0);
        }
    }

    /// <summary>
    /// Opens on the pitcher tab by running the same path as a pitcher tab click.
    /// </summary>
    public void Apply()
    {
        OnClickPitcher(true);
    }

    public void Refresh(MyClub.VersusTopRank data)
    {
        // Does nothing unless both panels are assigned.
        if (uiPitcher != null && uiBatter != null)
        {
            // Only the panel for the data's side is applied; the other panel keeps its earlier
            // contents while hidden.
            if (data.isPitcher)
            {
                uiPitcher.Apply(data);
                uiPitcher.SetActive(true);
                uiBatter.SetActive(false);

                if (null != toggle_Pitcher)
                {
                    toggle_Pitcher.isOn = true;
                    ColorSetterUtil.SetColorSetter(toggle_Pitcher, ColorSetter.State.Custom1);
                }

                if (null != toggle_Batter)
                {
                    toggle_Batter.isOn = false;
                    ColorSetterUtil.SetColorSetter(toggle_Batter, ColorSetter.State.Custom0);
                }
            }
            else
            {
                uiBatter.Apply(data);
                uiBatter.SetActive(true);
                uiPitcher.SetActive(false);

                if (null != toggle_Pitcher)
                {
                    toggle_Pitcher.isOn = false;
                    ColorSetterUtil.SetColorSetter(toggle_Pitcher, ColorSetter.State.Custom0);
                }

                if (null != toggle_Batter)
                {
                    toggle_Batter.isOn = true;
                    ColorSetterUtil.SetColorSetter(toggle_Batter, ColorSetter.State.Custom1);
                }
            }
        }
    }

    /// <summary>
    /// onClickPitcher is raised only when the toggle turns on. Every call tints the pitcher tab
    /// Custom1 and the batter tab Custom0.
    /// </summary>
    public void OnClickPitcher(bool isOn)
    {
        if (isOn)
        {
            if (null != toggle_Pitcher)
            {
                toggle_Pitcher.isOn = true;
            }

            if (null != onClickPitcher)
            {
                onClickPitcher();
            }
        }

        if (null != toggle_Pitcher)
        {
            ColorSetterUtil.SetColorSetter(toggle_Pitcher, ColorSetter.State.Custom1);
        }

        if (null != toggle_Batter)
        {
            ColorSetterUtil.SetColorSetter(toggle_Batter, ColorSetter.State.Custom0);
        }
    }

    /// <summary>
    /// Works like OnClickPitcher for the batter tab: it raises onClickBatter when the toggle turns
    /// on and tints the batter tab Custom1 and the pitcher tab Custom0.
    /// </summary>
    public void OnClickBatter(bool isOn)
    {
        if (isOn)
        {
            if (null != toggle_Batter)
            {
                toggle_Batter.isOn = true;
            }

            if (null != onClickBatter)
            {
                onClickBatter();
            }
        }

        if (null != toggle_Pitcher)
        {
            ColorSetterUtil.SetColorSetter(toggle_Pitcher, ColorSetter.State.Custom0);
        }

        if (null != toggle_Batter)
        {
            ColorSetterUtil.SetColorSetter(toggle_Batter, ColorSetter.State.Custom1);
        }
    }

    /// <summary>
    /// Passes the record type picked in the pitcher panel on to onClickPitcherFilter, if that is
    /// set.
    /// </summary>
    private void OnClickPitcherFilter(int type)
    {
        if (null != onClickPitcherFilter)
        {
            onClickPitcherFilter(type);
        }
    }

    private void OnClickBatterFilter(int type)
    {
        if (null != onClickBatterFilter)
        {
            onClickBatterFilter(type);
        }
    }
}
