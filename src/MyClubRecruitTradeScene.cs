using System.Collections.Generic;

/// <summary>
/// The club's card trade page (recruit by trading cards): the card select screen shows the cards
/// chosen from the club's own (its slots open the card box) and trades them; the card a trade
/// gave waits in the trade result box, to be picked again while retries last or taken.
/// </summary>
public class MyClubRecruitTradeScene : MyClubSubScene, IScene
{
	public MyClubRecruitTradeScene(MyClubScene _scene, Type _type, bool bRootScene, bool bBackScene) : base(_scene, _type, bRootScene, bBackScene)
	{
	}

	public MyClubRecruitTradeCardSelectUI subSceneUI { get; private set; }

	MyClub.RecruitTradeData tradeData { get { return myClubMgr.tradeData; } }

	public override void Enter()
	{
		base.Enter();
		tradeData.Clear();
		subSceneUI = sceneUI.ActiveSubSceneUI<MyClubRecruitTradeCardSelectUI>(MyClubSceneUI.UIType.RecruitTrade);
		if (null != subSceneUI)
		{
			subSceneUI.Init();
			subSceneUI.onSelectSlot = OnSelectSlot;
			subSceneUI.onExecTrade = OnExecTrade;
		}
		sceneProtocol.OnSend_R_MYCLUB_COMBINATE_INFO();
	}

	public override void Exit()
	{
		sceneUI.InactiveSubSceneUI<MyClubRecruitTradeCardSelectUI>(MyClubSceneUI.UIType.RecruitTrade);
		subSceneUI = null;
		base.Exit();
	}

	/// <summary> Shows the chosen cards and the trade button; a trade that gave a card shows its result. </summary>
	public void Refresh()
	{
		if (null != subSceneUI)
			subSceneUI.Apply(tradeData);
		if (tradeData.isTrading)
			OnTradeResult();
	}

	/// <summary> The card the trade gave: retry picks again, OK takes the card. </summary>
	public void OnTradeResult()
	{
		TradeResultBoxUI.Open(PlayerFactory.BuildNewCard(tradeData.tradingCardTID),
			sceneProtocol.OnSend_R_MYCLUB_COMBINATE_RETRY, sceneProtocol.OnSend_R_MYCLUB_COMBINATE_RECRUIT, Refresh);
	}

	/// <summary> A slot opens the card box with the club's cards outside its lineup; those chosen are the trade's cards. </summary>
	void OnSelectSlot()
	{
		SmallCardListBoxUI.SetInfo setInfo = SmallCardListBoxUI.GetSetInfo();
		if (setInfo != null)
		{
			setInfo.Reset();
			setInfo.titleNo = 930049;
			setInfo.okNo = 930049;
			setInfo.isSelMove = true;
			setInfo.selectCount = MyClubCommonDefineTBL.GetData(MyClubCommonDefineData.TradeRegisterCount);
			setInfo.lstPlayerBase = roster.GetInvenPlayers();
			setInfo.selectList.AddRange(tradeData.sources);
			setInfo.onOk = OnSelectCards;
		}
		SmallCardListBoxUI.Open(setInfo);
	}

	void OnSelectCards(List<PlayerBase> selected)
	{
		tradeData.Clear();
		for (int i = 0; i < selected.Count; i++)
			tradeData.AddCard(selected[i]);
		Refresh();
	}

	void OnExecTrade()
	{
		if (tradeData.IsAbleTrade())
			sceneProtocol.OnSend_R_MYCLUB_COMBINATE(tradeData.sources, (byte)tradeData.currentOption);
	}

	Roster roster { get { return myClubMgr.roster; } }

	public bool OnBack()
	{
		return Back();
	}

	public bool OnMove(int subScene, int subTab)
	{
		return false;
	}
}
