/*
 * Grid of player cards, three per row, shown in a recycling scroll. Apply stores the SetInfo,
 * rebuilds the visible rows from its player list and recolors the roster tab labels. The scroll
 * then calls UpdateItems to refill each row as it comes into view. Refresh, RefreshScroll,
 * SetSelect and ClearSelect walk the existing rows and change card selection in place. Card clicks
 * and roster buttons are passed out through the public callbacks.
 */
using System.Collections.Generic;
using UnityEngine;
using Gong.UI;
using Manage;

public class MyClubPromoteCardListUI : UIBase
{
	// Insepector
	[SerializeField] Unit.UnitScrollRectUI unitScroll = null;
	/// <summary>
	/// Recycles row objects. Once ApplyScroll registers UpdateItems, the scroll calls it with a row
	/// and that row's index in the full list.
	/// </summary>
	[SerializeField] InfiniteScrollRect infiniteScroll = null;

	/// <summary>
	/// All of these labels are recolored together by ApplyTab to match the current roster type.
	/// </summary>
	[SerializeField] UILabel[] text_ButtonNames = null;

	[SerializeField] GameObject go_Empty = null;	// 없음
	[SerializeField] UILabel text_LineupEmpty = null;	// 리스트에 출력할 선수가 없습니다.
	[SerializeField] UILabel text_StorageEmpty = null;	// 리스트에 출력할 선수가 없습니다.
	[SerializeField] UILabel text_InveoEmpty = null;	// 리스트에 출력할 선수가 없습니다.



	// Callback
	public System.Action<PlayerBase> onSelectPlayer = null;		// 선수 선택
	public System.Action<PlayerBase> onLongPress = null;		// 롱 클릭
	public System.Action<RosterType> onChangeRoster = null;		// 로스터 타입 변경





	// Local
	List<PlayerBase> filteredList = null;	// 필터링된 리스트

	/// <summary>
	/// Stored by Apply and read by most other methods, so Apply must run with a non-null value
	/// before any of them.
	/// </summary>
	MyClubPromoteLineupUI.SetInfo setInfo = null;















	public override void Init()
	{
		if( unitScroll != null ) {
			unitScroll.Init();
		}
	}






	/// <summary>
	/// A null setInfo is still stored, and the method then returns without touching the rows
	/// already shown.
	/// </summary>
	public void Apply( MyClubPromoteLineupUI.SetInfo setInfo )
	{
		this.setInfo = setInfo;	// 설정 정보 저장
		if( this.setInfo == null ) {
			return;
		}


		// 스크롤 설정
		ApplyScroll(setInfo);

		// 탭 설정
		ApplyTab();


		// 빈 목록 텍스트 설정
		ApplyEmptyText();
	}


	// 강제 리프레쉬 (실제로는 체크만)
	public void Refresh( PlayerBase pBase )
	{
		if( pBase == null ) {
			return;
		}

		// Each card with the same cardUID gets the new data, and its selection is flipped rather
		// than set.
		for( int j=0; j<unitScroll.count; j++ ) {
			var cardSet = unitScroll.FindItem<InvenLineupCardSetUI>(j);
			if( cardSet == null ) {
				continue;
			}

			for( int i=0; i<cardSet.childCount; i++ ) {
				var card = cardSet.GetCardItem(i);
				if( card == null || card.playerBase == null ) {
					continue;
				}

				if( card.playerBase.cardUID == pBase.cardUID ) {
					// 교체된 선수 갱신
					card.Apply(pBase, false);
					card.SetSelect(card.isSelected == false ? true : false, Lineup.CardSelect.Normal);		// 선택 여부를 반전
				}
			}				
		}

		// 리스트 버튼 색상 설정
		ApplyTab();

		// 빈 목록 텍스트 설정
		ApplyEmptyText();
	}

	// 스크롤 설정
	void ApplyScroll( MyClubPromoteLineupUI.SetInfo setInfo )
	{
		ClearItems();

		// A null list shows the empty marker and leaves the scroll with no rows, because
		// ClearItems has already run.
		filteredList = setInfo.GetPlayerList();
		if( filteredList == null ) {
			UIUtil.SetActive(go_Empty, true);
			return;
		}
		UIUtil.SetActive(go_Empty, false);


		// The row count is CeilToInt(slotCount / 3). For example, 10 slots give 3.33, which rounds
		// up to 4 rows, and only min(scroll viewCount, 4) rows are created now.
		int count		= setInfo.cardCount;
		int rowLimit	= setInfo.slotCount;

		// 줄 수 (1줄에 3장씩)
		int columnLimit	= Mathf.CeilToInt(rowLimit / 3f);

		// 목록에 표시할 뷰 카운트
		int viewCount	= Mathf.Min(infiniteScroll.viewCount, columnLimit);

		// Passed by ref and never reset inside the loop, so each row's Apply starts where the
		// previous row left this index.
		int startIndex	= 0;

		// 스크롤 초기화
		infiniteScroll.OnStart(infiniteScroll.viewCount, columnLimit);
		// Listeners are cleared first so that repeated Apply calls do not register UpdateItems
		// more than once.
		infiniteScroll.onItemUpdated.RemoveAllListeners();
		infiniteScroll.onItemUpdated.AddListener(UpdateItems);


		for( int i=0; i<viewCount; i++ ) {
			var cardSet = unitScroll.AddItem<InvenLineupCardSetUI>();

			if( cardSet != null ) {
				cardSet.Apply(
					filteredList,
					setInfo.selPlayers,
					setInfo.slotCount,
					ref startIndex,
					false
					);	// 패치

				// 카드 클릭
				cardSet.onSelectPlayer = OnSelectPlayer;
				// 롱 클릭
				cardSet.onLongPress = OnLongPress;
			}
		}

		// Moves the content back to the top of the list after a rebuild.
		if( null != unitScroll.content ) {
			unitScroll.content.anchoredPosition = Vector2.zero;
		}
	}

	// 스크롤 갱신
	public void RefreshScroll()
	{
		for( int j=0; j<unitScroll.count; j++ ) {
			var cardSet = unitScroll.FindItem<InvenLineupCardSetUI>(j);
			if( cardSet == null ) {
				continue;
			}

			for( int i=0; i<cardSet.childCount; i++ ) {
				var card = cardSet.GetCardItem(i);
				if( card == null || card.playerBase == null ) {
					continue;
				}

				// 에셋이 달라졌을수도 있으니 갱신
				card.Refresh();

				// 선택 여부 갱신
				bool isInSelected = false;
				// Selection is rebuilt from setInfo.selPlayers. A card whose cardUID is listed is
				// marked, and a marked card that is not listed is unmarked.
				for( int k=0; k<setInfo.selPlayers.Count; k++ ) {
					if( card.playerBase.cardUID == setInfo.selPlayers[k].cardUID ) {
						isInSelected = true;
						card.SetSelect(true, Lineup.CardSelect.Normal);
						break;
					}
				}

				if( card.isSelected && isInSelected == false ) {
					card.SetSelect(false, Lineup.CardSelect.Normal);
				}
			}				
		}
	}

	// 버튼 설정
	void ApplyTab()
	{
		ColorUnit.State color = ColorUnit.State.Normal;
		// Roster types other than these three keep the Normal color.
		switch( setInfo.curRosterType ) {
		case RosterType.Lineup:		color = ColorUnit.State.Normal;		break;
		case RosterType.Storage:	color = ColorUnit.State.Custom0;	break;
		case RosterType.Inven:		color = ColorUnit.State.Custom1;	break;
		}

		foreach( var text in text_ButtonNames ) {
			text.SetColorOption(color);
		}
	}

	// 빈 목록 텍스트 설정
	void ApplyEmptyText()
	{
		// At most one of the three empty-list labels stays active: the one for the current roster
		// type.
		UIUtil.SetActive(text_LineupEmpty, RosterType.Lineup == setInfo.curRosterType);
		UIUtil.SetActive(text_StorageEmpty, RosterType.Storage == setInfo.curRosterType);
		UIUtil.SetActive(text_InveoEmpty, RosterType.Inven == setInfo.curRosterType);
	}


	public void SetSelect( PlayerBase playerBase )
	{
		for( int j=0; j<unitScroll.count; j++ ) {
			var cardSet = unitScroll.FindItem<InvenLineupCardSetUI>(j);
			if( cardSet == null ) {
				continue;
			}


			for( int i=0; i<cardSet.childCount; i++ ) {
				var card = cardSet.GetCardItem(i);
				if( card == null || card.playerBase == null ) {
					continue;
				}

				// The matching card is toggled. When isMultySelect is false, every other card is
				// cleared, so only the matching card can stay selected.
				if( card.playerBase.cardUID == playerBase.cardUID ) {
					card.SetSelect(card.isSelected == false ? true : false, Lineup.CardSelect.Normal);
				}
				else {
					if( setInfo.isMultySelect == false ) {
						card.SetSelect(false, Lineup.CardSelect.Normal);
					}
				}
			}
		}
	}
	public void SetSelect( List<PlayerBase> lst )
	{
		// Every card is unselected first, so the toggle below turns a listed card on.
		ClearSelect();

		for( int j=0; j<unitScroll.count; j++ ) {
			var cardSet = unitScroll.FindItem<InvenLineupCardSetUI>(j);
			if( cardSet == null ) {
				continue;
			}


			for( int i=0; i<cardSet.childCount; i++ ) {
				var card = cardSet.GetCardItem(i);
				if( card == null || card.playerBase == null ) {
					continue;
				}


				for( int k=0; k<lst.Count; k++ ) {
					if( card.playerBase.cardUID == lst[k].cardUID ) {
						card.SetSelect(card.isSelected == false ? true : false, Lineup.CardSelect.Normal);
					}
					else {
						if( setInfo.isMultySelect == false ) {
							card.SetSelect(false, Lineup.CardSelect.Normal);
						}
					}
				}

			}
		}
	}


	public void ClearSelect()
	{
		for( int j=0; j<unitScroll.count; j++ ) {
			var cardSet = unitScroll.FindItem<InvenLineupCardSetUI>(j);
			if( cardSet == null ) {
				continue;
			}


			for( int i=0; i<cardSet.childCount; i++ ) {
				var card = cardSet.GetCardItem(i);
				if( card == null || card.playerBase == null ) {
					continue;
				}

				card.SetSelect(false, Lineup.CardSelect.Normal);
			}
		}
	}




	// 모든 목록 제거
	void ClearItems()
	{
		unitScroll.RemoveAll();
	}

	// 아이템 갱신
	void UpdateItems( RectTransform item, int realIndex )
	{
		InvenLineupCardSetUI cardSet = item.GetComponent<InvenLineupCardSetUI>();
		if( cardSet != null ) {

			int count		= setInfo.cardCount;
			int rowLimit	= setInfo.slotCount;
			int viewCount	= Mathf.CeilToInt((float)rowLimit / cardSet.childCount);	// 목록에 표시할 뷰 카운트
			int viewLimit	= Mathf.Min(infiniteScroll.viewCount, viewCount);

			// Each row holds childCount cards, so row realIndex starts at realIndex * childCount.
			// For example, row 2 of 3-card rows starts at card 6.
			int startIndex	= realIndex * cardSet.childCount;


			// rowLimit here is setInfo.slotCount, the same limit that ApplyScroll passes.
			cardSet.Apply(
				filteredList,
				setInfo.selPlayers,
				rowLimit,
				ref startIndex,
				false
				);	// 패치

			// 카드 클릭
			cardSet.onSelectPlayer = OnSelectPlayer;
			// 롱 클릭
			cardSet.onLongPress = OnLongPress;
		}
	}



	// 이벤트

	// 선수 선택
	void OnSelectPlayer( PlayerBase playerBase ) {
		// Clicks are passed on only when a listener is set; otherwise they are dropped.
		if( onSelectPlayer != null ) {
			onSelectPlayer(playerBase);
		}
	}


	// 롱 클릭
	void OnLongPress( PlayerBase playerBase ) {
		if( onLongPress != null ) {
			onLongPress(playerBase);
		}
	}

	// 로스터 타입 변경 - 라인업
	public void OnClickLineup() {
		// The roster buttons only report the chosen type. setInfo.curRosterType and the list are
		// not changed here.
		if( onChangeRoster != null ) {
			onChangeRoster(RosterType.Lineup);
		}
	}
	// 보관함
	public void OnClickStorage() {
		if( onChangeRoster != null ) {
			onChangeRoster(RosterType.Storage);
		}
	}
	// 인벤토리
	public void OnClickInven() {
		if( onChangeRoster != null ) {
			onChangeRoster(RosterType.Inven);
		}
	}

	// 사운드
	public void OnClickSound() {
		AppSound.PlayUISound(UIEffectSound.Ok);
	}
}
