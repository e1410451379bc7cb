/*
 * Shows how a championship prize pool is split between the winner and the semifinalists. Open
 * passes a SetInfo to Apply, which writes the total, the two percentages and each share. Apply
 * then shows either the default group or the empty group, depending on whether totalGold is
 * positive. The OK button, the close button and the UI manager all close through ClosePopup, which
 * does nothing until a SetInfo has been applied.
 */
using Manage;
using UnityEngine;
using UnityEngine.UI;

public class EventModeChampionshipRewardDetailBoxUI : UIBase
{
    public class SetInfo
    {
        public long totalGold;
        public int winnerRate;
        public int semiRate;
    }

    [SerializeField] Button button_Ok;

    [SerializeField] Text text_emptyText;
    [SerializeField] Text text_TotalRewardCount;

    [SerializeField] Text[] text_UnitRewardCount;
    [SerializeField] Text[] text_UnitPercent;

    [SerializeField] GameObject group_Default;
    [SerializeField] GameObject group_Empty;

    [SerializeField] PopupFrameUI popupFrameUI;
    [SerializeField] Unit.UnitStringUI unitStringUI;

    public SetInfo setInfo;

    private EventMode.ChampionshipManager champMgr
    {
        get { return Singleton<EventModeManager>.Inst.champMgr; }
    }

    public static EventModeChampionshipRewardDetailBoxUI Open(SetInfo setInfo)
    {
        if (setInfo == null)return null;

        EventModeChampionshipRewardDetailBoxUI ui = MainUI.ActiveUI<EventModeChampionshipRewardDetailBoxUI>(UI.EventModeChampionshipRewardDetailBoxUI, 
            new UIResc("EventMode", "Championship", "EventModeChampionshipRewardDetailBoxUI"),
            920, false, false);

        if (null == ui)return null;
        ui.Apply(setInfo);
        ui.SetActive(true);

        return ui;
    }

    public static SetInfo GetSetInfo()
    {
        EventModeChampionshipRewardDetailBoxUI ui = MainUI.GetUI<EventModeChampionshipRewardDetailBoxUI>(UI.EventModeChampionshipRewardDetailBoxUI);
        // Returns null when the box is not open. It returns an empty SetInfo only when the box
        // exists but holds no info.
        if (null == ui)return null;

        SetInfo info = ui.setInfo;
        return info == null ? new SetInfo() : info;
    }

    public static void Close()
    {
        EventModeChampionshipRewardDetailBoxUI ui = MainUI.GetUI<EventModeChampionshipRewardDetailBoxUI>(UI.EventModeChampionshipRewardDetailBoxUI);
        if (null == ui)return;
        ui.ClosePopup();
    }
    
    public override void Init()
    {
        // If either serialized reference is missing, Init returns before base.Init and leaves the
        // title and labels unset.
        if (null == popupFrameUI || null == unitStringUI)return;
        base.Init();

        popupFrameUI.Init();
        popupFrameUI.SetTitle(950535);

        unitStringUI.Init();
        Unit.UnitStringUI.Set(unitStringUI, 0, 950543);
        Unit.UnitStringUI.Set(unitStringUI, 1, 950544);
        Unit.UnitStringUI.Set(unitStringUI, 3, 900501);
        Unit.UnitStringUI.Set(unitStringUI, 4, 950583);
    }

    public override void Clear()
    {
        base.Clear();
    }

    public override bool Shuts()
    {
        ClosePopup();
        return true;
    }

    public void Apply(SetInfo setInfo)
    {
        this.setInfo = setInfo;
        // subRate is the percentage given to neither winner nor semifinalists. Example: winnerRate
        // 50 and semiRate 30 give subRate 20, and label 2 receives 80 and 20.
        int subRate = 100 - (setInfo.winnerRate + setInfo.semiRate);

        // The {0:n0} format adds group separators and drops decimals; 1234567 becomes 1,234,567
        // under an en-US culture.
        UIUtil.SetText(text_TotalRewardCount, string.Format("{0:n0}", setInfo.totalGold));

        Unit.UnitStringUI.Set(unitStringUI, 2, 950539, new object[] { 100 - subRate, subRate });

        if (null == text_UnitPercent || null == text_UnitRewardCount)return;
        if (2< text_UnitPercent.Length || 2 < text_UnitRewardCount.Length)return;

        UIUtil.SetText(text_UnitPercent[0], string.Format("{0}%", setInfo.winnerRate));
        UIUtil.SetText(text_UnitPercent[1], string.Format("{0}%", setInfo.semiRate));

        // Each share is totalGold times rate/100 computed as a float, for example 1,000,000 at 50
        // gives 500000. It is formatted with string 900081 as the first argument.
        UIUtil.SetText(text_UnitRewardCount[0], Manage.Utility.GetStringFormat(950545, new object[] { Manage.Utility.GetString(900081), setInfo.totalGold * (setInfo.winnerRate / 100f) }));
        UIUtil.SetText(text_UnitRewardCount[1], Manage.Utility.GetStringFormat(950545, new object[] { Manage.Utility.GetString(900081), setInfo.totalGold * (setInfo.semiRate / 100f) }));

        // These run only if the text arrays passed the checks above. A total of zero or less swaps
        // the breakdown for the empty-state group.
        UIUtil.SetActive(group_Default, setInfo.totalGold > 0);
        UIUtil.SetActive(group_Empty, setInfo.totalGold <= 0);
    }

    public void Refresh()
    {
        
    }

    private void ClosePopup()
    {
        // Before any Apply, setInfo is null, so a close request is ignored.
        if (setInfo == null)return;

        Clear();

        SetActive(false);
    }

    public void OnClickOk()
    {
        ClosePopup();
    }

    public void OnClickClose()
    {
        ClosePopup();
    }
}
