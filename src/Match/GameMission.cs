/*
 * Keeps an ordered list of missions for one match and passes each lifecycle call to every mission
 * in list order. Update runs each mission's term check, Control applies each mission's controls,
 * and Doing and Break push state changes. Continue only raises a flag. The query methods read the
 * missions' current states, so their answers reflect the most recent Update, Doing or Break call.
 */
using System.Collections.Generic;

namespace Match
{
    public class GameMission
    {
        public GameMission()
        {
            missions = new List<Mission>();
            isContinue = false;
        }

        public List<Mission> missions { get; private set; }
        /// <summary>
        /// Starts false and only Continue sets it; nothing in this class sets it back to false.
        /// </summary>
        public bool isContinue { get; private set; }
        public bool isUseMission { get { return missions.Count > 0 ? true : false; } }
        public int missionCount { get { return missions.Count; } }

        /// <summary>
        /// Linear scan that returns the first mission with a matching uID, or null when none
        /// matches; with duplicate IDs, the later ones are never found here.
        /// </summary>
        public Mission Find(int uID)
        {
            for (int i = 0; i < missions.Count; i++)
            {
                var mission = missions[i];
                if (mission.uID == uID)
                    return mission;
            }
            return null;
        }

        public void Add(Mission mission)
        {
            // Null missions are dropped without notice, so the list never holds null and the loops
            // below can use each entry directly.
            if (mission == null)
                return;

            missions.Add(mission);
        }

        public bool Remove(int uID = -1)
        {
            // The default of -1 means clear everything, so a mission whose uID is -1 can't be
            // removed on its own; with duplicate IDs, only the first match is removed.
            if (uID == -1)
            {
                missions.Clear();
                return true;
            }

            Mission mission = Find(uID);
            if (mission == null)
                return false;

            missions.Remove(mission);
            return true;
        }


        public void Update(GameManager gMgr, bool isMatchEnd = false)
        {
            for (int i = 0; i < missions.Count; i++)
                missions[i].Checking(gMgr, isMatchEnd);
        }

        public void Control(GameManager gMgr)
        {
            for (int i = 0; i < missions.Count; i++)
                missions[i].Setting(gMgr);
        }

        public void Doing()
        {
            for (int i = 0; i < missions.Count; i++)
                missions[i].OnDoing();
        }
        public void Break()
        {
            for (int i = 0; i < missions.Count; i++)
                missions[i].OnBreaking();
        }
        public void Continue()
        {
            isContinue = true;
        }

        public bool IsAllClear()
        {
            // Missions still in eReady are skipped and every other mission must be eClear, so one
            // broken mission gives false, while an empty or all-ready list gives true.
            for (int i = 0; i < missions.Count; i++)
            {
                if (missions[i].isReady)
                    continue;

                if (!missions[i].isClear)
                    return false;
            }
            return true;
        }

        public int ClearCount()
        {
            int count = 0;
            for (int i = 0; i < missions.Count; i++)
            {
                if (missions[i].isClear)
                    count++;
            }
            return count;
        }

        public List<InGameMission> GetInGameMissions(bool isDeffense)
        {
            var res = new List<InGameMission>();
            foreach (Mission m in missions)
            {
                var inGameMission = m as InGameMission;
                if (inGameMission == null)
                    continue;

                if (!inGameMission.isVaild)
                    continue;

                // Defense takes group 2 and offense group 1; valid in-game missions of any other
                // group go into neither list, and neither do plain Mission objects.
                if (isDeffense)
                {
                    if (inGameMission.data.group == 2)
                        res.Add(inGameMission);
                }
                else
                {
                    if (inGameMission.data.group == 1)
                        res.Add(inGameMission);
                }
            }
            return res;
        }

        public List<Mission> GetClearMissions()
        {
            // This local list hides the property of the same name, which is why the loop reads the
            // source through this.missions.
            var missions = new List<Mission>();
            for (int i = 0; i < this.missions.Count; i++)
            {
                if (this.missions[i].isClear)
                    missions.Add(this.missions[i]);
            }
            return missions;
        }
    }
}
