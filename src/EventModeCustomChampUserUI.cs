/*
 * Pages through the championship's participants in one of two layouts chosen by room state. While
 * the championship is in Wait, it lists members; otherwise it shows the match cards of the
 * manager's current round. The outer class keeps only the current page number. The list refresh
 * and the page-count calculation branch on the same state check, so the buttons and the "n/max"
 * label fit the group on screen. Page changes are clamped to 1..max and redraw both the list and
 * the counter. Detail clicks from member or match cards all go to onUserDetail.
 */
using UnityEngine;
using Gong.UI;
using System;
using UnityEngine.UI;
using Unit;
using EventMode.Championship;

public class EventModeCustomChampUserUI : UIBase
{
	[Serializable]
	public class WaitStateGroup
	{
		public GameObject gameObject;
		public EventModeCustomChampMemberItemUI[] ui_Members;

		EventMode.ChampionshipManager champMgr { get { return Singleton<EventModeManager>.Inst.champMgr; } }
		public UserList userList { get { return champMgr.memberList; } }
		public int maxPageNo { get { return GetMaxPage(); } }
		
		public void Refresh(int curPageNo, Action<int, int> onDetailCallback)
		{
			int memberCount = ui_Members.Length;
			// Page p starts at index (p-1) times the slot count. For example, 6 slots on page 2
			// cover member indices 6 to 11, and the manager flag is computed only for a non-null
			// user.
			int offsetIndex = (curPageNo - 1) * memberCount;
			for (int i = 0; i < memberCount; ++i)
			{
				EventMode.Championship.User user = userList.Get(offsetIndex + i);
				ui_Members[i].Apply(user, (null != user && champMgr.roomInfo.IsManager(user.accountID)));
				ui_Members[i].onDetailUser = onDetailCallback;
			}
		}

		/// <summary>
		/// Pages needed to fit every member, never fewer than 1. 13 members over 6 slots gives
		/// ceil(13/6) = 3, and an empty list gives 1.
		/// </summary>
		int GetMaxPage()
		{
			float fCount = userList.Count;
			float fMemberCount = ui_Members.Length;
			return (0f < fCount ? Mathf.CeilToInt(fCount / fMemberCount) : 1);
		}
	}
	
	[Serializable]
	public class TournamentGroup
	{
		public GameObject gameObject;
		public EventModeCustomChampRoundItemUI[] ui_Members;
		
		EventMode.ChampionshipManager champMgr { get { return Singleton<EventModeManager>.Inst.champMgr; } }
		public int maxPageNo { get { return GetMaxPage(); } }
		
		public void Refresh(int curPageNo, Action<int, int> onDetailCallback)
		{
			int memberCount = ui_Members.Length;
			int offsetIndex = (curPageNo - 1) * memberCount;
			// Takes the manager's current round from the schedule and sorts it with
			// SortByUserMatch before slicing it into pages the same way as the member list.
			Round round = champMgr.schedule.Find(champMgr.curRoundNo);
			round.SortByUserMatch();

			for (int i = 0; i < memberCount; ++i)
			{
				RoundMatch roundMatch = round.Get(offsetIndex + i);
				ui_Members[i].Apply(roundMatch);
				ui_Members[i].onDetailUser = onDetailCallback;
			}
			 
		}

		/// <summary>
		/// Counts pages from the current round's match count with the same rounding and minimum of
		/// 1 as the member list.
		/// </summary>
		int GetMaxPage()
		{
			Round round = champMgr.schedule.Find(champMgr.curRoundNo);
			float fCount = round.Count;
			float fMemberCount = ui_Members.Length;
			return (0f < fCount ? Mathf.CeilToInt(fCount / fMemberCount) : 1);
		}
	}

	[SerializeField] Unit.UnitStringUI unit_Strings;
	[SerializeField] WaitStateGroup ui_WaitStartGroup;
	[SerializeField] TournamentGroup ui_TournamentGroup;
	[SerializeField] UILabel text_Page;
	[SerializeField] UIButton button_PrevPage;
	[SerializeField] UIButton button_NextPage;

	/// <summary>
	/// 1-based page number shared by both groups. Apply resets it to 1 before redrawing.
	/// </summary>
	int curPageNo = 1;
	public Action<int, int> onUserDetail { get; set; }

	EventModeManager eventModeMgr { get { return Singleton<EventModeManager>.Inst; } }
	EventMode.ChampionshipManager champMgr { get { return eventModeMgr.champMgr; } }

	public override void Init()
	{
		base.Init();
		InitString();
	}

	public void Apply()
	{
		ResetData();
		Refresh();
	}

	public void Refresh()
	{
		RefreshList();
		RefreshPageNo();
	}

	void InitString()
	{
		Unit.UnitStringUI.Set(unit_Strings, 0, 950029);
	}

	void ResetData()
	{
		curPageNo = 1;
	}

	void RefreshList()
	{
		// The same Wait check drives GetMaxPageNo, so the page count always describes the group
		// being shown.
		bool bReadyState = (champMgr.roomInfo.champState == ChampState.Wait);
		UIUtil.SetActive(ui_WaitStartGroup.gameObject, bReadyState);
		UIUtil.SetActive(ui_TournamentGroup.gameObject, (false == bReadyState));
		
		if (bReadyState)
		{
			if (null != ui_WaitStartGroup)
				ui_WaitStartGroup.Refresh(curPageNo, OnUserDetailView);
		}
		else
		{
			if (null != ui_TournamentGroup)
				ui_TournamentGroup.Refresh(curPageNo, OnUserDetailView);
		}
	}

	void RefreshPageNo()
	{
		int maxPageNo = GetMaxPageNo();
		UIUtil.SetButtonEnabled(button_PrevPage, (1 < curPageNo));
		UIUtil.SetButtonEnabled(button_NextPage, (curPageNo < maxPageNo));
		UIUtil.SetText(text_Page, "{0}/{1}", curPageNo, maxPageNo);
	}

	int GetPageNo(int addPageNo)
	{
		// Keeps the page within 1..max. For example, pressing next on page 3 of 3 stays on page 3.
		return Mathf.Clamp(curPageNo + addPageNo, 1, GetMaxPageNo());
	}

	int GetMaxPageNo()
	{
		if (champMgr.roomInfo.champState == ChampState.Wait)
			return (null == ui_WaitStartGroup) ? 1 : ui_WaitStartGroup.maxPageNo;
		else
			return (null == ui_TournamentGroup) ? 1 : ui_TournamentGroup.maxPageNo;
	}

	void OnChangePage(int pageNo)
	{
		curPageNo = pageNo;
		RefreshList();
		RefreshPageNo();
	}

	/// <summary>
	/// Forwards to onUserDetail only when a listener is set.
	/// </summary>
	void OnUserDetailView(int accountID, int accountDivision)
	{
		if (null != onUserDetail)
			onUserDetail.Invoke(accountID, accountDivision);
	}

	public void OnClickNextPage()
	{
		OnChangePage(GetPageNo(1));
	}

	public void OnClickPrevPage()
	{
		OnChangePage(GetPageNo(-1));
	}
}
