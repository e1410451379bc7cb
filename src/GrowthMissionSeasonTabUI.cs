/*
 * Shows one growth mission season tab. Apply stores the season group, writes its title and paints
 * it unselected. Adjust repaints it as selected when the given group equals the stored one. A
 * click reports the stored group through onClickSeason.
 */
using System;

using UnityEngine;
using UnityEngine.UI;

using Mission;

using Manage;


using Gong;
using Gong.UI;


public class GrowthMissionSeasonTabUI : UIBase 
{
	[SerializeField]
	private UILabel label_Name = null;

	[SerializeField]
	private UISprite sprite_Line = null;

	private MissionGrowGroupData seasonData = null;
	public Action<MissionGrowGroupData> onClickSeason = null;

	public void Apply(MissionGrowGroupData data)
	{
		// A null group hides the tab and leaves the previously stored group in place.
		if(null == data)
		{
			SetActive(false);
			return;	
		}
		
		seasonData = data;

		UIUtil.SetText(label_Name, data.titleID);
		SetColor(false);
	}

	public void Adjust(MissionGrowGroupData data)
	{
		// Compares the given group with the stored one using ==. A match paints both label and
		// line with Custom1; anything else paints them with Custom0.
		SetColor(seasonData == data);
	}

	private void SetColor(bool isSel)
	{
		if(null != label_Name)
		{
			var state = isSel ? ColorUnit.State.Custom1 : ColorUnit.State.Custom0;
			label_Name.SetColorOption(state);
		}

		if(null != sprite_Line)
		{
			var state = isSel ? ColorUnit.State.Custom1 : ColorUnit.State.Custom0;
			sprite_Line.SetColorOption(state);
		}
	}

	public void OnClickSeason()
	{
		if(null != onClickSeason)
		{
			onClickSeason(seasonData);	
		}
	}
}
