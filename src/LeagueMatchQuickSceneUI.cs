/*
 * Fills the quick-match label with the schedule's current round number, for example 12 in the
 * twelfth round.
 */
using UnityEngine;
using UnityEngine.UI;

using Unit;

public class LeagueMatchQuickSceneUI : UIBase
{
	[SerializeField] Text text_Desc;

	public void Apply()
	{
		int roundNo = Singleton<LeagueManager>.Inst.scheduleMgr.roundNumber;

		// XX차전 경기 진행중...
		UIUtil.SetText(text_Desc, string.Format("{0}차전 경기 진행중...", roundNo));
	}
}
