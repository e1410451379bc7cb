/*
 * A titled, single-choice list. Apply stores the SetInfo, destroys the previous entries, makes one
 * UnitFluidScrollItemUI per DetailItem under content (or under this transform), and then calls
 * Reset to select the default entry. Every selection, whether made by Reset or by a click, marks
 * only that entry and reports it through onChanged.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Unit
{
    /// <summary>
    /// 제목과 고를 수 있는 항목 목록. 항목 하나를 고르면 onChanged로 그 항목을 알린다.
    /// </summary>
    public class UnitFluidScrollUI : UIBase
    {
        public class DetailItem
        {
            public string text;
            public int value;
            public UnitFluidScrollItemUI.ItemType itemType;
            public MoneyType moneyType;
            /// <summary>목록에는 보이지만 고를 수 없다.</summary>
            public bool isDisable;

            public DetailItem(string text, int value, UnitFluidScrollItemUI.ItemType itemType, MoneyType moneyType = default(MoneyType))
            {
                this.text = text;
                this.value = value;
                this.itemType = itemType;
                this.moneyType = moneyType;
            }
        }

        public class SetInfo
        {
            public string headTitle;
            public List<DetailItem> lstDetailItem;
            /// <summary>처음(그리고 Reset 때) 고르는 항목의 value. 맞는 항목이 없으면 첫 항목.</summary>
            public int defaultIndex;
            public UnitFluidScrollItemUI.ItemType itemType;
            /// <summary>true면 처음 고른 항목에서 바꿀 수 없다.</summary>
            public bool isScrollBlock;
            public Action<UnitFluidScrollItemUI> onChanged;
        }

        [SerializeField] Text text_Title = null;
        [SerializeField] Transform content = null;
        [SerializeField] UnitFluidScrollItemUI itemPrefab = null;

        SetInfo setInfo;
        readonly List<UnitFluidScrollItemUI> items = new List<UnitFluidScrollItemUI>();

        public UnitFluidScrollItemUI selectItem { get; private set; }

        public void Apply(SetInfo info)
        {
            setInfo = info;
            UIUtil.SetText(text_Title, info?.headTitle);

            // The old entries are destroyed and the list cleared before rebuilding, so repeated
            // Apply calls do not stack entries.
            foreach (UnitFluidScrollItemUI item in items) Destroy(item.gameObject);
            items.Clear();
            if (null != info?.lstDetailItem && null != itemPrefab)
            {
                foreach (DetailItem detail in info.lstDetailItem)
                {
                    UnitFluidScrollItemUI item = Instantiate(itemPrefab, null != content ? content : transform);
                    item.Apply(detail, OnClickItem);
                    items.Add(item);
                }
            }
            Reset();
        }

        /// <summary>기본 항목을 다시 고른다.</summary>
        public void Reset()
        {
            // When there are no entries, or Apply has not run, nothing is selected and onChanged
            // is not called.
            if (null == setInfo || 0 == items.Count) return;
            UnitFluidScrollItemUI item = items.Find(i => i.value == setInfo.defaultIndex);
            Select(null != item ? item : items[0]);
        }

        void OnClickItem(UnitFluidScrollItemUI item)
        {
            // A blocked list or a disabled entry ignores clicks, so the entry chosen by Reset
            // stays selected.
            if (setInfo.isScrollBlock || item.isDisable) return;
            Select(item);
        }

        void Select(UnitFluidScrollItemUI item)
        {
            selectItem = item;
            foreach (UnitFluidScrollItemUI i in items) i.SetSelect(i == item);
            // This also fires for Reset at the end of every Apply, and again when a click
            // reselects the same entry.
            if (null != setInfo.onChanged) setInfo.onChanged(item);
        }
    }
}
