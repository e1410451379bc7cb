/*
 * Owns the player's mastery entries and one Core per mastery type, which holds that type's
 * remaining points and current step. Initialize must run first: it creates Cores for type values 0
 * to 4 and builds one MasteryBase per row of the mastery list table, which Reset rebuilds.
 * CacheMasteryInfo takes incoming info, stores remaining points in the MyClub, League and
 * Roleplaying cores, resets every entry to level 0 and then applies each reported list and level
 * pair. The query methods read these entries to answer level-up checks, bonus percentages and
 * skill ownership.
 */
#region Store Cache Data Class

namespace User
{
    using Mastery;

    public class MasteryManager
    {
        public InfoCacheData infoCacheData;

        /// <summary>
        /// Filled only by Initialize; any type without an entry gets a throwaway Core from GetCore.
        /// </summary>
        private System.Collections.Generic.Dictionary<Type, Core> dicMasteryCore;

        public System.Collections.Generic.List<MasteryBase> lstMasteryBase { get; private set; }

        /// <summary>
        /// Sums the effect percentage of entries whose skill row belongs to list TID 7 and is above
        /// level 0; level-0 entries carry an effect value copied from the level-1 row, and the
        /// level check keeps them from counting.
        /// </summary>
        public int increaseInResultGoldPercentage
        {
            get
            {
                int percent = 0;
                foreach (MasteryBase masteryBase in lstMasteryBase)
                {
                    if (masteryBase.skillData == null)
                    {
                        continue;
                    }
                    if (masteryBase.skillData.listTID == 7 &&
                        masteryBase.skillData.level > 0)
                    {
                        percent += masteryBase.skillData.effectValuePercentage;
                    }
                }
                return percent;
            }
        }

        /// <summary>
        /// Matches the entry whose list TID equals the numeric effect type, so the two numbering
        /// schemes must line up; the result is 0 when none matches or the skill is at level 0.
        /// </summary>
        public int GetIncrease(EffectType effectType)
        {
            int value = 0;
            MasteryBase list = lstMasteryBase.Find(a => a.listData.TID == (int)effectType);
            // skillData may be null; entries built by the constructor or Apply always have one
            // unless a skill table lookup returned null.
            if (list != null && list.skillData != null && list.skillData.level > 0)
            {
                value += list.skillData.effectValuePercentage;
            }
            return value;
        }
        /// <summary>
        /// For a type with no Core this yields -1, because GetCore's fallback Core carries step -1.
        /// </summary>
        public int GetCurrentStep(Type masteryType)
        {
            Core core = GetCore(masteryType);
            if (core != null)
            {
                return core.currentStep;
            }
            return -1;
        }

        /// <summary>
        /// Never returns null: a missing type yields a new Core of type None with step and points
        /// at -1, which is not stored, so writes to it are lost.
        /// </summary>
        public Core GetCore(Type type)
        {
            Core core = null;
            dicMasteryCore.TryGetValue(type, out core);
            if (core == null)
            {
                core = new Core(Mastery.Type.None);
                core.currentStep = -1;
                core.remainPoint = -1;
            }
            return core;
        }

        /// <summary>
        /// Writes through GetCore, so points for a type without a stored Core are dropped.
        /// </summary>
        private void SetPoint(Type type, int point)
        {
            Core core = GetCore(type);
            if (core != null)
            {
                core.remainPoint = point;
            }
        }

        /// <summary>
        /// Points come from the Core of the entry's own type, so one type's points never pay for
        /// another type's mastery.
        /// </summary>
        public bool AbleLevelup(MasteryBase masteryBase)
        {
            if (masteryBase == null || masteryBase.skillData == null)
            {
                return false;
            }
            Core core = GetCore(masteryBase.masteryType);
            // Level-up is allowed when remaining points are at least the next cost; at max level
            // the cost is -1 (no next level), so it is refused.
            return core != null && 0 <= masteryBase.nextLevelRequiredPoint && !(core.remainPoint < masteryBase.nextLevelRequiredPoint);
        }
        /// <summary>
        /// Cores are keyed by the first five Type values, 0 to 4; the entry list comes back null
        /// when the table list is null, and later loops over lstMasteryBase expect it to be set.
        /// </summary>
        public void Initialize()
        {
            dicMasteryCore = new System.Collections.Generic.Dictionary<Type, Core>();
            for (int i = 0; i < 5; ++i)
            {
                dicMasteryCore.Add((Type)i, new Core((Type)i));
            }
            lstMasteryBase = GetMasteryList();
        }

        /// <summary>
        /// Rebuilds every entry at level 0 with a fresh usedLevelupPoint, but keeps the Cores and
        /// their points.
        /// </summary>
        public void Reset()
        {
            lstMasteryBase = GetMasteryList();
        }

        public void LevelUpMastery(int TID)
        {
            if (lstMasteryBase == null)
                return;

            MasteryBase masteryBase = lstMasteryBase.Find(x => x.listData.TID == TID);
            if (masteryBase == null)
                return;
        }

        /// <summary>
        /// Only checks and does not level up; on refusal it opens an OK message box before
        /// returning false.
        /// </summary>
        public bool TryLevelUp(MasteryBase masteryBase)
        {
            if (AbleLevelup(masteryBase))
            {
                return true;
            }
            MessageBoxUI.Open(MsgType.Ok, Manage.Utility.GetString(929299), 0f);
            return false;
        }

        /// <summary>
        /// A skill TID counts as owned when an entry on the same list has reached that row's level
        /// or higher. Example: asking for a level-3 row is true for an entry at level 3 or 5 of
        /// that list and false at level 2; an unknown TID is false.
        /// </summary>
        public bool ContainMasterySkill(int masterySkillTID)
        {
            UserMasterySkillData data = UserMasterySkillTBL.GetData(a => a.TID == masterySkillTID);
            if (data == null)
            {
                return false;
            }
            for(int i = 0; i < lstMasteryBase.Count; i += 1)
            {
                if (lstMasteryBase[i].skillData != null && data.listTID == lstMasteryBase[i].skillData.listTID && data.level <= lstMasteryBase[i].skillData.level)
                {
                    return true;
                }
            }
            return false;
        }

        public void ResetLevelUpPoint(Type type)
        {
            
        }

        /// <summary>
        /// Each new entry gets its level-0 state through Apply; a null row leaves an entry with the
        /// constructor's empty rows.
        /// </summary>
        public System.Collections.Generic.List<MasteryBase> ConvertToMasteryBases(System.Collections.Generic.List<UserMasteryListData> lstListData)
        {
            System.Collections.Generic.List<MasteryBase> list = new System.Collections.Generic.List<MasteryBase>();
            foreach (UserMasteryListData userMasteryListData in lstListData)
            {
                MasteryBase masteryBase = new MasteryBase();
                masteryBase.Apply(userMasteryListData);
                list.Add(masteryBase);
            }
            return list;
        }

        /// <summary>
        /// Keeps the order of the given TIDs and skips TIDs with no entry; with no entries yet, the
        /// result is empty.
        /// </summary>
        public System.Collections.Generic.List<MasteryBase> GetMasteryBasesFromListTIDList(System.Collections.Generic.List<int> lstListTID)
        {
            System.Collections.Generic.List<MasteryBase> listUI = new System.Collections.Generic.List<MasteryBase>();
            for (int i = 0; i < lstListTID.Count; i++)
            {
                if(lstMasteryBase == null)
                {
                    continue;
                }
                MasteryBase masteryBase = lstMasteryBase.Find(a => a.listData.TID == lstListTID[i]);
                if (masteryBase != null)
                {
                    listUI.Add(masteryBase);
                }
            }
            return listUI;
        }

        public MasteryBase GetMastery(System.Predicate<MasteryBase> lamda)
        {
            return lstMasteryBase.Find(lamda);
        }

        /// <summary>
        /// A null table list comes back as null, and Initialize and Reset store that null as
        /// lstMasteryBase.
        /// </summary>
        public System.Collections.Generic.List<MasteryBase> GetMasteryList()
        {
            System.Collections.Generic.List<UserMasteryListData> list = Singleton<UserMasteryListTBL>.Inst.lst;
            if (list == null)
            {
                return null;
            }
            return ConvertToMasteryBases(list);
        }

        /// <summary>
        /// Order matters: every entry is reset to level 0 before the reported levels are applied,
        /// so lists absent from the key list end at level 0. Nothing is touched when the data or
        /// its key list is null.
        /// </summary>
        public void CacheMasteryInfo(InfoCacheData infoCacheData)
        {
            if (infoCacheData == null)
            {
                return;
            }
            System.Collections.Generic.List<UserMasterySkillCustomKey> lstSkillCustomKey = infoCacheData.lstSkillCustomKey;
            if (lstSkillCustomKey == null)
            {
                return;
            }
            CacheRemainPoint(infoCacheData.arr_masteryPoint[0], infoCacheData.arr_masteryPoint[1], infoCacheData.arr_masteryPoint[2]);
            for (int i = 0; i < lstMasteryBase.Count; i++)
            {
                if (lstMasteryBase[i] != null)
                {
                    lstMasteryBase[i].Reset();
                }
            }
            for (int j = 0; j < lstSkillCustomKey.Count; j++)
            {
                // A pair with no matching table row passes null to Apply, which leaves that
                // entry's skill row null and its state unchanged.
                UserMasterySkillData skillData = UserMasterySkillTBL.GetData(a => a.IsEqual(lstSkillCustomKey[j].listTID, lstSkillCustomKey[j].level));
                MasteryBase masteryBase = lstMasteryBase.Find(a => a.listData.TID == lstSkillCustomKey[j].listTID);
                if (masteryBase != null)
                {
                    masteryBase.Apply(skillData);
                }
            }
        }

        /// <summary>
        /// Only these three types receive points; other Cores keep theirs.
        /// </summary>
        public void CacheRemainPoint(int myclubPoint, int leaguePoint, int roleplayingPoint)
        {
            SetPoint(Type.MyClub, myclubPoint);
            SetPoint(Type.League, leaguePoint);
            SetPoint(Type.Roleplaying, roleplayingPoint);
        }

        public void CacheRemainPoint(ResetCacheData resetCacheData)
        {
            var core = GetCore((Type)resetCacheData.page);
        }
        
        /// <summary>
        /// Per-type bookkeeping; type None marks GetCore's unstored fallback.
        /// </summary>
        public class Core
        {
            public Type type;
            public int remainPoint;
            public int currentStep;

            public Core(Type type)
            {
                this.type = type;
            }

            /// <summary>
            /// Recomputed on each read by filtering the singleton manager's entries by type, so it
            /// reflects UserInfo's manager rather than necessarily the one that created this Core.
            /// </summary>
            public System.Collections.Generic.List<MasteryBase> lstCoreMastery
            {
                get
                {
                    System.Collections.Generic.List<MasteryBase> list = new System.Collections.Generic.List<MasteryBase>();
                    System.Collections.Generic.List<MasteryBase> lstMasteryBase = Singleton<UserInfo>.Inst.masteryMgr.lstMasteryBase;
                    for (int i = 0; i < lstMasteryBase.Count; i++)
                    {
                        if (lstMasteryBase[i].masteryType == type)
                        {
                            list.Add(lstMasteryBase[i]);
                        }
                    }
                    return list;
                }
            }

            /// <summary>
            /// True when any mastery of this type is above level 0, meaning there is learned
            /// progress to reset.
            /// </summary>
            public bool IsPossibleReset()
            {
                var list = lstCoreMastery;
                for (int i = 0; i < lstCoreMastery.Count; i++)
                {
                    if (lstCoreMastery[i].skillData != null && lstCoreMastery[i].skillData.level > 0)
                    {
                        return true;
                    }
                }
                return false;
            }
        }
    }
}

#endregion
