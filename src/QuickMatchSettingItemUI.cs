/*
 * Shows one team in the quick-match settings list and changes its color when its toggle flips.
 * SetItem looks up the team group, displays the team and exposes the team's home ground as
 * StadiumTID.
 */
using UnityEngine;
using Unit;


public class QuickMatchSettingItemUI : UIBase
{
	[SerializeField] UnitTeamUI	unit_Team	= null;
	[SerializeField] ColorSetter		colorSetter	= null;

	public int	StadiumTID { get; private set;}

	void Start()
	{
	}

	void Update()
	{
	}
	
	public void SetItem(int teamGroupTID)
	{
		TeamListData data = TeamListTBL.GetDataByTeamGroupTID(teamGroupTID);
		unit_Team.Apply(TeamUnit.Build(data.teamTID));
		this.StadiumTID = data.teamGround;
	}

	public void OnToggle(bool isOn)
	{
		// Custom0 marks the item as off and Custom1 as on.
		if (isOn == false)
		{
			colorSetter.SetColor(ColorSetter.State.Custom0);
		}
		else 
		{
			colorSetter.SetColor(ColorSetter.State.Custom1);
		}
	}
}
