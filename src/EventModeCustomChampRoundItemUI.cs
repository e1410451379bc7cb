/*
 * Shows one tournament match card with its top-seed and bottom-seed users. Apply looks both seeds
 * up in the manager's member list and hides the card when the match or both users are missing.
 * Otherwise it switches between a ready view and a result view, and the nested User block fills
 * each side. A match with only one user found counts as unearned: that user is marked the winner,
 * and the score shows a fixed text instead of numbers. Clicking a side sends that user's account
 * id and division through onDetailUser.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using EventMode.Championship;
using Gong.UI;

public class EventModeCustomChampRoundItemUI : UIBase
{
	[Serializable]
	public class User
	{
		public GameObject go_MainGroup;
		public GameObject go_EmptyGroup;
		public EventModeCustomChampMemberBaseUI ui_Base;
		public UISprite image_Win;
		public UISprite image_Lose;
		public UISprite image_DrawHR;
		public UISprite image_DrawHIT;
		public UISprite image_DrawSO;
		public UISprite image_DrawAWAY;
		public UISprite image_Disconnect;
		public UISprite image_Connect;
		public UISprite image_Ready;
		public RectTransform rt_LayoutGrid;
		public UILabel text_State;

		public void Apply(EventMode.Championship.User user, bool isManager, bool isWin, bool isMatchEnd, DrawRecType drawType)
		{
			if (null == user)
			{
				SetEmpty(true);
				return;
			}

			SetEmpty(false);
			if (null != ui_Base)
				ui_Base.Apply(user, isManager);
			
			// Win and lose marks appear only after the match ends. The DrawRecType marks appear
			// only on the winner's side, chosen by drawType. For example, a finished HIT match
			// shows image_DrawHIT on the winning side alone, and FIELD maps to image_DrawAWAY.
			if (null != image_Win)
				UIUtil.SetActive(image_Win, isMatchEnd && isWin);

			if (null != image_Lose)
				UIUtil.SetActive(image_Lose, isMatchEnd && false == isWin);

			// A connectState of 0 means disconnected. A positive value shows either the connect
			// mark or the ready mark depending on isReady, and text_State follows the same
			// three-way choice.
			if (null != image_Disconnect)
				UIUtil.SetActive(image_Disconnect, 0 == user.connectState);

			if (null != image_Connect)
				UIUtil.SetActive(image_Connect, 0 < user.connectState && false == user.isReady);

			if (null != image_Ready)
				UIUtil.SetActive(image_Ready, 0 < user.connectState && user.isReady);

			if (null != image_DrawHR)
				UIUtil.SetActive(image_DrawHR, isMatchEnd && isWin && DrawRecType.HR == drawType);

			if (null != image_DrawHIT)
				UIUtil.SetActive(image_DrawHIT, isMatchEnd && isWin && DrawRecType.HIT == drawType);
			
			if (null != image_DrawSO)
				UIUtil.SetActive(image_DrawSO, isMatchEnd && isWin && DrawRecType.SO == drawType);

			if (null != image_DrawAWAY)
				UIUtil.SetActive(image_DrawAWAY, isMatchEnd && isWin && DrawRecType.FIELD == drawType);

			if (0 == user.connectState)
				UIUtil.SetText(text_State, 950125);
			else if (user.isReady)
				UIUtil.SetText(text_State, 950127);
			else
				UIUtil.SetText(text_State, 950126);

			// Only marks the grid for a later rebuild after the marks were toggled; it does not
			// rebuild now.
			LayoutRebuilder.MarkLayoutForRebuild(rt_LayoutGrid);
		}

		public void SetEmpty(bool isEmpty)
		{
			UIUtil.SetActive(go_MainGroup, false == isEmpty);
			UIUtil.SetActive(go_EmptyGroup, isEmpty);
		}
	}
	
	[SerializeField] Unit.UnitStringUI unit_StringUI;
	[SerializeField] User ui_TopSeed;
	[SerializeField] User ui_BotSeed;
	[SerializeField] GameObject go_ReadyGroup;
	[SerializeField] GameObject go_MatchEndGroup;
	[SerializeField] UILabel text_Score;
	[SerializeField] UILabel text_ScoreTitle;
	[SerializeField] RectTransform rt_ScoreGrid;

	/// <summary>
	/// Match and users resolved by the last Apply. The click handlers read topUser and botUser.
	/// </summary>
	RoundMatch roundMatch = null;
	EventMode.Championship.User topUser = null;
	EventMode.Championship.User botUser = null;

	EventModeManager eventModeMgr { get { return Singleton<EventModeManager>.Inst; } }
	EventMode.ChampionshipManager champMgr { get { return eventModeMgr.champMgr; } }
	/// <summary>
	/// Receives the accountID and accountDivision of a clicked user.
	/// </summary>
	public Action<int, int> onDetailUser { get; set; }

	public void Apply(RoundMatch roundMatch)
	{
		// Strings are set on every Apply, even when the card is then hidden.
		ApplyString();

		this.roundMatch = roundMatch;
		if (null == roundMatch)
		{
			SetActive(false);
			return;
		}

		topUser = champMgr.memberList.FindBySeedNo(roundMatch.topSeedNo);
		botUser = champMgr.memberList.FindBySeedNo(roundMatch.botSeedNo);
		if (null == topUser && null == botUser)
		{
			SetActive(false);
			return;
		}
		
		// Exactly one missing user makes the match unearned. This changes both the score text and
		// the winner choice in SetUsers.
		bool bUnearnedMatch = (null == topUser || null == botUser);
		SetActive(true);
		if (roundMatch.isMatchEnd)
		{
			ApplyMatchEndGroup(bUnearnedMatch);
		}
		else
		{
			ApplyReadyGroup();
		}

		SetUsers();
	}

	void ApplyString()
	{
		Unit.UnitStringUI.Set(unit_StringUI, 0, 950128);
		Unit.UnitStringUI.Set(unit_StringUI, 1, 950129);
		Unit.UnitStringUI.Set(unit_StringUI, 2, 950136);
		Unit.UnitStringUI.Set(unit_StringUI, 3, 950136);
	}

	void ApplyReadyGroup()
	{
		UIUtil.SetActive(go_ReadyGroup, true);
		UIUtil.SetActive(go_MatchEndGroup, false);
	}

	void ApplyMatchEndGroup(bool bUnearnedMatch)
	{
		UIUtil.SetActive(go_ReadyGroup, false);
		UIUtil.SetActive(go_MatchEndGroup, true);

		if (bUnearnedMatch)
		{
			UIUtil.SetText(text_Score, 950141);
			UIUtil.SetActive(text_ScoreTitle, false);
		}
		else
		{
			// Numeric scores are shown as top : bottom only when both users exist.
			UIUtil.SetText(text_Score, "{0} : {1}", roundMatch.topScore, roundMatch.botScore);
			UIUtil.SetActive(text_ScoreTitle, true);
		}

		// Rebuilt immediately because the score text and the title's visibility have just changed.
		LayoutRebuilder.ForceRebuildLayoutImmediate(rt_ScoreGrid);
	}

	void SetUsers()
	{
		if (null == ui_TopSeed || null == ui_BotSeed)
			return;

		int topSeedNo = roundMatch.topSeedNo;
		int botSeedNo = roundMatch.botSeedNo;

		bool isTopWin = false;
		bool isBotWin = false;
		// A missing top user makes the bottom side win, and a missing bottom user makes the top
		// side win. Otherwise the side whose seed equals winSeedNo wins, so neither side wins when
		// winSeedNo matches no seed.
		if (null == topUser)
		{
			isTopWin = false;
			isBotWin = true;
		}
		else if (null == botUser)
		{
			isTopWin = true;
			isBotWin = false;
		}
		else
		{
			isTopWin = (topSeedNo == roundMatch.winSeedNo);
			isBotWin = (botSeedNo == roundMatch.winSeedNo);
		}

		// The manager flag is computed only for a found user, since IsManager needs its accountID.
		ui_TopSeed.Apply(topUser, (null != topUser && champMgr.roomInfo.IsManager(topUser.accountID)), isTopWin, roundMatch.isMatchEnd, roundMatch.drawType);
		ui_BotSeed.Apply(botUser, (null != botUser && champMgr.roomInfo.IsManager(botUser.accountID)), isBotWin, roundMatch.isMatchEnd, roundMatch.drawType);
	}

	public void OnClickTopUser()
	{
		if (null == onDetailUser || null == topUser)
			return;

		onDetailUser.Invoke(topUser.accountID, topUser.accountDivision);
	}

	public void OnClickBotUser()
	{
		if (null == onDetailUser || null == botUser)
			return;

		onDetailUser.Invoke(botUser.accountID, botUser.accountDivision);
	}
	
	public void OnClickSound()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);
	}
}
