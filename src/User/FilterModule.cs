/*
 * Tracks which filter types are in use by counting references to each. ActiveFilter keeps one
 * FilterData per type with a count, plus a Bit32Flag that marks the types added since their count
 * last reached zero. FilterModule holds two of these: a default set seeded from a table list,
 * optionally screened by a predicate, and an active set changed by Add and Remove.
 * GetActiveFilterList merges both sets into a sorted list of distinct types whose count is above
 * zero.
 */
using System;
using System.Collections.Generic;

namespace User
{
    public class FilterModule<T> where T : Manage.IFilter
    {
        /// <summary>
        /// Returning false leaves that entry out of the default set.
        /// </summary>
        public delegate bool ActiveCheck(T target);

        private ActiveFilter defaultFilter;
        private ActiveFilter activeFilter;

        public FilterModule()
        {
            defaultFilter = new ActiveFilter();
            activeFilter = new ActiveFilter();
        }

        /// <summary>
        /// Both sets are reset first, so counts added to the active set earlier are lost. A null
        /// list leaves both sets empty.
        /// </summary>
        public void Initialzie(List<T> defaultFilterList, ActiveCheck check = null)
        {
            Reset();
            
            if (null == defaultFilterList)
            {
                return;
            }

            for (int count = 0; count < defaultFilterList.Count; ++count)
            {
                if (null != check)
                {
                    if (!check(defaultFilterList[count]))
                    {
                        continue;
                    }
                }

                // Each entry that passes adds one to its type's count, so a type repeated in the
                // table raises the count instead of adding a second entry.
                defaultFilter.Add(defaultFilterList[count].filterType);
            }
        }

        public void Add(int filterType)
        {
            activeFilter.Add(filterType);
        }

        public void Remove(int filterType)
        {
            activeFilter.Remove(filterType);
        }

        public void Reset()
        {
            defaultFilter.Clear();
            activeFilter.Clear();
        }

        public List<int> GetActiveFilterList()
        {
            List<int> activeFilterList = new List<int>();
            // Records types already emitted, so a type present in both sets appears only once.
            ActiveFilter accumulationFilter = new ActiveFilter();

            // Walks the list rather than the bit flags, skipping a type whose count has dropped to
            // zero but is still listed.
            for (int index = 0; index < defaultFilter.count; ++index)
            {
                ActiveFilter.FilterData data = defaultFilter.GetFormIndex(index);

                if (data.isActive && !accumulationFilter.IsActive(data.filterType))
                {
                    activeFilterList.Add(data.filterType);
                    accumulationFilter.Add(data.filterType);
                }                
            }

            for (int index = 0; index < activeFilter.count; ++index)
            {
                ActiveFilter.FilterData data = activeFilter.GetFormIndex(index);

                if (data.isActive && !accumulationFilter.IsActive(data.filterType))
                {
                    activeFilterList.Add(data.filterType);
                    accumulationFilter.Add(data.filterType);
                }
            }

            // Example: default counts {3:1, 5:2} with active counts {7:0, 1:2, 3:1} give 3, 5, 1
            // before the sort and [1, 3, 5] after it.
            activeFilterList.Sort();

            return activeFilterList;
        }
    }

    public class ActiveFilter
    {
        /// <summary>
        /// One entry per filter type, in the order each type was first added.
        /// </summary>
        List<FilterData> list = new List<FilterData>();
        /// <summary>
        /// Set whenever a type is added and cleared when its count reaches zero, which gives
        /// IsActive a check without scanning the list.
        /// </summary>
        protected Bit32Flag activeKindType = new Bit32Flag();

        public class FilterData
        {
            public FilterData(int filterType)
            {
                this.filterType = filterType;
                count = 0;
            }

            public int filterType { get; private set; }
            public int count { get; set; }
            public bool isActive { get { return count > 0; } }
        }

        public int count 
        {
            get { return list.Count; }
        }

        public void Add(int filterType)
        {
            FilterData data = Get(filterType);
            if (null == data)
            {
                data = new FilterData(filterType);
                list.Add(data);
            }

            // Adding the same type twice leaves one entry with a count of 2.
            ++data.count;
            activeKindType.Active(filterType);
        }

        /// <summary>
        /// Unknown types are ignored. The entry stays in the list after its count drops, and its
        /// bit is cleared once the count reaches 0. For example, Add(4) twice followed by Remove(4)
        /// once leaves the count at 1 and the bit still set.
        /// </summary>
        public void Remove(int filterType)
        {
            FilterData data = Get(filterType);

            if (null != data)
            {
                --data.count;
                if (data.count <= 0)
                {
                    activeKindType.Remove(data.filterType);
                }
            }
        }

        public bool IsActive(int filterType)
        {
            return activeKindType.IsActive(filterType);
        }

        public void Clear()
        {
            // The bits and the list are cleared together so they stay in step.
            activeKindType.Clear();
            list.Clear();
        }

        /// <summary>
        /// Linear scan that returns null when the type is absent.
        /// </summary>
        public FilterData Get(int filterType)
        {
            for (int count = 0; count < list.Count; ++count)
            {
                if (list[count].filterType == filterType)
                {
                    return list[count];
                }
            }

            return null;
        }

        public FilterData GetFormIndex(int index)
        {
            // An out-of-range index returns null. The loops in FilterModule stay within 0 to
            // count-1.
            if ((0 > index) || (index >= list.Count))
            {
                return null;
            }

            return list[index];           
        }
    }
}
