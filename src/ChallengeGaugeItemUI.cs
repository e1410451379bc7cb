/*
 * Shows one marker on a challenge gauge: a reward item, a point label and a dot that is either
 * active or inactive.
 */
using Gong.UI;
using UnityEngine;
using UnityEngine.UI;
using Unit;

public class ChallengeGaugeItemUI : UIBase
{
	[SerializeField] private UnitItemUI itemUI = null;
	[SerializeField] private UISprite   sprite_Dot_Active = null;
	[SerializeField] private UISprite   sprite_Dot_InActive = null;
	[SerializeField] private UILabel    label_PointText = null;

	private UnitIconUI iconUI = null;


	/// <summary>
	/// Shows the item with its count through the xCOUNT name style. The overload below shows a free
	/// description instead of a count.
	/// </summary>
	public void SetItem(int itemTID, int itemCount)
	{
		if(null != itemUI)
		{
			itemUI.Apply(itemTID, itemCount, UnitItemUI.NameType.xCOUNT);
		}
	}

	public void SetItem(int itemTID, string desc)
	{
		if (null != itemUI)
		{
			itemUI.Apply(itemTID, desc, string.Empty);
		}
	}

	/// <summary>
	/// Exactly one of the two dot sprites is shown at a time.
	/// </summary>
	public void SetDotState(bool active)
	{
		UIUtil.SetActive(sprite_Dot_Active, active);
		UIUtil.SetActive(sprite_Dot_InActive, !active);
	}

	public void SetPointText(string text)
	{
		UIUtil.SetText(label_PointText, text);
	}
}
