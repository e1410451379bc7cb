/*
 * Fills the versus-action reward panel: point and gold rows that each show a number as text with a
 * string ID, plus total rows and a grade icon looked up from the type and exp.
 */
using UnityEngine;
using UnityEngine.UI;

public class MatchRewardVersusActionUI : UIBase
{
    [SerializeField] private MatchRewardItemUI point1UI = null;
    [SerializeField] private MatchRewardItemUI point2UI = null;
    [SerializeField] private MatchRewardItemUI point3UI = null;
    [SerializeField] private MatchRewardItemUI point4UI = null;
    [SerializeField] private MatchRewardItemUI pointTotalUI = null;

    [SerializeField] private MatchRewardItemUI gold1UI = null;
    [SerializeField] private MatchRewardItemUI gold2UI = null;
    [SerializeField] private MatchRewardItemUI goldTotalUI = null;

    [SerializeField] private Image image_Grade = null;


    public void SetReward( int point1, int point2, int point3, int point4, int gold1, int gold2, int extraGold )
    {

        point1UI.SetRewardItem( point1.ToString( "G" ), 920117 );
        point2UI.SetRewardItem( point2.ToString( "G" ), 920123 );
        point3UI.SetRewardItem( point3.ToString( "G" ), 920119 );
        point4UI.SetRewardItem( point4.ToString( "G" ), 920124 );
        // The point total adds only point3 and point4; point1 and point2 are shown but left out of
        // it.
        pointTotalUI.SetRewardItem( (point3 + point4).ToString( "G" ), 920125 );

        gold1UI.SetRewardItem( gold1.ToString( "G" ), 920117 );
        gold2UI.SetRewardItem( gold2.ToString( "G" ), 930316 );
        // The gold total adds gold1, gold2 and extraGold, e.g. 100 + 50 + 25 shows 175, and also
        // passes the user's mastery gold percentage to the row.
        goldTotalUI.SetRewardItem( ( gold1 + gold2 + extraGold ).ToString( "G" ), Singleton<UserInfo>.Inst.masteryMgr.increaseInResultGoldPercentage, 920119 );

    }

    public void SetGrade( byte type, int exp )
    {
        MyClubVersusGradePointData myClubPvpGradePointData = MyClubVersusGradePointTBL.GetDataByPoint(type, exp);
        // If no grade entry matches, the image keeps whatever sprite it already had.
        if( myClubPvpGradePointData != null )
        {
            UIUtil.SetImage( image_Grade, MyClub.Utility.GetMyClubAtlas(), myClubPvpGradePointData.icon );
        }
    }
}
