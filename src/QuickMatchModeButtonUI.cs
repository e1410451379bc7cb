/*
 * Sets a quick match mode button's background from its menu index and tints its team-colored
 * parts, then switches both color sets between Normal and Press as the pointer goes down and up.
 * Apply must run before the first press so that the team colors are registered.
 */
using UnityEngine;
using UnityEngine.UI;

using Manage.Skin;
using UnityEngine.EventSystems;

public class QuickMatchModeButtonUI : UIBase, IPointerDownHandler, IPointerUpHandler
{
    [SerializeField] Image image_skin = null;
    [SerializeField] ColorSetter teamColorSetter = null;
    [SerializeField] ColorSetter normalColorSetter = null;

    int accountTeamGroupTID { get { return Singleton<QuickMatchManager>.Inst.MyTeamTID; } }

    public override void Init()
    {
        base.Init();
    }
    public override void Clear()
    {
        base.Clear();
    }
    public void Apply(int skinTID, int quickMenuIndex, int TeamTID = 0)
    {
        // Indexes 0 to 2 each pick their own lobby skin; any other index leaves the image as it
        // was.
        switch (quickMenuIndex)
        {
            case 0:
                UIUtil.SetImage(image_skin, Utility.GetResource(SkinType.QuickMatch_Lobby_0));
                break;
            case 1:
                UIUtil.SetImage(image_skin, Utility.GetResource(SkinType.QuickMatch_Lobby_1));
                break;
            case 2:
                UIUtil.SetImage(image_skin, Utility.GetResource(SkinType.QuickMatch_Lobby_2));
                break;
        }


        // With TeamTID left at its default 0, the color comes from the group found for 0; a color
        // ID of 0 falls back to 11.
        int groupTid = Manage.Utility.GetTeamGroupTIDFromTeamTID (TeamTID);
        int colorTid = Manage.Utility.GetTeamColorTID (groupTid);

        if (colorTid == 0)
        {
            colorTid = 11;
        }

        // The Press and Normal units of the team setter both get the same color, so pressing
        // changes only which state is shown, not the team color.
        var colorUnit = teamColorSetter.FindUnits (ColorSetter.State.Press);

        if (null != colorUnit)
        {
            foreach (var iter in colorUnit)
            {
                iter.isRegisterColor = true;
                iter.SetColor(colorTid);
            }
        }
        
        var normColorUnit = teamColorSetter.FindUnits (ColorSetter.State.Normal);

        if (null != normColorUnit)
        {
            foreach (var iter in normColorUnit)
            {
                iter.isRegisterColor = true;
                iter.SetColor(colorTid);
            }
        }

        teamColorSetter.SetColor (ColorSetter.State.Normal);
        normalColorSetter.SetColor(ColorSetter.State.Normal);
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        teamColorSetter.SetColor(ColorSetter.State.Press);
        normalColorSetter.SetColor(ColorSetter.State.Press);
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        teamColorSetter.SetColor(ColorSetter.State.Normal);
        normalColorSetter.SetColor(ColorSetter.State.Normal);
    }
}
