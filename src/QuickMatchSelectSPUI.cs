/*
 * Popup for choosing a starting pitcher for a quick match from a LineupManageUI.SetInfo. Apply
 * lists only the SP players of mainLineups in slot order, wiring each card's click to OnClickCard.
 * setInfo.changeSrcPlayer holds the current choice: it starts as the player matching
 * starterPitcher and is replaced on each click. OnClickChange hands that player to onSelectSP and
 * closes.
 */
using UnityEngine;
using System.Collections.Generic;
using Unit;

public class QuickMatchSelectSPUI : UIBase
{
	[SerializeField] UnitStringUI		stringUIs			= null;
	[SerializeField] PopupFrameUI		uiFrame				= null;
	[SerializeField] UnitScrollRectUI	unitScroll			= null;

	public	System.Action<PlayerBase>	onSelectSP { get; set; }
	public	LineupManageUI.SetInfo		setInfo = null;

	/// <summary>
	/// Both UIDs fall back to 0 when setInfo or the player is missing.
	/// </summary>
	private int		srcUID { get { return (setInfo == null || setInfo.changeSrcPlayer == null) ? 0 : setInfo.changeSrcPlayer.cardUID; } }
	private int		dstUID { get { return (setInfo == null || setInfo.changeDstPlayer == null) ? 0 : setInfo.changeDstPlayer.cardUID; } }

	public override void Init()
	{
		base.Init();

		if( null != uiFrame ) uiFrame.Init();

		SetString();
	}
	public override void Clear()
	{
		base.Clear();
	}

	public override bool Shuts()
	{
		SetActive(false);

		return true;
	}

	void SetString()
	{
		if( null == stringUIs ) return;

		UnitStringUI.Set(stringUIs, 0, 920013);
		UnitStringUI.Set(stringUIs, 1, 900502);
		UnitStringUI.Set(stringUIs, 2, 900507);
	}

	public void Apply( LineupManageUI.SetInfo _setInfo )
	{
		// Without a scroll list nothing changes, not even setInfo.
		if( null == unitScroll ) return;

		setInfo = _setInfo;

		List<PlayerBase> players = setInfo.mainLineups;
		// List.Sort reorders the caller's mainLineups in place. For example, slot indices 3, 1, 2
		// become 1, 2, 3.
		if ( players != null )  players.Sort( SortSlotIndex );

		unitScroll.RemoveAll();

		for (int i = 0; players != null && i < players.Count; ++i)
		{
			if( players[i].mainPosition != PlayerPosition.SP ) continue;

			QuickMatchSelectSPItemUI itemUI = unitScroll.AddItem<QuickMatchSelectSPItemUI>();

			if( null != itemUI && null != itemUI.cardUI )
			{
				itemUI.cardUI.Apply( setInfo, players[i] );
				itemUI.cardUI.onSelectPlayer = OnClickCard;

				// The card whose pitcherIndex equals starterPitcher becomes the initial choice.
				if (itemUI.cardUI.playerBase.pitcherIndex == setInfo.starterPitcher)
				{
					setInfo.changeSrcPlayer = itemUI.cardUI.playerBase;

					SetSelectCard( srcUID );
				}
			}
		}

		// This clears every highlight, including the one just set for the starter, so the list
		// opens with no card selected while changeSrcPlayer still holds the starter.
		ResetItems();
	}

	void ResetItems()
	{
		for( int i=0; i<unitScroll.count; ++i )
		{
			QuickMatchSelectSPItemUI itemUI		= unitScroll.FindItem<QuickMatchSelectSPItemUI>(i);
			if( null != itemUI && null != itemUI.cardUI )
			{
				itemUI.cardUI.SetSelect(false);				
			}
		}
	}

	int SortSlotIndex( PlayerBase lpb, PlayerBase rpb )
	{
		if       ( lpb.slotIndex < rpb.slotIndex ) return -1;
		else if  ( lpb.slotIndex > rpb.slotIndex ) return  1;
		else return 0;
	}

	public void SetSelectCard( int srcCardUID )
	{
		for( int i=0; i<unitScroll.count; ++i )
		{
			LineupManageListItemUI	itemUI		= unitScroll.FindItem<LineupManageListItemUI>(i);
			if( null != itemUI && null != itemUI.cardUI )
			{
				itemUI.cardUI.SetSelect( ( srcCardUID == itemUI.cardUI.cardUID ), Lineup.CardSelect.Sub );
			}
		}
	}

	/// <summary>
	/// Highlights the cards matching either UID; 0 matches only a card whose UID is 0.
	/// </summary>
	public void SetSelectCard( int srcCardUID, int dstCardUID )
	{
		for( int i=0; i<unitScroll.count; ++i )
		{
			LineupManageListItemUI	itemUI		= unitScroll.FindItem<LineupManageListItemUI>(i);
			if( null != itemUI && null != itemUI.cardUI )
			{
				itemUI.cardUI.SetSelect( ( srcCardUID == itemUI.cardUI.cardUID || dstCardUID == itemUI.cardUI.cardUID ), Lineup.CardSelect.Sub );
			}
		}
	}

	/// <summary>
	/// Only one card stays highlighted: the clicked player replaces the previous choice.
	/// </summary>
	public void OnClickCard( PlayerBase playerBase )
	{
		setInfo.changeSrcPlayer = playerBase;

		SetSelectCard( srcUID );
	}

	public void OnClickChange()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);

		// The player passed on is the starter set by Apply unless a card was clicked, and may be
		// null if neither happened.
		if( null != onSelectSP ) onSelectSP( setInfo.changeSrcPlayer );

		SetActive(false);
	}

	public void OnClickClose()
	{
		AppSound.PlayUISound(UIEffectSound.Cancel);

		SetActive(false);
	}
}
