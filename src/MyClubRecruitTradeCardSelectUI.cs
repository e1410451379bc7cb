/*
 * Fills the trade card slots from the trade data's sources and sets up the trade button. Slot
 * clicks go to onSelectSlot and trade presses to onExecTrade, and Apply does nothing for null
 * data.
 */
using System;
using Gong.UI;
using Manage;
using UnityEngine;

// 서로 교환할 카드 선택
public class MyClubRecruitTradeCardSelectUI : UIBase
{
    [SerializeField]
    MyClubRecruitTradeCardItemUI[]              ui_SlotItems;           // 선수 슬롯
    [SerializeField]
    GameObject                                  go_EmptyGroup;

    [SerializeField]
    Unit.UnitButton                             unit_TradeButton;       // 교환 버튼

    public Action                               onSelectSlot;           // 슬롯 선택시
    public Action                               onExecTrade;            // 카드 교환시

    public override void Init()
    {
        base.Init();
    }

    public void Apply(MyClub.RecruitTradeData tradeData)
    {
        if (tradeData == null) return;

        ApplyCardSlots(tradeData);
        ApplyTradeButton(tradeData);
    }

    void ApplyCardSlots(MyClub.RecruitTradeData tradeData)
    {
        if (tradeData == null) return;

        // The empty group shows only when there are no sources.
        go_EmptyGroup.SetActive(tradeData.sources.Count <= 0);

        for (int i = 0; i < ui_SlotItems.Length; ++i)
        {
            // Slots past the source count get null and show as empty; with two sources, every slot
            // from index 2 on is empty.
            PlayerBase playerBase = tradeData.sources.Count > i ? tradeData.sources[i] : null;

            ui_SlotItems[i].Apply(playerBase);
            ui_SlotItems[i].onSlotClick = OnClickSlot;
        }
    }

    void ApplyTradeButton(  MyClub.RecruitTradeData tradeData)
    {
        if (null == unit_TradeButton) return;

        // Trades with two or fewer sources cost nothing. From three sources the price comes from
        // GetPrice, and a price of zero or less is also treated as free and uses the button
        // overload without money.
        long price = tradeData.sources.Count <= 2 ? 0 : tradeData.GetPrice();
        MoneyType moneyType = tradeData.GetMoneyType();

        bool bFree = (price <= 0);

        // Enabling follows isAbleTrade whether or not the trade is free.
        unit_TradeButton.SetEnable(tradeData.isAbleTrade);

        if (bFree == true)
        {
            unit_TradeButton.Apply(Manage.Utility.GetString(930049), OnTrade, UIEffectSound.Ok);
        }
        else
        {
            unit_TradeButton.Apply(Manage.Utility.GetString(930049), moneyType, price, OnTrade, UIEffectSound.Ok);
        }
    }

    public void OnClickSlot()
    {
        if (onSelectSlot == null) return;
        onSelectSlot();
    }

    void OnTrade()
    {
        if (onExecTrade == null) return;
        onExecTrade();
    }
}
