/*
 * Shows each team's recent match records in the PreviousInfo game state, one TeamGroup per side.
 * Apply passes each team with its record list from DataManager. TeamGroup fills the user name,
 * emblem and a fixed number of item slots, then writes a win, draw and loss total.
 */
using Manage;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 직전 경기 데이터 보여주는 창 ( 최근 5경기 )
/// </summary>
public class GamePreviousInfoUI : UIBase, Match.IGameStateUI
{
  [SerializeField] private Unit.UnitStringUI unitStrings;

  [SerializeField] private TeamGroup uiAwayTeam;
  [SerializeField] private TeamGroup uiHoemTeam;

  [System.Serializable]
  public class TeamGroup
  {
    [SerializeField] private Text txtUserName;
    [SerializeField] private Unit.UnitTeamUI unitTeam;
    [SerializeField] private GamePrevInfoListItem[] listItems;
    [SerializeField] private Text txtPrevTotal;

    public void Apply(Match.Team team, List<Match.DataManager.RecentRecordData> prevList, bool isNet)
    {
      if(team == null) { return; }

      // The user name is shown only in network games.
      UIUtil.SetActive(txtUserName, isNet);

      // 유저이름
      UIUtil.SetText(txtUserName, string.IsNullOrEmpty(team.teamInfo.teamName) ? string.Empty : team.teamInfo.teamName);

      if(unitTeam != null)
      {
        // 팀로고
        unitTeam.Apply(team.teamInfo.teamTID);
      }

      // 경기 전적 리스트
      int winCount = 0;
      int loseCount = 0;
      int drawCount = 0;

      // Slots past the end of the list, or all slots when the list is null, get the empty layout;
      // for example three records and five slots leave slots 3 and 4 empty.
      for (int i = 0; i < listItems.Length; i++)
      {
        if (prevList == null || prevList.Count <= i)
          listItems[i].Apply(null);
        else
        {
          listItems[i].Apply(prevList[i]);

          // State 0 counts into winCount, 1 into drawCount and 2 into loseCount, matching the
          // order of the arguments passed to the total string.
          if (prevList[i].state == 0) winCount++;
          else if (prevList[i].state == 1) drawCount++;
          else if (prevList[i].state == 2) loseCount++;
        }
      }

      UIUtil.SetText(txtPrevTotal, Utility.GetStringFormat(MakeKey.Key_910010, winCount, drawCount, loseCount));
    }
  }

  public Match.GameManager gameMgr { get { return Match.Instance.gameMgr; } }
  public Match.DataManager dataMgr { get { return Match.Instance.dataMgr; } }

  public void Apply()
  {
    ApplyString();

    if(uiAwayTeam != null)
    {
      uiAwayTeam.Apply(gameMgr.awayTeam, dataMgr.awayTeamRecentRecords, gameMgr.isNetworkGame);
    }

    if (uiHoemTeam != null)
    {
      uiHoemTeam.Apply(gameMgr.homeTeam, dataMgr.homeTeamRecentRecords, gameMgr.isNetworkGame);
    }  
  }

  private void ApplyString()
  {
    // Both labels use the same key.
    Unit.UnitStringUI.Set(unitStrings, 0, MakeKey.Key_910011);
    Unit.UnitStringUI.Set(unitStrings, 1, MakeKey.Key_910011);
  }

  public void OnEnter(Match.GameStateType state)
  {
    SetActive(state);

    if (isActive == false) { return; }

    Apply();
  }
  public void OnUpdate(Match.GameStateType state)
  {

  }
  public void OnExit(Match.GameStateType state)
  {

  }
  public void SetActive(Match.GameStateType state)
  {
    bool bCheck = false;

    switch (state)
    {
      case Match.GameStateType.PreviousInfo: bCheck = true; break;
    }

    SetActive(bCheck);
  }
}
