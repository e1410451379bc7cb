/*
 * Fills the league summary panel from one league record. It draws the grade icon and name from the
 * difficulty-table row for the league level, one toggle per difficulty level up to the table's
 * maximum, and the rank, game totals and win-rate texts.
 */
using Manage;
using UnityEngine;
using UnityEngine.U2D;
using UnityEngine.UI;

public class UserInfoPlayBoardLeagueInfoUI : UIBase
{
	[SerializeField]
	private Image		imgGrade;
	[SerializeField]
	private Text		txtGrade;
	[SerializeField]
	private Toggle[]	toggle_Levels;
	[SerializeField]
	private Text 		txtRank;
	[SerializeField]
	private Text 		txtWLD;
	[SerializeField]
	private Text 		txtWinRate;

	public override void Init()
	{
		base.Init();
	}

	public override void Clear()
	{
		base.Clear();
	}

	public void Apply(UserInfoBoxUI.SetInfo.League info)
	{
		int rank = info.rank;
		int win = info.win;
		int lose = info.lose;
		int draw = info.draw;

		int game = win + lose + draw;
		// Win rate ignores draws. For example, 6 wins, 2 losses and 4 draws give 6/8, shown as 75%
		// by the "0%" format; with no wins it is 0.
		float winRate = win != 0 ? (float)win / (float)(win + lose) : 0.0f;

		var leagueData = LeagueSettingDifficultTBL.GetData(info.leagueLevel);

		if (imgGrade != null)
		{
			var atlas = Singleton<AssetManager>.Inst.LoadAssetRes<SpriteAtlas>(RESOURCE_TYPE.UI, "UIAtlas", string.Empty, "LeagueLevelIcon");
			UIUtil.SetImageWithAtlas(imgGrade, atlas, leagueData.difficultIconName);
		}

		if (toggle_Levels != null)
		{
			for( int i = 0; i < toggle_Levels.Length; i++ )
			{
				// Toggles at or past maxLevel are hidden, and those below the league's difficulty
				// are on; for example, difficulty 3 lights the first three.
				UIUtil.SetActive(toggle_Levels[i], i < LeagueSettingDifficultTBL.maxLevel);
				if (i < LeagueSettingDifficultTBL.maxLevel)
				{
					toggle_Levels[i].isOn = i < leagueData.difficult ? true : false;
				}
			}
		}

		UIUtil.SetText(txtGrade, leagueData.difficultName);
		UIUtil.SetText(txtRank, Utility.GetStringFormat(929118, rank));
		UIUtil.SetText(txtWLD, Utility.GetStringFormat(929121, game, win, draw, lose));
		UIUtil.SetText(txtWinRate, winRate.ToString("0%"));
	}
}
