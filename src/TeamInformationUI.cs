/*
 * Popup that shows a quick-match team: its logo, lineup averages as bar graphs, one featured
 * batter and pitcher, and a bookmark toggle. Open activates the popup, clears all callbacks and
 * calls SetTeam, which fills every section from table data for the given team. Click handlers play
 * a sound and pass the team TID to whatever callbacks the caller assigned after Open. The featured
 * players open a detail box built from a freshly created card.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Unit;
using Manage;
using System.Linq;

public class TeamInformationUI : UIManager
{
    [SerializeField] PopupFrameUI uiFrame;
    [SerializeField] UnitStringUI stringUIs;
    [SerializeField] UnitTeamUI unit_Team;
    [SerializeField] ScrollRect scrollRect;
    [SerializeField] List<BarGraph> graph_Stat;
    [SerializeField] Text text_Overall;
    [SerializeField] Toggle toggle_Bookmark;
    [SerializeField] Button button_ChooseTeam;
    [SerializeField] UnitPlayerUI unit_Batter;
    [SerializeField] UnitPlayerUI unit_Pitcher;

    public System.Action<int> onClickFormationView;
    public System.Action<int> onClickSelectTeam;
    public System.Action onClickClose;
	public System.Action<int> onAddBookmark;
    public System.Action<int> onDelBookmark;

	public int teamTID { get; private set; }

	/// <summary>
	/// Card TIDs of the featured players. They are assigned only when ApplyStat finds a matching
	/// lineup entry, and a value of zero or less makes the click handlers do nothing.
	/// </summary>
	int batterID;
	int pitcherID;

	public override void Init()
	{
        NewBases(103);

		base.Init();
		if (null != uiFrame)
		{
            uiFrame.Init();
		}

        UnitStringUI.Set(stringUIs, 0, 920065);
        UnitStringUI.Set(stringUIs, 2, 900063);
        UnitStringUI.Set(stringUIs, 3, 900038);
        UnitStringUI.Set(stringUIs, 4, 900092);
        UnitStringUI.Set(stringUIs, 5, 900000);
        UnitStringUI.Set(stringUIs, 6, 900001);
        UnitStringUI.Set(stringUIs, 7, 900002);
        UnitStringUI.Set(stringUIs, 8, 900003);
        UnitStringUI.Set(stringUIs, 9, 900004);
        UnitStringUI.Set(stringUIs, 10, 900005);
        UnitStringUI.Set(stringUIs, 11, 900006);
        UnitStringUI.Set(stringUIs, 12, 900007);
        UnitStringUI.Set(stringUIs, 13, 900008);
        UnitStringUI.Set(stringUIs, 14, 900009);
        UnitStringUI.Set(stringUIs, 15, 920133);
        UnitStringUI.Set(stringUIs, 16, 920004);
        UnitStringUI.Set(stringUIs, 17, 920032);
        UnitStringUI.Set(stringUIs, 18, 920033);
    }

	public override void Clear()
	{
		base.Clear();
	}

    /// <summary>
    /// Back closes the popup the same way as the close button.
    /// </summary>
    public override bool Shuts()
    {
        OnClickClose();
        return true;
    }

	// function ---------------------------------------
	public static TeamInformationUI Open(int teamTID, bool enabledButton)
	{
		TeamInformationUI ui = MainUI.ActiveUI<TeamInformationUI>(UI.TeamInfoUI, new UIResc("QuickMatch", "TeamInformationUI"), 920);
		if (null != ui)
		{
            // Callbacks are cleared on each opening so handlers set by an earlier caller do not
            // fire; set them on the returned instance.
            ui.onClickFormationView = null;
            ui.onClickSelectTeam = null;
            ui.onClickClose = null;
            ui.onAddBookmark = null;
            ui.onDelBookmark = null;

			ui.SetTeam(teamTID, enabledButton);
		}

		return ui;
	}

	public override void SetActive(bool value)
	{
		base.SetActive(value);
		if (value)
		{
			// Each time the popup is shown, the scroll view returns to its left end.
			scrollRect.horizontalNormalizedPosition = 0.0f;
		}
	}

	public void ApplyBookmark()
	{
		toggle_Bookmark.isOn = Singleton<QuickMatchManager>.Inst.IsBookmarkID(teamTID);
	}

	public void ApplyStat()
	{
		unit_Team.Apply(Unit.TeamUnit.Build(teamTID));

		TeamListData tData = TeamListTBL.GetData(teamTID);
		List<QuickMatchTeamLineupData> qtlDatas = QuickMatchTeamLineupTBL.GetData(teamTID);
		// Falls back to the event lineup table when the regular table has no entry for this team.
		if (null == qtlDatas)
			qtlDatas = QuickMatchEventTeamLineupTBL.GetData(teamTID);
		if (null != qtlDatas)
		{
			int i;
			for (i = 0; i < qtlDatas.Count; ++i)
			{
				// The featured batter is the entry at lineup index 4 with a batter position, and
				// the pitcher is the entry at index 0 with position 10. If several entries match,
				// the last one wins.
				if (qtlDatas[i].lineupIndex == 4 && PlayerDefinePositionIdTBL.IsBatter(qtlDatas[i].position))
				{
					batterID = qtlDatas[i].cardTID;
					unit_Batter.Apply(batterID);
				}
				else if (qtlDatas[i].lineupIndex == 0 && qtlDatas[i].position == 10)
				{
					pitcherID = qtlDatas[i].cardTID;
					unit_Pitcher.Apply(pitcherID);
				}
			}

			Roster roaster = new Roster();
			// Averages come from the lineup of the built roster, not from the table entries above.
			// If the roster cannot be built, the overall text and graphs keep their previous
			// values.
			if (RosterFactory.BuildRoster_QuickMatch(ref roaster, teamTID))
			{
				List<PlayerBase> total = roaster.GetPlayers(RosterType.Lineup);
				List<PlayerBase> batters = roaster.GetBatters(RosterType.Lineup);
				List<PlayerBase> pitchers = roaster.GetPitchers(RosterType.Lineup);

				SetOverall(Utility.GetAVGOverall(total));

				// Graphs 0 to 5 hold batter averages and graphs 6 to 9 hold pitcher averages.
				SetStat(0, Utility.GetAVGOverall(batters, PlayerStat.B_Contact));
				SetStat(1, Utility.GetAVGOverall(batters, PlayerStat.B_Power));
				SetStat(2, Utility.GetAVGOverall(batters, PlayerStat.B_BattingEye));
				SetStat(3, Utility.GetAVGOverall(batters, PlayerStat.R_Sense));
				SetStat(4, Utility.GetAVGOverall(batters, PlayerStat.D_Defense));
				SetStat(5, Utility.GetAVGOverall(batters, PlayerStat.D_Throw));

				SetStat(6, Utility.GetAVGOverall(pitchers, PlayerStat.P_Control));
				SetStat(7, Utility.GetAVGOverall(pitchers, PlayerStat.P_BallPower));
				SetStat(8, Utility.GetAVGOverall(pitchers, PlayerStat.P_Stamina));
				SetStat(9, Utility.GetAVGOverall(pitchers, PlayerStat.P_Mental));
			}
		}		
	}

	public void SetTeam(int teamTID, bool enabledButton)
    {
		this.teamTID = teamTID;
		UIUtil.SetActive(button_ChooseTeam, enabledButton);
		SetFrame();
		ApplyStat();
		ApplyBookmark();
	}

	void SetOverall(int overall)
    {
		UIUtil.SetText(text_Overall, overall.ToString());
	}

	void SetStat(int index, int value)
    {
        if (index < graph_Stat.Count)
        {
            // Each bar spans 0 to the global status limit; indices beyond the graph list are
            // ignored.
            graph_Stat[index].SetValue(0.0f, Singleton<GameGlobal>.Inst.maxStatusLimit, value);
        }
    }

    void SetFrame()
    {
        if(null != uiFrame)
        {
            uiFrame.SetTeamLogoByTeamTID(teamTID);            
        }
    }

	public void OnToggleBookmark(bool isOn)
	{
        // Only passes the change on; storing the bookmark is left to the assigned callbacks.
        if(isOn)
		{
			if(null != onAddBookmark)
			{
				onAddBookmark(teamTID);
			}
		}
		else
		{
			if (null != onDelBookmark)
			{
				onDelBookmark(teamTID);
			}
		}
	}

	public void OnClickBatter()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);

		if (batterID <= 0)
			return;

		PlayerBase batter = PlayerFactory.BuildNewCard(batterID);
		if (batter == null)
			return;

		// The detail box opens for a player the user does not own, on the stat view, without tabs.
		PlayerDetailBoxUI.SetInfo setInfo = PlayerDetailBoxUI.setInfo;			
		setInfo.isMyPlayer = false;
		setInfo.pBase = batter;
		setInfo.currType = PlayerDetailBoxUI.UIType.Stat;
		setInfo.isUseTab = false;
		PlayerDetailBoxUI.Open(setInfo);
	}

	public void OnClickPitcher()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);

		if (pitcherID <= 0)
			return;

		PlayerBase pitcher = PlayerFactory.BuildNewCard(pitcherID);
		if (pitcher == null)
			return;

		PlayerDetailBoxUI.SetInfo setInfo = PlayerDetailBoxUI.setInfo;			
		setInfo.isMyPlayer = false;
		setInfo.pBase = pitcher;
		setInfo.currType = PlayerDetailBoxUI.UIType.Stat;
		setInfo.isUseTab = false;
		PlayerDetailBoxUI.Open(setInfo);
	}
	
	public void OnClickFormationView()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
        
		// 해당 팀의 포메이션 뷰 호출
		if(null != onClickFormationView)
		{
			onClickFormationView(teamTID);
		}
    }

    public void OnClickSelectTeam()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);

		// 해당 팀을 선택하는 UI 호출
		if(null != onClickSelectTeam)
		{
			onClickSelectTeam(teamTID);
		}

        // The select callback runs before the popup hides.
        SetActive(false);
    }

    public void OnClickClose()
    {
        AppSound.PlayUISound(UIEffectSound.Cancel);

		// Here the popup hides first and the close callback runs after it.
		this.SetActive(false);

		if(null != onClickClose)
		{
			onClickClose();
		}
	}
}
