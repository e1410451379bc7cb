/*
 * Fills one season row of the team record list with twelve fixed title labels, twelve record
 * values from a VersusSeasonRecord, and a season label. A null record shows a dash in every value
 * slot and leaves the season label untouched.
 */
using MyClub;
using UnityEngine;
using UnityEngine.UI;

public class MyClubVersusTeamRecordListItemUI : UIBase
{
	[SerializeField]
	Text text_Season;

	[SerializeField]
	Text[] text_Titles;

	[SerializeField]
	Text[] text_Records;


	//-------------------------------------//
	public void Apply(VersusSeasonRecord seasonRec)
	{
		SetTitle();
		SetRecord(seasonRec);

		if(seasonRec != null)
			SetSeason(seasonRec.seasonIdx);
	}

	void SetSeason(int idx)
	{
		UIUtil.SetText(text_Season, Manage.Utility.GetStringFormat(930484, idx));
	}
	
	void SetTitle()
	{
		UIUtil.SetText(text_Titles[0], 900148);		// 승점
		UIUtil.SetText(text_Titles[1], 900120);		// 게임수
		UIUtil.SetText(text_Titles[2], 900165);		// 승리
		UIUtil.SetText(text_Titles[3], 900122);		// 무
		UIUtil.SetText(text_Titles[4], 900166);		// 패배
		UIUtil.SetText(text_Titles[5], 900115);		// 승률
		UIUtil.SetText(text_Titles[6], 900114);		// 타율
		UIUtil.SetText(text_Titles[7], 900106);		// 타점
		UIUtil.SetText(text_Titles[8], 900112);		// 홈런
		UIUtil.SetText(text_Titles[9], 900136);		// 평균자책점
		UIUtil.SetText(text_Titles[10], 900130);	// 승
		UIUtil.SetText(text_Titles[11], 900110);	// 세이브
	}

	void SetRecord(VersusSeasonRecord seasonRec)
	{
		if(seasonRec == null) 
		{
			SetRecordText(0, "-");
			SetRecordText(1, "-");
			SetRecordText(2, "-");
			SetRecordText(3, "-");
			SetRecordText(4, "-");
			SetRecordText(5, "-");
			SetRecordText(6, "-");
			SetRecordText(7, "-");
			SetRecordText(8, "-");
			SetRecordText(9, "-");
			SetRecordText(10, "-");
			SetRecordText(11, "-");
			return;
		}

		// Values are plain counts, a win rate and a batting average to three decimals (0.6 shows
		// as "0.600"), ERA to two decimals, and fixed indexes into the batter and pitcher record
		// arrays.
		SetRecordText(0, seasonRec.count.ToString());
		SetRecordText(1, seasonRec.win.ToString());
		SetRecordText(2, seasonRec.draw.ToString());
		SetRecordText(3, seasonRec.lose.ToString());
		SetRecordText(4, seasonRec.winRate.ToString("F3"));
		SetRecordText(5, seasonRec.batterRec.AVG.ToString("F3"));
		SetRecordText(6, seasonRec.batterRec.HIT.ToString());
		SetRecordText(7, seasonRec.batterRec.record[6].ToString());
		SetRecordText(8, seasonRec.batterRec.record[13].ToString());
		SetRecordText(9, seasonRec.pitcherRec.ERA.ToString("F2"));
		SetRecordText(10, seasonRec.pitcherRec.record[10].ToString());
		SetRecordText(11, seasonRec.pitcherRec.record[11].ToString());
	}

	void SetRecordText(int idx, string value)
	{
		// Indexes past the end of the serialized text_Records array are skipped silently, so a
		// prefab with fewer slots fills only the first ones; text_Titles has no such check and
		// must hold at least twelve entries.
		if(text_Records.Length <= idx)
			return;

		UIUtil.SetText(text_Records[idx], value);
	}
}
