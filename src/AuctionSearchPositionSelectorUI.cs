using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The auction search's position checks: "all", "pitchers" and "batters" check their positions
/// with them, and each of them is checked while all of its positions are.
/// </summary>
public class AuctionSearchPositionSelectorUI : UIBase
{
	[SerializeField]
	private AuctionSearchPositionItemUI[] items = null;

	public Action onRefreshSearchButton = null;

	/// <summary>The checked positions (PlayerPosition values).</summary>
	public List<int> GetSelectedPosition
	{
		get
		{
			List<int> list = new List<int>();
			foreach (AuctionSearchPositionItemUI item in Items())
				if (item.KeyType == AuctionSearchPositionItemUI.SearchKeyType.Position && item.IsChecked)
					list.Add((int)item.Position);
			return list;
		}
	}

	public void Apply(bool isChecked)
	{
		foreach (AuctionSearchPositionItemUI item in Items())
		{
			item.onCheck = OnCheck;
			item.Apply(isChecked);
		}
	}

	AuctionSearchPositionItemUI[] Items()
	{
		return items ?? new AuctionSearchPositionItemUI[0];
	}

	static bool Covers(AuctionSearchPositionItemUI.SearchKeyType key, AuctionSearchPositionItemUI item)
	{
		switch (key)
		{
			case AuctionSearchPositionItemUI.SearchKeyType.All: return true;
			case AuctionSearchPositionItemUI.SearchKeyType.Pitcher: return item.GetPositionType == AuctionSearchPositionItemUI.PositionType.Pitcher;
			case AuctionSearchPositionItemUI.SearchKeyType.Batter: return item.GetPositionType == AuctionSearchPositionItemUI.PositionType.Batter;
		}
		return false;
	}

	void OnCheck(AuctionSearchPositionItemUI checkedItem)
	{
		AuctionSearchPositionItemUI[] all = Items();
		// A group key checks or unchecks its positions.
		if (checkedItem.KeyType != AuctionSearchPositionItemUI.SearchKeyType.Position)
			foreach (AuctionSearchPositionItemUI item in all)
				if (item.KeyType == AuctionSearchPositionItemUI.SearchKeyType.Position && Covers(checkedItem.KeyType, item))
					item.Check(checkedItem.IsChecked);

		// Each group key is checked while all of its positions are.
		foreach (AuctionSearchPositionItemUI key in all)
		{
			if (key.KeyType == AuctionSearchPositionItemUI.SearchKeyType.Position)
				continue;
			bool allChecked = true;
			foreach (AuctionSearchPositionItemUI item in all)
				if (item.KeyType == AuctionSearchPositionItemUI.SearchKeyType.Position && Covers(key.KeyType, item) && !item.IsChecked)
					allChecked = false;
			key.Check(allChecked);
		}

		if (null != onRefreshSearchButton)
			onRefreshSearchButton();
	}
}
