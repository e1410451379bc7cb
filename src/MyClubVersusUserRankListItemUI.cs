/*
 * Renders one team row for rank lists and for recent match records. The rank form, the first
 * Apply, shows name, win points, a rank badge or rank text, emblem, reward item and an alternating
 * background. The recent-record form, the second Apply, shows name, team logo, rank, gained or
 * lost points and a result icon. The team is kept in teamInfo so the lineup button can report it
 * through onClickLineup.
 */
using System;
using MyClub;
using UnityEngine;
using UnityEngine.U2D;
using UnityEngine.UI;
using Unit;

public class MyClubVersusUserRankListItemUI : UIBase
{
	[SerializeField]
	ColorSetter colorSetter_Bg;

	[SerializeField]
	ColorSetter[] colorSetter_Lines;

	[SerializeField]
	Text text_Rank;

	[SerializeField]
	Text text_Name;

	[SerializeField]
	Text text_Point;

	[SerializeField]
	Text text_GetPoint;

	[SerializeField]
	Image image_Rank;

	[SerializeField]
	Image image_TeamLogo;

	[SerializeField]
	Image image_Emblem;

	[SerializeField]
	Image image_Result;

	[SerializeField]
	UnitItemUI uiReward;

    VersusMatchTeam teamInfo;
	public Action<VersusMatchTeam> onClickLineup; 
    //---------------------------------------------//
    public void Apply(int idx, int versusType, int rankType, VersusMatchTeam teamInfo)
	{
        this.teamInfo = teamInfo;
        SetTeamInfo(rankType);
		SetRank();
		SetEmblem();
		SetReward(versusType, rankType, teamInfo.rank.rank);
		SetColorBg(idx);
	}

	public void Apply(VersusRecentRecord recentTeamInfo)
	{
		// Recent rows always format points as rank type 1 and leave the reward, emblem and
		// background untouched.
		teamInfo = recentTeamInfo.teamInfo.team;

        SetTeamInfo(1);
		SetTeamLogo();
		SetRank();
		SetGetPoint(recentTeamInfo);
		SetResult(recentTeamInfo.teamInfo.result);
	}

    // 타이틀에서는 승점 보고있는데, 팀랭킹에서는 정상적으로 안보여지더라, 그래서 로컬 변수 추가
    void SetTeamInfo(int rankType)
	{
		UIUtil.SetText(text_Name, teamInfo.name);
		UIUtil.SetText(text_Point, GetPointDesc(rankType, teamInfo.rank.winPoint));
	}

	void SetRank()
	{
		UIUtil.SetActive(image_Rank, true);
		UIUtil.SetActive(text_Rank, false);

		// Ranks 1 to 3 get a badge sprite; any other rank, including 0, hides the badge and shows
		// formatted rank text instead.
		switch(teamInfo.rank.rank)
		{
			case  1:	UIUtil.SetImage(image_Rank, Utility.GetMyClubAtlas(), "MC_BADGE_001"); break;
			case  2:	UIUtil.SetImage(image_Rank, Utility.GetMyClubAtlas(), "MC_BADGE_002"); break;
			case  3:	UIUtil.SetImage(image_Rank, Utility.GetMyClubAtlas(), "MC_BADGE_003"); break;
			default:	
                UIUtil.SetActive(image_Rank, false);
                UIUtil.SetActive(text_Rank, true);
                UIUtil.SetText(text_Rank, Manage.Utility.GetStringFormat(930295, teamInfo.rank.rank)); break;
		}
	}

	void SetEmblem()
	{
		UIUtil.SetImage(image_Emblem, Manage.Emblem.Utility.GetUserEmblem(teamInfo.emblem));
	}
	
	void SetTeamLogo()
	{
		TeamResourceData data = TeamResourceTBL.GetData(teamInfo.teamTID);

		if(data == null)
		{
			UIUtil.SetActive(image_TeamLogo, false);
			return;
		}
		
		UIUtil.SetActive(image_TeamLogo, true);
		UIUtil.SetImage(image_TeamLogo, Manage.Utility.GetAtlasTeamMark64(), data.emblem_64);
	}

	void SetReward(int versusType, int rankType, int point)
	{		
		MyClubVersusWeeklyResultRankData data = MyClubVersusWeeklyResultRankTBL.GetData(versusType, rankType, point);
		
		if(data != null)
		{
			// The reward is hidden when the table has no row, when uiReward is unassigned, or when
			// the row has no item or an item id of 0.
			UIUtil.SetActive(uiReward, true);

			if(uiReward == null || data.item == null  || data.item.itemTID  == 0)
			{
				UIUtil.SetActive(uiReward, false);
				return;
			}

			uiReward.Apply(data.item.itemTID, data.item.itemCount, UnitItemUI.NameType.NAMELINEXCOUNT);
		}
		else
		{
			UIUtil.SetActive(uiReward, false);
		}
	}

	void SetResult(int result)
	{
		string	strSpriteIndex	= string.Empty;

		// Results 0, 1 and 2 map to sprites; any other value leaves the sprite name empty, while
		// the image stays active whenever the atlas loads.
		switch(result)
		{
		case 0:		strSpriteIndex = "S_IMG_010";	break;
		case 1:		strSpriteIndex = "S_IMG_011";	break;
		case 2:		strSpriteIndex = "S_IMG_025";	break;
		}

		SpriteAtlas atlas = Singleton<AssetManager>.Inst.LoadAssetRes<SpriteAtlas>(RESOURCE_TYPE.UI, "UIAtlas", string.Empty, "QuickMatch");
		if( null != atlas )
		{
			UIUtil.SetActive(image_Result, true);
			UIUtil.SetImage(image_Result, atlas, strSpriteIndex);
		}
		else
		{
			UIUtil.SetActive(image_Result, false);
		}
	}


	void SetGetPoint(VersusRecentRecord recentTeamInfo)
	{
		// Result 1 uses one format and every other result uses the other, both showing the
		// absolute value; a getPoint of -15 shows 15.
		UIUtil.SetText(text_GetPoint, recentTeamInfo.teamInfo.result == 1 ? Manage.Utility.GetStringFormat(930315, Mathf.Abs(recentTeamInfo.teamInfo.team.getPoint)) 
			: Manage.Utility.GetStringFormat(930314, Mathf.Abs(recentTeamInfo.teamInfo.team.getPoint)));
	}

	void SetColorBg(int idx)
	{
		if(null != colorSetter_Bg)
		{
			// Even indexes use Custom0 and odd indexes use Custom1 on the background and on every
			// line, which alternates row colors; the line colors change only when colorSetter_Bg
			// is assigned.
			if(0 == idx % 2)
			{
				colorSetter_Bg.SetColor(ColorSetter.State.Custom0);
				
				foreach(var ui in colorSetter_Lines)
					ui.SetColor(ColorSetter.State.Custom0);
			}
			else
			{
				colorSetter_Bg.SetColor(ColorSetter.State.Custom1);
				
				foreach(var ui in colorSetter_Lines)
					ui.SetColor(ColorSetter.State.Custom1);
			}
		}
	}

	string GetPointDesc(int rankType, int point)
	{
		switch(rankType)
		{
			case 1: return Manage.Utility.GetStringFormat(930298, Manage.Utility.GetMoneyText(point));		// 명예의 전당
			case 2: return Manage.Utility.GetStringFormat(930623, Manage.Utility.GetMoneyText(point));		// 주간 최고 기록
			case 3: return Manage.Utility.GetStringFormat(930624, Manage.Utility.GetMoneyText(point));		// 주간 전적
			// Rank types 3 and 4 share one format, and any type outside 1 to 4 gives an empty
			// string.
			case 4: return Manage.Utility.GetStringFormat(930624, Manage.Utility.GetMoneyText(point));		// 주간 전적 - 히스토리
		}

		return string.Empty;
	}

	public void OnClickLineup()
	{
		if(onClickLineup != null)
			onClickLineup(teamInfo);
	}
}
