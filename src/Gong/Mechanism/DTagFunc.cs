/*
 * Chooses a tag throw motion for a tag attempt. It scans the motion condition table in order,
 * keeps every row whose conditions all match the tag's direction and height, and maps the first
 * kept row's result to a motion record.
 */
using System.Collections.Generic;

namespace Gong.Mechanism
{
    public class DTagFunc
    {
        /// <summary>
        /// Returns null when there is no tag info or no player. Otherwise it returns the motion of
        /// the first matching row, so table order sets priority.
        /// </summary>
        public static DTagCastMotionInfo SelectMotion(DTagInfo tagInfo)
        {
            if (null == tagInfo)
            {
                return null;
            }

            if (null == tagInfo.Player)
            {
                return null;
            }

            List<DTagCastMotionInfo> InfoVec = new List<DTagCastMotionInfo>();
            List<DTagCastMotionCondition> vec = DTagCastMotionConditionTBL.GetData();
            for (int i = 0; i < vec.Count; ++i)
            {
                bool check_fail = false;

                // A row with zero conditions always passes, and condition types not handled below
                // are ignored. One failed condition rejects the row, although the loop still
                // checks the rest.
                for (int j = 0; j < vec[i].Count; ++j)
                {
                    switch (vec[i].ConditionType[j])
                    {
                        case TAG_CAST_CONDITION_TYPE.Front:
                            // A direction parameter of 1 requires that tag direction, and any
                            // other value forbids it. For example, Front with 0 rejects front
                            // tags.
                            if (vec[i].ConditionParam[j] == 1)
                            {
                                if (tagInfo.Dir != TAG_TYPE.FrontTag)
                                {
                                    check_fail = true;
                                }
                            }
                            else
                            {
                                if (tagInfo.Dir == TAG_TYPE.FrontTag)
                                {
                                    check_fail = true;
                                }
                            }
                            break;

                        case TAG_CAST_CONDITION_TYPE.ForeHand:
                            if (vec[i].ConditionParam[j] == 1)
                            {
                                if (tagInfo.Dir != TAG_TYPE.ForeHandTag)
                                {
                                    check_fail = true;
                                }
                            }
                            else
                            {
                                if (tagInfo.Dir == TAG_TYPE.ForeHandTag)
                                {
                                    check_fail = true;
                                }
                            }
                            break;

                        case TAG_CAST_CONDITION_TYPE.BackHand:
                            if (vec[i].ConditionParam[j] == 1)
                            {
                                if (tagInfo.Dir != TAG_TYPE.BackHandTag)
                                {
                                    check_fail = true;
                                }
                            }
                            else
                            {
                                if (tagInfo.Dir == TAG_TYPE.BackHandTag)
                                {
                                    check_fail = true;
                                }
                            }
                            break;

                        case TAG_CAST_CONDITION_TYPE.HeightMin:
                            // Both height bounds are inclusive, so HeightMin 1.0 with HeightMax
                            // 1.5 accepts heights from 1.0 through 1.5.
                            if (vec[i].ConditionParam[j] > tagInfo.Height)
                            {
                                check_fail = true;
                            }
                            break;

                        case TAG_CAST_CONDITION_TYPE.HeightMax:
                            if (vec[i].ConditionParam[j] < tagInfo.Height)
                            {
                                check_fail = true;
                            }
                            break;
                    }
                }

                if (!check_fail)
                {
                    // Every passing row is collected, but only the first one is returned.
                    DTagCastMotionInfo motionInfo = DTagCastMotionInfoTBL.GetData(vec[i].Result);
                    InfoVec.Add(motionInfo);
                }
            }

            if (InfoVec.Count > 0)
            {
                return InfoVec[0];
            }

            // Fallback motion used when no row matches.
            return DTagCastMotionInfoTBL.GetData(4);
        }
    }
}
