/*
 * Condenses one set of per-team quick match statistics into three picks for display. Initialize
 * creates an empty QuickMatchStatisticEx, which gets filled through the statistic property.
 * Calculate then stores the team with the most games, the team with the best win rate and the team
 * with the lowest positive ERA, each with its value. The getters return whatever the last
 * Calculate stored.
 */
using UnitEnum;

namespace QuickMatch
{
	public class MainMenuInfo
	{
		//☆★☆★☆★☆★☆★☆★☆★☆★☆★☆★☆★☆★☆★☆★☆★☆★☆★☆★☆★☆★☆★☆★☆★☆★☆★☆
		// 분류
		//★☆★☆★☆★☆★☆★☆★☆★☆★☆★☆★☆★☆★☆★☆★☆★☆★☆★☆★☆★☆★☆★☆★☆★☆★☆★☆
		// 아버님이 자주 이용하시는 구단(승리구단)
		// 최고승률 구단
		// 팀 평균자책점
		//☆★☆★☆★☆★☆★☆★☆★☆★☆★☆★☆★☆★☆★☆★☆★☆★☆★☆★☆★☆★☆★☆★☆★☆★☆★☆

		//===================================================
		#region 아버님이 자주 이용하시는 구단(승리구단)

		private int mMostTeamTID;
		public int mostTeamTID	{ get { return mMostTeamTID; } }

		private int mMostCount;
		public int mostCount	{ get { return mMostCount; } }

		#endregion

		//===================================================
		#region 최고승률 구단

		private int mBestWinTeamTID;
		public int bestWinTeamTID	{ get { return mBestWinTeamTID; } }

		private float mBestWinRate;
		public float bestWinRate	{ get { return mBestWinRate; } }

		#endregion

		//===================================================
		#region 팀 평균자책점

		private int mBestERATeamTID;
		public int bestERATeamTID	{ get { return mBestERATeamTID; } }

		private float mBestERA;
		public float bestERA		{ get { return mBestERA; } }

		#endregion

		//===================================================
		#region Initialize

		public QuickMatchStatisticEx statistic { get; private set; }

		//------------------------------------------------
		public void Initialize()
		{
			// Capacity 10 only presizes the list; the collection starts empty.
			statistic = new QuickMatchStatisticEx(10);
		}

		//------------------------------------------------
		public void Calculate()
		{
			// Before Initialize, Calculate returns here and every pick stays 0.
			if (statistic == null) return;
			
			mMostTeamTID = statistic.GetMostTeam(out mMostCount);
			mBestWinTeamTID = statistic.GetBestWinRateTeam(out mBestWinRate);
			// For P_ERA, GetBestRecordTeam picks the lowest positive value rather than the
			// highest.
			mBestERATeamTID = statistic.GetBestRecordTeam(PlayerRecord.P_ERA, out mBestERA);
		}
		#endregion
		
	}
}
