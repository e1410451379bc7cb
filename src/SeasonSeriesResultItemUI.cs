/*
 * A result row whose setters each fill one part independently: titles, count, result text and
 * colour, team logo, reward item and colour, and card. Clicks are forwarded through onItemClicked.
 */
using UnityEngine;
using UnityEngine.UI;
using Unit;
using System;
using Manage;

public class SeasonSeriesResultItemUI : UIBase
{	
	[SerializeField]
	private UnitStringUI unit_Strings = null;
	[SerializeField]
	private UnitItemUI unit_Item = null;
	[SerializeField]
	private UnitCardUI unit_Card = null;

	[SerializeField]
	private Text text_Title = null;
	[SerializeField]
	private Text text_SubTitle = null;
	[SerializeField]
	private Text text_Count = null;
	[SerializeField]
	private Text text_Result = null;

	[SerializeField]
	private RawImage rawImage_TeamLogo = null;

	[SerializeField]
	private ColorSetter cs_Button = null;
	[SerializeField]
	private ColorSetter cs_Reward = null;
	[SerializeField]
	private ColorSetter cs_Result = null;

	/// <summary>
	/// Assigned from code rather than the inspector. While it is null, OnClickItem does nothing.
	/// </summary>
	[HideInInspector]
	public Action onItemClicked = null;

	// ----------------------------------------------

	public override void Init()
	{
		base.Init();

		UnitStringUI.Set(unit_Strings, 0, 932076);
		UnitStringUI.Set(unit_Strings, 1, 932105);
	}

	public void SetText(string title, string subTitle)
	{
		UIUtil.SetText(text_Title, title);
		UIUtil.SetText(text_SubTitle, subTitle);
	}

	public void SetCount(string count)
	{
		UIUtil.SetText(text_Count, count);
	}

	public void SetResult(string result, ColorSetter.State colorState = ColorSetter.State.Normal)
	{
		// The result text is hidden when it is null or empty, but its colour state is still
		// applied.
		UIUtil.SetActive(text_Result, (string.IsNullOrEmpty(result)) ? false : true);
		UIUtil.SetText(text_Result, result);

		if (null != cs_Result)
		{
			cs_Result.SetColor(colorState);
		}
	}

	public void SetTeam(int teamTID)
	{
		if (null == rawImage_TeamLogo) { return; }

		var teamData = TeamListTBL.GetData(teamTID);
		// An unknown team ID, or a missing texture below, leaves the previous logo in place.
		if (null == teamData) { return; }

		var texture = Utility.GetTextureTeamMark700(teamData.teamResourceData.emblem_700);
		if (null != texture) 
		{
			UIUtil.SetRawImage(rawImage_TeamLogo, texture);
		}
	}

	/// <summary>
	/// rewardItem is dereferenced whenever unit_Item is assigned, so it must not be null in that
	/// case.
	/// </summary>
	public void SetReward(ItemUnit rewardItem, ColorSetter.State state = ColorSetter.State.Normal)
	{
		if (null != unit_Item)
		{
			unit_Item.Apply(rewardItem.itemTID, rewardItem.itemCount, UnitItemUI.NameType.COUNT);
		}

		if (null != cs_Reward)
		{
			cs_Reward.SetColor(state);
		}
	}

	public void SetCard(PlayerBase playerBase)
	{
		if (null == unit_Card) { return; }

		unit_Card.Apply(playerBase);
		// The card stops being a raycast target, so it does not catch pointer events itself.
		unit_Card.SetRaycastTarget(false);
	}

	public void OnClickItem()
	{
		if (null == onItemClicked) { return; }
		onItemClicked();
	}
}
