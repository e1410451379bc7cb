/*
 * Builds the display data for the match start panel. It loads a MatchStartUI under go_Root once,
 * then Apply fills a SetInfo with section titles, grade emblems and rank and win-point lines for
 * both teams and hands it on together with the data manager. The panel's start callback is relayed
 * to onMatchStart.
 */
using System;
using UnityEngine;

public class MyClubVersusMatchStartSceneUI : UIBase 
{
	[SerializeField]
	GameObject go_Root;

	public Action onMatchStart;

	MatchStartUI matchStartUI;

	//------------------------------------------//
	public override void Init()
	{
		base.Init();

		if(null == matchStartUI)	matchStartUI = MatchStartUI.Load(go_Root);
		if(null != matchStartUI)	matchStartUI.Init();
	}

	public void Apply(Match.DataManager dataMgr, MyClub.VersusMatchInfo matchInfo)
	{
		if(null != matchStartUI)
		{
			// For placement matches the rank and win-point lines become a single space instead of
			// formatted text, but the grade emblems are still shown.
			bool bPlacement = Singleton<MyClubManager>.Inst.placementMatch.IsPlacementMatch();

			MatchStartUI.SetInfo info = matchStartUI.GetSetInfo();
			UnityEngine.U2D.SpriteAtlas atlas = MyClub.Utility.GetMyClubAtlas();

			// 우리팀,상대팀 반대로 보여야함!!
			info.topDataTitle	= Manage.Utility.GetString(930278);
			info.botDataTitle	= Manage.Utility.GetString(930279);
			
			// Each emblem falls back to null when the club atlas cannot be loaded.
			info.awayEmblem		= null != atlas ? atlas.GetSprite(MyClub.Utility.GetVersusGradeIcon((int)matchInfo.versusType, matchInfo.awayTeam.rank.grade)) : null;
			info.awayTopData	= !bPlacement ? Manage.Utility.GetStringFormat(930274, Manage.Utility.GetMoneyText(matchInfo.awayTeam.rank.rank)) : " ";
			info.awayBotData	= !bPlacement ? Manage.Utility.GetStringFormat(930275, Manage.Utility.GetMoneyText(matchInfo.awayTeam.rank.winPoint)) : " ";

			info.homeEmblem		= null != atlas ? atlas.GetSprite(MyClub.Utility.GetVersusGradeIcon((int)matchInfo.versusType, matchInfo.homeTeam.rank.grade)) : null;
			info.homeTopData	= !bPlacement ? Manage.Utility.GetStringFormat(930274, Manage.Utility.GetMoneyText(matchInfo.homeTeam.rank.rank)) : " ";
			info.homeBotData	= !bPlacement ? Manage.Utility.GetStringFormat(930275, Manage.Utility.GetMoneyText(matchInfo.homeTeam.rank.winPoint)) : " ";

			info.isPlacement	= bPlacement;
			info.versusType		= matchInfo.versusType;
			info.onMatchStart	= OnMatchStart;

			matchStartUI.Apply(dataMgr, info);
		}
	}

	void OnMatchStart()
	{
		if(onMatchStart != null)
			onMatchStart();
	}
}
