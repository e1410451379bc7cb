/*
 * Hosts the quick-match record popup, with a header of totals (QuickMatchRecord_TitleUI) and a
 * match list (QuickMatchRecord_HistoryUI), one tab per QuickMatchMode. Showing the popup selects
 * the tab of the manager's current PlayMode. Selecting any tab pushes that mode to both child
 * views through Apply.
 */
using UnityEngine;
using DG.Tweening;
using Unit;


public class QuickMatchRecordUI : UIBase
{

	[SerializeField] UnitStringUI	stringUIs			= null;
	[SerializeField] PopupFrameUI	frameUI				= null;
	[SerializeField] QuickMatchRecord_HistoryUI historyUI;
	[SerializeField] QuickMatchRecord_TitleUI titleUI;
	[SerializeField] ToggleEx[]		toggle_mode			= null;

	private int currTab;

	private QuickMatchManager quickMatchMgr
	{
		get { return Singleton<QuickMatchManager>.Inst; }
	}

	public override void Init()
	{
		base.Init();
		
		titleUI.Init(this);
		historyUI.Init(this);
		if (frameUI != null)
		{
			frameUI.Init();
		}

		// -1 means no tab has been selected yet; the first SetActive(true) sets the real tab.
		currTab = -1;

		SetString();
	}

	public void SetString()
	{
		UnitStringUI.Set(stringUIs, 0, 920082);
		UnitStringUI.Set(stringUIs, 1, 920084);
		UnitStringUI.Set(stringUIs, 2, 920086);
		UnitStringUI.Set(stringUIs, 3, 920095);
		UnitStringUI.Set(stringUIs, 4, 920096);
	}

	public override void Clear()
	{
		titleUI.Clear();
		historyUI.Clear();

		base.Clear();
	}

	public override bool Shuts()
	{
		this.SetActive(false);

		return true;
	}

	public override void SetActive(bool value) 
	{
		base.SetActive(value);

		if (value)
		{
			// Toggle indices are used as QuickMatchMode values, so toggle_mode must be ordered
			// like the enum and hold an entry for each mode.
			toggle_mode[(int)quickMatchMgr.PlayMode].isOn = true;

			OnSelectTab((int)quickMatchMgr.PlayMode);
		}

	}

	public void Apply(QuickMatchMode value)
	{
		titleUI.Apply(value);
		historyUI.Apply(value);
	}

	public void OnClickClose()
	{
		SetActive(false);
	}

	/// <summary>
	/// The tab index is cast straight to QuickMatchMode; see the ordering rule on toggle_mode.
	/// </summary>
	public void OnSelectTab(int value)
	{
		currTab = value;
		Apply((QuickMatchMode)value);
	}
}
