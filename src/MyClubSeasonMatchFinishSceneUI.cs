/*
 * Fills the description with the "other teams' round N in progress" text, using the schedule's
 * current round number.
 */
using UnityEngine;
using UnityEngine.UI;

public class MyClubSeasonMatchFinishSceneUI : UIBase
{
    [SerializeField] Text text_Desc;

    public void Apply()
    {
        int roundNumber = Singleton<MyClubManager>.Inst.season.scheduleMgr.roundNumber;
        UIUtil.SetText(text_Desc, string.Format("다른 팀 {0}차전 경기 진행중...", roundNumber));
    }
}
