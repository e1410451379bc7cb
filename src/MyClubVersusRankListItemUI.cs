/*
 * One row of the grade list showing the grade name, its point range from minPoint to maxPoint and
 * its icon. The background alternates by row index: even rows use Custom0 and odd rows use
 * Custom1, so rows 0, 2, 4 share one color.
 */
using Unit;
using UnityEngine;
using UnityEngine.UI;

using Manage;

public class MyClubVersusRankListItemUI : UIBase
{
    [SerializeField] private ColorSetter colorSetter_Bg = null;
    [SerializeField] private Image image_Icon = null;
    [SerializeField] private Text text_Name = null;
    [SerializeField] private Text text_Point = null;

    public void Apply(int idx, MyClubVersusGradePointData data)
    {
        UIUtil.SetText(this.text_Name, data.name);

        UIUtil.SetText(this.text_Point, Manage.Utility.GetStringFormat(930294, data.minPoint, data.maxPoint));

        UIUtil.SetImage(this.image_Icon, MyClub.Utility.GetMyClubAtlas(), data.icon);
        if (idx % 2 == 0)
        {
            this.colorSetter_Bg.SetColor(ColorSetter.State.Custom0);
        }
        else
        {
            this.colorSetter_Bg.SetColor(ColorSetter.State.Custom1);
        }
    }
}
