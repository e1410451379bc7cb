/*
 * Shows a ranked list of either pitchers or batters from a versus record, chosen by the serialized
 * pos field. A dropdown switches which record is ranked, and a large player card shows the
 * selected entry. Init builds the card once and wires slot clicks and the dropdown. Apply must
 * then be given the VersusInfo, which is kept in versusInfo and queried again whenever the
 * dropdown changes. Clicking a slot shows that player on the card and lets every slot react to the
 * selected card UID.
 */
using System.Collections.Generic;
using UnityEngine;

using MyClub;

public class MyClubVersusRecordRankUI : UIBase
{

    public enum Position
    {
        Pitcher,
        Batter,
    }

    // uis
    [SerializeField] Unit.UnitStringUI stringUIs;
    [SerializeField] GameObject goRoot_Card;
    /// <summary>
    /// Decides every branch below: which title string, which default record, how many dropdown
    /// entries, and whether the pitcher or batter ranking query is used.
    /// </summary>
    [SerializeField] Position pos;
    [SerializeField] DropdownEx dropdown_Filter;
    [SerializeField] MyClubVersusRecordRankListItemUI[] uiSlots;

    // values.
    PlayerCard_Large uiCard;
    /// <summary>
    /// Null until Apply runs; SetSlots reads it, so the dropdown callback only has data to rank
    /// after Apply.
    /// </summary>
    MyClub.VersusInfo versusInfo = null;

    // func.
    public MyClubVersusRecordRankUI() : base()
    {

    }

    public override void Init()
    {
        base.Init();

        SetCard();

        for (int i = 0; i < uiSlots.Length; i++)
        {
            // Every slot reports clicks here, which routes to OnClickSlot to fill the card and
            // update the slots.
            uiSlots[i].onClickSlot = OnClickSlot;
        }
        if (null != dropdown_Filter)
        {
            // Listeners are cleared first so that calling Init more than once does not register
            // OnDropdownChanged twice.
            dropdown_Filter.onValueChanged.RemoveAllListeners();
            dropdown_Filter.onValueChanged.AddListener(OnDropdownChanged);
        }
    }

    public override void Clear()
    {
        base.Clear();
    }

    void SetStaticUIs()
    {
        Unit.UnitStringUI.Set(stringUIs, 0, pos == Position.Pitcher ? 930614 : 930615);     // 주요 기록 투수, 주요 기록 타자
        Unit.UnitStringUI.Set(stringUIs, 1, 930616);       // 팀
        Unit.UnitStringUI.Set(stringUIs, 2, 930617);       // 선수
        Unit.UnitStringUI.Set(stringUIs, 3, 930618);       // 기록
        Unit.UnitStringUI.Set(stringUIs, 4, 930619);       // 색
    }

    public void Apply(MyClub.VersusInfo info)
    {
        versusInfo = info;

        SetStaticUIs();
        // The card starts hidden on each Apply until a slot is clicked.
        SetPlayerInfo(null);

        // This default matches dropdown index 0 in ConvertType, so the list built here agrees with
        // the dropdown that SetDropdown resets to 0.
        UnitEnum.PlayerRecord type = pos == Position.Pitcher ? UnitEnum.PlayerRecord.P_ERA : UnitEnum.PlayerRecord.B_AVG;
        SetSlots(type);

        SetDropdown();
    }

    /// <summary>
    /// Passes the clicked player's card UID to every slot so each can compare it with its own
    /// entry; a null player changes nothing.
    /// </summary>
    void Adjust(PlayerBase pBase)
    {
        if (pBase == null)
            return;

        for (int i = 0; i < uiSlots.Length; i++)
        {
            uiSlots[i].Adjust(pBase.cardUID);
        }
    }

    void SetCard()
    {
        if (null == uiCard)
        {
            // The null check means only one card is instantiated; its local scale and position are
            // reset after parenting so it sits at the origin of goRoot_Card at unit size.
            uiCard = GameObject.Instantiate(AppResc.playerCard_Large);
            uiCard.transform.SetParent(goRoot_Card.transform);
            uiCard.transform.localScale = Vector3.one;
            uiCard.transform.localPosition = Vector3.zero;
        }
    }
    void SetPlayerInfo(PlayerBase pBase)
    {
        if (null != uiCard)
        {
            if (pBase == null)
            {
                UIUtil.SetActive(uiCard, false);
            } else
            {
                UIUtil.SetActive(uiCard, true);
                uiCard.SetPlayer(pBase);
            }
        }
    }

    void SetDropdown()
    {
        if (null == dropdown_Filter)
            return;

        dropdown_Filter.ClearOptions();

        List<string> lst = new List<string>();
        // The counts 6 and 8 must equal the number of cases in GetRecordName and ConvertType for
        // the matching pos; a larger count would give options with no name that map to B_MaxRange.
        for( int i = 0, iCount = pos == Position.Pitcher ? 6 : 8; i < iCount; i ++)
        {
            lst.Add(GetRecordName(i));
        }

        dropdown_Filter.AddOptions(lst);
        dropdown_Filter.value = 0;
    }

    void SetSlots(UnitEnum.PlayerRecord type)
    {
        switch (pos)
        {
            case Position.Pitcher:
                {
                    // The ranking order comes from MyClub.Utility; this class shows the list in
                    // the order returned.
                    List<PitcherRecord> lst = MyClub.Utility.GetPitcherRecordRank(versusInfo, type);
                    SetSlotsByPitcher(lst, type);
                }
                break;
            case Position.Batter:
                {
                    List<BatterRecord> lst = MyClub.Utility.GetBatterRecordRank(versusInfo, type);
                    SetSlotsByBatter(lst, type);
                }
                break;
        }
    }
    void SetSlotsByPitcher(List<PitcherRecord> lst, UnitEnum.PlayerRecord type)
    {
        if ( null == lst)
        {
            NullSetting();
            return;
        }

        // Slots are filled by list position with a 1-based rank. For example, with 3 records and 5
        // slots, slots 0 to 2 show ranks 1 to 3 and slots 3 and 4 are hidden. Records beyond the
        // slot count are not shown.
        for ( int i = 0; i < uiSlots.Length; i ++)
        {
            if ( lst.Count <= i)
            {
                UIUtil.SetActive(uiSlots[i], false);
                continue;
            }

            UIUtil.SetActive(uiSlots[i], true);
            uiSlots[i].Apply(i + 1, lst[i], type);
        }
    }
    void SetSlotsByBatter(List<BatterRecord> lst, UnitEnum.PlayerRecord type)
    {
        if (null == lst)
        {
            NullSetting();
            return;
        }

        // Same fill rule as the pitcher version, applied to batter records.
        for (int i = 0; i < uiSlots.Length; i++)
        {
            if (lst.Count <= i)
            {
                UIUtil.SetActive(uiSlots[i], false);
                continue;
            }

            UIUtil.SetActive(uiSlots[i], true);
            uiSlots[i].Apply(i + 1, lst[i], type);
        }
    }

    /// <summary>
    /// Hides every slot; used when the ranking query returned null.
    /// </summary>
    void NullSetting()
    {
        for (int i = 0; i < uiSlots.Length; i++)
        {
            UIUtil.SetActive(uiSlots[i], false);
        }
    }

    public void OnDropdownChanged(int idx)
    {
        // The dropdown index is turned back into a record type for the current pos. The card is
        // hidden so no selection carries over to the new ranking, and the slots are rebuilt from
        // the stored versusInfo.
        UnitEnum.PlayerRecord type = ConvertType(idx);
        UIUtil.SetActive(uiCard, false);
        SetSlots(type);
    }

    /// <summary>
    /// pos, idx에 따라 기록 이름 호출.
    /// </summary>
    string GetRecordName(int idx)
    {
        // Index order here must match ConvertType so that an option's label names the record it
        // selects; unmatched indexes give an empty label.
        switch ( pos)
        {
            case Position.Pitcher:
                switch ( idx)
                {
                    case 0: return Manage.Record.Utility.GetRecordName(UnitEnum.PlayerRecord.P_ERA);
                    case 1: return Manage.Record.Utility.GetRecordName(UnitEnum.PlayerRecord.P_Win);
                    case 2: return Manage.Record.Utility.GetRecordName(UnitEnum.PlayerRecord.P_Save);
                    case 3: return Manage.Record.Utility.GetRecordName(UnitEnum.PlayerRecord.P_WHIP);
                    case 4: return Manage.Record.Utility.GetRecordName(UnitEnum.PlayerRecord.P_Hold);
                    case 5: return Manage.Record.Utility.GetRecordName(UnitEnum.PlayerRecord.P_PStrikeOut);
                    default: return string.Empty;
                }
            case Position.Batter:
                switch ( idx)
                {
                    case 0: return Manage.Record.Utility.GetRecordName(UnitEnum.PlayerRecord.B_AVG);
                    case 1: return Manage.Record.Utility.GetRecordName(UnitEnum.PlayerRecord.B_Homerun);
                    case 2: return Manage.Record.Utility.GetRecordName(UnitEnum.PlayerRecord.B_RBI);
                    case 3: return Manage.Record.Utility.GetRecordName(UnitEnum.PlayerRecord.B_SB);
                    case 4: return Manage.Record.Utility.GetRecordName(UnitEnum.PlayerRecord.B_Runs);
                    case 5: return Manage.Record.Utility.GetRecordName(UnitEnum.PlayerRecord.B_HIT);
                    case 6: return Manage.Record.Utility.GetRecordName(UnitEnum.PlayerRecord.B_SLG);
                    case 7: return Manage.Record.Utility.GetRecordName(UnitEnum.PlayerRecord.B_OPS);
                    default: return string.Empty;
                }
            default: return string.Empty;
        }
    }

    /// <summary>
    /// pos, idx에 따라 Type 컨버팅.
    /// </summary>
    UnitEnum.PlayerRecord ConvertType(int idx)
    {
        // Returns B_MaxRange for any index or pos not listed, and that value is passed on to the
        // ranking query as the fallback type.
        switch ( pos)
        {
            case Position.Pitcher:
                switch ( idx)
                {
                    case 0: return UnitEnum.PlayerRecord.P_ERA;
                    case 1: return UnitEnum.PlayerRecord.P_Win;
                    case 2: return UnitEnum.PlayerRecord.P_Save;
                    case 3: return UnitEnum.PlayerRecord.P_WHIP;
                    case 4: return UnitEnum.PlayerRecord.P_Hold;
                    case 5: return UnitEnum.PlayerRecord.P_PStrikeOut;
                }
                break;
            case Position.Batter:
                switch (idx)
                {
                    case 0: return UnitEnum.PlayerRecord.B_AVG;
                    case 1: return UnitEnum.PlayerRecord.B_Homerun;
                    case 2: return UnitEnum.PlayerRecord.B_RBI;
                    case 3: return UnitEnum.PlayerRecord.B_SB;
                    case 4: return UnitEnum.PlayerRecord.B_Runs;
                    case 5: return UnitEnum.PlayerRecord.B_HIT;
                    case 6: return UnitEnum.PlayerRecord.B_SLG;
                    case 7: return UnitEnum.PlayerRecord.B_OPS;
                }
                break;
        }

        return UnitEnum.PlayerRecord.B_MaxRange;
    }

    /// <summary>
    /// Shows the clicked player on the card, then updates the slots through Adjust; a null player
    /// hides the card and leaves the slots as they were.
    /// </summary>
    void OnClickSlot(PlayerBase pBase)
    {
        SetPlayerInfo(pBase);
        Adjust(pBase);
    }
}
