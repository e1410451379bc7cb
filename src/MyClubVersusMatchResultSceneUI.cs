/*
 * Wraps one MatchResultUI built under go_RootResult and forwards Init, Clear, Shuts and Apply to
 * it. The OK click plays a sound and is then relayed to the owning scene through onClickOk.
 */
using System;
using UnityEngine;
using Unit;

public class MyClubVersusMatchResultSceneUI : UIBase 
{
	[SerializeField]
	GameObject go_RootResult;

	[SerializeField]
	MatchResultUI go_Prefab;
	MatchResultUI uiMatchResult;

	public Action onClickOk;

	bool isVaild { get { return null != uiMatchResult ? true : false; } }
	
	public override void Init()
	{
		base.Init();

		// The isVaild check stops repeated Init calls from building a second result view, and
		// Clear nulls the view so the next Init rebuilds it.
		if( null != go_RootResult && !isVaild )
			uiMatchResult = UIBase.MakeUI<MatchResultUI>(go_RootResult, new UIResc("Match", "MatchResultUI", go_Prefab));

		if( null != uiMatchResult ) 
			uiMatchResult.Init();
	}

	public override void Clear()
	{
		if( null != uiMatchResult ) 
		{
			uiMatchResult.Clear();
			uiMatchResult = null;
		}

		base.Clear();
	}

	public override bool Shuts()
	{
		if( null != uiMatchResult ) 
			return uiMatchResult.Shuts();

		return false;
	}

	public void Apply()
	{
		if( null != uiMatchResult )
			uiMatchResult.SetResult(GameData.matchDataMgr);
	}

	public void OnClickOk()
	{
		AppSound.PlayUISound( UIEffectSound.Ok );

		if(onClickOk != null)
			onClickOk();
	}
}
