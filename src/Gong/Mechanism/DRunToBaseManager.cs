/*
 * Holds the state of one fielder running to a base. Setup fills the shared DRunToBaseInfo from a
 * base-defense timing entry, and Setup_By_Network fills it from values passed in directly. Both
 * begin with Reset, which clears the two progress flags and reinitializes Info, so an early return
 * leaves a cleared record rather than the previous run. The read-only properties forward to Info.
 */
using UnityEngine;

namespace Gong.Mechanism
{
    public class DRunToBaseManager
    {
        private DefenseManager dManager;
        public DRunToBaseInfo Info = new DRunToBaseInfo();
        public DRunToBaseManager(DefenseManager cm)
        {
            dManager = cm;
            // Reset runs in the constructor so the flags and Info start in a known state.
            this.Reset();
        }

        public bool SetupDone
        {
            set;
            get;
        }

        public bool PlayDone
        {
            set;
            get;
        }

        public float Time
        {
            get
            {
                return Info.Time;
            }
        }

        public DPlayer Player
        {
            get
            {
                return Info.Player;
            }
        }

        public MBaseType Base
        {
            get
            {
                return Info.Base;
            }
        }

        public void Reset()
        {
            SetupDone = false;
            PlayDone = false;

            Info.Init();
        }

        public void Setup(DBaseDefenseTimeInfo DefenseInfo, float CurTime)
        {
            Reset();

            if (null == DefenseInfo || null == DefenseInfo.Player)
            {
                return;
            }

            Vector3 BasePos = Utility.GetBasePos(DefenseInfo.Base);

            Info.Player = DefenseInfo.Player;
            // This path starts the run from the player's current foot position, whereas the
            // network path takes the start position as given.
            Info.Start_Pos = Info.Player.FootStepPos;

            Info.StartTime = DefenseInfo.ActionStartTime;
            // Time is the reach time the entry reports for CurTime, while StartTime comes from the
            // entry's own action start time.
            Info.Time = DefenseInfo.GetReachTime(CurTime);

            Info.Base = DefenseInfo.Base;
            Info.End_Pos = BasePos;
            // Encodes a run for a tag as 1 and a plain run as 0.
            Info.MoveType = DefenseInfo.RunForTag ? 1 : 0;

            SetupDone = true;
        }

        public void Setup_By_Network(
                E_PLAYER_POSITION playerRole,
                MBaseType TargetBase,
                float fStartTime,
                float fEndTime,
                Vector3 startPos,
                Vector3 endPos,
                int MoveType)
        {
            Reset();

            // The player is looked up by fielding position through the DefenseManager given to the
            // constructor. If no player is found, the record stays reset.
            DPlayer player = dManager.GetDPlayer(playerRole);
            if (null == player)
            {
                return;
            }

            Info.Player = player;
            Info.Start_Pos = startPos;

            Info.StartTime = fStartTime;
            Info.Time = fEndTime;

            Info.Base = TargetBase;
            Info.End_Pos = endPos;
            Info.MoveType = MoveType;
        }

        public void Update()
        {
        }

    }
}
