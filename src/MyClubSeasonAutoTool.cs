/*
 * Drives automatic season play from a Unity component. Active finds or creates the component and
 * stores it in gcAuto; AutoPlaying fills that component's Config and starts the shared AutoPlayer
 * with the component as its IControl, and Update then advances the player each frame. The
 * AutoPlayer reports back through the IControl methods, which open, refresh and close the
 * auto-play UI and keep isPlaying in step.
 */
using System;
using MyClub;
using MyClub.Auto;
using UnityEngine;

public class MyClubSeasonAutoTool : MonoBehaviour, IControl
{
    public static MyClubSeasonAutoTool gcAuto { get; private set; }
    public static bool isPlaying { get; private set; } = false;

    public static LeagueSeason.ScheduleManager scheduleMgr
    {
        get { return Singleton<MyClubManager>.Inst.season.scheduleMgr; }
    }
    public static AutoPlayer autoPlayer
    {
        get { return Singleton<AutoPlayer>.Inst; }
    }

    /// <summary>
    /// Both properties read through gcAuto, so they throw until Active has set it.
    /// </summary>
    public static bool isTest { get { return gcAuto.isTesting; } }
    public static MyClub.Auto.Config testConfig { get { return gcAuto.autoConfig; } }
    [SerializeField] private bool isTesting = false;
    [SerializeField] private MyClub.Auto.Config autoConfig = new MyClub.Auto.Config();
	
	// Update is called once per frame
	void Update () {
        if (autoPlayer.isPlaying)
        {
            // An open message box stops auto-play, and the player is still updated once in this
            // frame after Stop.
            if (null != MessageBoxUI.main && MessageBoxUI.main.isActive)
                autoPlayer.Stop();

            autoPlayer.Update();
        }
	}

    #region [IControl Methods]
    public void OnActiveUI(int playCount, int maxCount, Action onBreak)
    {
        isPlaying = true;

        AutoPlayInfo info = MyClubSeasonAutoPlayUI.GetSetInfo();
        if (null != info)
        {
            info.curPlayCount = playCount;
            info.maxPlayCount = maxCount;
            info.onBreakAction = onBreak;
            MyClubSeasonAutoPlayUI.Active(info);
        }
    }

    public void OnRefreshUI(int playCount, int maxCount)
    {
        AutoPlayInfo info = MyClubSeasonAutoPlayUI.GetSetInfo();
        if (null != info)
        {
            info.curPlayCount = playCount;
            info.maxPlayCount = maxCount;
            MyClubSeasonAutoPlayUI.Active(info);
        }
    }

    public void OnBreakUI()
    {
        isPlaying = false;
        MyClubSeasonAutoPlayUI.Close();
    }

    public void OnLOG(Step step, string logInfo)
    {
        // The format string uses only {1}, so the step is passed but never shown.
        MessageBoxUI.Open(MsgType.Ok, string.Format("{1}", step, logInfo), 2f);
    }
    #endregion

    public static MyClubSeasonAutoTool Active(GameObject go)
    {
        if (null != go)
        {
            gcAuto = go.GetComponentInChildren<MyClubSeasonAutoTool>();
            if (null != gcAuto)
                return gcAuto;
        }

        // Reached when go is null or holds no tool; the new object is kept across scene loads and
        // becomes the instance gcAuto points to.
        GameObject goTool = new GameObject("[[_MYCLUB_SEASON_AUTO_TOOL_]]");
        UnityEngine.Object.DontDestroyOnLoad(goTool);
        GameObjectUtil.AttachObject(go, goTool);
        MyClubSeasonAutoTool ret = goTool.AddComponent<MyClubSeasonAutoTool>();
        gcAuto = ret;
        
        return ret;
    }

    /// <summary>
    /// Returns false before Active has run or while the schedule is invalid. The inspector Config
    /// object is reused and changed in place on every call.
    /// </summary>
    public static bool AutoPlaying(int maxCount)
    {
        if (null == gcAuto)
            return false;
        
        if(!scheduleMgr.isValid)
            return false;

        MyClub.Auto.Config config = gcAuto.autoConfig;
        config.seriesType = scheduleMgr.seriesType;
        if (!gcAuto.isTesting)
        {
            config.playType = scheduleMgr.matchDataMgr.playType;
            config.maxPlayCount = maxCount;
            // NOTE. Game Option
            config.matchResult = false;
            config.delayTicks = 500;
            config.timeScale = 1f;
            config.resultViewTime = 2f;
            config.isNextRound = false;
            // NOTE. Series
            config.isPlayHRDerby = true;
            config.isPlayAllStar = true;
        }
        else
        {
            // In test mode the inspector values are kept, and each event turned off is passed 99
            // in the schedule manager.
            if (!config.isPlayAllStar) scheduleMgr.SetAllStar(99);
            if (!config.isPlayHRDerby) scheduleMgr.SetHRDerby(99);
        }
        autoPlayer.Play(config, gcAuto);

        return true;
    }

    public void SetTest(bool isTest)
    {
        isTesting = isTest;
    }
}
