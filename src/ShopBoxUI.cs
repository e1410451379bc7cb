using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The shop: Open asks the server for the kind's goods, the answer activates the box, which shows
/// the category tabs and the goods of the selected tab, each line with its tag. A goods click asks for its details.
/// </summary>
public class ShopBoxUI : UIBase
{
	[SerializeField] private ShopSubTabUI subTabUI = null;
	[SerializeField] private Text text_Goods = null;
	[SerializeField] private GameObject go_TagPrefab = null;	// a goods' tag (ShopTagUI)
	[SerializeField] private GameObject go_TagLayout = null;	// the goods lines' tags, in their order

	private GameObjectPool tagPool;

	private static ShopBox.SetInfo setInfo = new ShopBox.SetInfo();
	private List<GoodsData> goods = new List<GoodsData>();

	public static ShopBox.SetInfo GetSetInfo() { return setInfo; }

	/// <summary>
	/// A null setInfo reopens the shop where it was last.
	/// </summary>
	public static void Open(ShopBox.SetInfo info)
	{
		if (info != null) setInfo = info;
		// Kind 0 is read as kind 1, as the tabs do.
		if (setInfo.kindTID == 0) setInfo.kindTID = 1;
		Singleton<DataGlobalProtocol>.Inst.OnSend_R_SHOP_LIST(setInfo.kindTID);
	}

	public static ShopBoxUI Active()
	{
		ShopBoxUI ui = MainUI.ActiveUI<ShopBoxUI>(UI.ShopBoxUI, new UIResc("Common", "Shop/ShopBoxUI"), 900, true);
		if (null != ui) ui.Apply();
		return ui;
	}

	public void Apply()
	{
		if (null == subTabUI)
		{
			OnSelectSubTab(setInfo.categoryTID);
			return;
		}
		subTabUI.onSelectSubTab = OnSelectSubTab;
		subTabUI.Apply(setInfo.kindTID, setInfo.categoryTID);
	}

	// The tab's goods in their order number; the text lists them one a line.
	private void OnSelectSubTab(int categoryTID)
	{
		setInfo.categoryTID = categoryTID;
		goods.Clear();
		List<GoodsData> all = Singleton<ShopManager>.Inst.GetGoodsList(setInfo.kindTID);
		if (null != all)
		{
			goods.AddRange(all.FindAll(g => g.subCategory == categoryTID));
			goods.Sort((l, r) => l.orderNo.CompareTo(r.orderNo));
		}

		if (null == tagPool) tagPool = GameObjectPool.MakeComponent(gameObject, go_TagPrefab, 4, 1);
		tagPool.Remove(go_TagLayout);
		var sb = new System.Text.StringBuilder();
		for (int i = 0; i < goods.Count; ++i)
		{
			sb.AppendLine(string.Format("{0}. {1}", i, goods[i].goodsTitle));
			ShopTagUI tag = tagPool.AddChild<ShopTagUI>(go_TagLayout);
			if (null != tag) tag.Apply(goods[i].eventTags.Count > 0 ? goods[i].eventTags[0] : 0);
		}
		UIUtil.SetText(text_Goods, sb.ToString());
	}

	public void OnClickGoods(int index)
	{
		if (index < 0 || index >= goods.Count) return;
		Singleton<DataGlobalProtocol>.Inst.OnSend_R_SHOP_ELEMENT(goods[index].shopUID);
	}

	public void OnClickClose()
	{
		MainUI.InactiveUI<ShopBoxUI>(UI.ShopBoxUI);
	}

	/// <summary>Back closes the goods' detail first, then the shop.</summary>
	public override bool Shuts()
	{
		if (MainUI.IsActiveUI(UI.ShopDetailBoxUI))
			ShopDetailBoxUI.Close();
		else
			OnClickClose();
		return true;
	}
}
