/*
 * Shows one account's play pattern for a chosen game mode: a hit-direction split, a ground-area or
 * hot/cold-zone board, and pitcher or batter views. Apply is the hub. The first time a mode is
 * shown, it sends a request for that mode and returns; a later Apply reads UserInfoBoxUI.SetInfo
 * to set the board and empty groups, tab colors, direction text and zone grids. Mode, sub-mode and
 * tab handlers store their choice in fields and call Apply again. Clear resets the per-mode
 * request flags so the data is requested again.
 */
using System.Collections.Generic;
using Manage;
using UnityEngine;
using UnityEngine.UI;

public class UserInfoPlayPatternUI : UIBase
{
    /// <summary>
    /// Wraps one selector button; Apply only recolors it through its ColorSetter and does nothing
    /// when none is assigned.
    /// </summary>
    [System.Serializable]
    public class PlayerRecordToggle
    {
        [SerializeField]	GameObject	root;
        [SerializeField]	Toggle		toggle;
        [SerializeField]	ColorSetter	colorSetter;

        public void SetActive(bool active)
        {
            UIUtil.SetActive(root, active);
        }

        public void Apply(ColorSetter.State state)
        {
            if (null != colorSetter)
            {
                colorSetter.SetColor(state);
            }
        }
    }

    /// <summary>
    /// Current mode; it starts at QuickMatch, matching the first mode tab that SetActive turns on.
    /// </summary>
    Match.GameMode          selectMode  = Match.GameMode.QuickMatch;
    /// <summary>
    /// Index into info.quickMatchRecord. Only QuickMatch changes it from 0, through the dropdown,
    /// and every mode switch resets it to 0.
    /// </summary>
    int                     selectSubMode;
	/// <summary>
	/// Cycles through 0, 1 and 2 via OnPrevVS and OnNextVS.
	/// </summary>
	int						typeVS;
    /// <summary>
    /// 0 selects the ground-area board and 1 the hot/cold-zone board; see SetPatternRecordType.
    /// </summary>
    int                     patternRecordType;

    List<UnitEnum.PlayerRecord>   listBatterRecType;
    List<UnitEnum.PlayerRecord>   listPitcherRecType;

    /// <summary>
    /// Each flag is set when its mode's request is sent, so each mode is requested once until Clear
    /// resets all three.
    /// </summary>
    bool isVaild_MyClub     = false;
    bool isVaild_QuickMatch = false;
    bool isVaild_League     = false;

    [SerializeField]	Unit.UnitStringUI	uiString;
    [SerializeField]	ToggleEx[]			tgModeTab;				// 모드 탭

    [SerializeField]	Dropdown            dd_SubMode;             // 서브 모드

    [SerializeField]	PlayerRecordToggle[]    tg_PlayerType;      // 플레이어 타입 (타자/투수)
    [SerializeField]	PlayerRecordToggle[]    tg_PatternType;     // 패턴 타입 (그라운드 에어리어/히트콜드)

    [SerializeField]    GameObject              goBoardGroup;       // 보드 그룹
    [SerializeField]    GameObject              goEmptyGroup;       // 빈 그룹

    [SerializeField]	GameObject			    goRecordGround;
    [SerializeField]	GameObject			    goRecordHotColdZone;
    [SerializeField]	UserInfoPlayPatternHotColdZoneUI		        hotColdZone_Total;		// Hot Cold Zone 셋팅
    [SerializeField]	UserInfoPlayPatternHotColdZoneUI		        hotColdZone_Left;		// Hot Cold Zone 좌타
    [SerializeField]	UserInfoPlayPatternHotColdZoneUI		        hotColdZone_Right;		// Hot Cold Zone 우타

    [SerializeField]	Text				    txtRecordTypeTitle;
    [SerializeField]	Text[]				    txtRecordType;			// 타입 셋팅
    [SerializeField]	Text[]				    txtRecordValues;		// 값 셋팅

    [SerializeField]	Text[]				    txtDirectionHitBall;    // 방향별 투구 비율 셋팅

    [SerializeField]	Text                    text_Empty;

    /// <summary>
    /// Selected player tab. A value of 1 means pitcher through isPitcherSelect, and the same value
    /// indexes the directionHitBall array.
    /// </summary>
    [HideInInspector]	public int	tabNum = 1;
    public              bool        isPitcherSelect { get { return (tabNum == 1); } }

    public override void Init()
    {
        base.Init();

        // Both lists start empty; the record fillers blank every label row past a list's count.
        listBatterRecType = new List<UnitEnum.PlayerRecord>();
        listPitcherRecType = new List<UnitEnum.PlayerRecord>();

        InitString();

        // Both boards stay hidden until SetPatternRecordType turns one on.
        UIUtil.SetActive(goRecordGround, false);
        UIUtil.SetActive(goRecordHotColdZone, false);
    }

    public override void Clear()
    {
        isVaild_MyClub      = false;
        isVaild_QuickMatch  = false;
        isVaild_League      = false;

        base.Clear();
    }
    
    private void InitString()
    {
        Unit.UnitStringUI.Set(uiString, 0, 929157);
        Unit.UnitStringUI.Set(uiString, 1, 929158);
        Unit.UnitStringUI.Set(uiString, 2, 929159);
        Unit.UnitStringUI.Set(uiString, 3, 929180);
        Unit.UnitStringUI.Set(uiString, 4, 929181);
        Unit.UnitStringUI.Set(uiString, 5, 929182);
        Unit.UnitStringUI.Set(uiString, 6, 929183);
        Unit.UnitStringUI.Set(uiString, 7, 929184);
        Unit.UnitStringUI.Set(uiString, 8, 920166);
	}

    public override void SetActive(bool value)
    {
        base.SetActive(value);

        if (true == value)
        {
            // Each showing resets to the pitcher tab and the ground board, and selects the first
            // mode tab before Apply.
            tabNum = 1;
            patternRecordType = 0;

            if (0 < tgModeTab.Length)
            {
                tgModeTab[0].isOn = true;
            }

            Apply();
        }
    }

    public void Apply()
    {
        if (!isActive)
        {
            return;
        }

        UserInfoBoxUI.SetInfo info = UserInfoBoxUI.GetSetInfo();

        if (selectMode == Match.GameMode.QuickMatch)
        {
            // The flag is raised before sending, and the return skips rendering; the next Apply,
            // with the flag set, draws from SetInfo.
            if (false == isVaild_QuickMatch)
            {
                isVaild_QuickMatch = true;
                Singleton<DataGlobalProtocol>.Inst.OnSend_R_ACCOUNT_PLAYPATTERN_QUICKMATCH(info.account.accountID);
                return;
            }

            UIUtil.SetActive(goBoardGroup, true);
            UIUtil.SetActive(goEmptyGroup, false);
        }
        else if (selectMode == Match.GameMode.MyClub)
        {
            if (false == isVaild_MyClub)
            {
                isVaild_MyClub = true;
                Singleton<DataGlobalProtocol>.Inst.OnSend_R_ACCOUNT_PLAYPATTERN_MYCLUB(info.account.accountID);
                return;
            }

            // Without a created club, the empty group shows a message picked by isMine. The shared
            // refresh steps at the end still run.
            if (info.isMyClubCreate)
            {
                UIUtil.SetActive(goEmptyGroup, false);
                UIUtil.SetActive(goBoardGroup, true);
            }
            else
            {
                UIUtil.SetText(text_Empty, Manage.Utility.GetStringFormat(info.isMine ? 929160 : 929162));
                UIUtil.SetActive(goEmptyGroup, true);
                UIUtil.SetActive(goBoardGroup, false);
            }
        }
        else if (selectMode == Match.GameMode.League)
        {
            if (false == isVaild_League)
            {
                isVaild_League = true;
                Singleton<DataGlobalProtocol>.Inst.OnSend_R_ACCOUNT_PLAYPATTERN_LEAGUE(info.account.accountID);
                return;
            }

            if (info.isLeagueCreate)
            {
                UIUtil.SetActive(goEmptyGroup, false);
                UIUtil.SetActive(goBoardGroup, true);
            }
            else
            {
                UIUtil.SetText(text_Empty, Manage.Utility.GetStringFormat(info.isMine ? 929161 : 929165));
                UIUtil.SetActive(goEmptyGroup, true);
                UIUtil.SetActive(goBoardGroup, false);
            }
        }

        // Reached only once the current mode's request flag is set. These calls refresh the tab
        // colors, the board choice, the direction text and all three zone grids.
        SetPlayerTypeTab(tabNum);
        SetPatternRecordType(patternRecordType);
        ApplyDirectionHitBall();
        ApplyHotColdRatio();
    }

    /// <summary>
    /// Only QuickMatch shows the sub-mode dropdown. It is rebuilt with three options and reset to
    /// the first, matching the selectSubMode of 0 that OnSelectMode sets.
    /// </summary>
    private void ApplyDropdown()
    {
        if (selectMode == Match.GameMode.QuickMatch)
        {
            List<string> info = new List<string>();

            UIUtil.SetActive(dd_SubMode, true);

            info.Add(Manage.Utility.GetString(920082));
            info.Add(Manage.Utility.GetString(920084));
            info.Add(Manage.Utility.GetString(920086));

            dd_SubMode.ClearOptions();
            dd_SubMode.AddOptions(info);
            dd_SubMode.value = 0;
        }
        else if (selectMode == Match.GameMode.MyClub)
        {
            UIUtil.SetActive(dd_SubMode, false);
        }
        else if (selectMode == Match.GameMode.League)
        {
            UIUtil.SetActive(dd_SubMode, false);
        }
    }

    /// <summary>
    /// Picks the batter record for the current mode (QuickMatch by selectSubMode) and fills the
    /// label rows from listBatterRecType. With 5 labels and 3 types, rows 3 and 4 are blanked.
    /// txtRecordValues must be at least as long as txtRecordType.
    /// </summary>
    private void ApplyBatterRecord()
    {
        UserInfoBoxUI.SetInfo info      = UserInfoBoxUI.GetSetInfo();
        BatterRecord          record    = null;

        if (selectMode == Match.GameMode.QuickMatch)
        {
            // selectSubMode must be a valid index into quickMatchRecord here.
            record = info.quickMatchRecord[selectSubMode].batterRecord;
        }
        else if (selectMode == Match.GameMode.MyClub)
        {
            record = info.myClubRecord.batterRecord;
        }
        else if (selectMode == Match.GameMode.League)
        {
            record = info.leagueRecord.batterRecord;
        }

        // A mode outside the three branches also leaves record null and ends here after logging.
        if (null == record)
        {
            Debug.LogErrorFormat("not exist BatterRecord : {0}, {1}", selectMode, selectSubMode);
            return;
        }

        for (int i = 0; i < txtRecordType.Length; ++i)
        {
            if(listBatterRecType.Count <= i)
            {
                UIUtil.SetText(txtRecordType[i], string.Empty);
                UIUtil.SetText(txtRecordValues[i], string.Empty);
                continue;
            }

            UIUtil.SetText(txtRecordType[i],    Manage.Record.Utility.GetRecordName(listBatterRecType[i]));
            UIUtil.SetText(txtRecordValues[i],  Manage.Record.Utility.GetRecordValueString(listBatterRecType[i], record));
        }
    }

    /// <summary>
    /// Fills the rows the same way as ApplyBatterRecord, driven by listPitcherRecType and the
    /// PitcherRecord.
    /// </summary>
    private void ApplyPitcherRecord()
    {
        UserInfoBoxUI.SetInfo info      = UserInfoBoxUI.GetSetInfo();
        PitcherRecord         record    = null;

        if (selectMode == Match.GameMode.QuickMatch)
        {
            record = info.quickMatchRecord[selectSubMode].pitcherRecord;
        }
        else if (selectMode == Match.GameMode.MyClub)
        {
            record = info.myClubRecord.pitcherRecord;
        }
        else if (selectMode == Match.GameMode.League)
        {
            record = info.leagueRecord.pitcherRecord;
        }

        if (null == record)
        {
            Debug.LogErrorFormat("not exist PitcherRecord : {0}, {1}", selectMode, selectSubMode);
            return;
        }

        for (int i = 0; i < txtRecordType.Length; ++i)
        {
            if(listPitcherRecType.Count <= i)
            {
                UIUtil.SetText(txtRecordType[i], string.Empty);
                UIUtil.SetText(txtRecordValues[i], string.Empty);
                continue;
            }

            UIUtil.SetText(txtRecordType[i],    Manage.Record.Utility.GetRecordName(listPitcherRecType[i]));
            UIUtil.SetText(txtRecordValues[i],  Manage.Record.Utility.GetRecordValueString(listPitcherRecType[i], record));
        }
    }

    private void ApplyDirectionHitBall()
    {
        UserInfoBoxUI.SetInfo info = UserInfoBoxUI.GetSetInfo();
        UserPlayPattern.DirectionHitBall[] record = null;

        if (selectMode == Match.GameMode.QuickMatch)
        {
            record = info.quickMatchRecord[selectSubMode].playPattern.directionHitBall;
        }
        else if (selectMode == Match.GameMode.MyClub)
        {
            record = info.myClubRecord.playPattern.directionHitBall;
        }
        else if (selectMode == Match.GameMode.League)
        {
            record = info.leagueRecord.playPattern.directionHitBall;
        }

        if (null == record)
        {
            Debug.LogErrorFormat("not exist Direction : {0}, {1}", selectMode, selectSubMode);
            return;
        }

        // tabNum selects the entry, so tab 1 reads directionHitBall[1]. Each side is formatted as
        // a percent with two decimals, so 0.4123 becomes "41.23%".
        UIUtil.SetText(txtDirectionHitBall[0],    record[tabNum].Left.ToString("0.00%"));
        UIUtil.SetText(txtDirectionHitBall[1],    record[tabNum].Center.ToString("0.00%"));
        UIUtil.SetText(txtDirectionHitBall[2],    record[tabNum].Right.ToString("0.00%"));
    }

    /// <summary>
    /// Each assigned zone gets its own fresh nine-slot array, filled by GetHotColdRatio for the
    /// pitcher or batter view; the Total call uses the overload without a side flag.
    /// </summary>
    private void ApplyHotColdRatio()
    {
        UserInfoBoxUI.SetInfo   info    = UserInfoBoxUI.GetSetInfo();
        UserPlayPattern         record  = null;

        if (selectMode == Match.GameMode.QuickMatch)
        {
            record = info.quickMatchRecord[selectSubMode].playPattern;
        }
        else if (selectMode == Match.GameMode.MyClub)
        {
            record = info.myClubRecord.playPattern;
        }
        else if (selectMode == Match.GameMode.League)
        {
            record = info.leagueRecord.playPattern;
        }

        if (null == record)
        {
            Debug.LogErrorFormat("not exist HotCold : {0}, {1}", selectMode, selectSubMode);
            return;
        }

        if (null != hotColdZone_Total)
        {
            float[] info_Total = new float[9];

            // isPitcherSelect, derived from tabNum, picks pitcher or batter data for all three
            // grids.
            record.GetHotColdRatio(isPitcherSelect, ref info_Total);
            hotColdZone_Total.Apply(info_Total);
        }

        if (null != hotColdZone_Left)
        {
            float[] info_Total = new float[9];

            // true fills the Left grid, and the false call below fills the Right grid.
            record.GetHotColdRatio(isPitcherSelect, true, ref info_Total);
            hotColdZone_Left.Apply(info_Total);
        }

        if (null != hotColdZone_Right)
        {
            float[] info_Total = new float[9];

            record.GetHotColdRatio(isPitcherSelect, false, ref info_Total);
            hotColdZone_Right.Apply(info_Total);
        }
    }

    /// <summary>
    /// Stores the choice, recolors the two pattern toggles so the chosen one gets Custom0, swaps
    /// the title and shows one board. Values other than 0 or 1 only update the field.
    /// </summary>
    private void SetPatternRecordType(int patternRecordType)
    {
        this.patternRecordType = patternRecordType;

        switch (patternRecordType)
        {
            case 0:
                tg_PatternType[0].Apply(ColorSetter.State.Custom0);
                tg_PatternType[1].Apply(ColorSetter.State.Custom1);

                UIUtil.SetText(txtRecordTypeTitle, 929182);

                UIUtil.SetActive(goRecordGround, true);
                UIUtil.SetActive(goRecordHotColdZone, false);
                break;

            case 1:
                tg_PatternType[0].Apply(ColorSetter.State.Custom1);
                tg_PatternType[1].Apply(ColorSetter.State.Custom0);

                UIUtil.SetText(txtRecordTypeTitle, 929183);

                UIUtil.SetActive(goRecordGround, false);
                UIUtil.SetActive(goRecordHotColdZone, true);

                // Slots 9 and 10 of uiString get pitcher or batter strings to match the current
                // tab; the ground case leaves them as they were.
                Unit.UnitStringUI.Set(uiString, 9,  isPitcherSelect ? 920169 : 920167);
                Unit.UnitStringUI.Set(uiString, 10, isPitcherSelect ? 920170 : 920168);
                break;
        }
    }

    public void OnSelectRecord_Ground()
    {
        SetPatternRecordType(0);
    }

    public void OnSelectRecord_HotColdZone()
    {
        SetPatternRecordType(1);
    }

	/// <summary>
	/// Stores the tab, recolors, then calls Apply, which calls SetPlayerTypeTab again once it gets
	/// past its request checks.
	/// </summary>
	public void OnSelectTab(int value)
	{
		tabNum = value;
        SetPlayerTypeTab(value);
        Apply();
    }

    /// <summary>
    /// Colors come from tabNum through isPitcherSelect, not from value. The selected player toggle
    /// gets Custom1 and the other gets Custom0, and at least two toggles are required.
    /// </summary>
    private void SetPlayerTypeTab(int value)
    {
        if (null != tg_PlayerType && 1 < tg_PlayerType.Length)
        {
            tg_PlayerType[0].Apply(!isPitcherSelect ? ColorSetter.State.Custom1 : ColorSetter.State.Custom0);
            tg_PlayerType[1].Apply( isPitcherSelect ? ColorSetter.State.Custom1 : ColorSetter.State.Custom0);
        }
    }

    /// <summary>
    /// Only QuickMatch accepts 0 to 2 as a sub-mode; other values or modes keep selectSubMode and
    /// just refresh.
    /// </summary>
    public void OnSelectSubMode(int value)
    {
        if (selectMode == Match.GameMode.QuickMatch)
        {
            if (value == 0)
            {
                selectSubMode = 0;
            }
            else if (value == 1)
            {
                selectSubMode = 1;
            }
            else if (value == 2)
            {
                selectSubMode = 2;
            }
        }

		Apply();
    }

    public void OnSelectMode(Toggle tg)
    {
        // Calls for a toggle turning off are ignored, so only the newly selected tab changes the
        // mode. A toggle that is not among the first three leaves selectMode as it was.
        if (false == tg.isOn)
        {
            return;
        }

        if (tg == tgModeTab[0])
        {
            selectMode = Match.GameMode.QuickMatch;
        }
        else if (tg == tgModeTab[1])
        {
            selectMode = Match.GameMode.MyClub;
        }
        else if (tg == tgModeTab[2])
        {
            selectMode = Match.GameMode.League;
        }

		// The sub-mode resets so quickMatchRecord is read at index 0, matching the dropdown that
		// ApplyDropdown rebuilds afterward.
		selectSubMode = 0;

		Apply();
        ApplyDropdown();
    }

    public void OnPrevVS()
    {
        // Wraps below zero, so 0 steps to -1 and becomes 2.
        typeVS--;

        if (0 > typeVS)
        {
            typeVS = 2;
        }

        Apply();
    }

    public void OnNextVS()
    {
        // Wraps past 2 back to 0.
        typeVS++;

        if (2 < typeVS)
        {
            typeVS = 0;
        }

        Apply();
    }
}
