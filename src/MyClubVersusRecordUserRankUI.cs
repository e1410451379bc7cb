/*
 * Shows the user ranking for one versus mode: a dropdown of three rank types, the user's own rank
 * and value, a scrollable list of ranked teams, and the reward for the user's ranking. Rank types
 * are numbered 2 to 4 while dropdown indexes run 0 to 2, so values are shifted by 2 in both
 * directions. Apply fills all four parts from its arguments. A dropdown change only raises
 * onClickFilter with a rank type, and lineup taps in list rows are passed on through
 * onClickLineup.
 */
using Manage;
using Net;
using System;
using System.Collections.Generic;
using Unit;
using UnityEngine;
using UnityEngine.UI;

public class MyClubVersusRecordUserRankUI : UIBase
{
    [SerializeField]
    private Unit.UnitStringUI stringUIs;

    [SerializeField]
    private Unit.UnitScrollRectUI uiScrollRect;

    [SerializeField]
    private DropdownEx dropdown_Filter;

    [SerializeField]
    private Text text_Rank;
    [SerializeField]
    private Text text_RankType;
    [SerializeField]
    private Text text_RankValue;

    [SerializeField]
    private UnitItemUI uiReward;
    [SerializeField]
    private GameObject go_RewardEmpty;

    public Action<MyClub.VersusMatchTeam> onClickLineup;
    public Action<int> onClickFilter;

    /// <summary>
    /// The dropdown index, which is the rank type minus 2. It is -1 after Init, so any first pick
    /// counts as a change.
    /// </summary>
    private int selFilter;

    public override void Init()
    {
        base.Init();

        if (null != uiScrollRect)
        {
            uiScrollRect.Init();
        }

        if (dropdown_Filter != null)
        {
            dropdown_Filter.onValueChanged.RemoveAllListeners();
            dropdown_Filter.onValueChanged.AddListener(OnClickFilter);
        }

        if (null != uiReward)
        {
            uiReward.Init();
        }

        selFilter = -1;
        SetStaticUIs();
    }

    public override void Clear()
    {
        // Pooled list rows are removed before the base clear runs.
        ClearPool();

        base.Clear();
    }

    private void ClearPool()
    {
        if (null != uiScrollRect)
        {
            uiScrollRect.RemoveAll();
        }
    }

    private void SetStaticUIs()
    {
        Unit.UnitStringUI.Set(stringUIs, 0, 930317);        // 순위                     // Ranking
        Unit.UnitStringUI.Set(stringUIs, 1, 931200);        // 감독                     // Manager
        Unit.UnitStringUI.Set(stringUIs, 2, 930313);        // 승                       // win
        Unit.UnitStringUI.Set(stringUIs, 3, 931134);        // 포인트                   // Point
        Unit.UnitStringUI.Set(stringUIs, 4, 930292);        // 선수 능력치               // Ability value
        Unit.UnitStringUI.Set(stringUIs, 5, 930309);        // 오출전
        Unit.UnitStringUI.Set(stringUIs, 6, 930290);        // 투수 능력치               // Ability of pitcher
    }

    // List<MyClub.VersusMatchTeam>, versusType, rankType
    public void Apply(MyClub.VersusInfo versusInfo, List<MyClub.VersusMatchTeam> lst, int rankType, int rankPoint, int ranking)
    {
        SetFilter(rankType);
        SetRankInfo(versusInfo, rankType, rankPoint, ranking);
        SetList(lst, (int)versusInfo.type, rankType);
        SetRankReward(versusInfo.type, rankType, ranking);
    }

    private void SetFilter(int rankType)
    {
        if (null == dropdown_Filter)
        {
            return;
        }

        dropdown_Filter.ClearOptions();
        List<string> lst = new List<string>();
        // Option i stands for rank type i + 2. For example, rankType 3 selects index 1.
        for (int i = 0; i < 3; i++)
        {
            lst.Add(GetRankType(i + 2));
        }
        dropdown_Filter.AddOptions(lst);

        // Set before the dropdown value, so a change event raised by that assignment is seen as no
        // change.
        selFilter = rankType - 2;
        dropdown_Filter.value = selFilter;
    }

    private void SetRankInfo(MyClub.VersusInfo vsInfo, int rankType, int rankValue, int rank)
    {
        // A rank of 0 or less shows a fixed string instead of a number. Rank 12 is formatted into
        // string 920075.
        UIUtil.SetText(text_Rank, 0 >= rank ? Utility.GetString(929147) : Utility.GetStringFormat(920075, rank));
        UIUtil.SetText(text_RankType, GetRankType(rankType));
        UIUtil.SetText(text_RankValue, GetRankValue(rankType, rankValue));
    }

    private void SetRankReward(MyClub.VersusType type, int rankType, int ranking)
    {
        // The reward is looked up by versus type, rank type and ranking. If there is no row, the
        // empty placeholder shows instead of the item.
        MyClubVersusWeeklyResultRankData data = MyClubVersusWeeklyResultRankTBL.GetData((int)type, rankType, ranking);
        if (null != data)
        {
            UIUtil.SetActive(go_RewardEmpty, false);
            UIUtil.SetActive(uiReward, true);
            if (null != uiReward)
            {
                uiReward.Apply(data.item, UnitItemUI.NameType.NAMExCOUNT);
            }
        }
        else
        {
            UIUtil.SetActive(go_RewardEmpty, true);
            UIUtil.SetActive(uiReward, false);
        }
    }

    private void SetList(List<MyClub.VersusMatchTeam> lst, int versusType, int rankType)
    {
        // Emptying the pool first keeps repeated Apply calls from appending more rows.
        ClearPool();

        for (int i = 0; i < lst.Count; ++i)
        {
            // Teams with a winPoint of 0 or less are skipped, but the index passed on is still the
            // list position. If lst[1] is skipped, the rows get indexes 0 and 2.
            if (0 < lst[i].rank.winPoint)
            {
                AddItem(i, versusType, rankType, lst[i]);
            }
        }
    }

    private void AddItem(int idx, int versusType, int rankType, MyClub.VersusMatchTeam data)
    {
        MyClubVersusUserRankListItemUI ui = uiScrollRect.AddItem<MyClubVersusUserRankListItemUI>();
        if (ui != null)
        {
            ui.onClickLineup = OnClickLineup;
            ui.Apply(idx, versusType, rankType, data);
        }
    }

    private void OnClickLineup(MyClub.VersusMatchTeam data)
    {
        if (null != onClickLineup)
        {
            onClickLineup(data);
        }
    }

    #region Button CallBack
    private void OnClickFilter(int type)
    {
        if (selFilter != type)
        {
            selFilter = type;

            if (null != onClickFilter)
            {
                // Turns the index back into a rank type, so index 0 sends 2.
                onClickFilter(type + 2);
            }
        }
    }
    #endregion

    #region Util
    private string GetRankType(int type)
    {
        switch (type)
        {
            case 2: return Utility.GetString(930079);
            case 3: return Utility.GetString(900106);
            case 4: return Utility.GetString(900109);
        }

        return string.Empty;
    }

    /// <summary>
    /// Formats the user's value with GetMoneyText inside a format string chosen per rank type.
    /// Unknown types give an empty string.
    /// </summary>
    private string GetRankValue(int rankType, int rankValue)
    {
        switch (rankType)
        {
            case 2: return Utility.GetStringFormat(930623, Utility.GetMoneyText(rankValue));        // 최대 %s 점
            case 3: return Utility.GetStringFormat(930624, Utility.GetMoneyText(rankValue));        // 최대 %s 타
            case 4: return Utility.GetStringFormat(930624, Utility.GetMoneyText(rankValue));        // 최대 %s 이닝
        }

        return string.Empty;
    }
    #endregion
}
