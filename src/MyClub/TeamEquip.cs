/*
 * Tracks the equipped uniform and patch and turns each item's effect row into per-player Equip
 * stats. ApplyBuff looks up the item's itemEffectTID in MyClubUniformPatchEffectTBL and adds a
 * stat unit to each player that Utility.IsAdjustEquip accepts. ClearBuff removes the whole Equip
 * stat group from players. Because removal works on the whole group, dropping one item's effect
 * means clearing everything and reapplying the other item. OnEquip and UnEquip change only the
 * slots, and the caller must apply buffs separately.
 */
using System.Collections.Generic;

namespace MyClub
{
    public class TeamEquip
    {
        public TeamUniform uniform;
        public TeamPatch patch;

        public TeamEquip()
        {
            uniform = new TeamUniform();
            patch = new TeamPatch();
        }

        public int currInvenCount => CurrInvenCount();

        public bool isEquipUniform => uniform != null;

        public bool isEquipPatch => patch != null;

        /// <summary>
        /// Both flags read a common define value and treat any value of 1 or above as on.
        /// </summary>
        public bool isDelChangeUniform => 1 <= MyClubCommonDefineTBL.GetData(MyClubCommonDefineData.UniformEquipDeleteOnOff);
        public bool isDelChangePatch => 1 <= MyClubCommonDefineTBL.GetData(MyClubCommonDefineData.PatchEquipDeleteOnOff);

        /// <summary>
        /// Removes Equip stats from the given players, then empties both slots.
        /// </summary>
        public void Reset(List<PlayerBase> lst)
        {
            ClearBuff(lst);

            uniform.Clear();
            patch.Clear();
        }

        /// <summary>
        /// Applies the uniform effect, then the patch effect; ApplyBuff skips whichever slot holds
        /// no item.
        /// </summary>
        public void ReSetting(List<PlayerBase> buffList)
        {
            ApplyBuff(EquipType.Uniform, buffList);
            ApplyBuff(EquipType.Patch, buffList);
        }

        /// <summary>
        /// Only records the item in its slot. Player stats stay unchanged until ApplyBuff or
        /// ReSetting runs, and other types are ignored.
        /// </summary>
        public void OnEquip(EquipType type, int itemUID)
        {
            switch (type)
            {
                case EquipType.Uniform:
                    {
                        uniform.SetItem(itemUID);
                    }
                    break;
                case EquipType.Patch:
                    {
                        patch.SetItem(itemUID);
                    }
                    break;
            }
        }

        public void UnEquip(EquipType type)
        {
            switch (type)
            {
                case EquipType.Uniform:
                    {
                        uniform.Clear();
                    }
                    break;
                case EquipType.Patch:
                    {
                        patch.Clear();
                    }
                    break;
            }
        }

        /// <summary>
        /// Returns early when the chosen slot holds no item, and changes nothing when the effect
        /// row is missing or the list is null.
        /// </summary>
        public void ApplyBuff(EquipType type, List<PlayerBase> lstPlayerBase)
        {
            int id = 0;

            switch (type)
            {
                case EquipType.Uniform:
                    {
                        if (uniform.isVaild == false) return;

                        id = uniform.itemBase.itemUnit.itemEffectTID;
                    }
                    break;
                case EquipType.Patch:
                    {
                        if (patch.isVaild == false) return;

                        id = patch.itemBase.itemUnit.itemEffectTID;
                    }
                    break;
            }

            MyClubUniformPatchEffectData info = MyClubUniformPatchEffectTBL.GetData(id);

            if (info == null) return;

            if (lstPlayerBase != null)
            {
                for (int i = 0; i < lstPlayerBase.Count; ++i)
                {
                    StatUnit unit;
                    // IsAdjustEquip decides whether this effect applies to the player and supplies
                    // the stat unit through its out parameter. Players it rejects get nothing.
                    if (Utility.IsAdjustEquip(lstPlayerBase[i], info, out unit))
                    {
                        lstPlayerBase[i].MyClubAddStat(PlayerStatus.Equip, unit);

                        Debug.LogFormat("[MyClub] TeamOption Equip Buff Success! name : {0}", lstPlayerBase[i].name);
                    }
                }
            }
        }

        /// <summary>
        /// Removes one item's effect by clearing all Equip stats and then reapplying the other
        /// item. For example, passing Patch clears everything and reapplies the uniform. The slot
        /// itself is not emptied here.
        /// </summary>
        public void ClearBuff(EquipType type, List<PlayerBase> lstPlayerBase)
        {
            ClearBuff(lstPlayerBase);

            switch (type)
            {
                case EquipType.Uniform:
                    {
                        ApplyBuff(EquipType.Patch, lstPlayerBase);
                    }
                    break;
                case EquipType.Patch:
                    {
                        ApplyBuff(EquipType.Uniform, lstPlayerBase);
                    }
                    break;
            }
        }

        /// <summary>
        /// Clears PlayerStatus.Equip on each player and logs once per player.
        /// </summary>
        public void ClearBuff(List<PlayerBase> lstPlayerBase)
        {
            if (lstPlayerBase != null)
            {
                for (int i = 0; i < lstPlayerBase.Count; ++i)
                {
                    lstPlayerBase[i].MyClubClearAddStat(PlayerStatus.Equip);

                    Debug.Log("[MyClub] TeamOption Equip Buff Clear Success!");
                }
            }
        }

        int CurrInvenCount()
        {
            return 0;
        }
    }
}
