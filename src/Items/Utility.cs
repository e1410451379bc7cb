/*
 * Creates item icon UI objects and turns item table data into display text and reward units. The
 * two creators clone an icon prefab, parent it when a parent is given, and reset its scale and
 * anchored position so it sits at the parent's anchor. The text helpers look up ItemTBL by item
 * TID, return null for an unknown TID, and choose a localized string by the item's effect type.
 * GetReward collapses several reward amounts into a single ItemUnitEx by a fixed priority.
 */
using Manage;
using UnityEngine;
using UnityEngine.U2D;
using Unit;

namespace Items
{
    public static class Utility
    {
        #region Creator
        /// <summary>
        /// Accepts any prefab and fetches UnitIconUI with GetComponent. When the prefab has no such
        /// component, the instance is still created but left unparented and unpositioned, and null
        /// is returned.
        /// </summary>
        public static UnitIconUI CreateItemIcon(GameObject prefab, GameObject parents)
        {
            GameObject icon = GameObject.Instantiate(prefab);
            UnitIconUI itemIconUI = icon.GetComponent<UnitIconUI>();
            if (itemIconUI != null)
            {
                // A null parent leaves the icon unparented, but its scale and anchored position
                // are still reset.
                if (parents != null)
                {
                    itemIconUI.transform.SetParent(parents.transform);
                }
                itemIconUI.transform.localScale = Vector3.one;
                itemIconUI.rectTransform.anchoredPosition = Vector2.zero;
            }

            return itemIconUI;
        }

        public static UnitIconUI CreateItemIcon240(GameObject parents)
        {
            // Here the clone comes typed as UnitIconUI straight from AppResc.ItemIcon_240, so
            // there is no component lookup and no null check.
            UnitIconUI itemIconUI = GameObject.Instantiate(AppResc.ItemIcon_240);
            if (parents != null)
            {
                itemIconUI.transform.SetParent(parents.transform);
            }
            itemIconUI.transform.localScale = Vector3.one;
            itemIconUI.rectTransform.anchoredPosition = Vector2.zero;

            return itemIconUI;
        }

        #endregion

        #region Helper Function
        public static SpriteAtlas GetItemIconAtlas() 
        {
            return null;
        }

        /// <summary>
        /// Every item present in ItemTBL gets the same fixed literal; only a missing TID gives
        /// null.
        /// </summary>
        public static string GetItemContentsName(int itemTID)
        {
            ItemData data = ItemTBL.GetData(itemTID);
            if (data == null)
            {
                return null;
            }

            return "공통";
        }

        /// <summary>
        /// Currency-like effect types each use a string pair: a plain string when the count is zero
        /// or less, and a formatted string with the count otherwise. Cash and FreeCash share one
        /// pair, and the three MyClub types reuse Mileage's zero-count string. Any other type uses
        /// the item's own name: for example, count 3 gives GetStringFormat(900710, itemName, 3),
        /// and count 0 gives the bare itemName.
        /// </summary>
        public static string GetItemNameWithCount(int itemTID, long itemCount)
        {
            ItemData data = ItemTBL.GetData(itemTID);
            if (data == null)
            {
                return null;
            }

            switch (data.itemEffectType)
            {
                case ItemEffectType.Gold:
                    return (0 >= itemCount) ? Manage.Utility.GetString(900704) : Manage.Utility.GetStringFormat(900701, itemCount);

                case ItemEffectType.Cash:
                case ItemEffectType.FreeCash:
                    return (0 >= itemCount) ? Manage.Utility.GetString(900705) : Manage.Utility.GetStringFormat(900702, itemCount);

                case ItemEffectType.Mileage:
                    return (0 >= itemCount) ? Manage.Utility.GetString(900706) : Manage.Utility.GetStringFormat(900703, itemCount);

                case ItemEffectType.MyClubTP:
                    return (0 >= itemCount) ? Manage.Utility.GetString(900706) : Manage.Utility.GetStringFormat(900711, itemCount);

                case ItemEffectType.MyClubSP:
                    return (0 >= itemCount) ? Manage.Utility.GetString(900706) : Manage.Utility.GetStringFormat(900712, itemCount);

                case ItemEffectType.MyClubTeamSP:
                    return (0 >= itemCount) ? Manage.Utility.GetString(900706) : Manage.Utility.GetStringFormat(900713, itemCount);
            }

            return (0 >= itemCount) ? data.itemName : Manage.Utility.GetStringFormat(900710, data.itemName, itemCount);
        } 

        // 이펙트 타입에 따른 변화 수치 표기 (제목, 시간, 수량 등등)
        public static string GetItemCountByEffectType(ItemBase itemBase)
        {
            // A null ItemBase returns null, the same result the TID overload gives for an unknown
            // TID.
            if (itemBase == null)
            {
                return null;
            }

            return GetItemCountByEffectType(itemBase.itemTID, itemBase.itemCount);
        }

        /// <summary>
        /// Skin and Emblem items show one fixed string with no count. The period, Uniform and
        /// UniformPatch types pass itemCount to ToTimeString. Every other type prints the count
        /// through GetNumberString inside format 980017.
        /// </summary>
        public static string GetItemCountByEffectType(int itemTID, long itemCount)
        {
            ItemData data = ItemTBL.GetData(itemTID);
            if (data == null)
            {
                return null;
            }

            switch (data.itemEffectType)
            {
                case ItemEffectType.Skin:
                case ItemEffectType.Emblem:
                    {
                        return Manage.Utility.GetString(900822);
                    }

                case ItemEffectType.Skin_Period:
                case ItemEffectType.Emblem_Period:   
                case ItemEffectType.Uniform:
                case ItemEffectType.UniformPatch:
                    {
                        return Manage.Utility.ToTimeString(itemCount, true);
                    }

                default:
                    {
                        return Manage.Utility.GetStringFormat(980017, Manage.Utility.GetNumberString(itemCount));
                    }
            }
        }

        /// <summary>
        /// Only one reward is returned, checked in the order gold, cash, mileage, then the item;
        /// the first positive amount wins and the rest are dropped. Example: gold 0, cash 50 and
        /// mileage 10 give a cash unit of 50 under ItemTBL.cashTID. When all three are zero, the
        /// item TID and count are used as passed, even if itemCount is zero.
        /// </summary>
        public static ItemUnitEx GetReward(long rewardGold, long rewardCash, long rewardMilege, int itemTID, int itemCount)
        {
            if (0 < rewardGold)
            {
                return new ItemUnitEx(ItemTBL.goldTID, rewardGold);
            }
            if (0 < rewardCash)
            {
                return new ItemUnitEx(ItemTBL.cashTID, rewardCash);
            }
            if (0 < rewardMilege)
            {
                return new ItemUnitEx(ItemTBL.mileageTID, rewardMilege);
            }

            return new ItemUnitEx(itemTID, itemCount);
        }
        #endregion
    }
}
