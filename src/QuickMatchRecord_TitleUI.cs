/*
 * Shows the header of the record popup: the win/draw/loss totals and win rate from the manager's
 * matchRecord, plus the user's batter and pitcher records, all indexed by the selected
 * QuickMatchMode. Apply refreshes both parts for that mode.
 */
using UnityEngine;
using Unit;
using UnityEngine.UI;


public class QuickMatchRecord_TitleUI : UIBase
{

	[SerializeField] Text			text_WDL		= null;
	[SerializeField] Text			text_WDLrate	= null;
	[SerializeField] UnitRecordUI	recBatter		= null;
	[SerializeField] UnitRecordUI	recPitcher		= null;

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

		this.recordUI = ui;
	}

	public override void Clear()
	{
		base.Clear();
	}

	public override void SetActive(bool value) 
	{
		base.SetActive(value);
	}

	public void Apply(QuickMatchMode mode)
	{
		Apply_MainRecord(mode);
		Apply_SubRecord(mode);
	}

	void Apply_MainRecord(QuickMatchMode mode)
	{
		// A null record leaves the totals and rate as they were; Apply_SubRecord still runs.
		var record = quickMatchMgr.matchRecord[(int)mode];
		if (record != null)
		{
			UIUtil.SetText(text_WDL, Manage.Utility.GetStringFormat(920022, new object[]{record.win, record.draw, record.lose}));

			// Draws are left out of the rate: 3 wins, 1 loss and 2 draws give 3/4 = "0.750". With
			// no wins a string is shown instead of "0.000", which also avoids dividing by zero
			// when win + lose is 0.
			string winRate = (record.win != 0)? ((float)record.win / (record.win + record.lose)).ToString("F3") : Manage.Utility.GetString(930324);
			UIUtil.SetText(text_WDLrate, winRate);
		}

	}

	void Apply_SubRecord(QuickMatchMode mode)
	{
		recBatter.Apply( quickMatchMgr.data.userBatterRecord[(int)mode] );
		recPitcher.Apply( quickMatchMgr.data.userPitcherRecord[(int)mode] );
	}
}
