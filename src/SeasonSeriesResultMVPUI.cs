/*
 * Shows the MVP page for either the regular season or the series, chosen by isPostSeason. Apply
 * picks the award type, reads the winner and the reward row for the schedule level, and finds the
 * player and their team. It then fills the record columns, the large card and the bottom section,
 * in that order. Any missing piece returns early, so nothing below that point is refreshed and the
 * earlier contents stay.
 */
using UnityEngine;
using UnityEngine.UI;
using Unit;


public class SeasonSeriesResultMVPUI : UIBase
{
	[SerializeField]
	private UnitStringUI unit_Strings = null;
	[SerializeField]
	private UnitRecordUI unit_Records = null;

	[SerializeField]
	private GameObject cardRoot = null;

	[SerializeField]
	private Image image_Success = null;
	[SerializeField]
	private Image image_Fail = null;

	[SerializeField]
	private Text text_Desc = null;
	[SerializeField]
	private Text text_Reward = null;

	// ----------------------------------------------------

	private PlayerCard_Large cardUI = null;

	// ----------------------------------------------------

	private MyClub.Season seasonMgr { get { return Singleton<MyClubManager>.Inst.season; } }
	private LeagueSeason.ScheduleManager scheduleMgr { get { return seasonMgr.scheduleMgr; } }

	// ----------------------------------------------------

	public void Apply(bool isPostSeason)
	{
		// 제목, 확인버튼
		UnitStringUI.Set(unit_Strings, 0, isPostSeason ? 932127 : 932055);
		UnitStringUI.Set(unit_Strings, 1, 900508);

		// 타입
		LeagueSeason.PlayerAwardType awardType = isPostSeason ? LeagueSeason.PlayerAwardType.Series_MVP : LeagueSeason.PlayerAwardType.Season_MVP;
		var awardInfo = scheduleMgr.playerAwardMgr.GetPlayerAwardInfo(awardType, 1);
		if (null == awardInfo) { return; }

		// 리워드
		SeasonPlayerRewardData rewardData = SeasonPlayerRewardTBL.GetData(scheduleMgr.level, awardType, 1);
		// A missing reward row returns before the record and card are filled, not only before the
		// bottom section.
		if (null == rewardData) { return; }

		// 팀 & 선수 정보
		LeagueSeason.Team tTeam = null;
		var tPlayer = scheduleMgr.teamMgr.FindPlayerInTeam(awardInfo.cardUID, out tTeam);
		if (null == tPlayer) { return; }

		// 선수 기록
		ApplyRecord(awardInfo.record, tPlayer.isPitcher);

		// 선수 카드
		ApplyCard(tPlayer);

		// 최하단부 (보상)
		ApplyBottom(rewardData, (tTeam.teamTID == scheduleMgr.userTeamTID));
	}

	/// <summary>
	/// The card instance is built only if cardRoot is set. Without a card, the method returns
	/// without showing anything.
	/// </summary>
	private void ApplyCard(PlayerBase MVPPlayer)
	{
		// 카드인스턴스
		if (null == cardUI &&
			null != cardRoot)
		{
			// 인스턴스화
			cardUI = Instantiate(AppResc.playerCard_Large);

			// 트랜스폼 셋
			cardUI.transform.SetParent(cardRoot.transform);

			// 사이즈, 위치
			cardUI.transform.localScale = Vector3.one;
			cardUI.transform.localPosition = Vector3.zero;
			// SetParent keeps the world transform by default, so the local scale and position are
			// reset afterwards to put the card at the parent's origin at unit scale.
			cardUI.rectTransform.anchoredPosition = Vector3.zero;
		}

		if (null == cardUI) { return; }

		// 선수 없음
		if (null == MVPPlayer)
		{
			UIUtil.SetActive(cardUI, false);
			return;
		}

		// 선수 있음
		UIUtil.SetActive(cardUI, true);
		cardUI.SetPlayer(MVPPlayer);
	}

	/// <summary>
	/// The player's role chooses which six record columns are shown.
	/// </summary>
	private void ApplyRecord(IRecord record, bool isPitcher)
	{
		if (null == record)
		{
			return;
		}

		if (isPitcher)
		{
			// 투수
			ApplyPitcherRec(record);
		}
		else
		{
			// 타자
			ApplyBatterRec(record);
		}
	}

	private void ApplyPitcherRec(IRecord record)
	{
		if (null == record)
		{
			Debug.LogError("NOT FOUND RECORD!! ");
			return;
		}

		if (null == unit_Records) { return; }

		// Slots 0 to 5 are given record types first, and Apply then reads those values from the
		// record.
		unit_Records.SetType(UnitEnum.PlayerRecord.P_ERA, 0);
		unit_Records.SetType(UnitEnum.PlayerRecord.P_Win, 1);
		unit_Records.SetType(UnitEnum.PlayerRecord.P_Lose, 2);
		unit_Records.SetType(UnitEnum.PlayerRecord.P_Hold, 3);
		unit_Records.SetType(UnitEnum.PlayerRecord.P_Save, 4);
		unit_Records.SetType(UnitEnum.PlayerRecord.P_PStrikeOut, 5);

		unit_Records.Apply(record);
	}

	private void ApplyBatterRec(IRecord record)
	{
		if (null == record)
		{
			Debug.LogError("NOT FOUND RECORD!! ");
			return;
		}

		if (null == unit_Records) { return; }

		unit_Records.SetType(UnitEnum.PlayerRecord.B_AVG, 0);
		unit_Records.SetType(UnitEnum.PlayerRecord.B_Game, 1);
		unit_Records.SetType(UnitEnum.PlayerRecord.B_HIT, 2);
		unit_Records.SetType(UnitEnum.PlayerRecord.B_Homerun, 3);
		unit_Records.SetType(UnitEnum.PlayerRecord.B_RBI, 4);
		unit_Records.SetType(UnitEnum.PlayerRecord.B_SB, 5);

		unit_Records.Apply(record);
	}

	private void ApplyBottom(SeasonPlayerRewardData rewardData, bool bMyTeam)
	{
		// bMyTeam makes exactly one of the success and fail images visible and picks the text. The
		// reward item name is shown only when it is the user's team and the item TID is positive;
		// otherwise string 932069 is shown.
		if (null == rewardData) { return; }

		UIUtil.SetActive(image_Success, bMyTeam);
		UIUtil.SetActive(image_Fail, !bMyTeam);

		// 텍스트
		string textDesc = null;
		if (bMyTeam)
		{
			textDesc = Manage.Utility.GetString(932063); // 축하합니다!! MVP 달성!
		}
		else
		{
			// The not-achieved text is formatted with the name of the current series type.
			textDesc = Manage.Utility.GetStringFormat(932064, MyClub.Utility.GetSeriesName(scheduleMgr.seriesType)); // 시즌 시리즈 기간에 내 팀이 없어서 MPV 달성 못함..
		}

		UIUtil.SetText(text_Desc, textDesc);

		// 텍스트 (보상)
		if (bMyTeam && 
			null != rewardData.rewardItem &&
			0 < rewardData.rewardItem.itemTID)
		{
			// 아이템
			UIUtil.SetText(text_Reward, 932061, Items.Utility.GetItemNameWithCount(rewardData.rewardItem.itemTID, rewardData.rewardItem.itemCount)); // 보상 x
		}
		else
		{
			// 없음
			UIUtil.SetText(text_Reward, 932069); // 보상 x
		}
	}
}
