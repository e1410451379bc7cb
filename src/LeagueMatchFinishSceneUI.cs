using UnityEngine;
using UnityEngine.UI;

using Unit;

/// <summary>
/// 리그 - 경기 진행..
/// </summary>
public class LeagueMatchFinishSceneUI : UIBase
{
	[SerializeField] Text text_Desc;

	/// <summary>
	/// Shows the current round number in the waiting text, e.g. round 12 gives "다른 팀 12차전 경기
	/// 진행중...".
	/// </summary>
	public void Apply()
	{
		int roundNo = Singleton<LeagueManager>.Inst.scheduleMgr.roundNumber;

		// XX차전 경기 진행중...
		UIUtil.SetText(text_Desc, string.Format("다른 팀 {0}차전 경기 진행중...", roundNo));
	}
}
