/*
 * Fills one row of the auction history list from an AuctionHistory entry: card kind and name,
 * date, price and a result label. Apply hides the row for a null entry; otherwise it shows the row
 * and runs the four setters in turn, each writing its own text field. The result label depends on
 * both the sub-scene type and the entry's state, and it is blank for the types that show no
 * result.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using MyClub;

public class MyClubAuctionHistorySlotUI : UIBase
{
    [SerializeField] private Text text_Kind = null;
    [SerializeField] private Text text_Name = null;
    [SerializeField] private Text text_Date = null;
    [SerializeField] private Text text_Price = null;
    [SerializeField] private Text text_State = null;

    public void Apply(MyClubSubScene.Type type, MyClub.AuctionHistory history)
    {
        if (history == null)
        {
            SetActive(false);
            return;
        }

        SetActive(true);
        SetPlayer(history);
        SetDate(history);
        SetPrice(history);
        SetState(type, history);
    }

    private void SetPlayer(MyClub.AuctionHistory history)
    {
        // The card is built from its TID only to read its kind and display fields. If building
        // fails, both texts are cleared rather than left over from a previously shown entry.
        PlayerBase pBase = PlayerFactory.BuildNewCard(history.cardTID);
        if (pBase != null)
        {
            PlayerDefineKindData data = PlayerDefineKindTBL.GetData(pBase.cardKindTID);
            // A missing kind table row leaves the kind text empty.
            UIUtil.SetText(text_Kind, data == null ? string.Empty : data.name);
            // The year is cut to two digits: year 2019 with name N prints as '19 N.
            UIUtil.SetText(text_Name, "'{0} {1}", pBase.year % 100, pBase.name);
        }
        else
        {
            UIUtil.SetText(text_Kind, string.Empty);
            UIUtil.SetText(text_Name, string.Empty);
        }
    }

    private void SetDate(MyClub.AuctionHistory history)
    {
        // The stored value is an OLE Automation date, which FromOADate turns into a calendar date.
        DateTime dt = DateTime.FromOADate(history.date);
        // Only the month is zero-padded: month 3, day 5 of year Y prints as Y.03.5.
        string strMonth = dt.Month >= 10 ? dt.Month.ToString() : string.Format("0{0}", dt.Month);
        UIUtil.SetText(text_Date, "{0}.{1}.{2}", dt.Year, strMonth, dt.Day);
    }

    private void SetPrice(MyClub.AuctionHistory history)
    {
        UIUtil.SetText(text_Price, Manage.Utility.GetMoneyText(history.price));
    }

    private void SetState(MyClubSubScene.Type type, MyClub.AuctionHistory history)
    {
        // Starts empty, so types and states not handled below clear the label.
        string state = string.Empty;

        switch (type)
        {
            case MyClubSubScene.Type.AuctionRecruit:
                break;
            // Bid and Regist use different string ids for the same Sussecc and Fail states, while
            // Recruit, Interest and HotIssue show no state.
            case MyClubSubScene.Type.AuctionBid:
                switch (history.state)
                {
                    case MyClub.AuctionHistory.State.None:
                        state = string.Empty;
                        break;
                    case MyClub.AuctionHistory.State.Sussecc:
                        state = Manage.Utility.GetString(930805);
                        break;
                    case MyClub.AuctionHistory.State.Fail:
                        state = Manage.Utility.GetString(930806);
                        break;
                }
                break;
            case MyClubSubScene.Type.AuctionRegist:
                switch (history.state)
                {
                    case MyClub.AuctionHistory.State.None:
                        state = string.Empty;
                        break;

                    case MyClub.AuctionHistory.State.Sussecc:
                        state = Manage.Utility.GetString(930803);
                        break;

                    case MyClub.AuctionHistory.State.Fail:
                        state = Manage.Utility.GetString(930804);
                        break;
                }
                break;
            case MyClubSubScene.Type.AuctionInterest:
                break;
            case MyClubSubScene.Type.AuctionHotIssue:
                break;
        }

        UIUtil.SetText(text_State, state);
    }
}
