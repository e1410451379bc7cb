using UnityEngine;
using UnityEngine.UI;
using EventMode.Championship;

/// <summary>The final of the championship schedule: its match, and the champion once it has ended.</summary>
public class EventModeChampionshipScheduleFinalUI : UIBase
{
	[SerializeField] EventModeChampionshipScheduleRoundUI ui_Match;
	[SerializeField] Text text_Winner;

	/// <summary>round is the final round (null before the schedule reaches it).</summary>
	public void Apply(Round round)
	{
		RoundMatch match = null == round ? null : round[0];
		if (null != ui_Match)
		{
			if (null == round)
				ui_Match.ApplyEmpty();
			else
				ui_Match.Apply(round, 0, 1);
		}

		EventMode.Championship.User winner = (null == match || false == match.isMatchEnd) ? null : Singleton<EventModeManager>.Inst.champMgr.memberList.FindBySeedNo(match.winSeedNo);
		UIUtil.SetText(text_Winner, null == winner ? string.Empty : winner.accountName);
	}
}
