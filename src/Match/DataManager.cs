/*
 * Owns the state of one match: mode and sub mode, play types, the SetInfo settings, the
 * TeamManager, results, recent records per side and the in-game missions. A DataLoader fills it
 * after Initialize resets settings, teams, results and records, and later calls switch the mode,
 * loader and play types. Missions are either generated at random from the mission table, taking at
 * most one per difficulty in each group, or rebuilt from the client database. The current set can
 * be written back to that database under a flag.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Match
{
    public class DataManager
    {
        #region class RecentRecordData
        /// <summary>
        /// One past game between two teams as copied from xTeamRecentRecord; every field starts at
        /// 0.
        /// </summary>
        public class RecentRecordData
        {
            public int awayTeamTID;
            public int homeTeamTID;

            public int awayScore;
            public int homeScore;

            public int state;

            public RecentRecordData()
            {
                awayTeamTID = 0;
                homeTeamTID = 0;

                awayScore = 0;
                homeScore = 0;

                state = 0;
            }
        }
        #endregion

        public GameMode gameMode { get; private set; }
        public GameSubMode gameSubMode { get; private set; }

        public GameLoader gameLoader { get; private set; }
        /// <summary>
        /// 시작 PlayType
        /// </summary>
        public PlayType playTypeBegin { get; private set; }
        /// <summary>
        /// 진행 PlayType
        /// </summary>
        public PlayType playType { get; private set; }

        public PlayModuleType moduleType { get; private set; }

        public SetInfo setInfo { get; private set; }
        public TeamManager teamMgr { get; private set; }
        public GameResult gameResult { get; private set; }

        public HRDerby hrDerby { get; private set; }

        public List<RecentRecordData> awayTeamRecentRecords { get; private set; }
        public List<RecentRecordData> homeTeamRecentRecords { get; private set; }

        /// <summary>
        /// These shortcuts read through setInfo and teamMgr on each access, so they reflect later
        /// changes to either.
        /// </summary>
        public PlayStyle playStyle { get { return this.setInfo.playStyle; } }
        public bool isWithDH { get { return this.setInfo.isWithDH; } }
        public bool isTieBreaking { get { return this.setInfo.isTieBreaking; } }
        public int awayTeamTID { get { return this.teamMgr.awayTeamTID; } }
        public int homeTeamTID { get { return this.teamMgr.homeTeamTID; } }
        public TeamInfo userTeamInfo { get { return this.teamMgr.GetUserTeam(); } }

        /// <summary>
        /// Derived from playType alone, not from playTypeBegin.
        /// </summary>
        public bool isQuickPlay { get { return (this.playType == PlayType.Quick); } }
        public bool isAllStar { get; set; }
        public bool isPlacementMatch { get; set; }

        public GameMission gameMission { get; private set; }

        /// <summary>
        /// The mode is assigned before GetDefaultModuleType runs, because that method switches on
        /// gameMode; the sub mode starts as None here.
        /// </summary>
        public DataManager(GameMode mode)
        {
            gameMode = mode;
            gameSubMode = GameSubMode.None;

            
            moduleType = GetDefaultModuleType();
            setInfo = new SetInfo();
            
            teamMgr = new TeamManager();
            gameResult = new GameResult();

            playTypeBegin = PlayType.Play;
            playType = PlayType.Play;

            this.awayTeamRecentRecords = new List<RecentRecordData>();
            this.homeTeamRecentRecords = new List<RecentRecordData>();

            gameMission = new GameMission();
        }

        /// <summary>
        /// Same setup as the other constructor but with a given sub mode, which GenerateMission
        /// uses to filter the mission table.
        /// </summary>
        public DataManager(GameMode mode, GameSubMode subMode)
        {
            gameMode = mode;
            gameSubMode = subMode;

            moduleType = GetDefaultModuleType();
            setInfo = new SetInfo();

            teamMgr = new TeamManager();
            gameResult = new GameResult();

            playTypeBegin = PlayType.Play;
            playType = PlayType.Play;

            this.awayTeamRecentRecords = new List<RecentRecordData>();
            this.homeTeamRecentRecords = new List<RecentRecordData>();

            gameMission = new GameMission();
        }

        /// <summary>
        /// Resets only the data a loader refills; mode, play types, module type, loader, derby data
        /// and missions are left as they are. Always returns true.
        /// </summary>
        public bool Initialize()
        {
            setInfo.Reset();
            isAllStar = false;
            gameResult.Clear();

            teamMgr.Initialize();

            awayTeamRecentRecords.Clear();
            homeTeamRecentRecords.Clear();

            return true;
        }

        /// <summary>
        /// Clears results and tears down the teams; settings and recent records are kept.
        /// </summary>
        public void Destroy()
        {
            gameResult.Clear();
            teamMgr.Destroy();
        }

        /// <summary>
        /// Changes the modes only; moduleType keeps the value chosen at construction unless
        /// SetModuleType is called.
        /// </summary>
        public void ApplyGameMode(GameMode mode, GameSubMode subMode)
        {
            gameMode = mode;
            gameSubMode = subMode;
        }

        /// <summary>
        /// A null loader returns false and leaves the current loader and play types unchanged.
        /// </summary>
        public bool ApplyGameLoader(GameLoader gLoader)
        {
            if(gLoader == null)
            {
                return false;
            }

            gameLoader = gLoader;

            this.SetPlayTypeBegin(gLoader.playTypeBegin);
            this.SetPlayType(gLoader.playType);

            return true;
        }


        public void ApplyHRDerby(HRDerby hrDerby)
        {
            this.hrDerby = hrDerby;
        }

        public void SetPlayTypeBegin(PlayType type)
        {
            playTypeBegin = type;
        }

        public void SetPlayType(PlayType type)
        {
            playType = type;
        }

        public void SetPlayStyle(PlayStyle style)
        {
            setInfo.playStyle = style;
        }

        /// <summary>
        /// Clamps to 0 through 9: 12 becomes 9 and -2 becomes 0.
        /// </summary>
        public void SetPassInning(int inning)
        {
            setInfo.passInning = Mathf.Clamp(inning, 0, 9);
        }

        /// <summary>
        /// Quick match, club, league and editor modes run as single play, and event matches run as
        /// net play. Any other mode is logged and gets PlayModuleType.Max.
        /// </summary>
        public PlayModuleType GetDefaultModuleType()
        {
            switch (gameMode)
            {
                case GameMode.QuickMatch:
                    return PlayModuleType.SinglePlay;
                case GameMode.MyClub:
                    return PlayModuleType.SinglePlay;
                case GameMode.League:
                    return PlayModuleType.SinglePlay;
                case GameMode.EventMatch:
                    return PlayModuleType.NetPlay;
                case GameMode.Editor:
                    return PlayModuleType.SinglePlay;
                default:
                    Debug.LogErrorFormat("not exist gamemode : {0}", gameMode);
                    return PlayModuleType.Max;
            }
        }

        public void SetModuleType(PlayModuleType type)
        {
            moduleType = type;
        }

        /// <summary>
        /// Does nothing when no team is registered for that side yet, so it only takes effect after
        /// the teams are added.
        /// </summary>
        public void SetStartPitcher(FieldType fieldType, int _idx)
        {
            TeamInfo teamInfo = teamMgr.GetTeam(fieldType);
            if (teamInfo != null)
            {
                teamInfo.starter = _idx;
            }
        }

        public void SetRecentRecords(bool away, RecentRecordData data)
        {
            if (away)
            {
                this.awayTeamRecentRecords.Add(data);
            }
            else
            {
                this.homeTeamRecentRecords.Add(data);
            }
        }

        /// <summary>
        /// Passes uID on to GameMission.Remove; the callers in this class use the default of -1.
        /// </summary>
        public void RemoveGameMission( int uID = -1)
        {
            if (this.gameMission == null)
            {
                return;
            }

            this.gameMission.Remove(uID);
        }

        public void AddInGameMission(InGameMission mission)
        {
            if(this.gameMission == null)
            {
                return;
            }

            this.gameMission.Add(mission);
        }


        /// <summary>
        /// Missions advance only when a mission set exists and isUseMission is on.
        /// </summary>
        public void UpdateInGameMission(GameManager gMgr, bool isMatchEnd = false)
        {
            if ((this.gameMission != null) && (this.gameMission.isUseMission))
            {
                this.gameMission.Update(gMgr, isMatchEnd);
            }
        }

        /// <summary>
        /// Replaces the current missions with newly generated ones, adding the Apply group first
        /// and then the Clear group, and stores them under flag. The mission count and table inning
        /// both come from setInfo.startInning, so the settings must be loaded first.
        /// </summary>
        public void DummyDBInGameMission(int flag)
        {
            RemoveGameMission();
            int maxMissionCount = 0;
            int convertInning = 0;

            GetInningPerMissionCount(out maxMissionCount, out convertInning);
            GenerateMission((int)eInGameMission.Apply, maxMissionCount, convertInning);

            GenerateMission((int)eInGameMission.Clear, maxMissionCount, convertInning);

            SaveDBInGameMission(flag);
        }

        /// <summary>
        /// Writes one record per valid mission, each field under a key built from flag, the
        /// mission's index and the field, then applies the whole list and saves it. Null or invalid
        /// missions are skipped but keep their index, so saved indices can have gaps: missions 0
        /// and 2 are saved when mission 1 is invalid.
        /// </summary>
        private void SaveDBInGameMission(int flag)
        {
            List<DBBase> list = new List<DBBase>();
            for (int i = 0; i < gameMission.missionCount; ++i)
            {
                InGameMissionDBData db = new InGameMissionDBData();
                InGameMission data = gameMission.missions[i] as InGameMission;
                if(data == null)
                {
                    continue;
                }
                if(data.isVaild == false)
                {
                    continue;
                }

                db.Set(InGameMissionDB.GetKey(flag, i, (int)eInGameMission.ID)
                     , data.data.tID
                     , InGameMissionDB.GetKey(flag, i, (int)eInGameMission.Count)
                     , data.terms.count
                     , InGameMissionDB.GetKey(flag, i, (int)eInGameMission.Flag)
                     , flag
                     , InGameMissionDB.GetKey(flag, i, (int)eInGameMission.Index)
                     , i
                     );
                list.Add(db);
            }

            ClientDBManager.Inst.Apply(EClientDB.InGameMissionDB, list, flag);
            ClientDBManager.Inst.Save(EClientDB.InGameMissionDB, flag);
        }

        /// <summary>
        /// Builds the same records as SaveDBInGameMission but overlays them one at a time, without
        /// Apply or Save.
        /// </summary>
        public void OverLayDBInGameMission(int flag)
        {
            List<DBBase> list = new List<DBBase>();
            for (int i = 0; i < gameMission.missionCount; ++i)
            {
                InGameMissionDBData db = new InGameMissionDBData();
                InGameMission data = gameMission.missions[i] as InGameMission;
                if (data == null)
                {
                    continue;
                }
                if (data.isVaild == false)
                {
                    continue;
                }

                db.Set(InGameMissionDB.GetKey(flag, i, (int)eInGameMission.ID)
                     , data.data.tID
                     , InGameMissionDB.GetKey(flag, i, (int)eInGameMission.Count)
                     , data.terms.count
                     , InGameMissionDB.GetKey(flag, i, (int)eInGameMission.Flag)
                     , flag
                     , InGameMissionDB.GetKey(flag, i, (int)eInGameMission.Index)
                     , i
                     );
                list.Add(db);
            }

            for (int i = 0; i < list.Count; ++i)
            {
                ClientDBManager.Inst.OverLay(EClientDB.InGameMissionDB, list[i], flag);
            }
        }

        /// <summary>
        /// Drops the current missions and rebuilds them from the records stored under flag, each
        /// with its saved id and count. Returns false when the stored list for flag is null, and
        /// otherwise returns true only when at least one mission exists afterwards.
        /// </summary>
        public bool LoadDBInGameMission(int flag)
        {
            RemoveGameMission();
            InGameMissionDB db = ClientDBManager.Inst.GetDB(EClientDB.InGameMissionDB) as InGameMissionDB;
            if(db != null)
            {
                List<InGameMissionDBData> list = db.GetDicList(flag);
                if(list == null)
                {
                    return false;
                }

                int id = 0;
                int count = 0;
                for(int i = 0; i < list.Count; ++i)
                {
                    InGameMissionDBData data = list[i];
                    if(data == null)
                    {
                        continue;
                    }
                    id = data.tID.value;
                    count = data.count.value;

                    gameMission.Add(new InGameMission(id, count));
                }
            }
            return 0 >= gameMission.missionCount ? false : true;
        }

        public void ClearDBInGameMission(int flag)
        {
            ClientDBManager.Inst.Clear(EClientDB.InGameMissionDB, flag);
        }

        // 난이도로 정렬
        private int CompareByDifficulty(InGameMission left, InGameMission right)
        {
            if(left.data.difficulty < right.data.difficulty)
            {
                return -1;
            }
            else if(left.data.difficulty > right.data.difficulty)
            {
                return 1;
            }

            return 0;
        }

        /// <summary>
        /// A startInning of 1 gives 5 missions looked up at table inning 9, 6 gives 3 at inning 4,
        /// and 9 gives 1 at inning 1. Any other start leaves both values 0, so no missions are
        /// picked.
        /// </summary>
        private void GetInningPerMissionCount(out int maxCount, out int convertInning)
        {
            maxCount = 0;
            convertInning = 0;

            switch (this.setInfo.startInning)
            {
                case 1:
                    maxCount = 5;
                    convertInning = 9;
                    break;
                case 6:
                    maxCount = 3;
                    convertInning = 4;
                    break;
                case 9:
                    maxCount = 1;
                    convertInning = 1;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Draws up to maxCount missions of one group from the table rows for convertInning whose
        /// modeType equals gameSubMode, then adds them in ascending difficulty.
        /// </summary>
        private void GenerateMission(int group, int maxCount, int convertInning)
        {

            Dictionary<int, MissionGamePlayData> addDic = new Dictionary<int, MissionGamePlayData>();
            Dictionary<int, MissionGamePlayData> missionDic = new Dictionary<int, MissionGamePlayData>();

            List<MissionGamePlayData> _baseMission = MissionGamePlayTBL.GetListByInning(convertInning);
            List<MissionGamePlayData> _settingMission = new List<MissionGamePlayData>();

            // 게임 모드 타입에 맞춰로 들어 있어야 한다.
            for (int i = 0; i < _baseMission.Count; ++i)
            {
                if (_baseMission[i].modeType == (int)this.gameSubMode)
                {
                    _settingMission.Add(_baseMission[i]);
                }
            }

            List<InGameMission> _genMissionList = new List<InGameMission>();

            System.Random ran = new System.Random();
            // random pick
            List<MissionGamePlayData> _genDataList = new List<MissionGamePlayData>();

            for (int i = 0; i < _settingMission.Count; ++i)
            {
                if (_settingMission[i].group == group)
                {
                    _genDataList.Add(_settingMission[i]);
                }
            }

            // Each draw removes its candidate, so the loop ends when maxCount is reached or the
            // pool is empty. A row whose difficulty is already taken is discarded, so each
            // difficulty appears at most once: with maxCount 3 and difficulties 1, 1 and 2 in the
            // pool, at most two missions result.
            while (missionDic.Count <= maxCount)
            {
                if (_genDataList.Count < 1)
                {
                    break;
                }
                if (maxCount == missionDic.Count)
                {
                    break;
                }

                int n = ran.Next(0, _genDataList.Count);

                if (_genDataList[n] == null)
                {
                    _genDataList.RemoveAt(n);
                    continue;
                }

                if (addDic.ContainsKey(_genDataList[n].difficulty))
                {
                    _genDataList.RemoveAt(n);
                    continue;
                }

                addDic.Add(_genDataList[n].difficulty, _genDataList[n]);
                missionDic.Add(_genDataList[n].tID, _genDataList[n]);
                _genDataList.RemoveAt(n);
            }

            foreach(KeyValuePair<int, MissionGamePlayData> pair in missionDic)
            {
                // Each mission is created from its table id with a count of 0.
                _genMissionList.Add(new InGameMission(pair.Key, 0));
            }

            _genMissionList.Sort(CompareByDifficulty);

            Debug.LogWarningFormat("Mission : Genarate ({0}) - count {1}", group, _genMissionList.Count);

            foreach (InGameMission mission in _genMissionList)
            {
                AddInGameMission(mission);
            }
        }
    }
}
