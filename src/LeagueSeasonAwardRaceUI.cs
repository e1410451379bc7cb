/*
 * Holds three rank panels (pitcher, batter and golden gloves) under tabs, together with one shared
 * reward panel. Load activates the prefab through the UIManager, Init sets the tab strings and
 * initialises each panel that is assigned, and Apply stores the schedule manager and opens the
 * pitcher tab. Each tab click sets pageType, restyles the tab buttons and runs Refresh. Refresh
 * fills only the selected panel and the reward panel for that category, then shows the selected
 * panel and hides the other two.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 리그대회 페넌트 레이스 화면.
/// 투수, 타자, 황금장갑
/// </summary>
public class LeagueSeasonAwardRaceUI : UIBase
{
    /// <summary>
    /// AdjustSubTab uses these values as indices into button_Tabs, so the tab buttons must be
    /// ordered Pitcher, Batter, GoldenGloves.
    /// </summary>
    public enum PageType
    {
        Pitcher = 0,
        Batter,
        GoldenGloves,
    }

    [SerializeField] private Unit.UnitStringUI unit_Strings = null;

    [SerializeField] private LeagueSeasonPlayerRankUI pitcherRankUI = null;
    [SerializeField] private LeagueSeasonPlayerRankUI batterRankUI = null;
    [SerializeField] private LeagueSeasonPlayerRankUI goldenGlovesUI = null;

    [SerializeField] private LeagueSeasonPlayerRankRewardUI rewardUI = null;

    [SerializeField] private Button[] button_Tabs = null;

    private LeagueSeason.ScheduleManager scheduleMgr = null;
    
    private PageType pageType;

    /// <summary>
    /// Returns null when uiMgr is null or activation fails; only a failed activation logs an error.
    /// </summary>
    public static LeagueSeasonAwardRaceUI Load(UIManager uiMgr, int index)
    {
        if (null == uiMgr)
            return null;

        LeagueSeasonAwardRaceUI ui = uiMgr.Active<LeagueSeasonAwardRaceUI>(index, new UIResc("LeagueSeason", string.Empty, "LeagueSeasonAwardRaceUI"), null, false);
        if (ui == null)
        {
            Debug.LogErrorFormat("[LEAGUES || SEASON] LeagueSeasonTeamRankUI active is failed!");
        }

        return ui;
    }

    public override void Init()
    {
        base.Init();

        InitString();

        if (null != pitcherRankUI)
        {
            pitcherRankUI.Init();
        }

        if (null != batterRankUI)
        {
            batterRankUI.Init();
        }

        if (null != goldenGlovesUI)
        {
            goldenGlovesUI.Init();
        }
    }

    private void InitString()
    {
        Unit.UnitStringUI.Set(unit_Strings, 0, 939064); // 투수
        Unit.UnitStringUI.Set(unit_Strings, 1, 939065); // 타자
        Unit.UnitStringUI.Set(unit_Strings, 2, 939066); // 황금장갑
    }

    /// <summary>
    /// Always opens on the Pitcher tab, whichever tab was shown before.
    /// </summary>
    public void Apply(LeagueSeason.ScheduleManager scheduleMgr)
    {
        this.scheduleMgr = scheduleMgr;
        
        pageType = PageType.Pitcher;

        AdjustSubTab(PageType.Pitcher);
        Refresh();
    }

    public void Refresh()
    {
        // Panels that are not assigned are skipped, so a missing panel leaves its tab empty
        // without throwing.
        switch (pageType)
        {
            case PageType.Pitcher:
                if (null != pitcherRankUI)
                {
                    pitcherRankUI.ApplyPitcherRank();
                }

                if (null != rewardUI)
                {
                    rewardUI.ApplyPitcher();
                }
                break;

            case PageType.Batter:
                if (null != batterRankUI)
                {
                    batterRankUI.ApplyBatterRank();
                }

                if (null != rewardUI)
                {
                    rewardUI.ApplyBatter();
                }
                break;

            case PageType.GoldenGloves:
                if (null != goldenGlovesUI)
                {
                    goldenGlovesUI.ApplyGoldenGloves();
                }

                if (null != rewardUI)
                {
                    rewardUI.ApplyGoldenGloves();
                }
                break;
        }

        // Visibility is set after filling, so only the current category's panel stays visible.
        UIUtil.SetActive(pitcherRankUI, (pageType == PageType.Pitcher));
        UIUtil.SetActive(batterRankUI, (pageType == PageType.Batter));
        UIUtil.SetActive(goldenGlovesUI, (pageType == PageType.GoldenGloves));
    }

    /// <summary>
    /// The selected tab gets Custom1 and is made non-interactable, so it cannot be pressed again;
    /// the other tabs get Custom0 and stay clickable.
    /// </summary>
    private void AdjustSubTab(PageType curPage)
    {
        for (int i = 0; i < button_Tabs.Length; ++i)
        {
            bool bOn = (i == (int)curPage) ? true : false;

            button_Tabs[i].interactable = !bOn;
            ColorSetterUtil.SetColorSetter(button_Tabs[i], bOn ? ColorSetter.State.Custom1 : ColorSetter.State.Custom0);
        }
    }

    private void OnSelectTab(PageType curPage)
    {
        pageType = curPage;

        AdjustSubTab(pageType);

        Refresh();
    }

    /// <summary>
    /// Each public tab handler passes a fixed PageType to OnSelectTab.
    /// </summary>
    public void OnClickTab01()
    {
        OnSelectTab(PageType.Pitcher);
    }

    public void OnClickTab02()
    {
        OnSelectTab(PageType.Batter);
    }

    public void OnClickTab03()
    {
        OnSelectTab(PageType.GoldenGloves);
    }

    /// <summary>
    /// Plays only a UI sound and changes no page state.
    /// </summary>
    public void OnSoundOK()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
    }

    public void OnSoundSelect()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);
    }
}
