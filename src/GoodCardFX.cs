/*
 * Plays the good-card reveal as a step sequence driven by curState. State 0 shows the base effect
 * and state 1 fills in player info for the first card. State 2 shows cards in batches of
 * ui_Cards.Length, and any higher state calls onClose. OnClickNext only advances after OnSkipable
 * has set isSkipable. Each card batch clears that flag again, so every batch waits for another
 * OnSkipable before the next click counts.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Gong.UI;
using Unit;
using Manage;

/// <summary>
/// 신규 선수 등장 굿카드 연출.
/// </summary>
public class GoodCardFX : UIBase 
{
	[SerializeField] GameObject go_BaseFX;
	[SerializeField] GameObject go_OpenFX;
	[SerializeField] GameObject go_SpecialFX;
	[SerializeField] RectTransform rt_CardLayout;
	
	[SerializeField] CardItem[] ui_Cards;
	[SerializeField] PlayerInfo ui_PlayerInfo;

	List<PlayerBase> newCards
	{
		get;
		set;
	}

	int curState
	{
		get;
		set;
	}

	int curIndex
	{
		get;
		set;
	}

	bool isSkipable
	{
		get;
		set;
	}

	public System.Action onClose
	{
		get;
		set;
	}

	public override void Init()
	{
		base.Init();
		for (int i = 0; i < ui_Cards.Length; ++i)
		{
			ui_Cards[i].Init();
		}
	}

	public void Apply(List<PlayerBase> newCards)
	{
		this.newCards = newCards;

		curIndex = 0;
		curState = 0;
		// Apply restarts the sequence at state 0 and blocks clicks until OnSkipable is called.
		isSkipable = false;

		if (null == newCards)
		{
			return;
		}

		SetActiveGroup();
	}

	public void Refresh()
	{
		SetActiveGroup();

		switch (curState)
		{
			case 0:
				break;
			case 1:
				ApplySpecialStep();
				break;
			case 2:
				ApplyCardOpenStep();
				break;
			default:
				OnClose();
				break;
		}
	}

	void SetActiveGroup()
	{
		UIUtil.SetActive(go_BaseFX, (0 == curState));
		UIUtil.SetActive(go_OpenFX, (1 == curState));
		UIUtil.SetActive(go_SpecialFX, (2 == curState));
	}

	void ApplySpecialStep()
	{
		if (null == ui_PlayerInfo)
		{
			return;
		}

		// 1개만 처리함.
		if (null == newCards || newCards.Count <= 0)
		{
			return;
		}

		// Only the first card is shown here, even when more are passed.
		ui_PlayerInfo.Apply(newCards[0]);
	}

	void ApplyCardOpenStep()
	{
		isSkipable = false;

		// With fewer than 5 cards left the layout keeps full scale; with 5 or more it shrinks to
		// 0.8. With 7 cards and 5 slots, the first batch uses 0.8 and the second, with 2 left,
		// uses 1.
		if (newCards.Count - curIndex < 5)
		{
			rt_CardLayout.localScale = Vector3.one;
		}
		else
		{
			rt_CardLayout.localScale = new Vector3(0.8f, 0.8f, 0.8f);
		}

		for (int i = 0; i < ui_Cards.Length; ++i)
		{
			ui_Cards[i].SetActive(false);

			if (curIndex < newCards.Count)
			{
				ui_Cards[i].SetActive(true);
				ui_Cards[i].Apply(newCards[curIndex]);
			}

			// Advances even for hidden slots, so curIndex can pass newCards.Count, which makes the
			// next click leave state 2.
			curIndex += 1;
		}

		LayoutRebuilder.MarkLayoutForRebuild(rt_CardLayout);
	}

	void OnClose()
	{
		if (null == onClose)
		{
			return;
		}
		onClose();
	}
		
	public void OnClickNext()
	{
		if (null == newCards || false == isSkipable)
		{
			return;
		}

		// Stays in state 2 while cards remain, so Refresh shows the next batch; otherwise moves on
		// to the next state.
		curState = (2 != curState || curIndex >= newCards.Count) ? curState + 1 : curState;

		Refresh();
	}

	public void OnSkipable()
	{
        isSkipable = true;
	}

	[System.Serializable]
	public class CardItem
	{
		public UnitCardUI unit_Card;
		public GameObject[] go_NormalFX;
		public GameObject[] go_GoodFX;

		public void Init()
		{
			for (int i = 0; i < go_NormalFX.Length; ++i)
			{
				UIUtil.SetActive(go_NormalFX[i], false);
			}

			for (int i = 0; i < go_GoodFX.Length; ++i)
			{
				UIUtil.SetActive(go_GoodFX[i], false);
			}
		}

		public void Apply(PlayerBase card)
		{
			// 일단 다꺼.
			for (int i = 0; i < go_NormalFX.Length; ++i)
			{
				UIUtil.SetActive(go_NormalFX[i], false);
			}
			for (int i = 0; i < go_GoodFX.Length; ++i)
			{
				UIUtil.SetActive(go_GoodFX[i], false);
			}

			unit_Card.Apply(card);
			unit_Card.detailCard.transform.localPosition = Vector3.zero;

			// 연출 정보가 없으면.
			PlayerCardEffectData cardEffect = PlayerCardEffectTBL.GetData(card.cardKindTID);
			if (cardEffect == null)
			{
				return;
			}

			for (int i = 0; i < go_NormalFX.Length; ++i)
			{
				UIUtil.SetActive(go_NormalFX[i], cardEffect.effectType == 0);
			}

			for (int i = 0; i < go_GoodFX.Length; ++i)
			{
				UIUtil.SetActive(go_GoodFX[i], cardEffect.effectType == 1);
			}
		}

		public void SetActive(bool bActive)
		{
			if (null == unit_Card)
			{
				return;
			}

			UIUtil.SetActive(unit_Card, bActive);
		}
	}

	[System.Serializable]
	public class PlayerInfo
	{
		public UISprite image_Emblem;
		public UILabel text_PlayerInfo;
		public GameObject go_PitcherGroup;
		public GameObject go_BatterGroup;

		public void Apply(PlayerBase card)
		{
			// front 팀마크.
			{
				TeamResourceData resData = TeamResourceTBL.GetData(Utility.GetTeamTIDFromTeamGroupTID(card.teamGroupTID));
				if (resData != null)
				{
					UIUtil.SetImage(image_Emblem, Utility.GetAtlasTeamMark430().GetSprite(resData.emblem_430));
				}
			}
				
			// 타자/ 투수
			bool isPitcher = card.isPitcher;
			string batterPitcher = Utility.GetString((isPitcher == true) ? 900038 : 900063);
			// 좌우
			string hand = Card.Utility.GetHandName(card);
			// 포지션
			string position = Utility.GetPositionName(card.cardTID);

			UIUtil.SetActive(go_PitcherGroup, isPitcher);
			UIUtil.SetActive(go_BatterGroup, !isPitcher);

			UIUtil.SetText(text_PlayerInfo, string.Format("{0} - {1} - {2}", batterPitcher, position, hand));
		}
	}
}
