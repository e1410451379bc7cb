/*
 * Fills the record popup's scrolling list with one QuickMatchRecordItemUI per stored match for the
 * selected mode. Apply rebuilds the list from scratch each time it is called, emptying the pool
 * and the content and scrolling back to the top before adding rows.
 */
using UnityEngine;
using Unit;
using UnityEngine.UI;


public class QuickMatchRecord_HistoryUI : UIBase
{

	[SerializeField] UnitScrollRectUI	uiScrollRect = null;
	[SerializeField] ScrollRect			scroll_MatchHistory = null;

	private QuickMatchRecordUI recordUI;

	private QuickMatchManager quickMatchMgr
	{
		get { return Singleton<QuickMatchManager>.Inst; }
	}

	public override void Init()
	{
		base.Init();
	}

	public void Init(QuickMatchRecordUI ui)
	{
		base.Init();

		if (null != uiScrollRect)
		{
			uiScrollRect.Init();
		}
		// Held for the parent popup; nothing in this class reads it yet.
		this.recordUI = ui;
	}

	public override void Clear()
	{
		base.Clear();
	}

	void ClearPool()
	{
		if (null != uiScrollRect)
		{
			uiScrollRect.RemoveAll();
		}
	}

	public override void SetActive(bool value) 
	{
		base.SetActive(value);
	}

	public void Apply(QuickMatchMode mode)
	{
		ClearPool();
		UIUtil.DestroyChildren(scroll_MatchHistory.content);
		// A normalized vertical position of 1 is the top of the ScrollRect, so every rebuilt list
		// starts scrolled to its first row.
		scroll_MatchHistory.verticalNormalizedPosition = 1.0f;

		var record = quickMatchMgr.matchRecord[(int)mode];
		// The row count is capped by a table setting. For example, 30 stored records with a cap of
		// 20 show lstHistory[0] through lstHistory[19]; 5 records show all 5.
		var viewCnt = Mathf.Min(record.lstHistory.Count, QuickMatchCommonDefineTBL.GetData(QuickMatchCommonDefineData.GAMERESULT_REGISTER_COUNT));
		for (int i = 0; i < viewCnt; ++i)
		{
			AddItem( record.lstHistory[i], mode);
		}
	}

	void AddItem(QuickMatch.RecordData data, QuickMatchMode mode)
	{
		// A null item is skipped, so the list can end up shorter than viewCnt.
		var item = uiScrollRect.AddItem<QuickMatchRecordItemUI>();
		if (null != item)
		{
			item.SetData(data, mode);
		}
	}
}
