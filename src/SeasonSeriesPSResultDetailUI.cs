/*
 * Shows the scores of a post-season series, one match per text slot, and hides any unused slots.
 * Higher scores are wrapped in a colour tag. Apply ends by hiding the panel, so it stays hidden
 * until something else activates it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Unit;

//---------------------------------------------------------------------
//  Class : SeasonSeriesPSResultDetailUI
//---------------------------------------------------------------------
public class SeasonSeriesPSResultDetailUI : UIBase
{
	[SerializeField]
	Text[]	text_Results;

	public override void Init()
	{
		base.Init();
	}

	public void Apply(LeagueSeason.PostSeasonSchedule psSchedule)
	{
		// A null schedule leaves every slot unchanged, but the panel is still hidden.
		if(null != psSchedule)
		{
			List<LeagueSeason.MatchInfo> displayMatches = new List<LeagueSeason.MatchInfo>();
			psSchedule.GatherDisplayMatches(ref displayMatches);
		
			// Runs over every text slot; slots beyond the match count are hidden.
			int minCount = text_Results.Length;
			for (int nI = 0; nI < minCount; nI++)
			{
				if (displayMatches.Count <= nI)
				{
					UIUtil.SetActive(text_Results[nI], false);
				}
				else
				{
					int firstTeamScore	= displayMatches[nI].GetTeamScoreByTeamTID(psSchedule.firstTeamID);
					int secondTeamScore = displayMatches[nI].GetTeamScoreByTeamTID(psSchedule.secondTeam.teamID);
					// The higher score gets the colour tag and a tie leaves both plain; the second
					// team is printed first, so scores of 3 for the first team and 5 for the
					// second give "<colorid=#11>5</colorid> : 3".
					string firstAdd = (firstTeamScore <= secondTeamScore)?firstTeamScore.ToString():string.Format("<colorid=#11>{0}</colorid>", firstTeamScore);
					string secondAdd = (secondTeamScore <= firstTeamScore) ? secondTeamScore.ToString() : string.Format("<colorid=#11>{0}</colorid>", secondTeamScore);
					UIUtil.SetText(text_Results[nI], "{0} : {1}", secondAdd, firstAdd);
					UIUtil.SetActive(text_Results[nI], true);
				}
			}
		}
		SetActive(false);
	}
}
