using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The inventory tab: the items of the chosen storage tab, one selected item shown in detail, and
/// its use handed to onUseItem.
/// </summary>
public class InvenBoxUI : UIBase
{
	[SerializeField] private Text text_Items = null;
	[SerializeField] private InvenBoxItemUI itemUI = null;

	public System.Action<ItemBase> onUseItem;

	private MailInvenBox.SetInfo setInfo = null;
	private List<ItemBase> items = new List<ItemBase>();

	public override void Init()
	{
		base.Init();
		if (null != itemUI) itemUI.Init();
	}

	public void Apply(MailInvenBox.SetInfo setInfo)
	{
		this.setInfo = setInfo;
		Refresh();
	}

	public void Refresh()
	{
		if (null == setInfo) return;

		List<ItemBase> found = Singleton<ItemManager>.Inst.GetItems(setInfo.curFilterTab, ItemEffectType.None, setInfo.curFilterType);
		items = null == found ? new List<ItemBase>() : new List<ItemBase>(found);
		// The selection is kept while the item is still there (used up, it is gone).
		if (null != setInfo.curItemBase && false == items.Contains(setInfo.curItemBase))
		{
			setInfo.curItemBase = null;
		}

		var sb = new System.Text.StringBuilder();
		for (int i = 0; i < items.Count; ++i)
		{
			sb.AppendLine(string.Format("{0}. {1} {2}", i, items[i].itemData.itemName, Items.Utility.GetItemCountByEffectType(items[i])));
		}
		UIUtil.SetText(text_Items, sb.ToString());

		if (null != itemUI) itemUI.Apply(setInfo.curItemBase);
	}

	public void OnSelectTab(int invenTab)
	{
		setInfo.curInvenTab = (MailInvenBox.InvenTab)invenTab;
		setInfo.curItemBase = null;
		Refresh();
	}

	public void OnSelectItem(int index)
	{
		if (index < 0 || index >= items.Count) return;
		setInfo.curItemBase = items[index];
		Refresh();
	}

	public void OnClickUse()
	{
		if (null == setInfo || null == setInfo.curItemBase || null == onUseItem) return;
		onUseItem(setInfo.curItemBase);
	}
}
