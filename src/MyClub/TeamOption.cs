/*
 * Groups a team's head coach and equipped items, and keeps the buffs they grant on a list of
 * players in step with them. Each public method changes the coach or equipment state and then adds
 * or removes the matching buffs on the list passed in. The constructor creates both parts, so the
 * coach and equip methods use them without null checks.
 */
namespace MyClub
{
    using System.Collections.Generic;
    using UnityEngine;

    public class TeamOption
    {
        public TeamHeadCoach    headCoach;  // 감독
        public TeamEquip        equip;      // 장착 아이템

        public TeamOption()
        {
            headCoach = new TeamHeadCoach();
            equip = new TeamEquip();
        }

        /// <summary>
        /// A full reset clears the coach's state and buffs, then the equipment and its buffs.
        /// </summary>
        public void Reset(List<PlayerBase> lst)
        {
            ClearHeadCoach(lst);
            ClearEquip(lst);
        }

        /// <summary>
        /// Removes buffs from the listed players without resetting the coach or the equipment
        /// themselves.
        /// </summary>
        public void ResetBuffs(List<PlayerBase> lst)
        {
            if (null != headCoach)
                headCoach.ClearBuff(lst);
            if (null != equip)
                equip.ClearBuff(lst);
        }

        public void ReSettingBuffs(List<PlayerBase> lst)
        {
            if (null != headCoach)
                headCoach.ReSetting(lst);
            if (null != equip)
                equip.ReSetting(lst);
        }

        #region Head Coach
        // HeadCoach
        public void ApplyHeadCoach(int uID, int expireTime, List<PlayerBase> lst)
        {
            // Any previous coach buff is cleared first, and the new buff is only applied when
            // ApplyCoach accepts the coach.
            headCoach.ClearBuff(lst);
            if (headCoach.ApplyCoach(uID, expireTime))
            {
                Debug.LogFormat("[MyClub] TeamOptionHeadCoach Success! uID : {0}", uID);
                headCoach.ApplyBuff(lst);
            }
            else
            {
                Debug.LogFormat("[MyClub] TeamOptionHeadCoach Fail! uID : {0}", uID);
            }
        }

        public void ClearHeadCoach(List<PlayerBase> lst)
        {
            headCoach.Reset();
            headCoach.ClearBuff(lst);
        }
        #endregion // Head Coach

        #region Equip
        public void OnEquip(EquipType type, int itemUID, List<PlayerBase> lst)
        {
            equip.OnEquip(type, itemUID);
            // With a null list the item is only recorded and no buff is applied; UnEquip likewise
            // skips ClearBuff.
            if (null != lst)
            {
                equip.ApplyBuff(type, lst);
            }
        }

        public void UnEquip(EquipType type, List<PlayerBase> lst)
        {
            equip.UnEquip(type);
            if (null != lst)
            {
                equip.ClearBuff(type, lst);
            }
        }

        public void ClearEquip(List<PlayerBase> lst)
        {
            equip.Reset(lst);
        }
        #endregion // Equip
    }
}
