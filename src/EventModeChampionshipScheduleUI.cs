/*
 * Draws the championship bracket as four columns of round widgets plus a final widget, then
 * scrolls the content so the user's side is in view. Apply reads totalRound from the manager's
 * room and shows only as many columns as there are rounds. It fills them backward from the last
 * round: round totalRound goes to ui_Round_04 and the final widget, totalRound-1 to ui_Round_03,
 * and so on. Rounds the schedule cannot find render their widgets empty. SetStartPosition depends
 * on the layout Apply rebuilds, since its offsets come from the content width.
 */
using UnityEngine;
using UnityEngine.UI;
using Unit;
using EventMode.Championship;

public class EventModeChampionshipScheduleUI : UIBase
{
	[SerializeField] UnitStringUI unit_Strings;
	[SerializeField] RectTransform rt_ScrollRect;
	[SerializeField] RectTransform rt_Contents;
	[SerializeField] EventModeChampionshipScheduleRoundUI[] ui_Round_01;
	[SerializeField] EventModeChampionshipScheduleRoundUI[] ui_Round_02;
	[SerializeField] EventModeChampionshipScheduleRoundUI[] ui_Round_03;
	[SerializeField] EventModeChampionshipScheduleRoundUI[] ui_Round_04;
	[SerializeField] EventModeChampionshipScheduleFinalUI ui_Round_Final;
	
	EventMode.ChampionshipManager champMgr { get { return Singleton<EventModeManager>.Inst.champMgr; } }
	
	public override void Init()
	{
		base.Init();
		InitString();
		InitItem(ref ui_Round_01);
		InitItem(ref ui_Round_02);
		InitItem(ref ui_Round_03);
		InitItem(ref ui_Round_04);
		if (null != ui_Round_Final)
			ui_Round_Final.Init();
	}
		
	public void Apply()
	{
		int curTotalRound = champMgr.roomInfo.totalRound;
		if (null != ui_Round_Final)
			ui_Round_Final.Apply(champMgr.schedule.Find(curTotalRound));

		// Columns are enabled from the right. With totalRound 2, ui_Round_03 and ui_Round_04 are
		// shown and the first two columns are hidden.
		SetActiveItem(4 <= curTotalRound, ref ui_Round_01);
		SetActiveItem(3 <= curTotalRound, ref ui_Round_02);
		SetActiveItem(2 <= curTotalRound, ref ui_Round_03);
		SetActiveItem(1 <= curTotalRound, ref ui_Round_04);

		ApplyItemsEx(champMgr.schedule.Find(curTotalRound));
		ApplyItems(champMgr.schedule.Find(curTotalRound - 1), ref ui_Round_03);
		ApplyItems(champMgr.schedule.Find(curTotalRound - 2), ref ui_Round_02);
		ApplyItems(champMgr.schedule.Find(curTotalRound - 3), ref ui_Round_01);
		
		// Forces the layout to update immediately so the content width is current when
		// SetStartPosition reads it right after Apply.
		LayoutRebuilder.ForceRebuildLayoutImmediate(rt_Contents);
	}

	void InitString()
	{	
		UnitStringUI.Set(unit_Strings, 0, 950077);
		UnitStringUI.Set(unit_Strings, 1, 950077);
	}

	/// <summary>
	/// Each widget in a column receives a contiguous slice of the matches, taken after sorting by
	/// match number.
	/// </summary>
	void ApplyItems(Round round, ref EventModeChampionshipScheduleRoundUI[] items)
	{
		if (null == round)
		{
			for (int i = 0; i < items.Length; i++)
			{
				items[i].ApplyEmpty();
			}
				
			return;
		}
		
		round.SortByMatchNo();
		// The slice size is round.Count / items.Length in integer arithmetic. With 8 matches over
		// 4 widgets, each widget gets 2, and widget i starts at index i*2.
		int itemLength = Mathf.CeilToInt(round.Count / items.Length);
		for (int i = 0; i < items.Length; i++)
		{
			int index = (i * itemLength);
			UIUtil.SetActive((UIBase)items[i], true);
			items[i].Apply(round, index, itemLength);
		}	
	}

	/// <summary>
	/// Every widget in the last column receives the whole round with start index 0 and length 1, so
	/// each shows the first match after sorting.
	/// </summary>
	void ApplyItemsEx(Round round)
	{
		if (null == round)
		{
			for (int i = 0; i < ui_Round_04.Length; i++)
			{
				ui_Round_04[i].ApplyEmpty();
			}
				
			return;
		}

		round.SortByMatchNo();
		for (int i = 0; i < ui_Round_04.Length; i++)
		{
			UIUtil.SetActive((UIBase)ui_Round_04[i], true);
			ui_Round_04[i].Apply(round, 0, 1);
		}
	}
	
	void InitItem(ref EventModeChampionshipScheduleRoundUI[] items)
	{
		foreach(EventModeChampionshipScheduleRoundUI item in items)
			item.Init();
	}
	
	void SetActiveItem(bool bActive, ref EventModeChampionshipScheduleRoundUI[] items)
	{
		foreach(EventModeChampionshipScheduleRoundUI item in items)
			UIUtil.SetActive(item, bActive);
	}

	public void SetStartPosition()
	{
		ResetPosition();
		// Finds the user's round-1 match by seed number. If that match or round 1 is missing, the
		// content stays at the reset position.
		RoundMatch first = champMgr.schedule.FindUserMatch(champMgr.userInfo.seedNo, 1);
		if (null == first)
			return;
		
		Round firstRound = champMgr.schedule.Find(1);
		if (null == firstRound)
			return;
		
		int curTotalRound = champMgr.curRoundNo;
		int finalRound = champMgr.roomInfo.totalRound;
		// When the current round is the last round, the bracket is centered. For example, content
		// 2000 wide in an 800-wide viewport moves left by 1000 - 400 = 600.
		if (curTotalRound == finalRound)
		{
			CenterPosition();
		}
		else
		{
			float offset = 0f;
			// 본인의 경기는 이전 라운드들 중 어디있는지?
			int centerIndex = (firstRound.Count / 2);
			// A first-round match number up to half the round-1 match count keeps the content at
			// the left edge, and a higher one scrolls to the right edge. With 8 matches, match 4
			// stays left and match 5 moves left by contentWidth - viewportWidth.
			bool bLeft = (first.matchNo <= centerIndex);
			offset = (bLeft) ? (0f) : (rt_Contents.rect.width - rt_ScrollRect.rect.width);

			rt_Contents.anchoredPosition = new Vector2(-offset, 0f);
		}
	}
	
	public void ResetPosition()
	{
		rt_Contents.anchoredPosition = Vector2.zero;
	}
	
	public void CenterPosition()
	{
		ResetPosition();
		float offset;
		Rect contentRect = rt_Contents.rect;
		offset = (contentRect.width * .5f);
		offset -= (rt_ScrollRect.rect.width * .5f);
		rt_Contents.anchoredPosition = new Vector2(-offset, 0f);
	}

	bool IsVaildItem(ref EventModeChampionshipScheduleRoundUI[] item, int index)
	{
		return ((null == item || index >= item.Length) ? false : true);
	}
}
