/*
 * Fills the description with the in-progress text for the schedule's current round number.
 */
using UnityEngine;
using UnityEngine.UI;

public class MyClubSeasonMatchQuickSceneUI : UIBase
{
    [SerializeField] Text text_Desc;

    public void Apply()
    {
        int roundNumber = Singleton<MyClubManager>.Inst.season.scheduleMgr.roundNumber;
        UIUtil.SetText(text_Desc, string.Format("{0}차전 경기 진행중...", roundNumber));
    }
}
