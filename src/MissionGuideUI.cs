/*
 * Shows the growth mission in progress as a sliding guide panel, with a move button while the
 * mission is being done and a reward button once it can be claimed. The static entry points act on
 * the static instance: they hide it once all growth missions are cleared, and otherwise rebuild it
 * through Apply. Opening and closing go through the tweener. isLock stops Update's
 * tap-outside-to-hide check during a tween, and OnTweenFinish lifts the lock one second after a
 * tween completes. isTutorial blocks the button handlers while the tutorial objects are shown.
 */
using UnityEngine;
using UnityEngine.UI;
using Gong.UI;
using Unit;
using Mission;

public class MissionGuideUI : UIBase
{
	public static MissionGuideUI instance = null;

	[SerializeField] UnitStringUI unit_Strings;
	[SerializeField] UnitTweener unit_Tweener;

	/// <summary>
	/// Objects that count as part of the guide. A tap while it is open that is over none of them
	/// hides the guide.
	/// </summary>
	[SerializeField]
	GameObject[] uis;

	[SerializeField] UILabel text_MissionNo;
	[SerializeField] UILabel text_MissionName;
	[SerializeField] Button button_Move;
	[SerializeField] Button button_Reward;
	[SerializeField] Button button_Open;
	[SerializeField] Button button_Close;
	[SerializeField] GameObject go_RewardFX;
	[SerializeField]
	GameObject[] go_Tutorials;
	[SerializeField] GameObject go_StartFX;
	[SerializeField] GameObject go_LoopFX;

	bool isOpen { get; set; }
	bool isTutorial { get; set; }
	bool isLock { get; set; }

	MissionManager missionMgr { get { return Singleton<MissionManager>.Inst; } }
	GrowthBase curGrowthMission { get; set; }

	public static void Active()
	{
		if (null == instance)
			return;

		// Once every growth mission is cleared, the guide is hidden instead of being applied.
		bool bClearAll = Mission.Utility.IsAllClearGrowthMission();
		if (true == bClearAll)
		{
			instance.SetActive(false);
			return;
		}

		instance.SetActive(true);
		instance.Apply();
	}

	/// <summary>
	/// Unlike Active, this rebuilds the contents without enabling the object, so a hidden guide
	/// stays hidden.
	/// </summary>
	public static void Refresh()
	{
		if (null == instance)
			return;

		bool bClearAll = Mission.Utility.IsAllClearGrowthMission();
		if (true == bClearAll)
		{
			instance.SetActive(false);
			return;
		}

		instance.Apply();
	}

	public static void Action()
	{
		// Runs the opening animation once: the MissionGuideOpen setting is switched off before
		// StartOpen, so later calls return early.
		if (false == GameSetting.isMissionGuideOpen)
			return;
		GameSetting.UpdateSetting(SettingType.MissionGuideOpen, false);

		instance.StartOpen();
	}

	public static void Tutorial()
	{
		instance.OnTutorial(true);
	}

	public static void Inactive()
	{
		if (null == instance)
			return;

		instance.SetActive(false);
	}

	public static void Lock(bool bLock)
	{
		if (null == instance)
			return;

		instance.SetLock(bLock);
	}

	public static void Open()
	{
		if (null == instance)
			return;

		instance.Show();
	}

	public static void Close()
	{
		if (null == instance)
			return;

		instance.Hide();
	}

	public void Update()
	{
		// Taps are ignored while locked, which covers each tween and the second after it.
		if (true == isLock)
			return;

		if (false == isOpen)
			return;

		// A mouse press counts only on the frame it happens, but a touch counts on every frame a
		// finger is down.
		if (Input.GetMouseButtonDown(0) || 0 < Input.touchCount)
		{
			bool bTouch = false;
			for (int i = 0; i < uis.Length; ++i)
			{
				if (true == MainUI.IsUIOn(uis[i]))
				{
					bTouch = true;
					break;
				}
			}

			if (false == bTouch)
				Hide();
		}
	}

	public override void Init()
	{
		base.Init();

		isOpen = false;
		isLock = false;
		isTutorial = false;
		OnHideTutorial();

		if (null != unit_Tweener)
		{
			// Listeners are cleared first, so repeated Init calls register OnTweenFinish only
			// once.
			unit_Tweener.onTweenComplete.RemoveAllListeners();
			unit_Tweener.onTweenComplete.AddListener(OnTweenFinish);
		}
	}

	public void Apply()
	{
		int nSeason = 0;
		// A season of zero or below means no growth mission is in progress, so the guide hides.
		Mission.Utility.FindProceedingGrowthMissionSeason(out nSeason);
		if (nSeason <= 0)
		{
			SetActive(false);
			return;
		}

		curGrowthMission = missionMgr.GetGrowthDoing(nSeason);
		if (null == curGrowthMission)
		{
			SetActive(false);
			return;
		}

		// String 0 is formatted with the mission's progress, for example count 3 and maxCount 5.
		UnitStringUI.Set(unit_Strings, 0, Manage.Utility.GetStringFormat(990851, curGrowthMission.count, curGrowthMission.maxCount));
		UnitStringUI.Set(unit_Strings, 1, 990954);
		UnitStringUI.Set(unit_Strings, 2, 992014);
		UnitStringUI.Set(unit_Strings, 3, 992018);

		MissionGrowGroupData growSeason = MissionGrowGroupTBL.GetDataByTID(curGrowthMission.mission.seasonTID);
		string strSeason = null == growSeason ? string.Empty : Manage.Utility.GetString(growSeason.titleID);

		UIUtil.SetText(text_MissionNo, 990977, strSeason,
			Mission.Utility.GetGrowthNoString(curGrowthMission.mission));
		UIUtil.SetText(text_MissionName, Mission.Utility.GetGrowthNameString(curGrowthMission.mission));

		// The buttons follow the mission state. Doing shows move, Reward shows the reward button
		// and its effect, and any other state shows neither.
		UIUtil.SetActive(button_Move, GrowthState.Doing == curGrowthMission.state);
		UIUtil.SetActive(button_Reward, GrowthState.Reward == curGrowthMission.state);
		UIUtil.SetActive(go_RewardFX, GrowthState.Reward == curGrowthMission.state);

		// Apply leaves the loop effect on and the start effect off.
		OnStartFX(false);
	}

	void StartOpen()
	{
		if (null == unit_Tweener)
			return;

		isOpen = true;

		// Input stays locked until UnLock runs, one second after the tweener reports completion.
		SetLock(true);
		RefreshButton();
		OnStartFX(true);
		unit_Tweener.Set(true);
	}

	void RefreshButton()
	{
		UIUtil.SetActive(button_Open, false == isOpen);
		UIUtil.SetActive(button_Close, isOpen);
	}

	void OnTween(bool bOpen)
	{
		if (null == unit_Tweener)
			return;

		// isOpen changes when the tween starts, not when it ends.
		isOpen = bOpen;
		unit_Tweener.Play(isOpen);
	}

	void OnTutorial(bool bShow)
	{
		isTutorial = bShow;

		foreach (GameObject go in go_Tutorials)
			UIUtil.SetActive(go, bShow);
	}

	void OnStartFX(bool bStart)
	{
		UIUtil.SetActive(go_StartFX, bStart);
		UIUtil.SetActive(go_LoopFX, false == bStart);
	}

	public void SetLock(bool bLock)
	{
		isLock = bLock;
	}

	public void Show()
	{
		SetLock(true);
		OnTween(true);
		RefreshButton();
	}

	public void Hide()
	{
		SetLock(true);
		OnTween(false);
		OnStartFX(false);
		RefreshButton();
	}

	void UnLock()
	{
		SetLock(false);
	}

	void OnTweenFinish(bool bForward)
	{
		// Invoke finds UnLock by its name, so renaming that method stops the delayed unlock.
		base.Invoke("UnLock", 1f);
	}

	public void OnHideTutorial()
	{
		OnTutorial(false);
	}

	public void OnMenuSound()
	{
		AppSound.PlayUISound(UIEffectSound.MenuSelect);
	}

	public void OnOkSound()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);
	}

	public void OnClickOpen()
	{
		if (true == isTutorial || true == isOpen)
			return;

		Show();
	}

	public void OnClickClose()
	{
		if (true == isTutorial || false == isOpen)
			return;

		Hide();
		// Clears the lock that Hide just set, so taps act again before the closing tween ends.
		// OnTweenFinish unlocks once more afterwards.
		SetLock(false);
	}

	public void OnClickMove()
	{
		if (true == isTutorial)
			return;

		// Clicks made while a tween is playing are ignored.
		if (null != unit_Tweener && true == unit_Tweener.isPlaying)
			return;

		if (null == curGrowthMission || GrowthState.Doing != curGrowthMission.state)
			return;

		AppMove.Action(curGrowthMission.mission.sceneType);
	}

	public void OnClickReward()
	{
		if (true == isTutorial)
			return;

		if (null != unit_Tweener && true == unit_Tweener.isPlaying)
			return;

		if (null == curGrowthMission || GrowthState.Reward != curGrowthMission.state)
			return;

		Singleton<DataGlobalProtocol>.Inst.OnSend_R_MISSION_GROW_REWARD(curGrowthMission.mission.seasonTID);

		// Hides right after sending the reward request. The buttons shown change only when Apply
		// runs again.
		Hide();
	}
}
