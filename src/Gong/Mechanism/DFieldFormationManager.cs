using System.Collections.Generic;
using UnityEngine;

namespace Gong.Mechanism
{
    /// <summary>
    /// Decides the fielders' moves that nobody is told by the ball: who covers which base, who
    /// watches the ball, shifting into a formation and leaving the field. Moves are reserved as
    /// DFieldFormationBehaviours on the play clock and handed to the act manager when their start
    /// time comes. Times follow DefenseManager.CurTime, which restarts at 0 on pitch, hit and steal.
    /// </summary>
    public class DFieldFormationManager
    {
        // Where the fielding side walks to at the end of an inning: the home team's dugout on the
        // third-base side, the visitors' on the first-base side.
        static readonly Vector3 HomeDugout = new Vector3(-24f, 0f, 6f);
        static readonly Vector3 AwayDugout = new Vector3(24f, 0f, 6f);

        private DefenseManager dManager;
        private FIELD_FORMATION_EVENT curEvent = FIELD_FORMATION_EVENT.None;
        private MBaseType runnerBase = MBaseType.None;
        private List<DFieldFormationBehaviour> reserved = new List<DFieldFormationBehaviour>();
        private Dictionary<DPlayer, DFieldFormationBehaviour> lastBehaviour = new Dictionary<DPlayer, DFieldFormationBehaviour>();
        private Dictionary<MBaseType, E_PLAYER_POSITION> baseOwner = new Dictionary<MBaseType, E_PLAYER_POSITION>();

        public DFieldFormationManager(DefenseManager manager)
        {
            dManager = manager;
            SetDefaultOwners();
        }

        public FIELD_FORMATION_EVENT GetCurEvent()
        {
            return curEvent;
        }

        public void SetRunnerParameterBase(MBaseType targetBase)
        {
            runnerBase = targetBase;
        }

        public DPlayer GetBaseOwner(MBaseType baseType)
        {
            E_PLAYER_POSITION pos;
            return baseOwner.TryGetValue(baseType, out pos) ? dManager.GetDPlayer(pos) : null;
        }

        public MBaseType GetOwnBase(DPlayer player)
        {
            foreach (KeyValuePair<MBaseType, E_PLAYER_POSITION> pair in baseOwner)
            {
                if (player != null && player.DefenseRole == pair.Value)
                    return pair.Key;
            }
            return MBaseType.None;
        }

        /// <summary>The player's reserved move, or else the one he is playing.</summary>
        public DFieldFormationBehaviour GetFormationBehaviour(DPlayer player)
        {
            DFieldFormationBehaviour behav = reserved.Find(b => b.Player == player);
            if (behav == null)
                lastBehaviour.TryGetValue(player, out behav);
            return behav;
        }

        public void Reset()
        {
            curEvent = FIELD_FORMATION_EVENT.None;
            runnerBase = MBaseType.None;
            reserved.Clear();
            lastBehaviour.Clear();
            SetDefaultOwners();
        }

        /// <summary>The play clock restarts: reserved times move with it.</summary>
        public void ReCalcCurTime(float CurTime)
        {
            foreach (DFieldFormationBehaviour behav in reserved)
            {
                behav.startTime -= CurTime;
                behav.endTime -= CurTime;
            }
        }

        public void Update(float CurTime, BallPhysics ball)
        {
            for (int i = 0; i < reserved.Count; )
            {
                DFieldFormationBehaviour behav = reserved[i];
                if (behav.startTime > CurTime)
                {
                    ++i;
                    continue;
                }
                reserved.RemoveAt(i);
                lastBehaviour[behav.Player] = behav;
                dManager.ACT_MANAGER.FieldFormationAct(behav);
            }
        }

        public void RemoveReserveFormationBehaviour(DPlayer player, float CurTime)
        {
            reserved.RemoveAll(b => b.Player == player && b.startTime >= CurTime);
        }

        public void OnEvent(FIELD_FORMATION_EVENT evt)
        {
            curEvent = evt;
            switch (evt)
            {
                case FIELD_FORMATION_EVENT.PitcherThrow_Ready:
                    SetDefaultOwners();
                    break;

                case FIELD_FORMATION_EVENT.Runner_Steal:
                case FIELD_FORMATION_EVENT.Steal_Defense:
                    // Second base's owner (the shortstop before a hit) covers a steal of second; a
                    // steal of third is the third baseman's.
                    if (runnerBase == MBaseType.Base3)
                        Reserve(E_PLAYER_POSITION.ePP_3B, FIELD_FORMATION_BEHAVIOUR.Cover_To_Base_Full_Speed, Utility.GetBasePos(MBaseType.Base3), dManager.CurTime);
                    else
                        Reserve(baseOwner[MBaseType.Base2], FIELD_FORMATION_BEHAVIOUR.Cover_To_Base_Full_Speed, Utility.GetBasePos(MBaseType.Base2), dManager.CurTime);
                    break;

                case FIELD_FORMATION_EVENT.Batter_Hit:
                    OnBatterHit();
                    break;

                case FIELD_FORMATION_EVENT.Defender_Run_To_Base:
                    // The fielder who runs the ball to a base takes it over: there he tags its runner
                    // (ExpectTime_BaseOwner) instead of running to it again.
                    baseOwner[dManager.RUN_TO_BASE_MANAGER.Base] = dManager.RUN_TO_BASE_MANAGER.Player.DefenseRole;
                    break;

                case FIELD_FORMATION_EVENT.Inning_End:
                    reserved.Clear();
                    Vector3 dugout = Instance.INFO_CONTAINER.inningType == InningType.Top ? HomeDugout : AwayDugout;
                    for (E_PLAYER_POSITION pos = E_PLAYER_POSITION.ePP_P; pos <= E_PLAYER_POSITION.ePP_RF; ++pos)
                        Reserve(pos, FIELD_FORMATION_BEHAVIOUR.Go_Dugout, dugout, dManager.CurTime + DDefine.Default_Base_Cover_Delay);
                    break;
            }
        }

        /// <summary>
        /// Every fielder who does not go for the ball covers his base or watches it: the first
        /// baseman first (the pitcher if the first baseman fields), the middle infielder away from
        /// the ball second, the third baseman third (the shortstop if the third baseman fields) and
        /// the catcher home.
        /// </summary>
        private void OnBatterHit()
        {
            E_PLAYER_POSITION fielder = Instance.INFO_CONTAINER.hitCatchPlayer;
            BallPhysics ball = dManager.Ball;
            Vector3 impact = ball != null ? ball.GetImpactPosition() : Vector3.zero;

            baseOwner[MBaseType.Base1] = fielder == E_PLAYER_POSITION.ePP_1B ? E_PLAYER_POSITION.ePP_P : E_PLAYER_POSITION.ePP_1B;
            E_PLAYER_POSITION second = impact.x > 0 ? E_PLAYER_POSITION.ePP_SS : E_PLAYER_POSITION.ePP_2B;
            if (second == fielder)
                second = second == E_PLAYER_POSITION.ePP_SS ? E_PLAYER_POSITION.ePP_2B : E_PLAYER_POSITION.ePP_SS;
            baseOwner[MBaseType.Base2] = second;
            baseOwner[MBaseType.Base3] = fielder == E_PLAYER_POSITION.ePP_3B ? E_PLAYER_POSITION.ePP_SS : E_PLAYER_POSITION.ePP_3B;
            baseOwner[MBaseType.BaseH] = E_PLAYER_POSITION.ePP_C;

            List<E_PLAYER_POSITION> busy = new List<E_PLAYER_POSITION>();
            busy.Add(fielder);
            foreach (KeyValuePair<MBaseType, E_PLAYER_POSITION> pair in baseOwner)
            {
                if (pair.Value == fielder)
                    continue;
                Reserve(pair.Value, FIELD_FORMATION_BEHAVIOUR.Cover_To_Base, Utility.GetBasePos(pair.Key), 0f);
                busy.Add(pair.Value);
            }
            for (E_PLAYER_POSITION pos = E_PLAYER_POSITION.ePP_P; pos <= E_PLAYER_POSITION.ePP_RF; ++pos)
            {
                if (busy.Contains(pos))
                    continue;
                if (pos == E_PLAYER_POSITION.ePP_P)
                    Reserve(pos, FIELD_FORMATION_BEHAVIOUR.Look_Hit_Ball_Pitcher, impact, 0f, 0);
                else
                    Reserve(pos, FIELD_FORMATION_BEHAVIOUR.Look_Hit_Ball, impact, 0f);
            }
        }

        /// <summary>
        /// Puts every fielder at the formation's spot as the batter comes up (the play clock stands
        /// while the pitch is readied and starts again at the pitch, so a walk on it from where the
        /// last play or the dugout left him would not get there) and reserves the move, as the peer
        /// sees it; with a runner on first or third the corner infielder takes the formation's
        /// holding spot instead.
        /// </summary>
        public void OnFormationShift(FormationData data, bool bHomerunFormation, RunnerAI runner1, RunnerAI runner3)
        {
            for (int i = 0; i < data.position.Length; ++i)
            {
                E_PLAYER_POSITION pos = E_PLAYER_POSITION.ePP_P + i;
                Vector3 target = data.position[i];
                if (pos == E_PLAYER_POSITION.ePP_1B && runner1 != null && data.runner1B != 0)
                    target = data.positionFB;
                else if (pos == E_PLAYER_POSITION.ePP_3B && runner3 != null && data.runner3B != 0)
                    target = data.positionTB;
                dManager.GetDPlayer(pos)?.SetPosition(target);
                Reserve(pos, FIELD_FORMATION_BEHAVIOUR.Move_To_Defense_Position, target, dManager.CurTime);
            }
        }

        /// <summary>A move the fielding peer decided, as it was sent.</summary>
        public void RecieveFormationBehaviour(byte role, byte action, float startTime, float endTime, Vector3 endPos)
        {
            DPlayer player = dManager.GetDPlayer((E_PLAYER_POSITION)role);
            if (player == null)
                return;
            DFieldFormationBehaviour behav = new DFieldFormationBehaviour(player, (FIELD_FORMATION_BEHAVIOUR)action, endPos, startTime);
            behav.startTime = startTime;
            behav.endTime = endTime;
            behav.endPos = endPos;
            reserved.RemoveAll(b => b.Player == player);
            reserved.Add(behav);
        }

        private void Reserve(E_PLAYER_POSITION pos, FIELD_FORMATION_BEHAVIOUR action, Vector3 target, float startTime, int param = -1)
        {
            DPlayer player = dManager.GetDPlayer(pos);
            if (player == null)
                return;
            DFieldFormationBehaviour behav = new DFieldFormationBehaviour(player, action, target, startTime, param);
            reserved.RemoveAll(b => b.Player == player);
            reserved.Add(behav);
            Instance.CALLBACK_MANAGER.OnSend_N_MATCH_FORMATION_BEHAV(behav);
        }

        private void SetDefaultOwners()
        {
            baseOwner[MBaseType.Base1] = E_PLAYER_POSITION.ePP_1B;
            baseOwner[MBaseType.Base2] = E_PLAYER_POSITION.ePP_SS;
            baseOwner[MBaseType.Base3] = E_PLAYER_POSITION.ePP_3B;
            baseOwner[MBaseType.BaseH] = E_PLAYER_POSITION.ePP_C;
        }
    }
}
