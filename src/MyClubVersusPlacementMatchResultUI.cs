/*
 * Result popup after placement matches. Open activates it and Apply sets the frame title and
 * static labels, then shows the icon, name and points of the grade whose range contains the given
 * points for the type. Closing by button, shut or the static Close plays the OK sound and hides
 * it.
 */
using UnityEngine;
using UnityEngine.UI;


using Manage;
using Unit;

public class MyClubVersusPlacementMatchResultUI : UIBase
{
    [SerializeField] private PopupFrameUI uiFrame   = null;
    [SerializeField] private UnitStringUI uiString  = null;
    [SerializeField] private Image img_Grade        = null;
    [SerializeField] private Text txt_Grade         = null;
    [SerializeField] private Text txt_Point         = null;

    public static MyClubVersusPlacementMatchResultUI Open(MyClub.VersusType type, int point, int rank)
    {
        MyClubVersusPlacementMatchResultUI ui = MainUI.ActiveUI<MyClubVersusPlacementMatchResultUI>(UI.MyClubVersusPlacementMatchResultUI, new UIResc("MyClub", "Contents/MyClubVersus", "MyClubVersusPlacementMatchResultUI"), 920, true);
        if (null != ui)
        {
            ui.Apply(type, point, rank);
        }

        return ui;
    }

    public static void Close()
    {
        MyClubVersusPlacementMatchResultUI ui = MainUI.GetUI<MyClubVersusPlacementMatchResultUI>(UI.MyClubVersusPlacementMatchResultUI);
        if(null != ui)
        {
            ui.Closed();
        }
    }

    public void Apply(MyClub.VersusType type, int point, int rank)
    {
        // The frame is optional; without one the title is not set.
        if (null != uiFrame)
        {
            uiFrame.Init();
            uiFrame.SetTitle(930326);
        }

        SetString();

        // The grade is chosen by the point total for this type; with no matching row the grade
        // image, name and point text keep their previous content.
        MyClubVersusGradePointData data = MyClubVersusGradePointTBL.GetDataByPoint((int)type, point);
        if(data!=null)
        {
            UIUtil.SetImage(this.img_Grade, MyClub.Utility.GetMyClubAtlas(), data.icon);
            UIUtil.SetText(this.txt_Grade, Manage.Utility.GetString(data.stringID));
            // The raw point value is put into the same format string the info screen uses, without
            // money-style formatting.
            UIUtil.SetText(this.txt_Point, string.Format(Manage.Utility.GetString(930264), point));
        }
    }

    void SetString()
    {
        UnitStringUI.Set(uiString, 0, 930370);
        UnitStringUI.Set(uiString, 1, 930366);
        UnitStringUI.Set(uiString, 2, 930367);
    }

    public override void Clear()
    {
        base.Clear();
    }

    /// <summary>
    /// Closes and returns true.
    /// </summary>
    public override bool Shuts()
    {
        Closed();
        return true;
    }

    public void Closed()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
        SetActive(false);
    }

    public void OnClickApply()
    {
        Closed();
    }
}
