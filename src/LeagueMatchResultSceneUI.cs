/*
 * Hosts a MatchResultUI built from a prefab under a root object and feeds it the user's current
 * match. Init builds that child only when none exists. Clear drops it, so the next Init builds a
 * new one. Apply and Shuts both depend on the child being present.
 */
using UnityEngine;
using UnityEngine.UI;

using System;

using League;

using Unit;

/// <summary>
/// 리그 - 경기 결과..
/// </summary>
public class LeagueMatchResultSceneUI : UIBase
{
	[SerializeField] GameObject go_RootResult;
	[SerializeField] MatchResultUI go_Prefab;
	MatchResultUI uiMatchResult;

	public System.Action onClickOk;

	bool isVaild { get { return null != uiMatchResult; } }

	public override void Init()
	{
		base.Init();

		if (null != go_RootResult && !isVaild)
		{
			uiMatchResult = MakeUI<MatchResultUI>(go_RootResult, new UIResc("Match", "MatchResultUI", go_Prefab));
		}

		if (null != uiMatchResult)
		{
			uiMatchResult.Init();
		}
	}

	public override void Clear()
	{
		if (null != uiMatchResult)
		{
			uiMatchResult.Clear();
			uiMatchResult = null;
		}

		base.Clear();
	}

	public override bool Shuts()
	{
		// Without the child this reports false.
		return (null != uiMatchResult && uiMatchResult.Shuts());
	}

	public void Apply()
	{
		if (null != uiMatchResult)
		{
			var match = Singleton<LeagueManager>.Inst.scheduleMgr.GetUserMatchPlay();
			var result = (null != match) ? match.matchResult : null;

			// Each side shows the account name when it is the user's team and "COM" otherwise;
			// with no user match, both names are "COM", both emblems are 0 and the result is null.
			var awayTeamName = (null != match && match.awayTeam.isUserTeam) ? Singleton<UserInfo>.Inst.accountName : "COM";
			var homeTeamName = (null != match && match.homeTeam.isUserTeam) ? Singleton<UserInfo>.Inst.accountName : "COM";

			var awayTeamEmblem = (null != match) ? match.awayTeam.userEmblemTID : 0;
			var homeTeamEmblem = (null != match) ? match.homeTeam.userEmblemTID : 0;

			uiMatchResult.SetResult(result, awayTeamName, homeTeamName, awayTeamEmblem, homeTeamEmblem);
		}
	}

	public void OnClickOk()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);

		if (null != onClickOk)
		{
			onClickOk();
		}
	}
}
