/*
 * One row of the club-creation player list. Apply stores the player, fills portrait, team, kind
 * and lineup text, stripes the background by row index, and joins the toggle to the list's group.
 * Selecting the row reports its player through onClickSlot.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Unit;

public class MyClubCreatePlayerListItemUI : UIBase
{
    [SerializeField]
	Text text_Lineup = null;
	[SerializeField]
	Text text_Kind = null;
	[SerializeField]
	Text text_Team = null;
	[SerializeField]
	UnitPlayerUI uiPlayer = null;
	[SerializeField]
	Toggle toggle = null;

    [SerializeField]
    private ColorSetter colorSetter_Bg = null;

	PlayerBase pBase = null;

	public Action<PlayerBase> onClickSlot = null;

    /// <summary>
    /// idx sets the alternating row color; pBase may be null, in which case SetPlayer, SetLineup
    /// and SetToggle skip the fields that read it.
    /// </summary>
    public void Apply(int idx, PlayerBase pBase, ToggleGroup toggleGroup)
    {
		this.pBase = pBase;

		SetPlayer();
		SetLineup();
		SetColorBg(idx);
		SetToggle(pBase, toggleGroup);
	}

	void SetPlayer()
    {
		if (pBase == null)
			return;

		if (null != uiPlayer)
			uiPlayer.Apply(pBase);

		UIUtil.SetText(text_Team, Manage.Utility.GetTeamName(pBase.teamGroupTID));

        PlayerDefineKindData kindData = PlayerDefineKindTBL.GetData(pBase.cardKindTID);
        if (kindData != null)
			UIUtil.SetText(text_Kind, kindData.name);
	}

	void SetLineup()
    {
		if (pBase == null)
			return;

		// Pitchers show a pitcher position name for their slot. Batters in slots 0 to 8 show their
		// batting order through string 930493, so slot 0 shows 1; batters in later slots show
		// their field position.
		if (pBase.isPitcher)
			UIUtil.SetText(text_Lineup, Manage.Utility.GetLineupPositionPitcherName(pBase.slotIndex));
		else if (pBase.slotIndex < 9)
			UIUtil.SetText(text_Lineup, Manage.Utility.GetStringFormat(930493, pBase.slotIndex + 1));
		else
			UIUtil.SetText(text_Lineup, Manage.Utility.GetPositionName(pBase.position));
	}

	void SetToggle(PlayerBase pBase, ToggleGroup toggleGroup)
	{
		if (null != toggle)
		{
            if (null != pBase)
                UIUtil.SetToggleName(toggle, !pBase.isPitcher ? Manage.Utility.GetString(900063) : Manage.Utility.GetString(900038));
			// Every row starts unselected and joins the shared group, so selection within the list
			// is handled by that group.
			toggle.isOn = false;
			toggle.group = toggleGroup;
		}
	}

	void SetColorBg(int idx)
    {
		if (null != colorSetter_Bg)
		{
            // Even rows get Custom0 and odd rows Custom1, so row 3 gets Custom1.
            if(0 == (idx % 2))
            {
                colorSetter_Bg.SetColor(ColorSetter.State.Custom0);
            }
            else
            {
                colorSetter_Bg.SetColor(ColorSetter.State.Custom1);
            }
		}
	}

    public void OnClickSlot(Boolean isOn)
    {
        // A false value from the toggle is ignored. Only turning the row on reports the player,
        // and that player may be null.
        if (isOn)
        {
            if(null != toggle)
                toggle.isOn = true;

            if (null != onClickSlot)
                onClickSlot.Invoke(pBase);
        }
    }
}
