/*
 * Shows a popup that names a winner by comparing the away side (top-inning events) with the home
 * side (bottom-inning events). Home runs are compared first, then total hits if tied, then
 * strikeouts if still tied. Open activates the UI and at once calls Apply with the match data.
 * Apply builds one localized sentence by nesting each tie-break format around the previous text.
 * GetResString words each comparison from the user team's side, and the three count helpers read
 * the same game situation lists filtered by inning half.
 */
using Manage;
using Manage.Localize;
using UnityEngine;
using UnityEngine.UI;

public class MatchResultChampUI : UIBase
{
	[SerializeField]
	private PopupFrameUI frameUI;

	[SerializeField]
	private Text text_Result;

	[SerializeField]
	private Text text_Ok;

	/// <summary>
	/// Apply runs only when a UI instance was obtained; if none is, the caller receives null and
	/// nothing is filled.
	/// </summary>
	public static MatchResultChampUI Open(Match.DataManager dataMgr)
	{
		MatchResultChampUI ui = MainUI.ActiveUI<MatchResultChampUI>(UI.MatchResultChampUI, new UIResc("Match", string.Empty, "MatchResultChampUI"), 920, true);
		if (null != ui)
		{
			ui.Apply(dataMgr);
		}
		return ui;
	}

	public static void Close()
	{
		MatchResultChampUI ui = MainUI.GetUI<MatchResultChampUI>(UI.MatchResultChampUI);
		if (null != ui)
		{
			ui.ClosePopup();
		}
	}

	public override void Init()
	{
		base.Init();
		if (null != frameUI)
		{
			frameUI.Init();
		}
		UIUtil.SetText(text_Ok, 900501);
	}

	public override void Clear()
	{
		base.Clear();
	}

	/// <summary>
	/// Hides the popup and reports the shut request as handled.
	/// </summary>
	public override bool Shuts()
	{
		ClosePopup();
		return true;
	}

	public void Apply(Match.DataManager dataMgr)
	{
		if (null != frameUI)
		{
			frameUI.Apply(950092);
		}
		// Away uses top-inning entries and home uses bottom-inning entries, so each count reads
		// only that team's half.
		int awayCount = GetHRCount(FieldType.Away, dataMgr.gameResult.gameSituation);
		int homeCount = GetHRCount(FieldType.Home, dataMgr.gameResult.gameSituation);
		bool isAway = dataMgr.teamMgr.awayTeam.isUserTeam;
		string winnerName = string.Empty;
		// Each stage formats its own line, and the later formats take the previous text as their
		// first argument, so the final string covers every stage that was reached.
		string text = Utility.GetStringFormat(950085, GetResString(awayCount, homeCount, isAway), awayCount, homeCount);
		if (awayCount == homeCount)
		{
			awayCount = GetHITCount(FieldType.Away, dataMgr.gameResult.gameSituation);
			homeCount = GetHITCount(FieldType.Home, dataMgr.gameResult.gameSituation);
			text = Utility.GetStringFormat(950086, text, GetResString(awayCount, homeCount, isAway), awayCount, homeCount);
			if (awayCount == homeCount)
			{
				awayCount = GetSOCount(FieldType.Away, dataMgr.gameResult.gameSituation);
				homeCount = GetSOCount(FieldType.Home, dataMgr.gameResult.gameSituation);
				text = Utility.GetStringFormat(950087, text, GetResString(awayCount, homeCount, isAway), awayCount, homeCount);
			}
		}
		// The higher count in the last stage compared wins, and if all three stages tie the else
		// branch names the away team. Example: HR 2-2 and hits 6-8 gives home; HR 1-1, hits 7-7
		// and strikeouts 4-4 gives away.
		if (awayCount < homeCount)
		{
			winnerName = dataMgr.teamMgr.homeTeam.teamName;
		}
		else
		{
			winnerName = dataMgr.teamMgr.awayTeam.teamName;
		}
		text = Utility.GetStringFormat(950088, winnerName, text);
		UIUtil.SetText(text_Result, text);
	}

	private void ClosePopup()
	{
		SetActive(false);
	}

	/// <summary>
	/// Picks wording from the user's side: 950089 on a tie, 950090 when the user team's count is
	/// larger and 950091 when it is smaller. For a home user the comparison is mirrored.
	/// </summary>
	private string GetResString(int awayCount, int homeCount, bool isAway)
	{
		int stringID = 0;
		if (awayCount == homeCount)
		{
			stringID = 950089;
		}
		else if (isAway)
		{
			stringID = ((awayCount <= homeCount) ? 950091 : 950090);
		}
		else
		{
			stringID = ((awayCount <= homeCount) ? 950090 : 950091);
		}
		return Utility.GetString(stringID);
	}

	private int GetHRCount(FieldType field, Match.GameSituation situation)
	{
		Match.InningType type = ((field == FieldType.Away) ? Match.InningType.Top : Match.InningType.Bottom);
		System.Collections.Generic.List<Match.GameSituationInfo> listByType = situation.GetListByType(Match.GameSituationType.HR, type);
		return (listByType == null) ? 0 : listByType.Count;
	}

	/// <summary>
	/// Sums the HIT, HIT_2B, HIT_3B and HR entries for the half, so a home run counts both here and
	/// in GetHRCount.
	/// </summary>
	private int GetHITCount(FieldType field, Match.GameSituation situation)
	{
		Match.InningType type = ((field == FieldType.Away) ? Match.InningType.Top : Match.InningType.Bottom);
		int hitCount = 0;
		System.Collections.Generic.List<Match.GameSituationInfo> listByType = situation.GetListByType(Match.GameSituationType.HIT, type);
		hitCount += listByType.Count;
		listByType = situation.GetListByType(Match.GameSituationType.HIT_2B, type);
		hitCount += listByType.Count;
		listByType = situation.GetListByType(Match.GameSituationType.HIT_3B, type);
		hitCount += listByType.Count;
		listByType = situation.GetListByType(Match.GameSituationType.HR, type);
		return hitCount + listByType.Count;
	}

	private int GetSOCount(FieldType field, Match.GameSituation situation)
	{
		Match.InningType type = ((field == FieldType.Away) ? Match.InningType.Top : Match.InningType.Bottom);
		System.Collections.Generic.List<Match.GameSituationInfo> listByType = situation.GetListByType(Match.GameSituationType.SO, type);
		return (listByType == null) ? 0 : listByType.Count;
	}

	public void OnClickClose()
	{
		ClosePopup();
	}

	public void OnClickOK()
	{
		ClosePopup();
	}

	public void OnOKSound()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);
	}

	public void OnCancelSound()
	{
		AppSound.PlayUISound(UIEffectSound.Cancel);
	}
}
