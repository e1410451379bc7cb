using System;
using UnityEngine;
using UnityEngine.UI;
using EventMode.Championship;

/// <summary>
/// One bracket cell of the championship schedule: a run of a round's matches, each with its two
/// members (by seed), their scores once the match has ended, and the winner marked.
/// </summary>
public class EventModeChampionshipScheduleRoundUI : UIBase
{
	[Serializable]
	public class MatchSlot
	{
		public Text text_TopName;
		public Text text_BotName;
		public Text text_TopScore;
		public Text text_BotScore;
		public GameObject go_TopWin;
		public GameObject go_BotWin;

		public void Apply(RoundMatch match)
		{
			UIUtil.SetText(text_TopName, SeedName(null == match ? 0 : match.topSeedNo));
			UIUtil.SetText(text_BotName, SeedName(null == match ? 0 : match.botSeedNo));
			bool isEnd = null != match && match.isMatchEnd;
			UIUtil.SetText(text_TopScore, isEnd ? match.topScore.ToString() : string.Empty);
			UIUtil.SetText(text_BotScore, isEnd ? match.botScore.ToString() : string.Empty);
			UIUtil.SetActive(go_TopWin, isEnd && match.winSeedNo == match.topSeedNo);
			UIUtil.SetActive(go_BotWin, isEnd && match.winSeedNo == match.botSeedNo);
		}

		static string SeedName(int seedNo)
		{
			EventMode.Championship.User user = seedNo <= 0 ? null : Singleton<EventModeManager>.Inst.champMgr.memberList.FindBySeedNo(seedNo);
			return null == user ? string.Empty : user.accountName;
		}
	}

	[SerializeField] MatchSlot[] ui_Matches = new MatchSlot[0];

	/// <summary>Shows count matches of round from index on, in match order; slots past them are empty.</summary>
	public void Apply(Round round, int index, int count)
	{
		for (int i = 0; i < ui_Matches.Length; i++)
			ui_Matches[i].Apply(i < count ? round[index + i] : null);
	}

	/// <summary>No round yet: every slot is empty.</summary>
	public void ApplyEmpty()
	{
		foreach (MatchSlot slot in ui_Matches)
			slot.Apply(null);
	}
}
