/*
 * Top-level schedule screen that switches between a pennant-race view and a post-season view. Load
 * activates it through the UI manager and logs an error if that fails. Init initialises both child
 * views. Apply hides both views, then shows and fills only the one chosen by
 * scheduleMgr.isPennantRace, passing it the same manager.
 */
using Manage;
using UnityEngine;

public class LeagueSeasonScheduleUI : UIBase
{
    [SerializeField]
    private LeagueSeasonPennantRaceScheduleUI uiPennantRace;
    [SerializeField]
    private LeagueSeasonPostSeasonScheduleUI uiPostSeason;

    private LeagueSeason.ScheduleManager scheduleMgr = null;
    
    public LeagueSeasonScheduleUI()
    {
    }

    public static LeagueSeasonScheduleUI Load(UIManager uiMgr, int index)
    {
        if(null == uiMgr) return null;

        // The screen is activated from the "LeagueSeason" resource group under this class's name;
        // the result is null on failure and is returned anyway after logging.
        LeagueSeasonScheduleUI ui = uiMgr.Active<LeagueSeasonScheduleUI>(index, new UIResc("LeagueSeason", string.Empty, "LeagueSeasonScheduleUI"));
        if(null == ui)
        {
            Debug.LogErrorFormat("[LEAGUES || SEASON] {0} active is failed!", typeof(LeagueSeasonScheduleUI).Name);
        }

        return ui;
    }

    public override void Init()
    {
        base.Init();
        if(null != uiPennantRace) uiPennantRace.Init();
        if(null != uiPostSeason) uiPostSeason.Init();
    }

    public void Apply(LeagueSeason.ScheduleManager scheduleMgr)
    {
        this.scheduleMgr = scheduleMgr;
        // With a null manager, both child views keep their previous visibility and contents.
        if(null == this.scheduleMgr) return;

        // Both views are hidden first, so at most one is visible after Apply, and none if the
        // chosen view is not assigned.
        UIUtil.SetActive(uiPennantRace, false);
        UIUtil.SetActive(uiPostSeason, false);

        if(scheduleMgr.isPennantRace)
        {
            ApplyPennantRace();
        }
        else
        {
            ApplyPostSeason();
        }
    }

    private void ApplyPennantRace()
    {
        if(null == uiPennantRace) return;
        UIUtil.SetActive(uiPennantRace, true);

        uiPennantRace.Apply(scheduleMgr);
    }

    private void ApplyPostSeason()
    {
        if(null == uiPostSeason) return;
        UIUtil.SetActive(uiPostSeason, true);

        uiPostSeason.Apply(scheduleMgr);
    }
    

    #region Sound
    public void OnSoundOK()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
    }

    public void OnSoundCancel()
    {
        AppSound.PlayUISound(UIEffectSound.Cancel);
    }

    /// <summary>
    /// Unlike the schedule row's select sound, this one is played without the extra true argument.
    /// </summary>
    public void OnSoundSelect()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);
    }
    #endregion
}
