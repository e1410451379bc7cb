/*
 * Fills the highlight reward panel with exp and a formatted total-of-max line.
 */
using UnityEngine;
using UnityEngine.UI;
using Manage;

public class MatchRewardVersusHighlightUI : UIBase
{
    [SerializeField] private MatchRewardItemUI expUI = null;
    [SerializeField] private MatchRewardItemUI totalUI = null;

    public void SetReward( int exp, long total, long max ) 
    {
        expUI.SetRewardItem( exp.ToString( "G" ), 920117);

        // The percentage is total/max*100 to two decimals, e.g. 250 of 1000 gives 25.00.
        string totalString = Utility.GetStringFormat( 920129, new object[]{ total, max, ( (float)total / (float)max * 100f ).ToString("0.00") } );

        totalUI.SetRewardItem( totalString, Singleton<UserInfo>.Inst.masteryMgr.increaseInResultGoldPercentage, 920126 );
    }
}
