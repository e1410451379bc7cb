/*
 * MonoBehaviour that hosts league auto-play. It is the IControl AutoPlayer reports to, it drives
 * AutoPlayer.Update from Unity's Update, and AutoPlaying starts runs. Active must run first so
 * that gcAuto points at a component; it reuses one found under the given object or creates a
 * persistent child for it. The inspector config is used as set when isTesting is on; otherwise
 * AutoPlaying overwrites it with fixed values.
 */
using System;
using League.Auto;
using UnityEngine;

public class LeagueAutoTool : MonoBehaviour, League.Auto.IControl
{
    #region [member class or function]
    public static LeagueAutoTool gcAuto { get; private set; }
    public static bool isPlaying { get; private set; }
    [SerializeField] bool isTesting = false;

    public static LeagueSeason.ScheduleManager scheduleMgr { get { return Singleton<LeagueManager>.Inst.scheduleMgr; } }
    public static League.AutoPlayer autoPlayer { get { return Singleton<League.AutoPlayer>.Inst; } }

    [SerializeField] League.Auto.Config autoConfig = new League.Auto.Config();

    public static bool isTest { get { return gcAuto.isTesting; } }
    #endregion

    #region [mono function]
    void Update()
    {
        if (autoPlayer.isPlaying)
        {
            if (null != MessageBoxUI.main)
            {
                // Any open message box halts auto-play; the autoPlayer.Update call below then does
                // nothing because the step is None.
                if (MessageBoxUI.main.isActive)
                {
                    autoPlayer.Stop();
                }
            }

            autoPlayer.Update();
        }
    }
    #endregion

    #region [IControl implementation function]
    public void OnActiveUI(int playCount, int maxCount, System.Action onBreak)
    {
        // The static isPlaying flag is set even when no UI info is available to show.
        isPlaying = true;

        var uiInfo = LeagueAutoPlayUI.GetSetInfo();
        if (null != uiInfo)
        {
            uiInfo.curPlayCount = playCount;
            uiInfo.maxPlayCount = maxCount;
            uiInfo.onBreakAction = onBreak;

            LeagueAutoPlayUI.Active(uiInfo);
        }
    }

    public void OnRefreshUI(int playCount, int maxCount)
    {
        var uiInfo = LeagueAutoPlayUI.GetSetInfo();
        if (null != uiInfo)
        {
            uiInfo.curPlayCount = playCount;
            uiInfo.maxPlayCount = maxCount;

            LeagueAutoPlayUI.Active(uiInfo);
        }
    }

    public void OnBreakUI()
    {
        isPlaying = false;
        LeagueAutoPlayUI.Close();
    }

    public void OnLOG(Step step, string logInfo)
    {
    }
    #endregion

    #region [static function]
    static public LeagueAutoTool Active(GameObject go)
    {
        if (null != go)
        {
            gcAuto = go.GetComponentInChildren<LeagueAutoTool>();
            if (null != gcAuto)
            {
                return gcAuto;
            }
        }

        // Reached when go is null or has no such component: a new object that survives scene loads
        // is created and passed to GameObjectUtil.AttachObject with go.
        GameObject child = new GameObject("[[_LEAGUE_AUTO_TOOL_]]");
        UnityEngine.Object.DontDestroyOnLoad(child);

        GameObjectUtil.AttachObject(go, child);

        LeagueAutoTool comp = child.AddComponent<LeagueAutoTool>();
        gcAuto = comp;
        return comp;
    }

    static public bool AutoPlaying(int maxCount)
    {
        if (null == gcAuto)
            return false;

        if (false == scheduleMgr.isValid)
            return false;

        // cfg is the same Config instance as the serialized field, so the values written below
        // stay on the component.
        League.Auto.Config cfg = gcAuto.autoConfig;

        if (false == gcAuto.isTesting)
        {
            // Normal runs follow the current series, play maxCount matches at normal speed, hold
            // each result for 2 via MatchResultEx, and stop at the derby and All-Star.
            cfg.seriesType = scheduleMgr.seriesType;
            cfg.maxPlayCount = maxCount;
            cfg.matchResult = false;
            cfg.delayTicks = 500;
            cfg.timeScale = 1.0f;
            cfg.resultViewTime = 2.0f;
            cfg.isNextRound = false;
            cfg.isPlayHRDerby = true;
            cfg.isPlayAllStar = true;
        }
        else
        {
            // In test mode the inspector values are kept as set; turning off All-Star or the derby
            // also calls the schedule setters with 99.
            if(false == cfg.isPlayAllStar)
            {
                scheduleMgr.SetAllStar(99);
            }
            if(false == cfg.isPlayHRDerby)
            {
                scheduleMgr.SetHRDerby(99);
            }
        }

        autoPlayer.Play(cfg, gcAuto);
        return true;
    }
    #endregion
}
