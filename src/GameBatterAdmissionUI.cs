/*
 * Fills the batter entry screen for the attacking team's current batter. It is shown on
 * BatterAdmission outside highlight games, and on ChangePlayer only when the offense is changing
 * its batter. On entry, Apply fills in the team mark, the player card, a season record chosen by
 * game mode, today's at-bats and hits, and a tab-separated list of recent plate results. Every
 * value is read live from Match.Instance, so Apply reflects whichever batter is current when it
 * runs.
 */
using System;
using System.Text;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Manage;
using Unit;
using Match;

public class GameBatterAdmissionUI : UIBase, Match.IGameStateUI
{	
	[SerializeField] private UnitTeamUI unitTeam;
	[SerializeField] private UnitPlayerUI unitPlayer;
	[SerializeField] private UnitRecordUI unitSRecord;
	[SerializeField] private UnitStringUI unitStrings;
	[SerializeField] private Image imgTeamMark700;
	[SerializeField] private GameObject goCardRoot;
	[SerializeField] private Text txtSeason;
	[SerializeField] private Text txtGRecord;
	[SerializeField] private Text txtSituation;

	private GameManager gameMgr { get { return Match.Instance.gameMgr; } }
	private DataManager dataMgr { get { return Match.Instance.dataMgr; } }
	private Player batter { get { return gameMgr.attackTeam.curBatter; } }
	private PlayerCard_Normal uiCard { get; set; }

	/// <summary>
	/// 타자 등장 화면을 적용합니다.
	/// </summary>
	public void Apply()
	{		
		ApplyString();
		ApplyTeam();
		ApplyPlayer();

		ApplySeasonRecord();
		ApplyTodayRecord();
		ApplyTodaySituation();
	}

	private void ApplyString()
	{
		UnitStringUI.Set(unitStrings, 0, 910045);
	}

	/// <summary>
	/// 팀 정보를 적용합니다.
	/// </summary>
	private void ApplyTeam()
	{
		int teamTID = Instance.attackTeam.teamInfo.teamTID;

		if (unitTeam != null)
		{
			unitTeam.Apply(teamTID);
		}

		TeamResourceData teamRes = TeamResourceTBL.GetData(teamTID);
		// A missing resource entry passes a null sprite to SetImage.
		Sprite spr = (teamRes == null)? null : Manage.Utility.GetSpriteTeamMark700(teamRes.emblem_700);
		
		UIUtil.SetImage(imgTeamMark700, spr);
	}

	/// <summary>
	/// 선수 정보를 적용합니다.
	/// </summary>
	private void ApplyPlayer()
	{
		if (unitPlayer != null)
		{
			unitPlayer.Apply(batter.playerBase);
		}

		// The card is created once and reused on later entries; only its player is updated.
		if(uiCard == null && goCardRoot != null)
		{
			uiCard = Instantiate(AppResc.playerCard_Small);
			uiCard.rectTransform.SetParent(goCardRoot.transform);
			uiCard.rectTransform.localScale = Vector3.one;
			uiCard.rectTransform.anchoredPosition = Vector3.zero;			
		}

		if(uiCard != null)
		{
			uiCard.SetPlayer(batter.playerBase);
		}
	}

	/// <summary>
	/// 시즌 기록 정보를 적용합니다.
	/// </summary>
	private void ApplySeasonRecord()
	{		
		GameMode mode		= dataMgr.gameMode;
		string strSeason	= string.Empty;

		// Modes or sub-modes without a case, and the home-run race challenges, leave the record
		// and the season text as they were.
		switch (mode)
		{
		case GameMode.QuickMatch:
		case GameMode.EventMatch:
			{
				if (unitSRecord != null)
				{
					unitSRecord.Apply(batter.realRec);
				}

				// QuickMatch and EventMatch show the player's real record, labelled with the card
				// year.
				UIUtil.SetText(txtSeason, Manage.Utility.GetStringFormat(910046, batter.playerBase.year));
			}
			break;
		case GameMode.MyClub:
			{
				GameSubMode subMode = dataMgr.gameSubMode;

				switch (subMode)
				{
				case GameSubMode.MyClub_Versus:
					{
						if (unitSRecord != null)
						{
							unitSRecord.Apply(batter.sBatterRec);
						}

						UIUtil.SetText(txtSeason, Manage.Utility.GetStringFormat(910047, dataMgr.setInfo.seasonNo));
					}
					break;
				case GameSubMode.MyClub_Season:
					{
						if (unitSRecord != null)
						{
							unitSRecord.Apply(batter.sBatterRec);
						}

						// A single space blanks the season label.
						UIUtil.SetText(txtSeason, " ");
					}
					break;
				}
			}
			break;
		case GameMode.League:
			{
				if (unitSRecord != null)
				{
					unitSRecord.Apply(batter.sBatterRec);
				}

				UIUtil.SetText(txtSeason, " ");
			}
			break;
		case GameMode.Challenge:
			{
				GameSubMode subMode = dataMgr.gameSubMode;
				switch (subMode)
				{
				case GameSubMode.Challenge_Daily_HomerunRace:
				case GameSubMode.Challenge_Weekly_HomerunRace:
					// Not Display owner record
					break;
				case GameSubMode.Challenge_Daily_ExInning:
				case GameSubMode.Challenge_Weekly_ExInning:
					{
						if (unitSRecord != null)
						{
							unitSRecord.Apply(batter.realRec);
						}

						UIUtil.SetText(txtSeason, " ");
					}
					break;
				}
			}
			break;
		}
	}

	/// <summary>
	/// 오늘 기록 정보를 적용합니다.
	/// </summary>
	private void ApplyTodayRecord()
	{
        BatterRecord stats = batter.batterRec;

		// Null stats show zeros; with 3 at-bats and 1 hit the text is 3, the at-bat name, a space,
		// 1 and the hit name.
		int ab = (stats == null) ? 0 : stats.AB;
		int hit = (stats == null) ? 0 : stats.HIT;
		string abName = Manage.Record.Utility.GetRecordName(UnitEnum.PlayerRecord.B_AB);
		string hitName = Manage.Record.Utility.GetRecordName(UnitEnum.PlayerRecord.B_HIT);
		
		UIUtil.SetText(txtGRecord, string.Format("{0}{1} {2}{3}", ab, abName, hit, hitName));
	}

	/// <summary>
	/// 오늘 상황 정보를 적용합니다.
	/// </summary>
	private void ApplyTodaySituation()
	{				
		UIUtil.SetText(txtSituation, GetTodaySituation());
	}
	
	private string GetTodaySituation()
	{

		// Holds the entries for this card in the current inning type; a null or empty list gives a
		// null label.
		var list = Match.Instance.MatchInfo.gameSituation.GetListByCardTID(batter.cardTID, Match.Instance.MatchInfo.inningType);
		if (list == null || list.Count <= 0)
		{
			return null;	
		}

		System.Text.StringBuilder sb	= new StringBuilder();
		string result					= null;
		int max							= 10;
		int count						= 0;

		// The loop walks from the end and prepends each entry, so the text keeps list order but
		// holds only the last ten counted entries.
		for(int i = list.Count - 1; i >= 0; i--)
		{
			if(0 < sb.Length)
			{
				// The builder holds one entry at a time and is emptied before each one.
				sb.Remove(0, sb.Length);
			}

			//situation = 전체 타석 상황
			switch(list[i].situation)
			{
			case GameSituationType.HIT:
			case GameSituationType.HIT_2B:
			case GameSituationType.HIT_3B:
				sb.Append(Manage.Utility.GetResultFromSituationType(list[i].situation));
				if(0 < list[i].extraValue)
				{
					// A positive extra value is added in brackets, followed by a label string.
					sb.AppendFormat("({0}{1})", list[i].extraValue, Manage.Utility.GetString(900107));
				}                
                sb.Append("\t");
				count++;
				break;
			case GameSituationType.HR:
				sb.Append(Manage.Utility.GetResultFromSituationType(list[i].situation, list[i].extraValue));
				sb.Append("\t");
				count++;
				break;
			case GameSituationType.SO:
			case GameSituationType.GO:
			case GameSituationType.AO:
			case GameSituationType.GDP:
				sb.Append(Manage.Utility.GetResultFromSituationType(list[i].situation));
                sb.Append("\t");
				count++;
				break;
			}

			// Situation types without a case leave the builder empty, so they add nothing and
			// don't count toward the ten.
			if(0 < sb.Length)
			{
				// Example: for a list of GO then HIT, the HIT pass gives HIT plus a tab, then the
				// GO pass puts GO plus a tab in front of it.
				result = string.Format("{0}{1}", sb.ToString(), result);
				if(0 < max && max <= count)
				{
					break;
				}
			}
		}

		if(false == string.IsNullOrEmpty(result))
		{
			// Drops the final tab; result stays null if no entry matched.
			result = result.Remove(result.Length - 1, 1);
		}

		return result;
	}

	public void OnEnter(GameStateType state)
	{		
		SetActive(state);

		if (isActive == false)
			return;

		Apply();
	}

	public void OnUpdate(GameStateType state)
	{		
	}

	public void OnExit(GameStateType state)
	{		
	}

	public void SetActive(GameStateType state)
	{
		bool enable = false;

		switch (state)
		{
		case GameStateType.BatterAdmission:
			{
				// Highlight games skip the entry screen.
				enable = !Instance.MatchInfo.isHighlightGame;
			}
			break;
		case GameStateType.ChangePlayer:
			{
				// On ChangePlayer the panel is shown only when the offense swaps its batter; every
				// other state hides it.
				enable = (Instance.gameMgr.gameAct.change.offenseTeamChangeRole == E_PLAYER_POSITION.ePP_BATTER);
			}
			break;
		}

		SetActive(enable);
	}
}
