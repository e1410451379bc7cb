/*
 * Generic list of owned EquipBase items with at most one current, equipped item. Add filters out
 * period items that have already been used up. SetCurrent moves the equipped state from the old
 * current item to the new one. Remove and DistroyExpireEquips drop items, and the sweep also
 * clears current when it removes the equipped item. Lookups by TID are linear scans that return
 * the first match, and the virtual members let subclasses add side effects.
 */
using System.Collections.Generic;

namespace User
{
    public class EquipManager<T> where T : EquipBase
    {
        private List<T> list;
        public List<T> equipList { get { return list; } }

        public EquipManager()
        {
            this.list = new List<T>();
        }

        public virtual void Initialize()
        {
            Reset();
        }

        public virtual void Reset()
        {
            this.list.Clear();
            current = default(T);
        }

        public virtual void Add(T item)
        {
            if (null == item)
            {
                return;
            }

            // Accepted items are non-period items and period items that are unused or still have
            // seconds left. For example, a used period item with remainExpireSecond 0 is dropped
            // without any notice.
            if (!item.isPeriod || (item.isPeriod && (!item.isUsed || 0 < item.remainExpireSecond)))
            {
                this.equipList.Add(item);
            }
        }

        /// <summary>
        /// Only the first item with this TID is removed, and current is not changed here.
        /// </summary>
        public virtual bool Remove(int TID)
        {
            foreach (T item in list)
            {
                if (item.TID == TID)
                {
                    item.SetEquipState(false);
                    list.Remove(item);
                    // Returning right after list.Remove keeps the foreach from continuing over a
                    // list that has just changed.
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// When the TID is not found, current stays as it was and the method returns false.
        /// Otherwise the old current is unequipped before the new one is equipped, so choosing the
        /// same item again leaves it equipped.
        /// </summary>
        public bool SetCurrent(int TID)
        {            
            foreach (T item in list)
            {
                if (item.TID == TID)
                {
                    if(null != current)
                    {
                        current.SetEquipState(false);
                    }
                    current = item;
                    current.SetEquipState(true);
                    return true;
                }
            }

            return false;
        }

        public T GetCurrent()
        {
            return current;
        }

        public int GetCurrentTID()
        {
            // 0 means nothing is equipped.
            return (null != current) ? current.TID : 0;
        }

        public bool isContain(int TID)
        {
            foreach (T item in equipList)
            {
                    if (TID == item.TID)
                    {
                        return true;
                    }
            }

            return false;
        }

        public T Get(int TID)
        {
            foreach (T item in equipList)
            {
                    if (TID == item.TID)
                    {
                        return item;
                    }
            }

            return null;
        }

        public virtual void DistroyExpireEquips()
        {
            // Expired items are collected first and removed in a second pass, because removing
            // from list inside its own foreach would throw. Only used period items whose
            // expireTimer reports expiry are taken.
            List<T> delList = new List<T>();
            foreach(T item in list)
            {
                if (item.isPeriod && item.isUsed)
                {
                    if (item.expireTimer.isExpire)
                    {
                        delList.Add(item);
                    }
                }
            }

            foreach(T item in delList)
            {
                var current = GetCurrent();
                if(null != current)
                {
                    if(current.TID == item.TID)
                    {
                        // this.current is needed here because the local variable current hides the
                        // property.
                        this.current = null;
                    }
                }

                list.Remove(item);
            }
        }

        /// <summary>
        /// For a known TID, calls Modify with true, the item's own isPeriod and the given hour and
        /// second values, then makes the item current. An unknown TID does nothing.
        /// </summary>
        public virtual void Equip(int TID, bool isOnTimer, int expireHour, int remainSecond)
        {
            T item = Get(TID);

            if (null != item)
            {
                item.Modify(true, item.isPeriod, expireHour, remainSecond);
                SetCurrent(TID);
            }
        }

        public int count
        {
            get { return list.Count; }
        }

        public T current { get; private set; }

        public virtual List<int> GetActiveFilterList()
        {
            // The base version returns null, and SkinManager overrides it.
            return null;
        }
    }
}
