/*
 * Tints a page indicator with a team group's colour and keeps a Toggle for selection. A team ID is
 * looked up to find its group, then the group overload writes the team colour into the Custom0
 * colour unit and switches the setter to that state.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Unit
{
	public class UnitPaginationUI : UIBase
	{
		[SerializeField]
		private ColorSetter colorSetter;
		[SerializeField]
		private Toggle toggle;

		public void Apply(int teamTID)
		{
			TeamListData teamData = TeamListTBL.GetData(teamTID);
			if (teamData == null)
				return;
			// Casting to byte keeps only group IDs from 0 to 255 unchanged.
			Apply((byte)teamData.teamGroupTID);
		}

		public void Apply(byte teamGroupTID)
		{
			TeamGroupData teamGroup = TeamGroupTBL.GetData(teamGroupTID);
			if (teamGroup == null)
				return;
			if (colorSetter != null)
			{
				// The Custom0 unit is recoloured before switching to that state, so the switch
				// shows the new colour.
				ColorSetter.ColorUnit unit = colorSetter.FindUnit(ColorSetter.State.Custom0);
				Color teamColor = Manage.Utility.GetTeamColor(teamGroupTID);
				if (unit != null)
					unit.SetColor(teamColor);

				colorSetter.SetColor(ColorSetter.State.Custom0);
			}
		}

		public void SetSelect(bool bSelect)
		{
			if (null != toggle)
			{
				toggle.isOn = bSelect;
			}
		}

		public void SetToggleSelect(bool bSelect)
		{
			if (toggle != null && null != colorSetter)
			{
				colorSetter.SetColor(toggle.isOn ? ColorSetter.State.NokmalPage : ColorSetter.State.Custom0);
			}
		}
	} // end class UnitPaginationUI
} // end namespace Unit
