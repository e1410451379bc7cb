/*
 * Result panel. Init creates the MatchResultUI child once under go_RootResult, using the prefab.
 * Apply fills the child with the user's match result, account names and emblem IDs. It then opens
 * the in-game mission box followed by the experience box, or the experience box alone. Clear
 * releases the child, and Shuts defers to it.
 */
using System;
using UnityEngine;

using Match;

using LeagueSeason;

public class MyClubSeasonMatchResultSceneUI : UIBase
{
    [SerializeField] private GameObject go_RootResult;
    [SerializeField] MatchResultUI go_Prefab;
    private MatchResultUI uiMatchResult;

	private bool isVaild { get { return (null != uiMatchResult); } }
    private MyClub.Season seasonMgr { get { return Singleton<MyClubManager>.Inst.season; } }

    public Action onClickOk;
    public Action<PlayerBase> onMoveTraining;

    public override void Init()
    {
        base.Init();
        // The isVaild guard makes a repeated Init reuse the existing child instead of creating
        // another one.
        if (null != go_RootResult && false == isVaild)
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
        return (null != uiMatchResult) ? uiMatchResult.Shuts() : false;
    }
	public void Apply()
	{
		if (null != uiMatchResult)
		{
		    var match = Singleton<MyClubManager>.Inst.season.scheduleMgr.GetUserMatchPlay();
			var result = null == match ? null : match.matchResult;
			// Each side shows the account name only if it is the user's team, and "COM" otherwise.
			// For example, when the user is home, away gets "COM" and home gets the account name.
			// With no match, both sides get "COM" and both emblem IDs are 0.
			var accountName = (null == match || !match.awayTeam.isUserTeam) ? "COM" : Singleton<UserInfo>.Inst.accountName;
			var homeAccountName = (null == match || !match.homeTeam.isUserTeam) ? "COM" : Singleton<UserInfo>.Inst.accountName;
            var awayTeamTID = null == match ? 0 : match.awayTeam.userEmblemTID;
            var homeTeamTID = null == match ? 0 : match.homeTeam.userEmblemTID;

            // matchResult
			uiMatchResult.SetResult(result, accountName, homeAccountName, awayTeamTID, homeTeamTID);
		}

		// The mission box appears only for games that use missions and began in Play mode. The
		// experience box opens from its close callback, so the two boxes come one after the other.
		if(seasonMgr.scheduleMgr.matchDataMgr.gameMission.isUseMission && seasonMgr.scheduleMgr.matchDataMgr.playTypeBegin == Match.PlayType.Play)
        {   
            Singleton<MyClubManager>.Inst.season.scheduleMgr.matchDataMgr.UpdateInGameMission(null, true);
            MatchMissonGamePlayBoxUI.Open(Singleton<MyClubManager>.Inst.season.scheduleMgr.matchDataMgr.gameMission, ()=>{
                MatchExpBoxUI.Open(seasonMgr.gameReward, OnMoveTraining);
            });
        }
        else
        {
            MatchExpBoxUI.Open(seasonMgr.gameReward, OnMoveTraining);
        }

        // The season reward text is added only once gameCount is above maxGameCount, for example
        // 11 games against a maximum of 10.
        if (seasonMgr.maxGameCount < seasonMgr.gameCount)
        {
            MatchExpBoxUI.SetSeasonRewardText();
        }
	}

    /// <summary>
    /// Forwards the player picked in the experience box to the scene's training handler.
    /// </summary>
    void OnMoveTraining(PlayerBase playerBase)
    {
        if (onMoveTraining != null)
            onMoveTraining(playerBase);
    }

	public void OnClickOk()
	{
        AppSound.PlayUISound(UIEffectSound.Ok);
        if (onClickOk != null)
            onClickOk();
	}
}
