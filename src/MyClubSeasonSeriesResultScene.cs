/*
 * Drives the series-result sub-scene. Enter hides every UI, shows and fills the result UI, then
 * hooks its two callbacks. The next callback advances the season according to the current series
 * type. The detail callback opens the result box on the requested page, with isPostSeason set from
 * whether the pennant race is running. Exit drops the UI reference and deactivates it before the
 * base exit.
 */
using UnityEngine;

//---------------------------------------------------------------------
//  Class : MyClubSeasonSeriesResultScene
//---------------------------------------------------------------------
public class MyClubSeasonSeriesResultScene : MyClubSubScene
{
	public MyClubSeasonSeriesResultScene(MyClubScene root, MyClubSubScene.Type type, bool bRootScene, bool bBackScene)
			: base(root, type, bRootScene, bBackScene)
	{
	}

	public MyClubSeasonSeriesResultSceneUI subSceneUI { get; private set; }

	public override void Enter()
	{
		base.Enter();

		// Everything is hidden first so the result UI is the only active one.
		sceneUI.SetActiveAll(false, null);

		subSceneUI = sceneUI.ActiveSubSceneUI<MyClubSeasonSeriesResultSceneUI>(MyClubSceneUI.UIType.SeasonSeriesResult, true);
		if (null != subSceneUI)
		{
			subSceneUI.Apply();
			subSceneUI.onNextSeries = OnNextSeires;
			subSceneUI.onViewResult = OnDetailReward;
		}
	}

	public override void Exit()
	{
		if (null != subSceneUI)
		{
			subSceneUI = null;
		}

		if (null != sceneUI)
		{
			sceneUI.InactiveSubSceneUI<MyClubSeasonSeriesResultSceneUI>(MyClubSceneUI.UIType.SeasonSeriesResult);
		}

		base.Exit();
	}

	public override bool Back()
	{
		return base.Back();
	}

	private void OnNextSeires()
	{
		LeagueSeason.ScheduleManager scheduleMgr = myClubMgr.season.scheduleMgr;

		// Series types other than these three do nothing when next is pressed.
		switch(scheduleMgr.seriesType)
		{
		case LeagueSeason.SeriesType.PennantResult:
			LeagueSeason.NextRound nextRound = scheduleMgr.OnNextRound(true);
			scene.ChangeSeasonScene(nextRound);
			break;
		case LeagueSeason.SeriesType.SeriesResult:
			// A wrong next series is logged, and the editor is paused by Debug.Break, but the flow
			// still continues to the season result.
			if(scheduleMgr.scheduleInfo.nextSeriesType != LeagueSeason.SeriesType.SeasonResult)
			{
				Debug.LogErrorFormat("!!!--ERROR--!!! : {0}", scheduleMgr.scheduleInfo.nextSeriesType);
				Debug.Break();
			}

			myClubMgr.season.OnSeasonState(LeagueSeason.ProgressState.Result);
			// The schedule is reset to SeasonResult before the sub-scene changes, so the new scene
			// sees that state.
			scheduleMgr.Reset(LeagueSeason.SeriesType.SeasonResult, 0, LeagueSeason.MatchState.Waiting);
			scene.ChangeSubScene(MyClubSubScene.Type.SeasonResult, false);
			break;
		case LeagueSeason.SeriesType.SeasonResult:
			MyClubSeasonResultBoxUI.Close();
			myClubMgr.season.OnSeasonState(LeagueSeason.ProgressState.End);
			sceneProtocol.OnSend_R_SEASON_END();
			break;
		}
	}

	private void OnDetailReward(SeasonSeriesResultBoxUI.PageUI pageType)
	{
		SeasonSeriesResultBoxUI.SetInfo seasonSeriesInfo = SeasonSeriesResultBoxUI.GetSetInfo();
		// If the box cannot provide its set-info, no detail box opens.
		if (null == seasonSeriesInfo)
		{
			return;
		}
		seasonSeriesInfo.isPostSeason = (false == seasonMgr.scheduleMgr.isPennantRace);
		seasonSeriesInfo.curPage = pageType;

		SeasonSeriesResultBoxUI.Open(seasonSeriesInfo);
	}
}
