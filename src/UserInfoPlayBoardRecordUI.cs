/*
 * Shows one quick-match record as a line of total, win, draw and lose counts, a percent win rate
 * and a gauge fill; Apply is the only method with its own logic.
 */
using MyClub;
using UnityEngine;
using UnityEngine.UI;

public class UserInfoPlayBoardRecordUI : UIBase
{
    [SerializeField]	Image		imageWinRateGauge;
    [SerializeField]	Text		txtWLD;				// 승 무 패 셋팅
    [SerializeField]	Text		txtWinRate;			// 승률

    public override void Init()
    {
        base.Init();
    }

    public override void Clear()
    {
        base.Clear();
    }

    public void Apply(QuickMatch.Record record)
    {
        int win = record.win;
        int lose = record.lose;
        int draw = record.draw;
        int sum = win + lose + draw;
        // Draws are left out, so 6 wins, 2 losses and 3 draws give 6/8 = 0.75, shown as "75%";
        // zero wins short-circuits to 0, so 0/0 never occurs.
        float winRate = (0 == win) ? 0f : (float)win / (float)(win + lose);

        UIUtil.SetText(txtWLD,		Manage.Utility.GetStringFormat(929121, sum, win, draw, lose));
        UIUtil.SetText(txtWinRate,	winRate.ToString("0%"));

        if (null != imageWinRateGauge)
        {
            imageWinRateGauge.fillAmount = winRate;
        }
    }
}
