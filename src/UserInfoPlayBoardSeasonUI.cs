/*
 * Fills a season card from UserInfoBoxUI.SetInfo.Season data. The outer Apply uses seasonSeries to
 * decide whether the detail group or the default text shows, and only then passes the same info to
 * ActiveGroup.Apply. That nested Apply resets the scroll, loads the grade icon and fills the
 * round, rank, record and win-rate widgets. The table row for seasonLevel supplies both the icon
 * name and the game count in the round text.
 */
using Manage;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.U2D;

public class UserInfoPlayBoardSeasonUI : UIBase
{
    [System.Serializable]
    public class ActiveGroup
    {
        [SerializeField]	GameObject	root;
        [SerializeField]    ScrollRect  scroll;
        [SerializeField]	Image   	imgGrade;
        [SerializeField]	Text		txtRound;			// 회차
        [SerializeField]	Text		txtRank;			// 현재 순위
        [SerializeField]	Text		txtWLD;				// 승 무 패 셋팅
        [SerializeField]	Text		txtWinRate;			// 승률
        [SerializeField]	Slider		winRateGauge;       // 승률 게이지

        public void SetActive(bool active)
        {
            UIUtil.SetActive(root, active);
        }

        public void Apply(UserInfoBoxUI.SetInfo.Season info)
        {
            // Resetting the content position first makes every refill start scrolled to the top.
            Reposition();

            int rank    = info.rank;
            int win		= info.win;
            int lose	= info.lose;
            int draw	= info.draw;
            int sum		= win + lose + draw;
            float winRate = (0 == win) ? 0f : (float)win / (float)(win + lose);

            // The row is looked up once and read both for the icon name and for the round text's
            // game count.
            SeasonSettingDifficult findData = SeasonSettingDifficultTBL.GetData(info.seasonLevel);
            if (null != imgGrade)
            {
                SpriteAtlas atlas = Singleton<AssetManager>.Inst.LoadAssetRes<SpriteAtlas>(RESOURCE_TYPE.UI, "UIAtlas", string.Empty, "SeasonLevelIcon");
                UIUtil.SetImageWithAtlas(imgGrade, atlas, findData.iconRescName);
            }

            UIUtil.SetText(txtRound,    Manage.Utility.GetStringFormat(929166, MyClub.Utility.GetSeriesName(info.seriesType), info.roundNumber, findData.gameCount));
            // With no games played (sum 0), a fixed string replaces the formatted rank number.
            UIUtil.SetText(txtRank,		(0 >= sum) ? Manage.Utility.GetString(929147) : Manage.Utility.GetStringFormat(929118, rank));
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
                scroll.content.anchoredPosition = Vector2.zero;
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

    public void Apply(UserInfoBoxUI.SetInfo.Season info)
    {
        // A seasonSeries of 0 or less counts as no season: the group hides and txtDefault shows.
        bool active = 0 < info.seasonSeries;

        activeGroup.SetActive(active);
        UIUtil.SetActive(txtDefault, !active);

        if(active)
        {
            activeGroup.Apply(info);
        }
    }
}
