/*
 * Wraps one mastery list row and its current skill-level row from the tables, and derives display
 * state, level strings, next-level cost and tooltip text from them. Apply with list data installs
 * the row and seeds a level-0 skill copy from the table's level-1 entry. Apply with skill data,
 * LevelUp and Reset then replace the skill row, and each of them ends with UpdateState so the
 * state follows the change. usedLevelupPoint accumulates the required points of the levels passed
 * through LevelUp, and the account level is read from the shared UserInfo singleton.
 */
#region Mastery Base Class

namespace Mastery
{
    public class MasteryBase
    {
        /// <summary>
        /// NonPossibleLearning takes priority because UpdateState checks the account level first,
        /// so a level-0 or fully learned skill still reads NonPossibleLearning while the account is
        /// below requiredUserLevel.
        /// </summary>
        public enum State
        {
            Zero,
            Learning,
            Master,
            NonPossibleLearning
        }
        /// <summary>
        /// Starts with empty rows so getters such as effectType and isMaxLevel don't hit null
        /// before Apply; state keeps its default Zero until UpdateState runs.
        /// </summary>
        public MasteryBase()
        {
            listData = new UserMasteryListData();
            skillData = new UserMasterySkillData();
        }

        public UserMasteryListData listData { get; private set; }

        public UserMasterySkillData skillData { get; private set; }

        public EffectType effectType { get { return (EffectType)skillData.effectType; } }

        public Type masteryType { get { return (Type)listData.type; } }

        public State state { get; private set; }

        public string title { get { return listData == null ? string.Empty : Manage.Utility.GetString(listData.nameStringID); } }

        public int usedLevelupPoint { get; private set; }

        /// <summary>
        /// Exact equality, whereas UpdateState uses &gt;= for Master.
        /// </summary>
        public bool isMaxLevel { get { return skillData.level == listData.maxLevel; } }

        public string levelString { get { return GetLevelString(skillData.level); } }

        public string nextLevelString { get { return GetLevelString(skillData.level + 1); } }

        /// <summary>
        /// Looks up this list's row at level + 1; -1 means the table has no such row, and
        /// AbleLevelup treats a negative cost as a refusal.
        /// </summary>
        public int nextLevelRequiredPoint
        {
            get
            {
                UserMasterySkillData data = UserMasterySkillTBL.GetData(a => a.IsEqual(skillData.listTID, skillData.level + 1));
                if (data != null)
                {
                    return data.requiredPoint;
                }
                return -1;
            }
        }

        /// <summary>
        /// Builds one line per table row of this list, in table order, always using the current
        /// row's description format. On the row at the current level, the value is colored #31 from
        /// the {0} placeholder to just after the first '%', and the level label gets the same
        /// color; every other line is wrapped whole in color #4.
        /// </summary>
        public string tooltipDescription
        {
            get
            {
                string str = string.Empty;
                System.Collections.Generic.List<UserMasterySkillData> list = UserMasterySkillTBL.GetList(a => a.listTID == skillData.listTID);
                foreach (UserMasterySkillData skillData in list)
                {
                    string format = Manage.Utility.GetString(this.skillData.effectDescStringID);
                    var start = format.IndexOf("{0}");
                    if (skillData.level == this.skillData.level)
                    {
                        // Example: 'Speed {0}%' becomes 'Speed <colorid=#31>{0}%' here and 'Speed
                        // <colorid=#31>{0}%</colorid>' after the closing insert below.
                        format = format.Insert(start, "<colorid=#31>");
                    }
                    //value가 항상 맨뒤에 %가 있다고 가정
                    start = format.IndexOf('%');
                    // Without a '%', the closing brace of the placeholder ends the colored span
                    // instead.
                    if (start == -1)
                    {
                        start = format.IndexOf('}');
                    }
                    if (skillData.level == this.skillData.level)
                    {
                        format = format.Insert(start + 1, "</colorid>");
                    }
                    string eff = string.Format(format, skillData.effectValuePercentage);
                    string levelStr = Manage.Utility.GetStringFormat(929309, GetLevelString(skillData.level));
                    if (skillData.level == this.skillData.level)
                    {
                        levelStr = "<colorid=#31>" + levelStr + "</colorid>";
                    }
                    eff = levelStr + " " + eff;
                    if (skillData.level != this.skillData.level)
                    {
                        str += "<colorid=#4>" + eff + "</colorid>";
                    }
                    else
                    {
                        str += eff;
                    }
                    str += "\n";
                }
                return str;
            }
        }

        public string tooltipTitle { get { return "<colorid=#31>" + title + "</colorid>"; } }

        /// <summary>
        /// A null row is ignored and the previous rows stay in place; otherwise the skill row is
        /// rebuilt at level 0, discarding earlier skill progress.
        /// </summary>
        public void Apply(UserMasteryListData listData)
        {
            if (listData == null)
            {
                return;
            }
            this.listData = listData;
            ApplyDefaultData();
            UpdateState();
        }

        /// <summary>
        /// With a null row, UpdateState returns early and the previous state is kept.
        /// </summary>
        public void Apply(UserMasterySkillData skillData)
        {
            this.skillData = skillData;
            UpdateState();
        }

        /// <summary>
        /// Copies only listTID, effect value, description ID and required user level from the
        /// level-1 row and forces level 0; a missing level-1 row leaves defaultData null and these
        /// copies fail.
        /// </summary>
        private void ApplyDefaultData()
        {
            var defaultData = UserMasterySkillTBL.GetData(a => a.IsEqual(listData.TID, 1));
            skillData = new UserMasterySkillData();
            skillData.listTID = defaultData.listTID;
            skillData.level = 0;
            skillData.effectValue = defaultData.effectValue;
            skillData.effectDescStringID = defaultData.effectDescStringID;
            skillData.requiredUserLevel = defaultData.requiredUserLevel;
        }

        /// <summary>
        /// The cost is added before the row changes, because nextLevelRequiredPoint is computed
        /// from the current level; swapping the order would charge the level after.
        /// </summary>
        public void LevelUp()
        {
            usedLevelupPoint += nextLevelRequiredPoint;
            skillData = UserMasterySkillTBL.GetData(a => a.IsEqual(listData.TID, skillData.level + 1));
            UpdateState();
        }

        /// <summary>
        /// Sums requiredPoint of every level from current + 1 through nextLevel, skipping missing
        /// rows, then jumps straight to nextLevel's row. Example: from level 2 to 5 it adds the
        /// costs of levels 3, 4 and 5; a nextLevel at or below the current level adds nothing but
        /// still swaps the row.
        /// </summary>
        public void LevelUp(int nextLevel)
        {
            if (skillData == null)
            {
                return;
            }
            for (int i = skillData.level + 1; i <= nextLevel; i++)
            {
                UserMasterySkillData data = UserMasterySkillTBL.GetData(a => a.IsEqual(listData.TID, i));
                if (data != null)
                {
                    usedLevelupPoint += data.requiredPoint;
                }
            }
            skillData = UserMasterySkillTBL.GetData(a => a.IsEqual(listData.TID, nextLevel));
            UpdateState();
        }

        /// <summary>
        /// Returns to the level-0 copy but keeps usedLevelupPoint.
        /// </summary>
        public void Reset()
        {
            ApplyDefaultData();
            UpdateState();
        }

        public void UpdateState()
        {
            if (skillData == null)
            {
                return;
            }
            if (Singleton<UserInfo>.Inst.account.accountLevel < skillData.requiredUserLevel)
            {
                state = State.NonPossibleLearning;
            }
            else if (skillData.level == 0)
            {
                state = State.Zero;
            }
            else if (skillData.level >= listData.maxLevel)
            {
                state = State.Master;
            }
            else
            {
                state = State.Learning;
            }
        }

        /// <summary>
        /// Levels at or beyond maxLevel show a separate text in place of the number, and both cases
        /// go through the same level format; the literal "null" comes back when either row is
        /// missing.
        /// </summary>
        private string GetLevelString(int level)
        {
            string str = string.Empty;
            if (skillData != null && listData != null)
            {
                str = ((level >= listData.maxLevel) ? Manage.Utility.GetString(929306) : level.ToString());
                return Manage.Utility.GetStringFormat(929304, str);
            }
            return "null";
        }
    }
}
#endregion
