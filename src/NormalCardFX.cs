using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 신규 선수 등장 일반카드 연출: the new cards, a page of slots at a time; each tap shows the next
/// page and the tap after the last page closes.
/// </summary>
public class NormalCardFX : UIBase
{
	[SerializeField] GoodCardFX.CardItem[] ui_Cards;

	List<PlayerBase> newCards;
	int curIndex;

	public System.Action onClose { get; set; }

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
		ApplyPage();
	}

	void ApplyPage()
	{
		for (int i = 0; i < ui_Cards.Length; ++i, ++curIndex)
		{
			bool has = curIndex < newCards.Count;
			ui_Cards[i].SetActive(has);
			if (has) ui_Cards[i].Apply(newCards[curIndex]);
		}
	}

	public void OnClickNext()
	{
		if (null == newCards) return;

		if (curIndex < newCards.Count)
		{
			ApplyPage();
		}
		else if (null != onClose)
		{
			onClose();
		}
	}
}
