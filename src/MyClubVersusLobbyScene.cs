using UnityEngine;

/// <summary>
/// The club's versus lobby (action or highlight, by its page type): it asks for the lobby's info,
/// shows the grade and rank, and from "ready" continues an unfinished match, opens a placement
/// match, or joins the match queue; while queued it asks again (extends the search) at each wait.
/// </summary>
public class MyClubVersusLobbyScene : MyClubSubScene, IScene
{
	/// <summary>Seconds between queue asks while no match is found.</summary>
	const float Q_WAIT_TIME = 5f;

	public MyClubVersusLobbyScene(MyClubScene _scene, Type _type, bool bRootScene, bool bBackScene) : base(_scene, _type, bRootScene, bBackScene)
	{
	}

	public MyClubVersusInfoUI subSceneUI { get; private set; }

	public MyClub.VersusInfo versusInfo { get { return Type.VersusAction == type ? myClubMgr.versus.action : myClubMgr.versus.highlight; } }

	bool isSendQ;		// joined, waiting for a match
	bool isQStart;		// the match making screen is up
	float qTime;

	bool isPlacement
	{
		get { return myClubMgr.placementMatchRec.GetCurrRound(versusInfo.type) < MyClubCommonDefineTBL.GetData(MyClubCommonDefineData.VERSUS_PLACEMENT_MATCH_MAX_COUNT); }
	}

	public override void Enter()
	{
		base.Enter();
		subSceneUI = sceneUI.ActiveSubSceneUI<MyClubVersusInfoUI>(MyClubSceneUI.UIType.VersusLobby);
		if (null != subSceneUI)
		{
			subSceneUI.onClickReady = OnClickReady;
			subSceneUI.onClickRank = OnClickRank;
			subSceneUI.onClickRecord = OnClickRecord;
		}
		MainTopUI.Active(930172);
		ResetQTime();
		SetSendQ(false);
		ResetQStart();
		sceneProtocol.OnSend_R_VERSUS_LOBBY_INFO((byte)versusInfo.type);
	}

	public override void Execute()
	{
		base.Execute();
		if (!isSendQ)
			return;
		qTime += Time.deltaTime;
		if (qTime < Q_WAIT_TIME)
			return;

		ResetQTime();
		SetSendQ(false);
		versusInfo.AddQCount(1);
		if (versusInfo.isAction)
			sceneProtocol.OnSend_R_VERSUS_ACTION_Q_EXTEND();
		else
			sceneProtocol.OnSend_R_VERSUS_HIGHLIGHT_Q_JOIN((byte)versusInfo.qCount);
	}

	public override void Exit()
	{
		if (isQStart)
			sceneProtocol.OnSend_R_VERSUS_Q_CANCEL(versusInfo.type);
		if (null != subSceneUI)
		{
			sceneUI.InactiveSubSceneUI<MyClubVersusInfoUI>(MyClubSceneUI.UIType.VersusLobby);
			subSceneUI = null;
		}
		SetSendQ(false);
		ResetQStart();
		base.Exit();
	}

	public override bool Back()
	{
		scene.ChangeSubScene(Type.PlaySelect);
		return true;
	}

	public void Apply()
	{
		if (null != subSceneUI)
			subSceneUI.Apply(versusInfo, isPlacement);
	}

	public void SetSendQ(bool bSend)
	{
		isSendQ = bSend;
	}

	public void ResetQTime()
	{
		qTime = 0f;
	}

	public void ResetQStart()
	{
		isQStart = false;
	}

	void OnClickReady(int versusType, int inning, bool isContinue)
	{
		if (isContinue)
		{
			if (versusInfo.isAction)
				sceneProtocol.OnSend_R_VERSUS_ACTION_Q_MATCH_CONTINUE();
			else
				sceneProtocol.OnSend_R_VERSUS_HIGHLIGHT_MATCH_CONTINUE();
			return;
		}

		if (isPlacement)
		{
			MyClubVersusPlacementMatchBoxUI.Open(() =>
			{
				if (myClubMgr.placementMatch.SetPlacementMatch(versusInfo))
					scene.ChangeSubScene(Type.VersusMatchStart);
			});
			return;
		}

		// a match of the queue is no placement match (the one played before keeps its flag until now)
		myClubMgr.placementMatch.Reset();
		versusInfo.ResetQCount();
		isQStart = true;
		MyClubVersusMatchMakingUI.Open(OnClickCancel, versusInfo);
		if (versusInfo.isAction)
			sceneProtocol.OnSend_R_VERSUS_ACTION_Q_JOIN((byte)inning, (byte)versusInfo.qCount);
		else
			sceneProtocol.OnSend_R_VERSUS_HIGHLIGHT_Q_JOIN((byte)versusInfo.qCount);
	}

	void OnClickCancel()
	{
		sceneProtocol.OnSend_R_VERSUS_Q_CANCEL(versusInfo.type);
	}

	void OnClickRank(int versusType)
	{
		// the whole ranking's first page; the reply opens the rank box
		sceneProtocol.OnSend_R_VERSUS_USER_TOP_RANK(0, versusType, 1);
	}

	void OnClickRecord(int versusType)
	{
		// the record box's first page of the match history; the reply opens the box
		sceneProtocol.OnSend_R_VERSUS_RECORD_MATCH_HISTORY((byte)versusType, 1);
	}

	public bool OnBack()
	{
		return Back();
	}

	public bool OnMove(int subScene, int subTab)
	{
		return false;
	}
}
