/*
 * Refresh button with a cooldown. Refresh reads the cooldown length from the common define table,
 * arms the timer with one extra second and sets isAction. Update then relabels the button every
 * frame with the remaining seconds and keeps it disabled until the timer expires. At that point
 * Apply restores the idle label, color and click handler and clears isAction.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class MyClubAuctionRefreshButtonUI : UIBase
{
    [SerializeField]
    private Button button_Refresh;

    public bool         isAction;

    private ExpireTimer remainTimer = new ExpireTimer();

    public Action       onClickRefresh;

    public override void Clear()
    {
        // Clearing isAction and re-arming the timer with zero stops Update from drawing the
        // countdown.
        isAction = false;

        remainTimer.Active(0);

        base.Clear();
    }

    void Update()
    {
        SetTime();
    }

    public void Apply()
    {
        isAction = false;

        UIUtil.SetButtonEnabled(button_Refresh, true);
        UIUtil.SetButtonName(button_Refresh, 930766);
        UIUtil.SetButtonAction(button_Refresh, OnClickRefresh);
        if (null != button_Refresh)
            ColorSetter.SetColorGraphics(button_Refresh.gameObject, ColorSetter.State.Custom0);
    }

    public void Refresh()
    {
        int time        = MyClubCommonDefineTBL.GetData(MyClubCommonDefineData.AuctionRefreshTime);
        isAction        = true;

        // For example, a table value of 10 arms the timer for 11.
        remainTimer.Active(time + 1);
    }

    public void SetAction(bool isAction)
    {
        this.isAction = isAction;
    }

    private void SetTime()
    {
        if (isAction)
        {
            if (remainTimer.isExpire)
            {
                Apply();
            }
            else
            {
                // The countdown label reuses the idle label's text entry, followed by the seconds
                // in parentheses.
                UIUtil.SetButtonName(button_Refresh, string.Format("{0}({1})", Manage.Utility.GetStringFormat(930766), remainTimer.seconds.ToString()));
                UIUtil.SetButtonEnabled(button_Refresh, false);
                if (null != button_Refresh)
                    ColorSetter.SetColorGraphics(button_Refresh.gameObject, ColorSetter.State.Custom1);

                isAction = true;
            }
        }
    }

    private void OnClickRefresh()
    {
        if (onClickRefresh != null)
            onClickRefresh();
    }
}
