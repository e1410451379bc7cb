using UnityEngine;
using System.Collections.Generic;

using QuickMatch;

/// <summary>
/// Runtime quick match settings, records and statistics.
/// </summary>
public class QuickMatchData
{
	public PlayRuleType playRuleType = PlayRuleType.Inning9;			// 이닝 설정.

	public Dictionary<UnitEnum.PlayerRecord, List<TopPlayerData>> topPlayer;

	public QuickMatchMode playMode = QuickMatchMode.VS_AI;					// 0 : 친선경기 / 그 외 : 대결

	public int[] bookmarkTeamTID = null;	// 구단의 TID를 가지는 TableSet

	// 개별 전적
	public Record[] record;
	
	public List<PitcherRecord> pitcherRecord = null;
	public List<BatterRecord> batterRecord = null;

	public UserPlayPattern[] userPlayPattern = null;

	public PitcherRecord[] userPitcherRecord = null;
	public BatterRecord[] userBatterRecord = null;

	//---------------------------------------
	// 통계 데이터
	public QuickMatchStatisticEx statistic_Total = null;
	public QuickMatchStatisticEx statistic_My = null;

	public bool isStatisticsDataLoaded = false;

	//---------------------------------------
	public QuickMatchData()
	{
		pitcherRecord = new List<PitcherRecord>();
		batterRecord = new List<BatterRecord>();

		// Each array has one entry per quick match mode, all built up front so an index below Max is
		// never null.
		userPlayPattern = new UserPlayPattern[(int)QuickMatchMode.Max];
		for (int i = 0; i < (int)QuickMatchMode.Max; i++)
		{
			userPlayPattern[i] = new UserPlayPattern();
		}

		userPitcherRecord = new PitcherRecord[(int)QuickMatchMode.Max];
		for (int i = 0; i < (int)QuickMatchMode.Max; i++)
		{
			userPitcherRecord[i] = new PitcherRecord(0, 0, 0);
		}

		userBatterRecord = new BatterRecord[(int)QuickMatchMode.Max];
		for (int i = 0; i < (int)QuickMatchMode.Max; i++)
		{
			userBatterRecord[i] = new BatterRecord(0, 0, 0);
		}

		// Stays false until statistics data has been loaded.
		isStatisticsDataLoaded = false;
	}
}
