/*
 * Shows the stadium's region and name, plus a fixed info string, while the game is in the
 * StadiumInfo state.
 */
using Manage;
using UnityEngine;
using UnityEngine.UI;

public class GameStadiumInfoUI : UIBase, Match.IGameStateUI
{
  [SerializeField] private Text txtStadiumName;
  [SerializeField] private Text txtStadiumInfo;

  public Match.GameManager gameMgr { get { return Match.Instance.gameMgr; } }
  public Match.DataManager dataMgr { get { return Match.Instance.dataMgr; } }

  public void Apply()
  {
    // Region and name are joined with a single space.
    UIUtil.SetText(txtStadiumName, string.Format("{0} {1}", gameMgr.stadiumMgr.stadiumData.info.regionName, gameMgr.stadiumMgr.stadiumData.info.name));

    UIUtil.SetText(txtStadiumInfo, MakeKey.Key_910201);
  }

  public void OnEnter(Match.GameStateType state)
  {
    // Apply runs only when entering StadiumInfo activates the panel.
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
      case Match.GameStateType.StadiumInfo: bCheck = true; break;
    }

    SetActive(bCheck);
  }
}
