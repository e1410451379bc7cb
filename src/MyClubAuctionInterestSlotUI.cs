/*
 * One slot in the interest box: it shows a card's kind, year and name, or fixed text for card 0,
 * and its enabled and highlight states. It raises select or cancel events carrying its cardTID,
 * and cancel first goes through the shared interest check.
 */
using UnityEngine.UI;

using System;
using UnityEngine;


/// <summary>
/// INFORM : 내 클럽 > 경매 씬 > 관심선수 박스 관심 슬롯 UI
/// </summary>
public class MyClubAuctionInterestSlotUI : UIBase
{
	[SerializeField]
	private Button button;
	[SerializeField]
	private Text text_Player;
	[SerializeField]
	private ColorSetter colorSetter;

	private int cardTID;
	public Action<int> onClickSelect;
	public Action<int> onClickCancel;


	public override void Init()
	{
		base.Init();

		// Starts at -1, which differs from 0, the value SetPlayer treats as "no card".
		cardTID = -1;
	}

	public void Apply(int cardTID, int selCardTID, bool isEnable)
	{
		this.cardTID = cardTID;

		SetPlayer();
		SetEnableButton(isEnable);
		// Adjust runs after the button state so that the highlight uses the same isEnable value.
		Adjust(selCardTID, isEnable);
	}

	public void Adjust(int cardTID, bool isEnable = true)
	{
		bool isEqual = this.cardTID == cardTID;
		// Only an enabled slot whose card equals the given card gets DisableGraphic; every other
		// case gets NormalGraphic.
		colorSetter.SetColor(!isEnable || !isEqual ? ColorSetter.State.NormalGraphic : ColorSetter.State.DisableGraphic);
	}

	private void SetPlayer()
	{
		// Card 0 shows fixed text instead of building a card.
		if (0 == cardTID)
		{
			UIUtil.SetText(text_Player, 930785);
		}
		else
		{
			string sName = string.Empty;
			PlayerBase pBase = PlayerFactory.BuildNewCard(cardTID);
			if (null != pBase)
			{
				PlayerDefineKindData kindData = PlayerDefineKindTBL.GetData(pBase.cardKindTID);
				// Takes the last two digits of the year, so kind "K", year 2019 and name "N" give
				// "K\n'19 N"; a missing kind entry leaves the first line empty.
				sName = string.Format("{0}\n'{1} {2}", null == kindData ? string.Empty : kindData.name, pBase.year % 100, pBase.name);
			}
			UIUtil.SetText(text_Player, sName);
		}
	}

	private void SetEnableButton(bool isEnable)
	{
		UIUtil.SetButtonEnabled(button, isEnable);
		if (null != text_Player)
		{
			text_Player.SetColorSetter_Graphics(!isEnable ? ColorSetter.State.DisableGraphic : ColorSetter.State.NormalGraphic);
		}
	}
	
	public void OnClickSelect()
	{
		if (null != onClickSelect)
		{
			onClickSelect(this.cardTID);
		}
	}

	public void OnClickCancel()
	{
		var pBase = PlayerFactory.BuildNewCard(cardTID);
		// A card that cannot be built ends the cancel silently.
		if (null == pBase)
		{
			return;
		}

		// Only the first callback is given. It passes this slot's cardTID, not the lambda's
		// argument.
		MyClub.Utility.OnInterestCheck(pBase, (selCardTID) =>
		{
			if (null != onClickCancel)
			{
				onClickCancel(this.cardTID);
			}
		}, 
		null);
	}
}
