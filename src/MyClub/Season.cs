/*
 * Tracks the club season. SeasonLevels records win and play counts per level and decides from
 * SeasonSettingDifficultTBL which levels are open. Season owns those records, a
 * LeagueSeason.ScheduleManager, the game reward and the create and load states. Initialize must
 * run first, since most Season properties read through scheduleMgr; Destroy tears these objects
 * down and nulls them, while CleanUp resets them in place for reuse. Season also converts play
 * types to and from their byte form.
 */
namespace MyClub
{
	public class SeasonLevels
	{
		/// <summary>
		/// One level's record, with its table row looked up once, when the record is added.
		/// </summary>
		public class Data
		{
			public int currLevel = 0;
			public SeasonSettingDifficult tblData = null;
			public int winCount = 0;
			public int playCount = 0;
		}

		public System.Collections.Generic.Dictionary<int, Data> dicDatas { get; private set; }

		public SeasonLevels()
		{
			this.dicDatas = new System.Collections.Generic.Dictionary<int, Data>();
		}

		/// <summary>
		/// Returns null for a level that was never added.
		/// </summary>
		private Data GetData(int lv)
		{
			Data data = null;
			this.dicDatas.TryGetValue(lv, out data);

			return data;
		}

		public void Add(int lv, int winCount, int playCount)
		{
			// The first record for a level wins and later Adds are ignored, so refreshing the
			// counts needs a Clear first.
			if (this.dicDatas.ContainsKey(lv)) return;

			Data data = new Data();
			data.currLevel = lv;
			// tblData may be null when the table has no row; IsOpen then treats levels that
			// require this one as closed.
			data.tblData = SeasonSettingDifficultTBL.GetData(lv);
			data.winCount = winCount;
			data.playCount = playCount;
			this.dicDatas.Add(data.currLevel, data);
		}

		public void Clear()
		{
			this.dicDatas.Clear();
		}

		/// <summary>
		/// Example: a row with openTermsType 2, openTerms 3 and openTermsValue 5 opens once level
		/// 3's record shows 5 or more wins, and stays closed at 4. Type 1 compares play count
		/// instead. Any other type, or a missing record for the required level, gives closed.
		/// </summary>
		public bool IsOpen(int currLevel)
		{
			// Level 1 and below are open without a table lookup.
			if (currLevel <= 1) return true;

			SeasonSettingDifficult condition = SeasonSettingDifficultTBL.GetData(currLevel);
			if (null == condition) return false;
			// A type of zero or below means there is no condition.
			if (condition.openTermsType <= 0) return true;

			Data prevData = GetData(condition.openTerms);
			if(null != prevData)
			{
				if (null == prevData.tblData) return false;

				if (1 == condition.openTermsType){
					return condition.openTermsValue <= prevData.playCount;
				}else if (2 == condition.openTermsType){
					return condition.openTermsValue <= prevData.winCount;
				}
			}

			return false;
		}

		/// <summary>
		/// Returns the stored winCount, or 0 for a level with no record.
		/// </summary>
		public int GetChampionshipCount(int lv)
		{
			Data data = GetData(lv);
			return null == data ? 0 : data.winCount;
		}
	}//SeasonLevels

	public class Season
	{
		public SeasonLevels levelMgr { get; private set; }
		public LeagueSeason.ScheduleManager scheduleMgr { get; private set; }
		public SeasonCreateState createState { get; private set; }
		public SeasonLoadState loadState { get; private set; }
		public Match.GameReward gameReward	{ get; private set; }
		/// <summary>
		/// gameCount and addGameCount are set only together, through SetGameCount.
		/// </summary>
		public int gameCount { get; private set; }
		public int addGameCount {get; private set;}

		public LeagueSeason.TeamManager teamMgr { get{ return scheduleMgr.teamMgr; } }
		public LeagueSeason.ProgressState seasonState { get{ return scheduleMgr.progressState; } }
		public LeagueSeason.MatchState matchState { get { return scheduleMgr.matchState; } }
		public LeagueSeason.Team userTeam { get { return scheduleMgr.userTeam; } }
		public Roster userRoster { get { return scheduleMgr.userRoster; } }
		public int userTeamTID { get { return scheduleMgr.userTeamTID; } }
		public bool isCreate { get { return SeasonCreateState.NotCreate != createState; } }
		public bool isLoadComplete { get { return SeasonLoadState.Complete == loadState; } }
		/// <summary>
		/// Example: addGameCount 2 plus a table value of 10 gives 12.
		/// </summary>
		public int maxGameCount { get { return this.addGameCount + SeasonDefineTBL.GetData(SeasonDefineData.SeasonPlayerExpPossibleGameCount); } }

		public Season()
		{
		}

		/// <summary>
		/// Creates only what is missing, so calling it again keeps existing level records and the
		/// schedule; the two states are reset either way.
		/// </summary>
		public void Initialize()
		{
			this.createState = SeasonCreateState.NotCreate;
			this.loadState = SeasonLoadState.PlayInfo;
			if (null == this.levelMgr) this.levelMgr = new SeasonLevels();

			if (null == this.scheduleMgr)
			{
				this.scheduleMgr = new LeagueSeason.ScheduleManager();
				// Sets up the schedule manager for the MyClub_Season sub-mode, with its own
				// scheduler and position point calculator.
				this.scheduleMgr.Initialize(Match.GameMode.MyClub, Match.GameSubMode.MyClub_Season, new Scheduler(), new PosPointCalculator());
			}//if.

			if (null == this.gameReward) this.gameReward = new Match.GameReward();

			Log("Complete initialize !!");
		}

		/// <summary>
		/// After this, properties that read through scheduleMgr fail until Initialize runs again.
		/// </summary>
		public void Destroy()
		{
			this.createState = SeasonCreateState.NotCreate;
			this.loadState = SeasonLoadState.PlayInfo;
			if (null != this.levelMgr) { this.levelMgr.Clear(); this.levelMgr = null; }

			if (null != this.scheduleMgr)
			{
				this.scheduleMgr.Destroy();
				this.scheduleMgr = null;
			}//if

			if (null != this.gameReward)
			{
				this.gameReward.Clear();
				this.gameReward = null;
			}
		}

		/// <summary>
		/// Unlike Destroy, this keeps the instances and only clears their contents.
		/// </summary>
		public void CleanUp()
		{
			this.createState = SeasonCreateState.NotCreate;
			this.loadState = SeasonLoadState.PlayInfo;
			if (null != this.levelMgr) this.levelMgr.Clear();

			if (null != this.scheduleMgr) scheduleMgr.CleanUp();
			if (null != this.gameReward) gameReward.Clear();
		}

		public void SetGameCount(int gameCount, int addGameCount)
		{
			this.gameCount = gameCount;
			this.addGameCount = addGameCount;
		}

		public void OnCreateState(SeasonCreateState _state)
		{
			Debug.LogFormat("[MyClub::Season] Change create state. = {0} -> {1}", this.createState, _state);
			this.createState = _state;
		}

		public void OnLoadState(SeasonLoadState _state)
		{
			Debug.LogFormat("[MyClub::Season] Change load state. = {0} -> {1}", this.loadState, _state);
			this.loadState = _state;
		}

		public void OnSeasonState(LeagueSeason.ProgressState _state)
		{
			this.scheduleMgr.OnProgressState(_state);
		}

		public void OnMatchState(LeagueSeason.MatchState _state)
		{
			this.scheduleMgr.OnMatchState(_state);
		}

		/// <summary>
		/// Must stay the mirror of ConvertByteToPlayType. Unknown values fall back to Play (0) in
		/// both directions; View (a game switched to watching) is 3, as LeagueManager's, which
		/// reads the continue.
		/// </summary>
		public static byte ConvertPlayTypeToByte(Match.PlayType pType)
		{
			switch(pType)
			{
			case Match.PlayType.Play:		return 0;
			case Match.PlayType.Highlight:	return 1;
			case Match.PlayType.Quick:		return 2;
			case Match.PlayType.View:		return 3;
			}//switch

			return 0;
		}

		public static Match.PlayType ConvertByteToPlayType(byte btType)
		{
			switch(btType)
			{
			case 0:	return Match.PlayType.Play;
			case 1:	return Match.PlayType.Highlight;
			case 2:	return Match.PlayType.Quick;
			case 3:	return Match.PlayType.View;
			}//switch

			return Match.PlayType.Play;
		}

		/// <summary>
		/// logMsg is a composite format string, so literal braces in it must be doubled even when
		/// no args are passed.
		/// </summary>
		private void Log(string logMsg, params object[] args)
		{
			Debug.LogFormat("[MyClub::Season] {0}", string.Format(logMsg, args));
		}

		private void LogWarning(string logMsg, params object[] args)
		{
			Debug.LogWarningFormat("[MyClub::Season] {0}", string.Format(logMsg, args));
		}

		private void LogError(string logMsg, params object[] args)
		{
			Debug.LogErrorFormat("[MyClub::Season] {0}", string.Format(logMsg, args));
		}
	}//Season
}//namespace MyClub
