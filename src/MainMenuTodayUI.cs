/*
 * Ties a looping scroll of today-info items to a row of pagination markers. Apply sizes the scroll
 * to the itemTodayInfos count, and each item change the scroll reports selects the marker at that
 * index.
 */
using UnityEngine;

public class MainMenuTodayUI : UIBase
{
	[SerializeField]
    private Unit.UnitLoopScrollUI unitLoopScroll = null;
	[SerializeField]
	GameObject[] itemTodayInfos = null;
	[SerializeField]
	Unit.UnitPaginationUI[] itemPaginations = null;
	
	int curIndex;

	public override void Init()
	{
		base.Init();

		if (null != unitLoopScroll)
		{
            unitLoopScroll.onChangingItem.RemoveAllListeners();
            unitLoopScroll.onChangingItem.AddListener(OnChangeItem);
		}

		// Starting at -1 makes sure the first reported index always updates the markers.
		curIndex = -1;
	}

	public void Apply()
	{
		if (null != unitLoopScroll)
        {
            unitLoopScroll.Apply(itemTodayInfos.Length);
        }
    }

	void OnChangeItem(int index)
	{
		if (curIndex == index)
			return;

		curIndex = index;
		for (int i = 0; i < itemPaginations.Length; ++i)
			itemPaginations[i].SetSelect(i == index);
	}
}
