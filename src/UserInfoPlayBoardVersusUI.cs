/*
 * Shows a versus-mode ranking card from a VersusInfo. The outer Apply treats a positive current
 * rank as an active entry and switches between the detail group and the default text; only an
 * active entry fills the group. ActiveGroup.Apply resets the scroll, sets the grade icon, and
 * writes the point, rank, win-draw-lose and win-rate text plus a slider gauge.
 */
using MyClub;
using UnityEngine;
using UnityEngine.UI;

public class UserInfoPlayBoardVersusUI : UIBase
{
    [System.Serializable]
    public class ActiveGroup
    {
        [SerializeField]	GameObject	root;
        [SerializeField]    ScrollRect  scroll;
        [SerializeField]	Image   	imgGrade;
        [SerializeField]	Text		txtPoint;			// 누적 점수
        [SerializeField]	Text		txtRank;			// 현재 순위
        [SerializeField]	Text		txtWLD;				// 승 무 패 셋팅
        [SerializeField]	Text		txtWinRate;			// 승률
        [SerializeField]	Slider		winRateGauge;       // 승률 게이지

        public void SetActive(bool active)
        {
            UIUtil.SetActive(root, active);
        }

        public void Apply(VersusInfo info)
        {
            Reposition();

            int rank    = info.curRank.rank;
            int point   = info.curRank.winPoint;
            int win		= info.record.winCount;
            int lose	= info.record.loseCount;
            int draw	= info.record.drawCount;
            int sum		= win + lose + draw;
            // Win rate ignores draws: 3 wins and 1 loss give 0.75. Zero wins yields 0 without
            // dividing.
            float winRate = (0 == win) ? 0f : (float)win / (float)(win + lose);

            MyClub.Utility.SetVersusGradeIcon(info, imgGrade);

            // The placeholder string appears only when both point and rank are zero; a zero point
            // with a nonzero rank still prints the formatted 0.
            if (0 == point && 0 == rank)
            {
                UIUtil.SetText(txtPoint, Manage.Utility.GetString(929146));
            }
            else
            {
                UIUtil.SetText(txtPoint, Manage.Utility.GetStringFormat(929116, point));
            }

            if (0 == rank)
            {
                UIUtil.SetText(txtRank, Manage.Utility.GetString(929147));
            }
            else
            {
                UIUtil.SetText(txtRank, Manage.Utility.GetStringFormat(929118, rank));
            }

            // Format 929121 takes its arguments in the order total, win, draw, lose.
            UIUtil.SetText(txtWLD,		Manage.Utility.GetStringFormat(929121, sum, win, draw, lose));
            UIUtil.SetText(txtWinRate,	winRate.ToString("0%"));

            if (null != winRateGauge)
            {
                winRateGauge.value = winRate;
            }
        }

        public void Reposition()
        {
            if (null != scroll)
            {
                // The content is moved back to the origin through localPosition only when this
                // lookup finds a RectTransform.
                var componet = scroll.content.GetComponentInChildren<RectTransform>();
                if(null != componet)
                {
                    scroll.content.localPosition = Vector2.zero;
                }
            }
        }
    }

    [SerializeField]	ActiveGroup activeGroup;
    [SerializeField]	Text		txtDefault;

    public override void Init()
    {
        base.Init();
    }

    public override void Clear()
    {
        base.Clear();
    }

    public void Apply(VersusInfo info)
    {
        // A rank of 0 or less hides the group and shows txtDefault instead.
        bool active = 0 < info.curRank.rank;

        activeGroup.SetActive(active);
        UIUtil.SetActive(txtDefault, !active);

        if(active)
        {
            activeGroup.Apply(info);
        }
    }
}
