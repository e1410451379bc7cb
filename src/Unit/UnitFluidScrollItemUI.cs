/*
 * One entry of UnitFluidScrollUI. Apply copies the DetailItem's fields, shows its text, and shows
 * and sets the money icon only for Cost items. It then disables the button for disabled items and
 * replaces the button's listener with one that passes this entry to onClick. SetSelect shows or
 * hides the selection mark.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Unit
{
    /// <summary>UnitFluidScrollUI의 항목 하나. Cost 종류는 재화 아이콘을 함께 보인다.</summary>
    public class UnitFluidScrollItemUI : UIBase
    {
        public enum ItemType { Default, Cost }

        [SerializeField] Button button_Item = null;
        [SerializeField] Text text_Content = null;
        [SerializeField] Image image_Money = null;
        [SerializeField] GameObject go_Select = null;

        public int value { get; private set; }
        public MoneyType moneyType { get; private set; }
        public ItemType itemType { get; private set; }
        public bool isDisable { get; private set; }

        public void Apply(UnitFluidScrollUI.DetailItem detail, Action<UnitFluidScrollItemUI> onClick)
        {
            value = detail.value;
            moneyType = detail.moneyType;
            itemType = detail.itemType;
            isDisable = detail.isDisable;

            UIUtil.SetText(text_Content, detail.text);
            // The icon is hidden for Default items and is set only when shown.
            UIUtil.SetActive(image_Money, ItemType.Cost == itemType);
            if (ItemType.Cost == itemType) Manage.Utility.SetMoneyIcon(image_Money, moneyType, true);
            UIUtil.SetButtonEnabled(button_Item, !isDisable);
            // onClick must not be null because the listener calls it directly; UnitFluidScrollUI
            // passes its OnClickItem.
            UIUtil.SetButtonAction(button_Item, () => onClick(this));
        }

        public void SetSelect(bool bSelect)
        {
            UIUtil.SetActive(go_Select, bSelect);
        }
    }
}
