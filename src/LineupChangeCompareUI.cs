/*
 * Compares a source player's stats with a destination player's, choosing the pitcher or batter
 * comparison by the source player. Apply fills the chosen comparison and resets it to summary
 * view. OnActiveDetail then swaps between summary and detail and updates the title text, using the
 * pitcher flag from the last Apply.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Unit;

public class LineupChangeCompareUI : UIBase
{
    [SerializeField] private Text text_Title;
    [SerializeField] private StatCompare uiBatterStatCmp;
    [SerializeField] private StatCompare uiPitcherStatCmp;

    private bool isPitcher = false;

    public override void Init()
    {
        base.Init();
    }

    public void Apply(LineupChangeUI.SetInfo setInfo)
    {
        // Incomplete input returns early and keeps whatever was shown before.
        if (setInfo == null || setInfo.changeSrcPlayer == null || setInfo.changeDstPlayer == null)
            return;

        if (uiBatterStatCmp == null || uiPitcherStatCmp == null)
            return;

        isPitcher = setInfo.changeSrcPlayer.isPitcher;

        uiBatterStatCmp.SetActive(!isPitcher);
        uiPitcherStatCmp.SetActive(isPitcher);

        if (isPitcher)
        {
            uiPitcherStatCmp.Apply(setInfo.changeSrcPlayer, setInfo.changeDstPlayer);
        }
        else
        {
            uiBatterStatCmp.Apply(setInfo.changeSrcPlayer, setInfo.changeDstPlayer);
        }

        OnActiveDetail(false);
    }

    public void OnActiveDetail(bool isDetail)
    {
        // Before any successful Apply, isPitcher is false, so the batter comparison is toggled.
        if (isPitcher)
        {
            uiPitcherStatCmp.OnActiveDetail(isDetail);
        }
        else
        {
            uiBatterStatCmp.OnActiveDetail(isDetail);
        }

        UIUtil.SetText(text_Title, !isDetail ? 931127 : 931128);
    }

    [Serializable]
    public class StatCompare
    {
        public GameObject gameObject;
        public UnitStatCompareUI unitSummaryStat;
        public UnitStatCompareUI unitDetailStat;

        public void Apply(PlayerBase srcPlayer, PlayerBase dstPlayer)
        {
            // Summary and detail both use the short length and are filled together, so toggling
            // detail needs no new data.
            if (unitSummaryStat != null)
                unitSummaryStat.Apply(srcPlayer, dstPlayer, UnitEnum.Length.Short);

            if (unitDetailStat != null)
                unitDetailStat.Apply(srcPlayer, dstPlayer, UnitEnum.Length.Short);

            OnActiveDetail(false);
        }

        public void OnActiveDetail(bool isDetail)
        {
            UIUtil.SetActive(unitSummaryStat, !isDetail);
            UIUtil.SetActive(unitDetailStat, isDetail);
        }

        public void SetActive(bool bActive)
        {
            UIUtil.SetActive(gameObject, bActive);
        }
    }
}
