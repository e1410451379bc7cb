/*
 * Shows a profile's MyClub versus record by switching between a rank group and a default-message
 * group. Apply reads the shared profile state through UserInfoBoxUI.GetSetInfo and counts the
 * record as valid only when a MyClub exists and the current rank is above zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class UserInfoBoxRecordUI : UIBase
{
    [SerializeField]
    private Image image_TopLight;

    [SerializeField]
    private Image image_Icon;
    [SerializeField]
    private Text text_Rank;

    [SerializeField]
    private Text text_Default;

    [SerializeField]
    private GameObject goValidGroup;
    [SerializeField]
    private GameObject goInValidGroup;

    public void Apply(MyClub.VersusInfo info)
    {
        var setInfo = UserInfoBoxUI.GetSetInfo();
        var isValid = setInfo.isMyClubCreate && (0 < info.curRank.rank);

        // Both helpers set both groups; the second call runs last, and both leave the valid group
        // shown exactly when isValid holds.
        Apply_InvalidGroup(!isValid, info);
        Apply_ValidGroup(isValid, info);
    }

    private void Apply_InvalidGroup(bool active, MyClub.VersusInfo info = null)
    {
        UIUtil.SetActive(goValidGroup, !active);
        UIUtil.SetActive(goInValidGroup, active);

        var setInfo = UserInfoBoxUI.GetSetInfo();
        // Chooses among four message strings by whether a MyClub exists and whether the profile is
        // the local user's.
        if (setInfo.isMyClubCreate)
            UIUtil.SetText(text_Default, setInfo.isMine ? 929172 : 929192);
        else
            UIUtil.SetText(text_Default, setInfo.isMine ? 929171 : 929187);
    }

    private void Apply_ValidGroup(bool active, MyClub.VersusInfo info = null)
    {
        UIUtil.SetActive(goValidGroup, active);
        UIUtil.SetActive(goInValidGroup, !active);

        // Runs even for an invalid record, so info must not be null here.
        MyClub.Utility.SetVersusGradeIcon(info, image_Icon);
        UIUtil.SetText(text_Rank, Manage.Utility.GetStringFormat(929167, info.curRank.rank));
    }
}
