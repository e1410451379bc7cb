/*
 * One grade cell in the matchmaking panel. Apply records the grade TID, shows that grade's name
 * and icon, then colors the cell as the player's own grade when it matches vsInfo.gradeTID.
 * Refresh switches between the active and inactive look.
 */
using UnityEngine;
using UnityEngine.UI;

using Gong.UI;

using Manage;

public class MyClubVersusMatchMakingItemUI : UIBase
{
    [SerializeField] private GameObject go_ActiveGroup              = null;
    [SerializeField] private UILabel    txt_Grade                   = null;
    [SerializeField] private UISprite   img_Grade                   = null;

    /// <summary>
    /// Read by the parent panel to find which cell matches a given grade.
    /// </summary>
    public int gradeTID                                             { get; private set; }

    public void Apply(MyClub.VersusInfo vsInfo, int grade)
    {
        gradeTID = grade;

        MyClubVersusGradePointData data = MyClubVersusGradePointTBL.GetData(gradeTID);
        if (null != data)
        {
            UIUtil.SetText(txt_Grade, data.name);
            MyClub.Utility.SetVersusGradeIcon((int)vsInfo.type, data.kind, img_Grade);
        }

        Refresh(false, vsInfo.gradeTID == gradeTID);
    }

    /// <summary>
    /// The player's own grade keeps the Custom1 label color whether or not the cell is active. The
    /// icon color and the active group follow only the active flag, and inactive cells use Custom0.
    /// </summary>
    public void Refresh(bool active, bool isMyGrade = false)
    {
        if (isMyGrade)
        {
            this.txt_Grade.SetColorOption(ColorUnit.State.Custom1);
        }
        else
        {
            this.txt_Grade.SetColorOption(active ? ColorUnit.State.Normal : ColorUnit.State.Custom0);
        }
        

        img_Grade.SetColorOption(active ? ColorUnit.State.Normal : ColorUnit.State.Custom0);

        UIUtil.SetActive(go_ActiveGroup, active);
    }
}
