using System;
using UnityEngine;

/// <summary>
/// The box that shows a card trade's result: the card the trade gave; retry asks for another card
/// (while the trade's retries last), OK takes this one. Closing it (the taken card's reply closes
/// it) tells the page.
/// </summary>
public class TradeResultBoxUI : UIBase
{
	[SerializeField] GameObject goCardRoot;

	PlayerCard_Large uiCard;
	Action onRetry, onRecruit, onClose;

	public static TradeResultBoxUI Open(PlayerBase card, Action onRetry, Action onRecruit, Action onClose)
	{
		TradeResultBoxUI ui = MainUI.ActiveUI<TradeResultBoxUI>(UI.TradeResultBoxUI, new UIResc("MyClub", "Contents/MyClubRecruit/Trade", "TradeResultBoxUI"), 920, true);
		if (null != ui)
			ui.Apply(card, onRetry, onRecruit, onClose);
		return ui;
	}

	public static void Close()
	{
		TradeResultBoxUI ui = MainUI.GetUI<TradeResultBoxUI>(UI.TradeResultBoxUI);
		MainUI.InactiveUI<TradeResultBoxUI>(UI.TradeResultBoxUI);
		if (null != ui && null != ui.onClose)
			ui.onClose();
	}

	void Apply(PlayerBase card, Action onRetry, Action onRecruit, Action onClose)
	{
		this.onRetry = onRetry;
		this.onRecruit = onRecruit;
		this.onClose = onClose;
		if (null == uiCard)
		{
			uiCard = Instantiate(AppResc.playerCard_Large);
			uiCard.transform.SetParent(goCardRoot.transform);
			uiCard.transform.localScale = Vector3.one;
			uiCard.transform.localPosition = Vector3.zero;
		}
		if (null != card)
			uiCard.SetPlayer(card);
	}

	public void OnClickRetry()
	{
		if (null != onRetry)
			onRetry();
	}

	public void OnClickRecruit()
	{
		if (null != onRecruit)
			onRecruit();
	}
}
