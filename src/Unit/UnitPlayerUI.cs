/*
 * Fills player card widgets (name, year, overall, photo, positions, batting number, roster and
 * description) from a PlayerBase or a card ID. Apply(PlayerBase) reads display flags from three
 * serialized groups and calls each setter in turn. Each setter returns early when its widget is
 * unassigned, so a prefab may wire only some of them. The card-ID overloads build a new PlayerBase
 * through PlayerFactory first.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Unit
{
	[System.Serializable]
	public class UnitPlayerUI : UIBase
	{
		[SerializeField]
		protected UnitS.Name playerName;
		[SerializeField]
		protected UnitS.Player playerData;
		[SerializeField]
		protected UnitS.Lineup lineupData;

		public void Apply(PlayerBase player)
		{
			if (player == null)
				return;

			// With isYear set, the name gets a short year prefix. For example, year 2019 gives
			// "'19 " before the name.
			SetPlayerName(player.name, playerName.isYear, player.year);
			SetPlayerYear(player.year, playerName.isFull);
			SetPlayerOverall(player.overall);
			SetPlayerPhoto(player, playerData.isSmall);
			SetPlayerMainPosition(player.mainPosition, playerData.isEnglish);
			SetPlayerLineupPosition(player.position, player.slotIndex, lineupData.isEnglish, lineupData.isPitcherPosName, lineupData.isP);
			// slotIndex is zero-based but is shown one-based. Only a slotIndex of -2 reaches the
			// blank case in SetPlayerLineupBattingNo.
			SetPlayerLineupBattingNo(player.slotIndex + 1);
			SetPlayerLineupRoster(player.rosterNO);

			// The card ID is passed on as the description ID.
			SetPlayerDescription(player.cardTID);
		}

		public void Apply(int cardTID)
		{
			PlayerBase pb = PlayerFactory.BuildNewCard(cardTID);
			Apply(pb);
		}

		public void SetPlayerName(string name, bool isYear = false, int year = 0)
		{
			if (playerName.txtName == null)
				return;
			string strName = name;
			if (isYear)
			{
				// year % 100 drops leading zeros, so 2005 gives "'5" rather than "'05".
				strName = string.Format("'{0} {1}", year % 100, name);
			}
			UIUtil.SetText(playerName.txtName, strName);
		}

		public void SetPlayerYear(int year, bool isFull)
		{
			if (playerName.txtYear == null)
				return;
			// With isFull, 2019 shows as "2019". Otherwise it shows as "19'".
			string strYear = isFull ? year.ToString() : string.Format("{0}'", year % 100);
			UIUtil.SetText(playerName.txtYear, strYear);
		}

		public void SetPlayerPhoto(PlayerBase pb, bool isSmall)
		{
			if (playerData.rawPhoto == null)
				return;
			playerData.rawPhoto.texture = Card.Utility.GetPlayerPhoto(pb, isSmall);
		}

		public void SetPlayerPhoto(int cardTID, bool isSmall)
		{
			PlayerBase pb = PlayerFactory.BuildNewCard(cardTID);
			SetPlayerPhoto(pb, isSmall);
		}

		public void SetPlayerMainPosition(PlayerPosition position, bool isEnglish)
		{
			if (playerData.txtPosition == null)
				return;
			if (isEnglish)
				UIUtil.SetText(playerData.txtPosition, Manage.Utility.GetPositionNameENG(position));
			else
				UIUtil.SetText(playerData.txtPosition, Manage.Utility.GetPositionName(position));
		}

		public void SetPlayerOverall(int overall)
		{
			if (null == playerData || null == playerData.txtOverall)
				return;
			UIUtil.SetText(playerData.txtOverall, overall.ToString());
		}

		public void SetPlayerLineupRoster(int rosterNO)
		{
			if (lineupData.txtRosterNo == null)
				return;
			// The roster number is cast straight to RosterType to look up its name.
			UIUtil.SetText(lineupData.txtRosterNo, Manage.Utility.GetRosterName((RosterType)rosterNO));
		}

		public void SetPlayerLineupPosition(PlayerPosition position, bool isEnglish)
		{
			if (lineupData.txtPosition == null)
				return;
			if (isEnglish)
				UIUtil.SetText(lineupData.txtPosition, Manage.Utility.GetPositionNameENG(position));
			else
				UIUtil.SetText(lineupData.txtPosition, Manage.Utility.GetPositionName(position));
		}

		/// <summary>
		/// In English, isP replaces any pitcher position with string 900034. Otherwise isPosName
		/// looks the name up by slotIndex and ignores position.
		/// </summary>
		public void SetPlayerLineupPosition(PlayerPosition position, int slotIndex, bool isEnglish, bool isPosName, bool isP)
		{
			if (lineupData.txtPosition == null)
				return;

			if (isEnglish)
			{
				// 투수일 경우 포지션 P로 표기
				if (isP && Manage.Utility.IsPitcherPosition(position))
					UIUtil.SetText(lineupData.txtPosition, Manage.Utility.GetString(900034));
				else
					UIUtil.SetText(lineupData.txtPosition, Manage.Utility.GetPositionNameENG(position));
			}
			else
			{
				if (isPosName)
				{
					UIUtil.SetText(lineupData.txtPosition, Manage.Utility.GetLineupPositionPitcherName(slotIndex));
				}
				else
				{
					UIUtil.SetText(lineupData.txtPosition, Manage.Utility.GetPositionName(position));
				}
			}
		}

		public void SetPlayerLineupBattingNo(int battingNO)
		{
			if (lineupData.txtBattingNo == null)
				return;
			// -1 shows a single space instead of a number.
			if (battingNO == -1)
				UIUtil.SetText(lineupData.txtBattingNo, " ");
			else
				UIUtil.SetText(lineupData.txtBattingNo, battingNO.ToString());
		}

		private void SetPlayerDescription(int descriptionID)
		{
			if (null == playerName.txtDesc)
				return;

			// 플레이어 타입은 따로 출력에 응용할 일이 없어서 descriptionID만 갖고 텍스트를 완성해서 보냄.
			UIUtil.SetText(playerName.txtDesc, descriptionID);
		}
	} // end class UnitPlayerUI
} // end namespace Unit
