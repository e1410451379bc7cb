/*
 * Looks up user emblem records by ID to get their text label, resource name and sprite, and builds
 * the filtered, sorted emblem list. GetSortList runs every table entry through
 * CheckKindFillterPass, then sorts the entries that pass with Compare, using a comparison delegate
 * cached in sw. Both the filter and the sort read the player's owned and equipped emblems from the
 * shared UserInfo emblem manager.
 */
using System;
using System.Collections.Generic;

namespace Manage.Emblem
{
    public static class Utility
    {
        public static string           GetTxt_GetMethod(int ID)
        {
            UserEmblemData emblemData = UserEmblemListTBL.GetData(ID);

            if (emblemData == null)
            {
                return string.Empty;
            }

            // A positive linkID picks string 929193, and zero or a negative value picks 929194.
            bool is_ga = emblemData.linkID > 0 ;

            return Manage.Utility.GetString(is_ga ? 929193 : 929194);
        }
        public static string           GetUserEmblemRescName(int ID)
        {
            UserEmblemData emblemData = UserEmblemListTBL.GetData(ID);
            if (emblemData != null)
            {
                return emblemData.rescName;
            }
            // A missing record yields "-" rather than null or empty.
            return "-";
        }
        public static UnityEngine.Sprite GetUserEmblem(int ID)
        {
            string rescName = GetUserEmblemRescName(ID);
            // Only a null or empty name skips the load and returns null.
            if (string.IsNullOrEmpty(rescName))
            {
                return null;
            }
            return Singleton<AssetManager>.Inst.LoadAssetRes<UnityEngine.Sprite>(RESOURCE_TYPE.Texture, "ItemIcon", rescName);
        }
        public static List<UserEmblemData> GetSortList(int filterKind = 0)
        {
            List<UserEmblemData> filterList  = new List<UserEmblemData>();
            List<UserEmblemData> srcDataList = UserEmblemListTBL.GetList();
            // filter...
            foreach (UserEmblemData emblemData in srcDataList)
            {
                if (CheckKindFillterPass(filterKind, emblemData))
                {
                    filterList.Add(emblemData);
                }
            }

            // The delegate is built on the first call and reused by later sorts.
            if (sw == null)
            {
                sw = new Comparison<UserEmblemData>(Compare);
            }
            filterList.Sort(sw);

            return filterList;
        }
        /// <summary>
        /// Rejects null, default and AI emblems, and lets an emblem that is not on display pass
        /// only if the player owns its TID. A filterKind of 0 accepts every kind.
        /// </summary>
        public static bool             CheckKindFillterPass(int filterKind, UserEmblemData data)
        {
            if (data == null || data.isDefault || data.isAI)
            {
                return false;
            }

            if (data.isOnDisplay == false && !Singleton<UserInfo>.Inst.emblemMgr.isContain(data.TID))
            {
                return false;
            }

            if (filterKind != 0 && data.kind != filterKind)
            {
                return false;
            }

            return true;
        }
        private static Comparison<UserEmblemData> sw;
        /// <summary>
        /// Puts the equipped emblem first, then owned emblems before unowned ones, then sorts by
        /// ascending order. For example, with TID 5 equipped, comparing left TID 5 with right TID 8
        /// returns -1 before ownership or order are checked.
        /// </summary>
        public static int Compare(UserEmblemData left, UserEmblemData right)
        {
            int equip_emblem_tid = Singleton<UserInfo>.Inst.emblemMgr.GetCurrentTID();
            
            var left_equip  = left.TID  == equip_emblem_tid;
            var right_equip = right.TID == equip_emblem_tid;

            // Equal TIDs skip the equipped rule, so an element compared with itself falls through
            // to the later checks and returns 0.
            if (left.TID != right.TID)
            {
                if (left_equip || right_equip)
                {
                    if (left_equip)
                    {
                        return -1;
                    }
                    else
                    {
                        return 1;
                    }
                }
            }

            var left_has  = Singleton<UserInfo>.Inst.emblemMgr.isContain(left.TID);
            var right_has = Singleton<UserInfo>.Inst.emblemMgr.isContain(right.TID);

            if (left_has != right_has)
            {
                if (left_has)
                {
                    return -1;
                }
                else if (right_has)
                {
                    return 1;
                }
            }

            // When equip state and ownership tie, the lower order comes first, and equal order
            // returns 0.
            if (left.order < right.order)
            {
                return -1;
            }
            if (left.order > right.order)
            {
                return 1;
            }
            return 0;
        }
    }
}
