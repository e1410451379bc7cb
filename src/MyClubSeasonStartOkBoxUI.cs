/*
 * Confirmation popup for starting a season at a chosen difficulty. Callers get a SetInfo from
 * GetSetInfo, fill selectLevel and onSeasonStart, and pass it to Open. Open activates the popup
 * and runs Apply, which sets the frame title, the difficulty icon, the name and game count, and
 * both reward panels. The SetInfo stays in mSetInfo until the next Apply. The start button hands
 * its selectLevel to the callback and then hides the popup.
 */
using UnityEngine;
using DG.Tweening;
using Manage;
using MyClub;
using System;
using Unit;
using UnityEngine.UI;
using UnityEngine.U2D;

public class MyClubSeasonStartOkBoxUI : UIBase
{
	[SerializeField]
	private PopupFrameUI				frameUI			= null;
	[SerializeField]
	private UnitStringUI				unit_Strings	= null;
	[SerializeField]
	private MyClubSeasonStartRewardUI	prRewardUI		= null;
	[SerializeField]
	private MyClubSeasonStartRewardUI	psRewardUI		= null;
	[SerializeField]
	private Image						image_Icon		= null;
	[SerializeField]
	private Text						text_SeasonInfo	= null;
	[SerializeField]
	private Text						text_GameCount	= null;

	/// <summary>
	/// Set only by Apply. ApplySeasonInfo, ApplyReward and OnClickSeasonStart all dereference it,
	/// so Apply must run before any of them.
	/// </summary>
	private SetInfo						mSetInfo		= null;

	public class SetInfo
	{
		public int						selectLevel		= 0;
		public Action<int>				onSeasonStart	= null;
	}

	/// <summary>
	/// Returns the popup's stored SetInfo when one exists, so a reopen reuses that same object and
	/// overwrites its fields. Otherwise it returns a fresh default with level 0 and no callback.
	/// </summary>
	public static SetInfo GetSetInfo()
	{
		MyClubSeasonStartOkBoxUI ui = MainUI.GetUI<MyClubSeasonStartOkBoxUI>(UI.MyClubSeasonStartOkBoxUI);
		if(null != ui)
		{
			SetInfo setInfo = ui.mSetInfo;
			return null == setInfo ? new SetInfo() : setInfo;
		}

		return new SetInfo();
	}

	public static void Open(SetInfo setInfo)
	{
		// Apply runs only when ActiveUI returns an instance; otherwise the previous mSetInfo is
		// left in place.
		MyClubSeasonStartOkBoxUI ui = MainUI.ActiveUI<MyClubSeasonStartOkBoxUI>(UI.MyClubSeasonStartOkBoxUI, new UIResc("MyClub", "Contents/MyClubSeason/SeasonStart", "MyClubSeasonStartOkBoxUI"), 920, true);
		if(null != ui)
			ui.Apply(setInfo);
	}

	public static void Close()
	{
		MyClubSeasonStartOkBoxUI ui = MainUI.GetUI<MyClubSeasonStartOkBoxUI>(UI.MyClubSeasonStartOkBoxUI);
		if(null != ui)
			ui.ClosePopup();
	}
	
	public override void Init()
	{
		base.Init();
		
		InitString();
		
		// 프레임UI 초기화
		if(null != frameUI)
			frameUI.Init();
	}

	/// <summary>
	/// Shutting down just hides the popup and reports true.
	/// </summary>
	public override bool Shuts()
	{
		ClosePopup();
		return true;
	}
	
	private void InitString()
	{
		UnitStringUI.Set(unit_Strings, 0, 932045);
		UnitStringUI.Set(unit_Strings, 1, 932043);
		UnitStringUI.Set(unit_Strings, 2, 932048);
		UnitStringUI.Set(unit_Strings, 3, 900502);
		UnitStringUI.Set(unit_Strings, 4, 900501);
	}
	
	public void Apply(SetInfo setInfo)
	{
		// Stored first because ApplySeasonInfo and ApplyReward both read selectLevel from it.
		mSetInfo = setInfo;

		ApplyFrame();
		ApplySeasonInfo();
		ApplyReward();
	}

	private void ApplyFrame()
	{
		if(null == frameUI)
			return;
		
		frameUI.Apply(932049);
	}

	private void ApplyReward()
	{
		// 페넌트레이스 보상 적용
		if(null != prRewardUI)
			prRewardUI.Apply(mSetInfo.selectLevel, MyClubSeasonStartRewardUI.Series.PennantRace);

		// 포스트시즌 보상 적용
		if(null != psRewardUI)
			psRewardUI.Apply(mSetInfo.selectLevel, MyClubSeasonStartRewardUI.Series.PostSeason);
	}

	private void ApplySeasonInfo()
	{
		// If the level has no table row, the icon and both texts keep whatever the previous Apply
		// set.
		SeasonSettingDifficult seasonSetifficaltData = SeasonSettingDifficultTBL.GetData(mSetInfo.selectLevel);
		if(null == seasonSetifficaltData)
			return;

		if(null != image_Icon)
		{
			SpriteAtlas atlas = Singleton<AssetManager>.Inst.LoadAssetRes<SpriteAtlas>(RESOURCE_TYPE.UI, "UIAtlas", string.Empty, "SeasonLevelIcon");
			UIUtil.SetImageWithAtlas(image_Icon, atlas, seasonSetifficaltData.iconRescName);
		}

		if(null != text_SeasonInfo)
			UIUtil.SetText(text_SeasonInfo, seasonSetifficaltData.levelName);

		if(null != text_GameCount)
			UIUtil.SetText(text_GameCount, 932047, seasonSetifficaltData.gameCount);
	}

	private void ClosePopup()
	{
		SetActive(false);
	}

	public void OnClickSeasonStart()
	{
		// With no callback the click does nothing and the popup stays open.
		if(null == mSetInfo.onSeasonStart)
			return;

		mSetInfo.onSeasonStart(mSetInfo.selectLevel);
		ClosePopup();
	}

	public void OnClickCancelStart()
	{
		ClosePopup();
	}
	
	public void OnOKSound()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);
	}
	
	public void OnCancelSound()
	{
		AppSound.PlayUISound(UIEffectSound.Cancel);
	}
}
