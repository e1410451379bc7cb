using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The box that shows a card trade's result: the card the trade gave and the retries left; retry
/// asks for another card, OK takes this one. Closing it (the taken card's reply closes it) tells
/// the page.
/// </summary>
public class TradeResultBoxUI : UIBase
{
	[SerializeField] GameObject goCardRoot;
	[SerializeField] Text text_RetryCount;
	[SerializeField] Button button_Retry;

	PlayerCard_Large uiCard;
	Action onRetry, onRecruit, onClose;

	public static TradeResultBoxUI Open(PlayerBase card, int retryCount, Action onRetry, Action onRecruit, Action onClose)
	{
		TradeResultBoxUI ui = MainUI.ActiveUI<TradeResultBoxUI>(UI.TradeResultBoxUI, new UIResc("MyClub", "Contents/MyClubRecruit/Trade", "TradeResultBoxUI"), 920, true);
		if (null != ui)
			ui.Apply(card, retryCount, onRetry, onRecruit, onClose);
		return ui;
	}

	public static void Close()
	{
		TradeResultBoxUI ui = MainUI.GetUI<TradeResultBoxUI>(UI.TradeResultBoxUI);
		MainUI.InactiveUI<TradeResultBoxUI>(UI.TradeResultBoxUI);
		if (null != ui && null != ui.onClose)
			ui.onClose();
	}

	void Apply(PlayerBase card, int retryCount, Action onRetry, Action onRecruit, Action onClose)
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
		UIUtil.SetText(text_RetryCount, retryCount.ToString());
		UIUtil.SetButtonEnabled(button_Retry, 0 < retryCount);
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
