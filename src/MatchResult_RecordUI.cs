/*
 * Fills a post-match record screen for one team: a text summary of notable plays, plus scrollable
 * pitcher and batter tables built from a template row. Init must run before Apply, because Init
 * creates the two column-type lists that Apply fills and hands to every row; Clear sets them back
 * to null. Apply empties both tables, resets them to page 0, builds the column lists and header
 * labels, then adds one row per pitcher and one per batter with play entries. SetMainRecord writes
 * the play summary separately, and the page buttons switch the headers and every row between two
 * pages.
 */
using System;
using Manage;
using Unit;
using UnityEngine;
using UnityEngine.UI;

public class MatchResult_RecordUI : UIBase
{
	/// <summary>
	/// Column kinds for both tables. Display order comes from the Make...List methods, not from the
	/// order of this enum.
	/// </summary>
	public enum RecordType
	{
		Position,
		Inning01,
		Inning02,
		Inning03,
		Inning04,
		Inning05,
		Inning06,
		Inning07,
		Inning08,
		Inning09,
		Inning10,
		Inning11,
		Inning12,
		AB,
		H,
		RBI,
		R,
		BA,
		WinLose,
		Game,
		Win,
		Lose,
		Save,
		Inning,
		OpponentBat,
		PitchCount,
		PHit,
		BSD,
		HRA,
		SO_K,
		RunsAllowed,
		ER,
		ERA
	}

	[SerializeField]
	private PopupFrameUI uiFrame;

	[SerializeField]
	private UnitStringUI stringUIs;

	[SerializeField]
	private ToggleEx tg_Record;

	[SerializeField]
	private Text text_MainRecord;

	[SerializeField]
	private ScrollRect scroll_PitcherRecord;

	[SerializeField]
	private ScrollRect scroll_BatterRecord;

	[SerializeField]
	private GameObject go_PitcherPage1;

	[SerializeField]
	private GameObject go_PitcherPage2;

	[SerializeField]
	private GameObject go_BatterPage1;

	[SerializeField]
	private GameObject go_BatterPage2;

	[SerializeField]
	private UnitRecordUI unit_PitcherRecordName;

	[SerializeField]
	private Text[] text_BatterRecordName;

	[SerializeField]
	private MatchResult_RecordItemUI go_RecordItem;

	/// <summary>
	/// Pitcher column order, passed to every pitcher row and rebuilt on each Apply.
	/// </summary>
	private System.Collections.Generic.List<RecordType> listPitcherRecordType;

	private System.Collections.Generic.List<RecordType> listBatterRecordType;

	/// <summary>
	/// Set by the owner. Shuts and the close button only invoke this callback, so with none set,
	/// closing does nothing here.
	/// </summary>
	public Action onClickClose;

	public override void Init()
	{
		base.Init();
		if (uiFrame != null)
		{
			uiFrame.Init();
		}
		listPitcherRecordType = new System.Collections.Generic.List<RecordType>();
		listBatterRecordType = new System.Collections.Generic.List<RecordType>();
		// Fixed labels for slots 0–8; slots 6–8 repeat the strings of slots 3–5.
		UnitStringUI.Set(stringUIs, 0, 920107);
		UnitStringUI.Set(stringUIs, 1, 920108);
		UnitStringUI.Set(stringUIs, 2, 920109);
		UnitStringUI.Set(stringUIs, 3, 900088);
		UnitStringUI.Set(stringUIs, 4, 920110);
		UnitStringUI.Set(stringUIs, 5, 920111);
		UnitStringUI.Set(stringUIs, 6, 900088);
		UnitStringUI.Set(stringUIs, 7, 920110);
		UnitStringUI.Set(stringUIs, 8, 920111);
	}

	public override void Clear()
	{
		// After this, Apply fails until Init recreates the lists.
		listPitcherRecordType = null;
		listBatterRecordType = null;
		base.Clear();
	}

	public override bool Shuts()
	{
		OnClickClose();
		return true;
	}

	/// <summary>
	/// Each time the screen is shown, the record toggle is switched back on.
	/// </summary>
	public override void SetActive(bool value)
	{
		base.SetActive(value);
		if (value)
		{
			tg_Record.isOn = true;
		}
	}

	public void OnClickClose()
	{
		if (onClickClose != null)
		{
			onClickClose();
		}
	}

	/// <summary>
	/// Every RecordType member has a case, so "-" is returned only for a value outside the enum.
	/// Some headers use fixed string IDs and the rest use the record library's stat names.
	/// </summary>
	private string GetRecordName(RecordType type)
	{
		string result = "-";
		switch (type)
		{
		case RecordType.Position:
			result = Utility.GetString(900401);
			break;
		case RecordType.Inning01:
			result = Utility.GetString(900402);
			break;
		case RecordType.Inning02:
			result = Utility.GetString(900403);
			break;
		case RecordType.Inning03:
			result = Utility.GetString(900404);
			break;
		case RecordType.Inning04:
			result = Utility.GetString(900405);
			break;
		case RecordType.Inning05:
			result = Utility.GetString(900406);
			break;
		case RecordType.Inning06:
			result = Utility.GetString(900407);
			break;
		case RecordType.Inning07:
			result = Utility.GetString(900408);
			break;
		case RecordType.Inning08:
			result = Utility.GetString(900409);
			break;
		case RecordType.Inning09:
			result = Utility.GetString(900410);
			break;
		case RecordType.Inning10:
			result = Utility.GetString(900411);
			break;
		case RecordType.Inning11:
			result = Utility.GetString(900412);
			break;
		case RecordType.Inning12:
			result = Utility.GetString(900413);
			break;
		case RecordType.WinLose:
			result = Utility.GetString(900419);
			break;
		case RecordType.PitchCount:
			result = Utility.GetString(900426);
			break;
		case RecordType.RunsAllowed:
			result = Utility.GetString(900431);
			break;
		case RecordType.AB:
			result = Manage.Record.Utility.GetRecordName(UnitEnum.PlayerRecord.B_AB);
			break;
		case RecordType.H:
			result = Manage.Record.Utility.GetRecordName(UnitEnum.PlayerRecord.B_HIT);
			break;
		case RecordType.RBI:
			result = Manage.Record.Utility.GetRecordName(UnitEnum.PlayerRecord.B_RBI);
			break;
		case RecordType.R:
			result = Manage.Record.Utility.GetRecordName(UnitEnum.PlayerRecord.B_Runs);
			break;
		case RecordType.BA:
			result = Manage.Record.Utility.GetRecordName(UnitEnum.PlayerRecord.B_AVG);
			break;
		case RecordType.Game:
			result = Manage.Record.Utility.GetRecordName(UnitEnum.PlayerRecord.P_Game);
			break;
		case RecordType.Win:
			result = Manage.Record.Utility.GetRecordName(UnitEnum.PlayerRecord.P_Win);
			break;
		case RecordType.Lose:
			result = Manage.Record.Utility.GetRecordName(UnitEnum.PlayerRecord.P_Lose);
			break;
		case RecordType.Save:
			result = Manage.Record.Utility.GetRecordName(UnitEnum.PlayerRecord.P_Save);
			break;
		case RecordType.Inning:
			result = Manage.Record.Utility.GetRecordName(UnitEnum.PlayerRecord.P_Inning);
			break;
		case RecordType.OpponentBat:
			result = Manage.Record.Utility.GetRecordName(UnitEnum.PlayerRecord.P_OpponentBat);
			break;
		case RecordType.PHit:
			result = Manage.Record.Utility.GetRecordName(UnitEnum.PlayerRecord.P_PHit);
			break;
		case RecordType.BSD:
			result = Manage.Record.Utility.GetRecordName(UnitEnum.PlayerRecord.P_BSD);
			break;
		case RecordType.HRA:
			result = Manage.Record.Utility.GetRecordName(UnitEnum.PlayerRecord.P_PHomerun);
			break;
		case RecordType.SO_K:
			result = Manage.Record.Utility.GetRecordName(UnitEnum.PlayerRecord.P_PStrikeOut);
			break;
		case RecordType.ER:
			result = Manage.Record.Utility.GetRecordName(UnitEnum.PlayerRecord.P_PRuns);
			break;
		case RecordType.ERA:
			result = Manage.Record.Utility.GetRecordName(UnitEnum.PlayerRecord.P_ERA);
			break;
		}
		return result;
	}

	/// <summary>
	/// Covers SO plus the play types SetMainRecord lists; any other type, such as HIT, yields "-".
	/// </summary>
	private string GetRecordName(Match.GameSituationType type)
	{
		string result = "-";
		switch (type)
		{
		case Match.GameSituationType.SO:
			result = Utility.GetString(900130);
			break;
		case Match.GameSituationType.HR:
			result = Utility.GetString(900106);
			break;
		case Match.GameSituationType.HIT_3B:
			result = Utility.GetString(900105);
			break;
		case Match.GameSituationType.HIT_2B:
			result = Utility.GetString(900104);
			break;
		case Match.GameSituationType.E:
			result = Utility.GetString(900368);
			break;
		case Match.GameSituationType.SB:
			result = Utility.GetString(900359);
			break;
		case Match.GameSituationType.PKO:
			result = Utility.GetString(900361);
			break;
		case Match.GameSituationType.GDP:
			result = Utility.GetString(900365);
			break;
		}
		return result;
	}

	/// <summary>
	/// Clears the summary and appends one section per play type in this fixed order. Types with no
	/// entries for the half add nothing, so a game with none of these plays leaves the text empty.
	/// </summary>
	public void SetMainRecord(bool bAway, Match.GameSituation gameSituation, TeamRecord teamRec)
	{
		text_MainRecord.text = string.Empty;
		SetList(bAway, Match.GameSituationType.HR, gameSituation);
		SetList(bAway, Match.GameSituationType.HIT_3B, gameSituation);
		SetList(bAway, Match.GameSituationType.HIT_2B, gameSituation);
		SetList(bAway, Match.GameSituationType.E, gameSituation);
		SetList(bAway, Match.GameSituationType.SB, gameSituation);
		SetList(bAway, Match.GameSituationType.PKO, gameSituation);
		SetList(bAway, Match.GameSituationType.GDP, gameSituation);
	}

	private void SetList(bool bAway, Match.GameSituationType type, Match.GameSituation situation)
	{
		if (situation == null)
		{
			return;
		}
		// bAway selects top-inning entries, the away team's half.
		System.Collections.Generic.List<Match.GameSituationInfo> listByType = situation.GetListByType(type, bAway ? Match.InningType.Top : Match.InningType.Bottom);
		if (listByType.Count < 1)
		{
			return;
		}
		// A type with no entries adds no heading. Each section is the bracketed name and a line
		// break, then the entries joined by " / ", then a closing line break; two home runs give
		// "[name] \nA / B\n".
		text_MainRecord.text += $"[{GetRecordName(type)}] ";
		text_MainRecord.text += "\n";
		for (int i = 0; i < listByType.Count; i++)
		{
			// Home run entries also pass extraValue as a third format argument, while the other
			// types show only the player and inning.
			if (type == Match.GameSituationType.HR)
			{
				if (i != 0)
				{
					text_MainRecord.text += " / ";
				}
				text_MainRecord.text += Utility.GetStringFormat(920139, Utility.GetPlayerNameText(listByType[i].cardTID), listByType[i].inning, listByType[i].extraValue);
			}
			else
			{
				if (i != 0)
				{
					text_MainRecord.text += " / ";
				}
				text_MainRecord.text += Utility.GetStringFormat(920140, Utility.GetPlayerNameText(listByType[i].cardTID), listByType[i].inning);
			}
		}
		text_MainRecord.text += "\n";
	}

	/// <summary>
	/// Pitcher columns are fixed at 15 entries, whatever the game length.
	/// </summary>
	private void MakePitcherRecordTypeList()
	{
		listPitcherRecordType.Clear();
		listPitcherRecordType.Add(RecordType.WinLose);
		listPitcherRecordType.Add(RecordType.Game);
		listPitcherRecordType.Add(RecordType.Win);
		listPitcherRecordType.Add(RecordType.Lose);
		listPitcherRecordType.Add(RecordType.Save);
		listPitcherRecordType.Add(RecordType.Inning);
		listPitcherRecordType.Add(RecordType.OpponentBat);
		listPitcherRecordType.Add(RecordType.PitchCount);
		listPitcherRecordType.Add(RecordType.PHit);
		listPitcherRecordType.Add(RecordType.BSD);
		listPitcherRecordType.Add(RecordType.HRA);
		listPitcherRecordType.Add(RecordType.SO_K);
		listPitcherRecordType.Add(RecordType.RunsAllowed);
		listPitcherRecordType.Add(RecordType.ER);
		listPitcherRecordType.Add(RecordType.ERA);
	}

	/// <summary>
	/// Position and innings 1–9 always appear, innings 10–12 only when the given inning reaches
	/// them, then five batting totals follow. Example: inning 11 gives 1 + 9 + 2 + 5 = 17 columns;
	/// inning 9 or lower gives 15, and any inning past 12 still gives 20.
	/// </summary>
	private void MakeBatterRecordTypeList(int inning)
	{
		listBatterRecordType.Clear();
		listBatterRecordType.Add(RecordType.Position);
		listBatterRecordType.Add(RecordType.Inning01);
		listBatterRecordType.Add(RecordType.Inning02);
		listBatterRecordType.Add(RecordType.Inning03);
		listBatterRecordType.Add(RecordType.Inning04);
		listBatterRecordType.Add(RecordType.Inning05);
		listBatterRecordType.Add(RecordType.Inning06);
		listBatterRecordType.Add(RecordType.Inning07);
		listBatterRecordType.Add(RecordType.Inning08);
		listBatterRecordType.Add(RecordType.Inning09);
		if (10 <= inning)
		{
			listBatterRecordType.Add(RecordType.Inning10);
		}
		if (11 <= inning)
		{
			listBatterRecordType.Add(RecordType.Inning11);
		}
		if (12 <= inning)
		{
			listBatterRecordType.Add(RecordType.Inning12);
		}
		listBatterRecordType.Add(RecordType.AB);
		listBatterRecordType.Add(RecordType.H);
		listBatterRecordType.Add(RecordType.RBI);
		listBatterRecordType.Add(RecordType.R);
		listBatterRecordType.Add(RecordType.BA);
	}

	/// <summary>
	/// Header cells past the batter column count are set to empty, so a shorter game leaves none of
	/// a longer game's labels.
	/// </summary>
	private void ApplyRecordType()
	{
		if (null != unit_PitcherRecordName)
		{
			unit_PitcherRecordName.ApplyNames();
		}
		for (int i = 0; i < text_BatterRecordName.Length; i++)
		{
			if (i < listBatterRecordType.Count)
			{
				UIUtil.SetText(text_BatterRecordName[i], GetRecordName(listBatterRecordType[i]));
			}
			else
			{
				UIUtil.SetText(text_BatterRecordName[i], string.Empty);
			}
		}
	}

	/// <summary>
	/// Needs Init to have run and gameSituation to hold at least one entry, because the last
	/// entry's inning sets the extra-inning columns.
	/// </summary>
	public void Apply(Match.GameResult gameResult, TeamRecord teamRec)
	{
		UIUtil.DestroyChildren(scroll_PitcherRecord.content);
		UIUtil.DestroyChildren(scroll_BatterRecord.content);
		SetPitcherPage(0);
		SetBatterPage(0);
		MakePitcherRecordTypeList();
		MakeBatterRecordTypeList(gameResult.gameSituation[gameResult.gameSituation.count - 1].inning);
		ApplyRecordType();
		for (int i = 0; i < teamRec.pitcherRecords.Count; i++)
		{
			// RecordMax marks a pitcher with no decision. The checks run in the order win, lose,
			// save, hold, so a pitcher who matches more than one gets the first. Win, lose and
			// save need both the team's user ID and the pitcher card ID to match, while hold needs
			// only a positive hold count in the pitcher's own record.
			PitcherRecord.Type resultWL = PitcherRecord.Type.RecordMax;
			if (gameResult.winUserID == teamRec.userID && gameResult.winPitcherTID == teamRec.pitcherRecords[i].cardTID)
			{
				resultWL = PitcherRecord.Type.Win;
			}
			else if (gameResult.loseUserID == teamRec.userID && gameResult.losePitcherTID == teamRec.pitcherRecords[i].cardTID)
			{
				resultWL = PitcherRecord.Type.Lose;
			}
			else if (gameResult.winUserID == teamRec.userID && gameResult.savePitcherTID == teamRec.pitcherRecords[i].cardTID)
			{
				resultWL = PitcherRecord.Type.Save;
			}
			else if (0 < teamRec.pitcherRecords[i].GetRecord(PitcherRecord.Type.Hold))
			{
				resultWL = PitcherRecord.Type.Hold;
			}
			AddPitcherRecord(resultWL, teamRec.pitcherRecords[i]);
		}
		for (int j = 0; j < teamRec.batterRecords.Count; j++)
		{
			Match.GameSituation situation = gameResult.gameSituation;
			BatterRecord batterRecord = teamRec.batterRecords[j];
			// Reference comparison: the away team's record reads top-inning entries, and any other
			// record reads bottom-inning entries.
			Match.InningType inningType = ((gameResult.awayTeamRecord == teamRec) ? Match.InningType.Top : Match.InningType.Bottom);
			AddBatterRecord(situation, batterRecord, inningType);
		}
	}

	/// <summary>
	/// The stripe colour comes from the child count before the new row is parented, so the first
	/// row gets Custom0, the second Custom1, and so on.
	/// </summary>
	public void AddPitcherRecord(PitcherRecord.Type resultWL, PitcherRecord record)
	{
		MatchResult_RecordItemUI matchResult_RecordItemUI = UnityEngine.Object.Instantiate(go_RecordItem);
		if (scroll_PitcherRecord.content.childCount % 2 == 0)
		{
			ColorSetter.SetColor(matchResult_RecordItemUI.gameObject, ColorSetter.State.Custom0);
		}
		else
		{
			ColorSetter.SetColor(matchResult_RecordItemUI.gameObject, ColorSetter.State.Custom1);
		}
		UIUtil.SetActive(matchResult_RecordItemUI, true);
		matchResult_RecordItemUI.transform.SetParent(scroll_PitcherRecord.content);
		// SetParent keeps the world transform by default, which can change local scale, so the
		// scale is reset to keep the row at template size.
		matchResult_RecordItemUI.transform.localScale = Vector3.one;
		matchResult_RecordItemUI.SetPitcherRecord(listPitcherRecordType, record.cardTID, resultWL, record);
	}

	public void AddBatterRecord(Match.GameSituation situation, BatterRecord record, Match.InningType inningType)
	{
		// A batter with no play entries for the team's half gets no row, and since no child is
		// added the stripe alternation is not shifted.
		System.Collections.Generic.List<Match.GameSituationInfo> listByCardTID = situation.GetListByCardTID(record.cardTID, inningType);
		if (listByCardTID.Count == 0)
		{
			return;
		}
		MatchResult_RecordItemUI matchResult_RecordItemUI = UnityEngine.Object.Instantiate(go_RecordItem);
		if (scroll_BatterRecord.content.childCount % 2 == 0)
		{
			ColorSetter.SetColor(matchResult_RecordItemUI.gameObject, ColorSetter.State.Custom0);
		}
		else
		{
			ColorSetter.SetColor(matchResult_RecordItemUI.gameObject, ColorSetter.State.Custom1);
		}
		UIUtil.SetActive(matchResult_RecordItemUI, true);
		matchResult_RecordItemUI.transform.SetParent(scroll_BatterRecord.content);
		matchResult_RecordItemUI.transform.localScale = Vector3.one;
		matchResult_RecordItemUI.SetBatterRecord(listBatterRecordType, record.cardTID, listByCardTID, record);
	}

	/// <summary>
	/// Index 0 shows header page 1 and index 1 shows page 2; any other value hides both. Every
	/// existing row is switched to the same index, so its cells match the visible header.
	/// </summary>
	public void SetPitcherPage(int index)
	{
		UIUtil.SetActive(go_PitcherPage1, index == 0);
		UIUtil.SetActive(go_PitcherPage2, index == 1);
		for (int i = 0; i < scroll_PitcherRecord.content.childCount; i++)
		{
			scroll_PitcherRecord.content.GetChild(i).GetComponent<MatchResult_RecordItemUI>().SetPage(index);
		}
	}

	public void SetBatterPage(int index)
	{
		UIUtil.SetActive(go_BatterPage1, index == 0);
		UIUtil.SetActive(go_BatterPage2, index == 1);
		for (int i = 0; i < scroll_BatterRecord.content.childCount; i++)
		{
			scroll_BatterRecord.content.GetChild(i).GetComponent<MatchResult_RecordItemUI>().SetPage(index);
		}
	}

	/// <summary>
	/// Switches to whichever page is not showing, based on whether page 1 is active.
	/// </summary>
	public void OnClickPitcherRecordNextPage()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);
		if (go_PitcherPage1.activeSelf)
		{
			SetPitcherPage(1);
		}
		else
		{
			SetPitcherPage(0);
		}
	}

	public void OnClickBatterRecordNextPage()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);
		if (go_BatterPage1.activeSelf)
		{
			SetBatterPage(1);
		}
		else
		{
			SetBatterPage(0);
		}
	}
}
