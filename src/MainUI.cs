/*
 * Builds and holds the one UI root that persists across scenes. Initialize loads the "MainUI"
 * resource and finds or adds its UIManager, EventSystem, GraphicRaycaster and DepthManager,
 * keeping them in static fields. It then prepares the icon pool and 103 slots and marks the root
 * DontDestroyOnLoad. SettingUI rebuilds the root through Destroy and Initialize when it is missing
 * or invalid, applies touch sensitivity and creates each fixed screen whose static reference is
 * null. The other helpers forward to UIManager.uiMainMgr using a UI enum value cast to a slot
 * index, and several of them do not check that Initialize has succeeded.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

// ******************************************************************************************
public static class MainUI
{
	/// <summary>
	/// Set by Initialize; Layer reads it without a null check, so Layer needs a successful
	/// Initialize first.
	/// </summary>
	public static DepthManager			depthMgr;
	/// <summary>
	/// Read by UpdateTouchSens for the drag threshold, and its GameObject is passed to
	/// DepthManager.Initialize.
	/// </summary>
	public static EventSystem			eventSystem;
	public static GraphicRaycaster		uiRaycaster;
	
	private static GameObject[]			layer;
	
	// ******************************************************************************************
	public static bool Initialize()
	{
		// On failure SettingUI and ActiveUI set nothing up; a root that a later step leaves invalid
		// is destroyed by SettingUI before it tries again.
		GameObject goMain = UIManager.MakeOBJ(new UIResc("In_Common", "MainUI") );
		// A failed load returns before any static field is touched.
		if (null == goMain)	{
			Debug.LogError("[UI] MainUI_UGUI object load failed!");
			return false;
		}

		// UI 매니저 찾기
		UIManager mgr = goMain.GetComponentInChildren<UIManager>();
		// A UIManager anywhere under the root is preferred; only when none exists is one added to
		// the root itself.
		if (null == mgr)
			mgr = goMain.AddComponent<UIManager>();
		if (null == mgr)	{
			Debug.LogError("[UI] MainUI_UGUI's UIManager load failed!");
			return false;
		}
		// Published before the remaining checks, so if a later step returns false, uiMainMgr
		// already points at this root.
		UIManager.uiMainMgr = mgr;

		// 이벤트 시스템 찾기
		if (!InitEventSystem(goMain))
			return false;

		if (!InitUIRaycast(goMain))
			return false;

		// Depth 매니저 찾기
		DepthManager depth = goMain.GetComponentInChildren<DepthManager>();
		if (null == depth)
			depth = goMain.AddComponent<DepthManager>();
		if (null == depth)	{
			Debug.LogError("[UI] MainUI_UGUI's DepthManager load failed!");
			return false;
		}
		depthMgr = depth;
		// Needs eventSystem, which InitEventSystem has set by this point; moving this call above
		// it would pass a null or stale field.
		depthMgr.Initialize(eventSystem.gameObject);
		
		// 게임 낫 아이콘 Pool
		Singleton<GameNotiIconUIManager>.Inst.MakePool();

		// 메인 UI 초기화.
		UIManager.uiMainMgr.NewBases(103);
		// Runs after NewBases(103); CleanUIs walks indices 0 to 102, so that literal and
		// CleanUIs's loop bound go together.
		UIManager.uiMainMgr.Init();
		
		// Because the root survives scene loads, it only goes away through Destroy.
		Object.DontDestroyOnLoad(goMain);
		return true;
	}

	// ******************************************************************************************
	public static void Destroy()
	{
		// With no manager there is nothing to tear down, so a second Destroy returns here.
		if (null == UIManager.uiMainMgr)
			return;

		// The screens kept in static references go with the root, so that SettingUI makes them
		// again under the next one.
		MessageUI.main			= null;
		WaitingUI.main			= null;
		MainTopUI.instance		= null;
		BroadcastUI.instance	= null;
		AlarmBoxUI.instance		= null;
		TimerBoxUI.main			= null;
		MessageBoxUI.main		= null;
		LongTouchUI.instance	= null;
		MissionGuideUI.instance	= null;

		// 게임 낫 아이콘 Pool
		Singleton<GameNotiIconUIManager>.Inst.Destroy();
		
		// Unity defers Object.Destroy to the end of the frame, so when SettingUI re-initializes at
		// once, old and new roots coexist briefly.
		Object.Destroy(UIManager.uiMainMgr.gameObject);
		// Clearing this is what makes SettingUI and ActiveUI treat the root as missing.
		UIManager.uiMainMgr		= null;
	}

	// ******************************************************************************************
	public static void SettingUI()
	{
		// Re-creates the whole root if it is missing or reports itself invalid, destroying the old
		// one first; without a root nothing is set up.
		if (null == UIManager.uiMainMgr || !UIManager.uiMainMgr.isValid)	{
			Destroy();
			if (!Initialize())
				return;
		}
		
		#region touch sens
		// Runs on every call, so a rebuilt root's new EventSystem also gets the stored
		// sensitivity.
		UpdateTouchSens();
		#endregion touch sens

		// Each screen is created only while its static reference is null, so repeated SettingUI
		// calls do not duplicate screens; the arguments are layer depth, slot index and resource.
		if (null == MainTopUI.instance)
			MainTopUI.instance			= UIManager.uiMainMgr.AddByMake<MainTopUI>				((int)MainLayerDepth.R0, (int)UI.MainTopUI,			new UIResc("In_Common", "MainTopUI") );
		if (null == BroadcastUI.instance)
			BroadcastUI.instance		= UIManager.uiMainMgr.AddByMake<BroadcastUI>			((int)MainLayerDepth.R1, (int)UI.BroadcastUI,			new UIResc("In_Common", "BroadcastUI") );
        if (null == AlarmBoxUI.instance)
            AlarmBoxUI.instance         = UIManager.uiMainMgr.AddByMake<AlarmBoxUI>             ((int)MainLayerDepth.H0, (int)UI.AlarmBoxUI,          new UIResc("In_Common", "AlarmBoxUI") );
        if (null == TimerBoxUI.main)
			TimerBoxUI.main				= UIManager.uiMainMgr.AddByMake<TimerBoxUI>				((int)MainLayerDepth.H0, (int)UI.TimerBox,			new UIResc("In_Common", "BoxUI", "TimerBoxUI") );
		if (null == MessageBoxUI.main)
			MessageBoxUI.main			= UIManager.uiMainMgr.AddByMake<MessageBoxUI>			((int)MainLayerDepth.H0, (int)UI.MessageBox,		new UIResc("In_Common", "BoxUI", "MessageBoxUI") );
		// This screen's slot index is the literal 5 rather than a UI enum value.
		if (null == WaitingUI.main)		
			WaitingUI.main				= UIManager.uiMainMgr.AddByMake<WaitingUI>				((int)MainLayerDepth.H0, 5,							new UIResc("In_Common", "WaitingUI") );
		if (null == LongTouchUI.instance)
			LongTouchUI.instance		= UIManager.uiMainMgr.AddByMake<LongTouchUI>			((int)MainLayerDepth.H1, (int)UI.LongTouch,			new UIResc("In_Common", "LongTouchUI"), null, true );
        if (null == MissionGuideUI.instance)
            MissionGuideUI.instance     = UIManager.uiMainMgr.AddByMake<MissionGuideUI>         ((int)MainLayerDepth.R2, (int)UI.MissionGuideUI,      new UIResc("In_Common", "MissionGuideUI") );
    }
	
	// ******************************************************************************************
	private static bool InitEventSystem(GameObject goMain)
	{
		EventSystem eventmgr = goMain.GetComponentInChildren<EventSystem>();
		// An added EventSystem gets a StandaloneInputModule alongside it so it can receive input;
		// an existing one keeps whatever module it already has.
		if (null == eventmgr)
		{
			eventmgr = goMain.AddComponent<EventSystem>();
			goMain.AddComponent<StandaloneInputModule>();
		}
		if (null == eventmgr)
		{
			Debug.LogError("[UI] MainUI_UGUI's EventSystem load failed!");
			return false;
		}
		eventSystem = eventmgr;
		return true;
	}
	
	// ******************************************************************************************
	private static bool InitUIRaycast(GameObject goMain)
	{
		// Same find-or-add pattern as the manager: children first, then the root.
		GraphicRaycaster ray = goMain.GetComponentInChildren<GraphicRaycaster>();
		if (null == ray)
			ray = goMain.AddComponent<GraphicRaycaster>();
		if (null == ray)
		{
			Debug.LogError("[UI] MainUI_UGUI's EventSystem load failed!");
			return false;
		}
		uiRaycaster = ray;
		return true;
	}
	
	// ******************************************************************************************
	public static T ActiveUI<T>(UI type, UIResc resc, int depth = 920, bool _active=false, bool _static=false) where T : UIBase
	{
		// Initializes on demand only when no manager exists; if that fails the caller gets null.
		if (null == UIManager.uiMainMgr && !Initialize())
			return null;
		
		T t = UIManager.uiMainMgr.Active<T>(depth, (int)type,	resc);
		if (t != null) {
			// _active defaults to false, so unless the caller passes true, the screen is returned
			// inactive.
			t.SetActive(_active);
			t.SetStatic(_static);
			// Last sibling renders above its siblings under the same parent, bringing this screen
			// to the front.
			t.transform.SetAsLastSibling();
		}
		return t;
	}
	
	// ******************************************************************************************
	public static T ActiveUI<T>(UI type) where T : UIBase
	{
		// Only reactivates a screen already in its slot and never creates one; uiMainMgr is not
		// checked here.
		T t = UIManager.uiMainMgr.At<T>((int)type);
		if (t == null)
			return null;

		t.SetActive(true);
		return t;
	}
	
	// ******************************************************************************************
	public static T InactiveUI<T>(UI type) where T : UIBase
	{
		// Unlike GetUI and RemoveUI, this tolerates a missing manager.
		if (null == UIManager.uiMainMgr)
			return null;
		return UIManager.uiMainMgr.Inactive<T>((int)type);
	}
	
	// ******************************************************************************************
	public static T GetUI<T>(UI type) where T : UIBase
	{
		return UIManager.uiMainMgr.At<T>((int)type);
	}

	// ******************************************************************************************
	public static bool IsActiveUI(UI type)
	{
		// True only when the slot holds a screen and that screen reports itself active.
		UIBase baseUI = UIManager.uiMainMgr.At((int)type);
		if (null != baseUI && baseUI.isActive)
			return true;
		return false;
	}
	
	// ******************************************************************************************
	public static void RemoveUI(UI type)
	{
		UIManager.uiMainMgr.Remove((int)type);
	}

	// ******************************************************************************************
	public static void CleanUIs()
	{
		if (null == UIManager.uiMainMgr)
			return;
		// Screens marked with SetStatic(true), for example through ActiveUI's _static argument,
		// are skipped, as are empty slots; every other slot is removed.
		for (int i=0; i<103; i++) {
			UIBase baseUI = UIManager.uiMainMgr.At(i);
			if (null == baseUI || baseUI.isStatic)
				continue;
			UIManager.uiMainMgr.Remove(i);
		}
	}
	
	// ******************************************************************************************
	public static void ShutsUIs()
	{
		if (null == UIManager.uiMainMgr)
			return;
		UIManager.uiMainMgr.ShutsAll();
	}
	
	// ******************************************************************************************
	public static void ApplyCameraClear(CameraClearFlags flag)
	{
		// Both checks are needed because the manager can exist without a camera assigned.
		if (null != UIManager.uiMainMgr && null != UIManager.uiMainMgr.uiCamera)
			UIManager.uiMainMgr.uiCamera.clearFlags = flag;
	}

	// ******************************************************************************************
	public static GameObject Layer(int depth)
	{
		return depthMgr.GetDepthObject(depth);
	}

	// ******************************************************************************************
	public static Canvas GetCanvas()
	{
		// Looks only on the manager's own GameObject, not its children; Unity returns null when no
		// Canvas is there.
		return UIManager.uiMainMgr.gameObject.GetComponent<Canvas>();
	}

	// ******************************************************************************************
	public static void UpdateTouchSens()
	{
		if (null != eventSystem) {
			// pixelDragThreshold is how far, in pixels, a pointer must move before Unity treats it
			// as a drag.
			int nTouchSens		= GameSetting.GetSetting_Int(SettingType.TouchSens);
			// A stored value of 0 or less is replaced: for example, 0 is saved as 30, read back,
			// and the threshold becomes 30. With no eventSystem, nothing is read or written.
			if (0 >= nTouchSens) {
				GameSetting.UpdateSetting(SettingType.TouchSens, 30);
				nTouchSens		= GameSetting.GetSetting_Int(SettingType.TouchSens);
			}
			eventSystem.pixelDragThreshold = nTouchSens;
		}
	}
	
	// ******************************************************************************************
	public static void SetActive(bool bActive)
	{
		UIManager.uiMainMgr.SetActive(bActive);
	}

	// ******************************************************************************************
	public static bool IsUIOn(GameObject go)
	{
		// Uses EventSystem.current rather than the stored eventSystem, and is true only when go is
		// exactly the selected object.
		if (null != EventSystem.current.currentSelectedGameObject && EventSystem.current.currentSelectedGameObject.Equals(go))
			return true;
		return false;
	}
}
