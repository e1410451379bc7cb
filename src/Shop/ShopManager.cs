/*
 * Shop goods are held in memory, grouped by an integer category. Each GoodsData record carries its
 * own list of Shop.BuyOption entries with count, prices and bonus item. ShopManager keys one list
 * per category, hands those lists out for reading, and passes buy requests to DataGlobalProtocol.
 */
using System.Collections.Generic;

namespace Shop
{
    /// <summary>
    /// Optional shop merchandise data
    /// </summary>
    public class BuyOption
    {
        public int itemTID;
        public int itemCount;
        public int priceOriginal;
        public int priceDiscount;
        public ItemUnitEx bonusItem;
    }
}  // namespace Shop

/// <summary>
///  merchandise specification data class
/// </summary>
public class GoodsData
{
    public int shopUID;
    public int itemTID;
    public ShopElementType elementType;
    public int subCategory;
    public MoneyType moneyType;
    public string goodsTitle;
    public string goodsDescript;
    public List<Shop.BuyOption> buyOptions;
    public int orderNo;
    public List<int> eventTags;
    public int backColorTID;
    public string backBGName;

    public GoodsData()
    {
        // Both lists start empty, so callers can add options and tags without null checks.
        buyOptions = new List<Shop.BuyOption>();
        eventTags = new List<int>();
    }
}
/// <summary>
///  manager
/// </summary>
public class ShopManager : Singleton<ShopManager>
{
    public ShopManager()
    {
        goodsList = new Dictionary<int, List<GoodsData>>();
    }

    public Dictionary<int, List<GoodsData>> goodsList { get; private set; }

    public void AddGoods(int category, GoodsData goods)
    {
        List<GoodsData> data = null;

        // The first goods added for a category create that category's list; later goods append to
        // it, keeping insertion order.
        if (goodsList.TryGetValue(category, out data))
        {
            data.Add(goods);
        }
        else
        {
            data = new List<GoodsData>();
            data.Add(goods);

            goodsList.Add(category, data);
        }
    }

    public void ClearGoods()
    {
        goodsList.Clear();
    }

    public void ClearGoods(int mainCategory)
    {
        List<GoodsData> data = null;

        if (goodsList.TryGetValue(mainCategory, out data))
        {
            // The key stays with an empty list, so GetGoodsList afterwards returns that empty list
            // rather than null.
            data.Clear();
        }
    }

    public List<GoodsData> GetGoodsList(int mainCategory)
    {
        List<GoodsData> data = null;

        if (goodsList.TryGetValue(mainCategory, out data))
        {
            // This is the stored list itself, so changes made by the caller show up in the
            // manager.
            return data;
        }
        return null;
    }

    public void OnBuyProcess(int shopUID, int index)
    {
        // Both values go unchanged to DataGlobalProtocol; the local goods lists are not touched
        // here.
        Singleton<DataGlobalProtocol>.Inst.OnSend_R_SHOP_BUY(shopUID, index);
    }
}
