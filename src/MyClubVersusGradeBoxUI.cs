/*
 * Opens a grade guide box and fills its fixed grade slots from the grade point rows of the info's
 * versus type. Slot i takes row i. Slots past the row count are hidden, and only the row matching
 * the team's grade shows the mark. Closing plays the cancel sound and hides the box, and Shuts
 * routes through the same close.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 내 클럽 > 대전 > 등급 안내 박스: the grades of a versus type with their point ranges, the
/// team's own grade marked, and the team's win points.
/// </summary>
public class MyClubVersusGradeBoxUI : UIBase
{
    [Serializable]
    public class GradeUI
    {
        public Text text_Name;
        public Text text_Point;
        public Image image_Grade;
        public GameObject go_MyGrade;
    }

    [SerializeField] private GradeUI[] uiGrades = null;
    [SerializeField] private Text text_MyPoint = null;

    public static MyClubVersusGradeBoxUI Open(MyClub.VersusInfo info)
    {
        var ui = MainUI.ActiveUI<MyClubVersusGradeBoxUI>(UI.MyClubVersusGradeBoxUI,
            new UIResc("MyClub", "Contents/MyClubVersus", "MyClubVersusGradeBoxUI"), 920, true, false);
        // With a null info, Apply is skipped, so the box is not filled.
        if (null != ui && null != info)
            ui.Apply(info);
        return ui;
    }

    public void Apply(MyClub.VersusInfo info)
    {
        UIUtil.SetText(text_MyPoint, info.curRank.winPoint.ToString());

        var list = MyClubVersusGradePointTBL.GetDatasByType((int)info.type);
        for (int i = 0; null != uiGrades && i < uiGrades.Length; i++)
        {
            GradeUI grade = uiGrades[i];
            // Example: with five slots and three rows, slots 3 and 4 get null and have their name,
            // points, image and mark hidden.
            MyClubVersusGradePointData data = (null != list && i < list.Count) ? list[i] : null;

            UIUtil.SetActive(grade.text_Name, null != data);
            UIUtil.SetActive(grade.text_Point, null != data);
            UIUtil.SetActive(grade.image_Grade, null != data);
            // The mark goes only on a slot whose row tid equals info.gradeTID; with no match, no
            // slot is marked.
            UIUtil.SetActive(grade.go_MyGrade, null != data && data.tid == info.gradeTID);
            if (null == data)
                continue;

            UIUtil.SetText(grade.text_Name, data.name);
            UIUtil.SetText(grade.text_Point, string.Format("{0} ~ {1}", data.minPoint, data.maxPoint));
            UIUtil.SetImage(grade.image_Grade, MyClub.Utility.GetMyClubAtlas(), data.icon);
        }
    }

    public void OnClickClose()
    {
        AppSound.PlayUISound(UIEffectSound.Cancel, true, 0f, 0f);
        SetActive(false);
    }

    public override bool Shuts()
    {
        // Shuts closes through OnClickClose, so the sound plays here too, and it returns true in
        // every case.
        OnClickClose();
        return true;
    }
}
