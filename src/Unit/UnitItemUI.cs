/*
 * Fills an item panel (icon, name line, theme and description) from an item table ID, an
 * ItemUnitEx or a currency type. Every Apply overload ends in Apply(ItemUnitEx, NameType), which
 * sets the icon, formats the name, clears the theme and sets the description. The icon widget is
 * created from a prefab under its root on first use and reused afterwards. Each text setter skips
 * its work when its Text field is unassigned, so a prefab may wire only some of them.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Unit
{
	public class UnitItemUI : UIBase
	{
		[SerializeField]
		private GameObject prefabItemIcon;
		[SerializeField]
		private GameObject goIconRoot;
		[SerializeField]
		private Text txtName;
		[SerializeField]
		private Text txtTheme;
		[SerializeField]
		private Text txtDesc;

		private UnitIconUI unitIcon;

		/// <summary>
		/// A bare item ID means a count of 1 and the NAME style, so no count appears in the name.
		/// </summary>
		public void Apply(int itemTID)
		{
			ItemUnitEx unit = new ItemUnitEx(itemTID, 1);
			Apply(unit, NameType.NAME);
		}

		/// <summary>
		/// Giving a count switches the default style to NAMExCOUNT.
		/// </summary>
		public void Apply(int itemTID, long itemCount)
		{
			ItemUnitEx unit = new ItemUnitEx(itemTID, itemCount);
			Apply(unit, NameType.NAMExCOUNT);
		}

		public void Apply(int itemTID, long itemCount, NameType nameType)
		{
			ItemUnitEx unit = new ItemUnitEx(itemTID, itemCount);
			Apply(unit, nameType);
		}

		/// <summary>
		/// With no item or no item data this returns before touching any widget, so the previous
		/// content stays on screen. The theme is always cleared to an empty string here.
		/// </summary>
		public void Apply(ItemUnitEx itemUnit, NameType nameType)
		{
			if (itemUnit == null || itemUnit.itemData == null)
				return;
			SetItemIcon(itemUnit.itemData.itemIcon);
			SetItemName(itemUnit.itemData, itemUnit.itemCount, nameType);
			SetItemTheme("");
			SetItemDesc(itemUnit.itemData.itemDesc);
		}

		public void Apply(MoneyType moneyType)
		{
			Apply(moneyType, 1, NameType.NAME);
		}

		/// <summary>
		/// The MONEY style puts the amount before the name.
		/// </summary>
		public void Apply(MoneyType moneyType, long moneyValue)
		{
			Apply(moneyType, moneyValue, NameType.MONEY);
		}

		public void Apply(MoneyType moneyType, long moneyValue, NameType nameType)
		{
			// A MoneyType missing from the switch leaves itemTID at 0, and that value is passed on
			// unchanged.
			int itemTID = 0;
			switch (moneyType)
			{
				case MoneyType.Gold: itemTID = ItemTBL.goldTID; break;
				case MoneyType.Cash: itemTID = ItemTBL.cashTID; break;
				case MoneyType.Mileage: itemTID = ItemTBL.mileageTID; break;
				case MoneyType.MyClubTP: itemTID = ItemTBL.myClubTPTID; break;
				case MoneyType.MyClubSP: itemTID = ItemTBL.myClubSPTID; break;
				case MoneyType.MyClubTeamSP: itemTID = ItemTBL.myClubTeamSPTID; break;
			}
			ItemUnitEx unit = new ItemUnitEx(itemTID, moneyValue);
			Apply(unit, nameType);
		}

		/// <summary>
		/// The custom name and description overwrite what Apply(itemTID) just wrote, so they must
		/// come after it.
		/// </summary>
		public void Apply(int itemTID, string name, string desc)
		{
			Apply(itemTID);
			SetItemName(name);
			SetItemDesc(desc);
		}

		/// <summary>
		/// Only the icon and the name change here, and the theme and description keep their earlier
		/// text.
		/// </summary>
		public void SetEmpty(string name = null)
		{
			UIUtil.SetActive(unitIcon, false);
			UIUtil.SetText(txtName, name);
		}

		/// <summary>
		/// The icon is created only while unitIcon is still null. Later calls reuse it and just
		/// swap the sprite.
		/// </summary>
		public void SetItemIcon(string itemIconName)
		{
			if (unitIcon == null)
				unitIcon = Items.Utility.CreateItemIcon(prefabItemIcon, goIconRoot);
			if (unitIcon != null)
			{
				Sprite icon = Manage.Utility.GetItemIcon(itemIconName);
				UIUtil.SetActive(unitIcon, true);
				unitIcon.Apply(icon, false);
			}
		}

		/// <summary>
		/// The count string is computed before the switch, even for styles that don't use it. A
		/// NameType not handled below leaves name null, and that null is still passed to SetText.
		/// </summary>
		public void SetItemName(ItemData itemData, long itemCount, NameType nameType)
		{
			if (txtName == null)
				return;

			string name = null;
			string count = Items.Utility.GetItemCountByEffectType(itemData.TID, itemCount);

			switch (nameType)
			{
				case NameType.NAME:
					name = itemData.itemName;
					break;

				case NameType.COUNT:
					name = Manage.Utility.GetNumberString(itemCount);
					break;

				case NameType.xCOUNT:
					name = count;
					break;

				case NameType.NAMExCOUNT:
					name = string.Format("{0} {1}", itemData.itemName, count);
					break;

				// The {1:n0} format adds group separators to the raw count, so 1500 becomes
				// "1,500" under a culture that uses commas.
				case NameType.NAMEXCOUNTITARICFORCED:
					name = string.Format("{0} <i><size=22>x {1:n0}</size></i>", itemData.itemName, itemCount);
					break;

				case NameType.MONEY:
					name = string.Format("{0} {1}", Manage.Utility.GetNumberString(itemCount), itemData.itemName);
					break;

				case NameType.NAMELINEXCOUNT:
					// The newline puts the count on a second line below the name.
					name = string.Format("{0}\nX{1}", itemData.itemName, Manage.Utility.GetNumberString(itemCount));
					break;
			}

			UIUtil.SetText(txtName, name);
		}

		public void SetItemName(string name)
		{
			UIUtil.SetText(txtName, name);
		}

		public void SetItemTheme(string itemTheme)
		{
			if (txtTheme == null)
				return;
			UIUtil.SetText(txtTheme, itemTheme);
		}

		public void SetItemDesc(string itemDesc)
		{
			if (txtDesc == null)
				return;
			UIUtil.SetText(txtDesc, itemDesc);
		}

		/// <summary>
		/// This reorders the icon among its siblings, so it needs SetItemIcon to have created the
		/// icon first.
		/// </summary>
		public void SetPrefabPosition(bool isFirst)
		{
			if (isFirst)
				unitIcon.transform.SetAsFirstSibling();
			else
				unitIcon.transform.SetAsLastSibling();
		}

		/// <summary>
		/// Selects the format that SetItemName builds for the name line.
		/// </summary>
		public enum NameType
		{
			NAME,                   // ex) 골드
			COUNT,                  // ex) xxx개
			xCOUNT,                 // ex) x123
			NAMExCOUNT,             // ex) 골드 xxx개
			NAMEXCOUNTITARICFORCED, // ex) 골드 x 500
			MONEY,                  // ex) 500 골드
			NAMELINEXCOUNT
		}
	}
}
