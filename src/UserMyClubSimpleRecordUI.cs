/*
 * Fills the MyClub record page with two rank cells, action and highlight, from the versus data of
 * the given info.
 */
using UnityEngine;

public class UserMyClubSimpleRecordUI : UserSimpleRecordPageUI
{
    [SerializeField]
    private UserSimpleRecordMultiItemUI action;
    [SerializeField]
    private UserSimpleRecordMultiItemUI highlight;

    public override void Initialize(int id)
    {
        base.Init();
        action.Init();
        highlight.Init();
    }

    public override void Apply(UserInfoBoxUI.SetInfo setInfo)
    {
        // The label text depends on whether the info belongs to the viewer.
        action.Apply(
            setInfo.versus.action.curRank.name,
            Manage.Utility.GetStringFormat(929118, setInfo.versus.action.curRank.rank),
            Manage.Utility.GetString(setInfo.isMine ? 929203 : 929192),
            MyClub.Utility.GetVersusGradeIcon(setInfo.versus.action),
            13);
        // The cell is on only for a positive rank; a rank of 0 or below turns it off.
        action.SetState(0 < setInfo.versus.action.curRank.rank);
        highlight.Apply(
            setInfo.versus.highlight.curRank.name,
            Manage.Utility.GetStringFormat(929118, setInfo.versus.highlight.curRank.rank),
            Manage.Utility.GetString(setInfo.isMine ? 929203 : 929192),
            MyClub.Utility.GetVersusGradeIcon(setInfo.versus.highlight),
            22);
        highlight.SetState(0 < setInfo.versus.highlight.curRank.rank);
    }
}
