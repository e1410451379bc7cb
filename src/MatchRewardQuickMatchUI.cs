/*
 * Fills three reward rows with two gold amounts and their sum, each labeled by its own string ID.
 */
using UnityEngine;
using UnityEngine.UI;

using Unit;

public class MatchRewardQuickMatchUI : UIBase
{
    [SerializeField]
    MatchRewardItemUI gold1UI;

    [SerializeField]
    MatchRewardItemUI gold2UI;

    [SerializeField]
    MatchRewardItemUI goldTotalUI;

    public void SetReward(int gold1, int gold2)
    {
        this.gold1UI.SetRewardItem(gold1.ToString("G"), 920117);
        this.gold2UI.SetRewardItem(gold2.ToString("G"), 920121);
        this.goldTotalUI.SetRewardItem((gold1 + gold2).ToString("G"), 920119);
    }
}
