/*
 * A button that shows a name and, optionally, a money icon and a price. Both Apply forms set the
 * name and show or hide the price group. SetAction then replaces the button's listeners with a
 * single one that plays the given UI sound and then calls onClick.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Unit
{
    /// <summary>이름과 (있으면) 가격을 보이는 버튼. 누르면 효과음을 내고 onClick을 부른다.</summary>
    public class UnitButton : UIBase
    {
        [SerializeField] Button button = null;
        [SerializeField] Text text_Name = null;
        [SerializeField] GameObject go_Price = null;
        [SerializeField] Image image_Money = null;
        [SerializeField] Text text_Price = null;

        public void Apply(string name, Action onClick, UIEffectSound sound)
        {
            UIUtil.SetText(text_Name, name);
            UIUtil.SetActive(go_Price, false);
            SetAction(onClick, sound);
        }

        public void Apply(string name, MoneyType moneyType, long price, Action onClick, UIEffectSound sound)
        {
            UIUtil.SetText(text_Name, name);
            UIUtil.SetActive(go_Price, true);
            Manage.Utility.SetMoneyIcon(image_Money, moneyType, true);
            // The price is shown as formatted by Manage.Utility.GetNumberString, after the icon
            // for moneyType is set.
            UIUtil.SetText(text_Price, Manage.Utility.GetNumberString(price));
            SetAction(onClick, sound);
        }

        public void SetEnable(bool bEnable)
        {
            // Only toggles interactable; the name, price and action stay as they are.
            UIUtil.SetButtonEnabled(button, bEnable);
        }

        void SetAction(Action onClick, UIEffectSound sound)
        {
            UIUtil.SetButtonAction(button, () =>
            {
                // The sound plays before onClick and still plays when onClick is null.
                AppSound.PlayUISound(sound);
                if (null != onClick) onClick();
            });
        }
    }
}
