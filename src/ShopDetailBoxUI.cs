/*
 * Shows one goods' title, description and numbered buy options from a static DetailInfo. Open
 * replaces that DetailInfo before activating the box, so Apply, OnClickBuy and GetSetInfo read
 * whatever Open last received. A buy click checks its index against the goods' options and passes
 * the goods' shopUID and that index to onBuy. The box stays open after a buy; Close or
 * OnClickClose hides it.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One goods' details with its buy options; a buy button hands the goods' shopUID and the
/// option's index to the DetailInfo's onBuy.
/// </summary>
public class ShopDetailBoxUI : UIBase
{
	[SerializeField] private Text text_Title = null;
	[SerializeField] private Text text_Desc = null;
	[SerializeField] private Text text_Options = null;

	private static ShopBox.DetailInfo setInfo = new ShopBox.DetailInfo();

	public static ShopBox.DetailInfo GetSetInfo() { return setInfo; }

	public static ShopDetailBoxUI Open(ShopBox.DetailInfo info)
	{
		// A null info returns null without opening and leaves the previous details in setInfo.
		if (null == info) return null;
		setInfo = info;
		ShopDetailBoxUI ui = MainUI.ActiveUI<ShopDetailBoxUI>(UI.ShopDetailBoxUI, new UIResc("Common", "Shop/ShopDetailBoxUI"), 910, true);
		if (null != ui) ui.Apply();
		return ui;
	}

	public static void Close()
	{
		MainUI.InactiveUI<ShopDetailBoxUI>(UI.ShopDetailBoxUI);
	}

	public void Apply()
	{
		GoodsData goods = setInfo.goodsData;
		if (null == goods) return;

		UIUtil.SetText(text_Title, goods.goodsTitle);
		UIUtil.SetText(text_Desc, goods.goodsDescript);

		var sb = new System.Text.StringBuilder();
		for (int i = 0; i < goods.buyOptions.Count; ++i)
		{
			Shop.BuyOption option = goods.buyOptions[i];
			// Lines are numbered from 0 to match OnClickBuy's index, e.g. option 0 with itemCount
			// 10 and priceDiscount 300 reads "0. x10 : 300 " followed by the money string of the
			// goods' moneyType.
			sb.AppendLine(string.Format("{0}. x{1} : {2} {3}", i, option.itemCount, option.priceDiscount, Manage.Utility.GetMoneyString(goods.moneyType)));
		}
		UIUtil.SetText(text_Options, sb.ToString());
	}

	public void OnClickBuy(int index)
	{
		GoodsData goods = setInfo.goodsData;
		if (null == goods || index < 0 || index >= goods.buyOptions.Count || null == setInfo.onBuy) return;
		setInfo.onBuy(goods.shopUID, index);
	}

	public void OnClickClose() { Close(); }
}
