/*
 * Tabbed season overview with team ranking, schedule and award race panels. Each panel is loaded
 * into its own base slot the first time its tab is picked. Selecting a tab stores it, restyles the
 * tab buttons, reapplies that panel from the season schedule manager and shows only that panel.
 * Apply sets the top bar and opens on team ranking.
 */
using Unit;

using UnityEngine;
using UnityEngine.UI;

public class MyClubSeasonInfoSceneUI : UIManager
{
	public enum UIType : int
	{
		TeamRank = 0,
		Schedule,
		AwardRace,
		Max,
	}

	[SerializeField]
	private UnitStringUI unit_Strings = null;

	[SerializeField]
	private Button[] button_Tabs = null;

	private LeagueSeasonTeamRankUI teamRankUI = null;
	private LeagueSeasonScheduleUI scheduleUI = null;
	private LeagueSeasonAwardRaceUI awardRaceUI = null;

	private UIType curMainTab = UIType.Max;

    /// <summary>
    /// Both lookups go through the MyClubManager singleton on each access.
    /// </summary>
    private MyClubManager myClubMgr { get { return Singleton<MyClubManager>.Inst; } }
    private MyClub.Season seasonMgr { get { return myClubMgr.season; } }

    public override void Init()
    {
        NewBases((int)UIType.Max);

        base.Init();
        
		InitString();
    }
	
	private void InitString()
	{
		UnitStringUI.Set(this.unit_Strings, 0, 932032);
		UnitStringUI.Set(this.unit_Strings, 1, 932033);
		UnitStringUI.Set(this.unit_Strings, 2, 932034);
	}

	public void Apply()
	{
		MainTopUI.Active(932031);
		
		OnSelectMainTab(UIType.TeamRank);
	}
	
	private void ApplyTab()
	{
		switch (this.curMainTab)
		{
		// Each panel is loaded once and kept, but its data is reapplied on every selection so it
		// reflects the current schedule state.
		case UIType.TeamRank:
			if (null == this.teamRankUI)
			{
				teamRankUI = LeagueSeasonTeamRankUI.Load(this, (int)UIType.TeamRank);
			}

			if (null != teamRankUI)
			{
                teamRankUI.Apply(seasonMgr.scheduleMgr.level, seasonMgr.scheduleMgr.teamRanking, seasonMgr.scheduleMgr.isPennantRace);
			}
			break;

		case UIType.Schedule:
			if (null == this.scheduleUI)
			{
				scheduleUI = LeagueSeasonScheduleUI.Load(this, (int)UIType.Schedule);
			}
			
			if (null != scheduleUI)
			{
				scheduleUI.Apply(seasonMgr.scheduleMgr);
			}
			break;

		case UIType.AwardRace:
			if (null == this.awardRaceUI)
			{
				awardRaceUI = LeagueSeasonAwardRaceUI.Load(this, (int)UIType.AwardRace);
			}
			
			if (null != awardRaceUI)
			{
                awardRaceUI.Apply(seasonMgr.scheduleMgr);
			}
			break;
		}
		
		// Visibility is set after loading, so the just-selected panel is shown and the other two
		// are hidden.
		UIUtil.SetActive(this.teamRankUI, (UIType.TeamRank == this.curMainTab) ? true : false);
		UIUtil.SetActive(this.scheduleUI, (UIType.Schedule == this.curMainTab) ? true : false);
		UIUtil.SetActive(this.awardRaceUI, (UIType.AwardRace == this.curMainTab) ? true : false);
	}
	
	private void AdjustMainTab(UIType uiType)
	{
		// Button index i pairs with UIType value i. The selected tab is made non-interactable and
		// coloured On, and the rest are made interactable and coloured Off.
		for (int i = 0; i < this.button_Tabs.Length; i++)
		{
			bool isOn = (i == (int)uiType) ? true : false;
			this.button_Tabs[i].interactable = !isOn;
			
			ColorSetterUtil.SetColorSetter(this.button_Tabs[i], (isOn) ? ColorSetter.State.On : ColorSetter.State.Off);
		}
	}
	
	private void OnSelectMainTab(UIType uiType)
	{
		this.curMainTab = uiType;
		
		AdjustMainTab(uiType);
		
		ApplyTab();
	}

	public void OnClickTab01()
	{
		OnSelectMainTab(UIType.TeamRank);
	}

	public void OnClickTab02()
	{
		OnSelectMainTab(UIType.Schedule);
	}

	public void OnClickTab03()
	{
		OnSelectMainTab(UIType.AwardRace);
	}

	public void OnSelectSound()
	{
		AppSound.PlayUISound(UIEffectSound.MenuSelect);
	}
}
