/*
 * A tab on the season series result screen. It stores its index and shows its name from either a
 * string id or plain text. It switches its highlight colour through the ColorSetter and reports
 * its index to onSelectTab when clicked.
 */
using UnityEngine;
using System;
using MyClub;
using UnityEngine.UI;

public class SeasonSeriesResultTabItemUI : UIBase
{
	[SerializeField]
	private ColorSetter					cs_Select					= null;

	[SerializeField]
	private Text						text_Name					= null;

	public Action<int> onSelectTab { get; set; }
	public int index { get; private set; }

	public void Apply(int index, int nameID)
	{
		this.index = index;
		UIUtil.SetText(text_Name, nameID);
	}

	public void Apply(int index, string name)
	{
		this.index = index;
		UIUtil.SetText(text_Name, name);
	}

	public void SetValue(bool bOn)
	{
		if( null == cs_Select )
			return;

		// true maps to the On colour state and false to Off.
		cs_Select.SetColor(!bOn ? ColorSetter.State.Off : ColorSetter.State.On);
	}

	public void OnClickItem()
	{
		if(null != onSelectTab)
			onSelectTab(index);
	}
}
