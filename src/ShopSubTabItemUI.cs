using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One category tab of the shop: shows the category's name, is highlighted when selected, and a
/// click reports its categoryTID.
/// </summary>
public class ShopSubTabItemUI : UIBase
{
	[SerializeField] private Text text_Name = null;
	[SerializeField] private GameObject go_Select = null;

	public int categoryTID { get; private set; }
	public System.Action<int> onSelectTab;

	public void Apply(ShopCategoryData data)
	{
		categoryTID = data.TID;
		UIUtil.SetText(text_Name, data.name);
	}

	public void SetSelect(bool select)
	{
		UIUtil.SetActive(go_Select, select);
	}

	public void OnClickTab()
	{
		if (null != onSelectTab) onSelectTab(categoryTID);
	}
}
