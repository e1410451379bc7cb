/*
 * Shows one reward panel on the season-start screens, for either the pennant race or the
 * post-season of a difficulty level. Apply sets the title string for the series and fills the item
 * and text from the matching reward table row. It hides the whole panel when no data applies.
 */
using UnityEngine;
using UnityEngine.UI;
using MyClub;
using LeagueSeason;
using Unit;
using Items;

public class MyClubSeasonStartRewardUI : UIBase
{
	[SerializeField]
	private UnitStringUI				unit_Strings				= null;
	[SerializeField]
	private UnitItemUI					unit_ItemUI					= null;
	[SerializeField]
	private Text						text_Reward					= null;

	public enum Series
	{
		PennantRace = 0,	// 페넌트 레이스
		PostSeason,			// 포스트시즌
	}

	public void Apply(int selLevel, Series series)
	{
		// 시리즈별 보상 제목 텍스트
		UnitStringUI.Set(unit_Strings, 0, series != Series.PennantRace ? 932005 : 932004);

		// Stays false for a Series value the switch does not list, which hides the panel.
		bool bActive = false;
		switch(series)
		{
		case Series.PennantRace:
			bActive = ApplyPennantRace(selLevel);
			break;
		
		case Series.PostSeason:
			bActive = ApplyPostSeason(selLevel);
			break;
		}

		SetActive(bActive);
	}

	private bool ApplyPennantRace(int selLevel)
	{
		// The result screen queries the same table with the user's final ranking as the second
		// argument. Here that argument is 1, so this previews the reward for ranking 1.
		SeasonPennantRaceRewardData seasonPRRewardData = SeasonPennantRaceRewardTBL.GetData(selLevel, 1);
		if(null == seasonPRRewardData)
			return false;

		// 페넌트레이스 보상 아이템 적용
		if(null != unit_ItemUI)
			unit_ItemUI.Apply(seasonPRRewardData.rewardItem.itemTID, seasonPRRewardData.rewardItem.itemCount, UnitItemUI.NameType.COUNT);

		UIUtil.SetText(text_Reward, 932044, Items.Utility.GetItemNameWithCount(seasonPRRewardData.rewardItem.itemTID, seasonPRRewardData.rewardItem.itemCount));
		return true;
	}

	private bool ApplyPostSeason(int selLevel)
	{
		SeasonSettingDifficult seasonSetifficaltData = SeasonSettingDifficultTBL.GetData(selLevel);
		if(null == seasonSetifficaltData)
			return false;

		// A level without a post-season still returns true: the panel stays visible, the item is
		// hidden and text 932051 is shown.
		if(seasonSetifficaltData.isHasPostSeason)
		{
			// 포스트시즌 있으면 보상 텍스트 표시, 아이템 활성화
			SeasonPostSeasonRewardData seasonPlayoffRewardData = SeasonPostSeasonRewardTBL.GetData(selLevel, 1);
			// A missing reward row hides the whole panel even though the level has a post-season.
			if(null == seasonPlayoffRewardData)
				return false;

			if(null != unit_ItemUI)
			{
				UIUtil.SetActive(unit_ItemUI, true);

				// 포스트 시즌 보상 아이템 적용
				unit_ItemUI.Apply(seasonPlayoffRewardData.rewardItem.itemTID, seasonPlayoffRewardData.rewardItem.itemCount, UnitItemUI.NameType.COUNT);
			}

			UIUtil.SetText(text_Reward, 932050, Items.Utility.GetItemNameWithCount(seasonPlayoffRewardData.rewardItem.itemTID, seasonPlayoffRewardData.rewardItem.itemCount));
		}
		else
		{
			// 포스트시즌 없으면 보상 텍스트 비활성, 아이템 비활성
			UIUtil.SetActive(unit_ItemUI, false);
			UIUtil.SetText(text_Reward, 932051);
		}

		return true;
	}
}
