/*
 * Keeps a serialized, ordered list of stat slots, each pairing a stat type with a value text and
 * an optional name text. Add and Remove edit the list, usually before display. Apply walks the
 * list in order, writing each slot's number read from a PlayerBase and its stat name at the
 * requested length. ApplyStat is the single place that maps each UI stat type to the player stat
 * it reads.
 */
using System.Collections.Generic;

namespace Unit
{
    [System.Serializable]
    public class UnitStatUI : UIBase
    {
        /// <summary>
        /// Returns the live list, not a copy, so callers that edit it change what Apply writes.
        /// </summary>
        public List<UnitS.Stat> stats { get { return mStats; } }

        [UnityEngine.SerializeField, UnityEngine.HideInInspector] int mCreateCount;
        /// <summary>
        /// Serialized but hidden in the inspector; list order is the order in which Apply writes
        /// the slots.
        /// </summary>
        [UnityEngine.SerializeField, UnityEngine.HideInInspector] List<UnitS.Stat> mStats = new List<UnitS.Stat>();

        /// <summary>
        /// pBase is dereferenced for every slot whose type appears in ApplyStat's switch, so it
        /// must be set whenever the list holds such slots; length only affects the name text.
        /// </summary>
        public void Apply(PlayerBase pBase, UnitEnum.Length length = UnitEnum.Length.Full)
        {
            foreach (UnitS.Stat stat in mStats)
            {
                ApplyStat(stat, pBase);
                UIUtil.SetText(stat.txtName, Manage.Utility.GetStatName(stat.statType, length));
            }
        }

        /// <summary>
        /// Slots without a value text are dropped at once, while a null name text is accepted.
        /// Adding the same type twice creates two independent slots.
        /// </summary>
        public void Add(UnitEnum.PlayerStat type, UnityEngine.UI.Text txtValue, UnityEngine.UI.Text txtName)
        {
            if (null == txtValue) return;

            var stat = new UnitS.Stat();
            stat.statType = type;
            stat.txtName = txtName;
            stat.txtStat = txtValue;
            mStats.Add(stat);
        }

        /// <summary>
        /// Removes only the first slot of that type, so a duplicate stays in the list. Returning
        /// right after RemoveAt means the index shift it causes never affects the loop.
        /// </summary>
        public void Remove(UnitEnum.PlayerStat type)
        {
            for (int i = 0; i < mStats.Count; i++)
            {
                if (mStats[i].statType == type)
                {
                    mStats.RemoveAt(i);
                    return;
                }
            }
        }

        /// <summary>
        /// Each UI stat type reads either an aggregate PlayerStat or a PlayerDetailStat through the
        /// matching GetStat overload. A type missing from the switch leaves statValue at 0, so its
        /// text shows "0".
        /// </summary>
        private void ApplyStat(UnitS.Stat stat, PlayerBase pBase)
        {
            int statValue = 0;

            // The cases are grouped by prefix: D_ entries, P_ entries, B_ entries, and finally the
            // running entries.
            switch (stat.statType)
            {
                case UnitEnum.PlayerStat.D_Defense:                  { statValue = pBase.GetStat(PlayerStat.D_Defense); } break;
                case UnitEnum.PlayerStat.D_DF_Stability:             { statValue = pBase.GetStat(PlayerDetailStat.D_STABILITY); } break;
                case UnitEnum.PlayerStat.D_DF_Agility:               { statValue = pBase.GetStat(PlayerDetailStat.D_AGILITY); } break;
                // D_Throw reads the D_Throw stat, as P_Mental reads P_Mental below.
                case UnitEnum.PlayerStat.D_Throw:                    { statValue = pBase.GetStat(PlayerStat.D_Throw); } break;
                case UnitEnum.PlayerStat.D_TH_ThrowPower:            { statValue = pBase.GetStat(PlayerDetailStat.D_THROW_POWER); } break;
                case UnitEnum.PlayerStat.D_TH_ThrowBalance:          { statValue = pBase.GetStat(PlayerDetailStat.D_THROW_BALANCE); } break;

                case UnitEnum.PlayerStat.P_BallPower:                { statValue = pBase.GetStat(PlayerStat.P_BallPower); } break;
                case UnitEnum.PlayerStat.P_BP_FastBall:              { statValue = pBase.GetStat(PlayerDetailStat.P_BallPower_FastBall); } break;
                case UnitEnum.PlayerStat.P_BP_Others:                { statValue = pBase.GetStat(PlayerDetailStat.P_BallPower_Others); } break;
                case UnitEnum.PlayerStat.P_Mental:                   { statValue = pBase.GetStat(PlayerStat.P_Mental); } break;
                case UnitEnum.PlayerStat.P_MT_Balance:               { statValue = pBase.GetStat(PlayerDetailStat.P_Balance); } break;
                case UnitEnum.PlayerStat.P_MT_PitchControl:          { statValue = pBase.GetStat(PlayerDetailStat.P_PitchControl); } break;
                case UnitEnum.PlayerStat.P_Control:                  { statValue = pBase.GetStat(PlayerStat.P_Control); } break;
                case UnitEnum.PlayerStat.P_CT_Normal:                { statValue = pBase.GetStat(PlayerDetailStat.P_Command_Normal); } break;
                case UnitEnum.PlayerStat.P_CT_Crisis:                { statValue = pBase.GetStat(PlayerDetailStat.P_Command_Crisis); } break;
                case UnitEnum.PlayerStat.P_Stamina:                  { statValue = pBase.GetStat(PlayerStat.P_Stamina); } break;
                case UnitEnum.PlayerStat.P_ST_PitchLimit:            { statValue = pBase.GetStat(PlayerDetailStat.P_PitchLimit); } break;
                case UnitEnum.PlayerStat.P_ST_Recovery:              { statValue = pBase.GetStat(PlayerDetailStat.P_Recovery); } break;

                case UnitEnum.PlayerStat.B_Contact:                  { statValue = pBase.GetStat(PlayerStat.B_Contact); } break;
                case UnitEnum.PlayerStat.B_CT_ContactHit:            { statValue = pBase.GetStat(PlayerDetailStat.B_ContactHit); } break;
                case UnitEnum.PlayerStat.B_CT_BatControl:            { statValue = pBase.GetStat(PlayerDetailStat.B_BatControl); } break;
                case UnitEnum.PlayerStat.B_Power:                    { statValue = pBase.GetStat(PlayerStat.B_Power); } break;
                case UnitEnum.PlayerStat.B_PW_Impact:                { statValue = pBase.GetStat(PlayerDetailStat.B_Impact); } break;
                case UnitEnum.PlayerStat.B_PW_FollowSwing:           { statValue = pBase.GetStat(PlayerDetailStat.B_FollowSwing); } break;
                case UnitEnum.PlayerStat.B_BattingEye:               { statValue = pBase.GetStat(PlayerStat.B_BattingEye); } break;
                case UnitEnum.PlayerStat.B_BE_GuessHit:              { statValue = pBase.GetStat(PlayerDetailStat.B_GuessHit); } break;
                case UnitEnum.PlayerStat.B_BE_Acuity:                { statValue = pBase.GetStat(PlayerDetailStat.B_Acuity); } break;

                // The B_RunningSpeed entries read R_ stats: the aggregate is R_Sense, and the two
                // sub-entries read R_RunningSense and R_StealSense.
                case UnitEnum.PlayerStat.B_RunningSpeed:             { statValue = pBase.GetStat(PlayerStat.R_Sense); } break;
                case UnitEnum.PlayerStat.B_RS_RunningSense:          { statValue = pBase.GetStat(PlayerDetailStat.R_RunningSense); } break;
                case UnitEnum.PlayerStat.B_RS_StealSense:            { statValue = pBase.GetStat(PlayerDetailStat.R_StealSense); } break;
            }

            // The value is written as a plain integer string, e.g. 87 becomes "87".
            UIUtil.SetText(stat.txtStat, statValue.ToString());
        }
    }
}
