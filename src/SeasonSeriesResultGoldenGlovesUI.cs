/*
 * Sets the Golden Glove page title and button strings, then has each serialized item fill itself,
 * each one picking its position from its own awardType.
 */
using UnityEngine;
using Unit;

public class SeasonSeriesResultGoldenGlovesUI : UIBase
{
	[SerializeField]
	private UnitStringUI unit_Strings = null;

	[SerializeField]
	private SeasonSeriesResultGGItemUI[] uiItems = null;

	// ----------------------------------------------------

	public override void Init()
	{
		base.Init();
	}

	public void Apply()
	{
		UnitStringUI.Set(unit_Strings, 0, 932054);
		UnitStringUI.Set(unit_Strings, 1, 900508);

		if (null == uiItems) { return; }

		foreach (var item in uiItems)
		{
			item.Apply();
		}
	}
}
