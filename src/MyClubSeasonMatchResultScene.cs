/*
 * Match result sub-scene. Enter refreshes the award players, shows the result UI and wires its OK
 * and training callbacks, and sets up the top bar without a back button or user info. It then
 * moves the schedule to the next round. OK leads to the season finish after a series or season
 * result and back to the match main scene otherwise.
 */
using Net;
using LeagueSeason;

public class MyClubSeasonMatchResultScene : MyClubSubScene
{
    public MyClubSeasonMatchResultSceneUI subSceneUI { get; private set; }

	private Match.GameManager gameMgr { get { return Match.Instance.gameMgr; } }

	public MyClubSeasonMatchResultScene(MyClubScene root, Type type, bool bRootScene, bool bBackScene) : base(root, type, bRootScene, bBackScene) { }

	public override void Enter()
	{
		base.Enter();
		seasonMgr.scheduleMgr.RefreshAwardPlayers(false);
		sceneUI.SetActiveAll(false);
		subSceneUI = sceneUI.ActiveSubSceneUI<MyClubSeasonMatchResultSceneUI>(MyClubSceneUI.UIType.SeasonMatchResult);
		if (null != subSceneUI)
		{
			subSceneUI.Apply();
			subSceneUI.onClickOk = OnNextMatch;
			subSceneUI.onMoveTraining = OnOpenPlayerDetail;
		}
		MainTopUI.Active(932001);
		MainTopUI.HideBackButton();
        MainTopUI.DisableUserInfo();

		// This runs after Apply, so the result UI reads the user's match before the schedule moves
		// on.
		seasonMgr.scheduleMgr.OnNextRound(true);
	}
	public override void Exit()
	{
		if (null != subSceneUI)
		{
			subSceneUI = null;
		}
		if (null != sceneUI)
		{
			sceneUI.InactiveSubSceneUI<MyClubSeasonMatchResultSceneUI>(MyClubSceneUI.UIType.SeasonMatchResult);
		}
        // Exit closes the experience box that the result UI opened.
        MatchExpBoxUI.Close();

        MissionGuideUI.Active();
		base.Exit();
	}
	public override bool Back()
	{
		// Back is consumed so the player cannot leave the result screen that way.
		return true;
	}

    // ※ 시즌 액션들 모음 _s
    public void Refresh()
    {
    }

    void OnOpenPlayerDetail(PlayerBase playerBase)
    {
        // The shared static set info is filled in place and opened on the training tab for the
        // tapped player.
        PlayerDetailBoxUI.SetInfo setInfo = PlayerDetailBoxUI.setInfo;
        setInfo.isMyPlayer = true;
        setInfo.teamTID = myClubMgr.teamTID;
        setInfo.pBase = playerBase;
        setInfo.currType = PlayerDetailBoxUI.UIType.Training;
        PlayerDetailBoxUI.Open(setInfo);
    }

    // "Institution_Confirm" 눌렀을때
    private void OnNextMatch()
    {
		ScheduleManager scheduleMgr = seasonMgr.scheduleMgr;
		switch(scheduleMgr.seriesType)
		{
            case SeriesType.SeriesResult:
            case SeriesType.SeasonResult:
                scene.ChangeSubScene(Type.SeasonFinish, false);
                break;
		    default:
		        scene.ChangeSubScene(Type.SeasonMatchMain, false);
		        break;
		}
	}
    // ※ 시즌 액션들 모음 _e
}
