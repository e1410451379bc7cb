using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The auction boxes' price keypad: digit keys append to the price, delete drops the last digit,
/// clear empties it; the price stays within the box's highest price, and every change is reported.
/// </summary>
public class AuctionKeypadUI : UIBase
{
	[SerializeField]
	private Button[] button_Numbers = null;		// 0 to 9

	[SerializeField]
	private Button button_Delete = null;

	[SerializeField]
	private Button button_Clear = null;

	private Action<long> onRefresh = null;
	private long price;
	private long maxPrice;

	public override void Init()
	{
		base.Init();
		if (null != button_Numbers)
		{
			for (int i = 0; i < button_Numbers.Length; i++)
			{
				int number = i;
				UIUtil.SetButtonAction(button_Numbers[i], () => OnClickNumber(number));
			}
		}
		UIUtil.SetButtonAction(button_Delete, OnClickDelete);
		UIUtil.SetButtonAction(button_Clear, OnClickClear);
	}

	/// <summary>Starts at price; the keys work only when isEnabled (a buy-out price is fixed).</summary>
	public void Apply(Action<long> onRefresh, long price, long minPrice, long maxPrice, bool isEnabled)
	{
		this.onRefresh = onRefresh;
		this.maxPrice = maxPrice;
		if (null != button_Numbers)
			foreach (Button button in button_Numbers)
				UIUtil.SetButtonEnabled(button, isEnabled);
		UIUtil.SetButtonEnabled(button_Delete, isEnabled);
		UIUtil.SetButtonEnabled(button_Clear, isEnabled);
		SetNumbersAndRefresh(price);
	}

	public void SetNumbersAndRefresh(long value)
	{
		price = (0 < maxPrice && maxPrice < value) ? maxPrice : Math.Max(0, value);
		if (null != onRefresh)
			onRefresh(price);
	}

	public void OnClickNumber(int number)
	{
		SetNumbersAndRefresh(price * 10 + number);
	}

	public void OnClickDelete()
	{
		SetNumbersAndRefresh(price / 10);
	}

	public void OnClickClear()
	{
		SetNumbersAndRefresh(0);
	}
}
