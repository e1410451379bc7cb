/*
 * Draws one row of a versus-record ranking: the rank, the player name and a single stat chosen by
 * a PlayerRecord type. Apply looks up the record's id as a card in MyClubManager's roster and
 * hides the row when no card is found. Otherwise it fills the texts, sets a background colour by
 * rank and sets a selection colour by pitcher or batter. The row at rank 1 raises onClickSlot
 * right away and marks itself selected; Adjust, given a card UID, shows the selection image only
 * on the matching row. The pitcher and batter overloads share every step except the id field and
 * the stat formatting.
 */
using Manage;
using System;
using UnityEngine;
using UnityEngine.UI;

public class MyClubVersusRecordRankListItemUI : UIBase
{
	[SerializeField]
	private ColorSetter colorSetter_Bg;

	[SerializeField]
	private ColorSetter colorSetter_Sel;

	[SerializeField]
	private Text text_Rank;

	[SerializeField]
	private Text text_Name;

	[SerializeField]
	private Text text_Record;

	[SerializeField]
	private Image image_Sel;

	/// <summary>
	/// Card for the current record; it stays null until an Apply finds one, and Adjust and
	/// OnClickSlot do nothing while it is null.
	/// </summary>
	private PlayerBase pBase;

	/// <summary>
	/// Receives this row's card when the slot is clicked, and also when the row is applied at rank
	/// 1.
	/// </summary>
	public Action<PlayerBase> onClickSlot;

	private MyClubManager myClubMgr
	{
		get
		{
			return Singleton<MyClubManager>.Inst;
		}
	}

	/// <summary>
	/// Adjust(0) clears the selection image first, unless the card's UID is 0; the row at rank 1
	/// then raises onClickSlot and selects itself.
	/// </summary>
	public void Apply(int idx, PitcherRecord rec, UnitEnum.PlayerRecord type)
	{
		PlayerBase playerBase = this.myClubMgr.roster.FindCard(rec.uID);
		if (playerBase == null)
		{
			base.SetActive(false);
			return;
		}
		this.pBase = playerBase;
		base.SetActive(true);
		this.Adjust(0);
		this.SetInfo(idx);
		this.SetRecord(rec, type);
		this.SetColor(idx);
		this.SetColorSel(this.pBase.isPitcher);
		if (idx == 1)
		{
			this.OnClickSlot();
			this.Adjust(this.pBase.cardUID);
		}
	}

	public void Apply(int idx, BatterRecord rec, UnitEnum.PlayerRecord type)
	{
		PlayerBase playerBase = this.myClubMgr.roster.FindCard(rec.uniqueID);
		if (playerBase == null)
		{
			base.SetActive(false);
			return;
		}
		this.pBase = playerBase;
		base.SetActive(true);
		this.Adjust(0);
		this.SetInfo(idx);
		this.SetRecord(rec, type);
		this.SetColor(idx);
		this.SetColorSel(this.pBase.isPitcher);
		if (idx == 1)
		{
			this.OnClickSlot();
			this.Adjust(this.pBase.cardUID);
		}
	}

	/// <summary>
	/// Shows image_Sel only when this row's card UID equals cardUID; for example, Adjust(7) lights
	/// the row for card 7 and hides the image on any other row it is called on.
	/// </summary>
	public void Adjust(int cardUID)
	{
		if (this.pBase == null)
		{
			return;
		}
		UIUtil.SetActive(this.image_Sel, this.pBase.cardUID == cardUID);
	}

	private void SetInfo(int idx)
	{
		UIUtil.SetText(this.text_Rank, Utility.GetStringFormat(930274, new object[]
		{
			idx
		}));
		UIUtil.SetText(this.text_Name, this.pBase.name);
	}

	/// <summary>
	/// Only six pitcher types write text; any other type leaves text_Record as it was. ERA and WHIP
	/// are printed with two decimals, so 3.456 shows as 3.46.
	/// </summary>
	private void SetRecord(PitcherRecord rec, UnitEnum.PlayerRecord type)
	{
		switch (type)
		{
		case UnitEnum.PlayerRecord.P_Win:
			UIUtil.SetText(this.text_Record, rec.GetRecord(PitcherRecord.Type.Win));
			break;
		case UnitEnum.PlayerRecord.P_Save:
			UIUtil.SetText(this.text_Record, rec.GetRecord(PitcherRecord.Type.Save));
			break;
		case UnitEnum.PlayerRecord.P_Hold:
			UIUtil.SetText(this.text_Record, rec.GetRecord(PitcherRecord.Type.Hold));
			break;
		case UnitEnum.PlayerRecord.P_PStrikeOut:
			UIUtil.SetText(this.text_Record, rec.GetRecord(PitcherRecord.Type.PStrikeOut));
			break;
		case UnitEnum.PlayerRecord.P_ERA:
			UIUtil.SetText(this.text_Record, rec.ERA.ToString("0.00"));
			break;
		case UnitEnum.PlayerRecord.P_WHIP:
			UIUtil.SetText(this.text_Record, rec.WHIP.ToString("0.00"));
			break;
		}
	}

	/// <summary>
	/// Rate stats are printed with three decimals, so an AVG of 0.3 shows as 0.300. Counts come
	/// from GetRecord or HIT, and unlisted types leave the text unchanged.
	/// </summary>
	private void SetRecord(BatterRecord rec, UnitEnum.PlayerRecord type)
	{
		switch (type)
		{
		case UnitEnum.PlayerRecord.B_SB:
			UIUtil.SetText(this.text_Record, rec.GetRecord(BatterRecord.Type.StealSuccess));
			break;
		case UnitEnum.PlayerRecord.B_HIT:
			UIUtil.SetText(this.text_Record, rec.HIT.ToString());
			break;
		case UnitEnum.PlayerRecord.B_AVG:
			UIUtil.SetText(this.text_Record, rec.AVG.ToString("0.000"));
			break;
		case UnitEnum.PlayerRecord.B_SLG:
			UIUtil.SetText(this.text_Record, rec.SLG.ToString("0.000"));
			break;
		case UnitEnum.PlayerRecord.B_OPS:
			UIUtil.SetText(this.text_Record, rec.OPS.ToString("0.000"));
			break;
		case UnitEnum.PlayerRecord.B_Homerun:
			UIUtil.SetText(this.text_Record, rec.GetRecord(BatterRecord.Type.Homerun));
			break;
		case UnitEnum.PlayerRecord.B_RBI:
			UIUtil.SetText(this.text_Record, rec.GetRecord(BatterRecord.Type.RBI));
			break;
		case UnitEnum.PlayerRecord.B_Runs:
			UIUtil.SetText(this.text_Record, rec.GetRecord(BatterRecord.Type.Runs));
			break;
		}
	}

	/// <summary>
	/// Ranks 1 to 5 each get their own background state; from rank 6 on the colour is not set, so
	/// the row keeps whatever state it already had.
	/// </summary>
	private void SetColor(int idx)
	{
		if (null == this.colorSetter_Bg)
		{
			return;
		}
		switch (idx)
		{
		case 1:
			this.colorSetter_Bg.SetColor(ColorSetter.State.Custom0);
			break;
		case 2:
			this.colorSetter_Bg.SetColor(ColorSetter.State.Custom1);
			break;
		case 3:
			this.colorSetter_Bg.SetColor(ColorSetter.State.Custom2);
			break;
		case 4:
			this.colorSetter_Bg.SetColor(ColorSetter.State.Custom3);
			break;
		case 5:
			this.colorSetter_Bg.SetColor(ColorSetter.State.Custom4);
			break;
		}
	}

	private void SetColorSel(bool isPitcher)
	{
		if (null == this.colorSetter_Sel)
		{
			return;
		}
		this.colorSetter_Sel.SetColor((!isPitcher) ? ColorSetter.State.Custom4 : ColorSetter.State.Custom3);
	}

	public void OnClickSlot()
	{
		if (this.pBase == null)
		{
			return;
		}
		if (this.onClickSlot != null)
		{
			this.onClickSlot(this.pBase);
		}
	}
}
