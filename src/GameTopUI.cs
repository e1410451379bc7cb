/*
 * Keeps the top bar visible through the pre-game, pause, inning-change and end states listed in
 * SetActive and hides it in any other state.
 */
using Match;
using UnityEngine;

public class GameTopUI : UIBase, IGameStateUI
{

  public Match.GameManager gameMgr { get { return Match.Instance.gameMgr; } }
  public Match.DataManager dataMgr { get { return Match.Instance.dataMgr; } }

  // Interface ------------------------
  public void OnEnter(GameStateType state)
  {
    // Only activation happens on entry; there is nothing to apply.
    SetActive(state);

    if (isActive == false) { return; }
  }

  public void OnUpdate(GameStateType state)
  {
  }

  public void OnExit(GameStateType state)
  {
  }

  public void SetActive(GameStateType state)
  {
    bool bCheck = false;

    switch (state)
    {
      case GameStateType.StartWait: bCheck = true; break;
      case GameStateType.Wait: bCheck = true; break;
      case GameStateType.MatchInfo: bCheck = true; break;
      case GameStateType.StadiumInfo: bCheck = true; break;
      case GameStateType.CasterInfo: bCheck = true; break;
      case GameStateType.WeatherInfo: bCheck = true; break;
      case GameStateType.PreviousInfo: bCheck = true; break;
      case GameStateType.DefenseLineupInfo: bCheck = true; break;
      case GameStateType.PitcherAdmission: bCheck = true; break;
      case GameStateType.AttackLineupInfo: bCheck = true; break;
      case GameStateType.BatterAdmission: bCheck = true; break;
      // During Pause the bar is shown only when isMyPause is false. Because OnUpdate is empty,
      // this class reads the flag only when SetActive is called.
      case GameStateType.Pause: bCheck = !gameMgr.gameInfo.isMyPause;  break;
      case GameStateType.ChangeInning: bCheck = true; break;
      case GameStateType.ChangeInningEnd: bCheck = true; break;
      case GameStateType.GameEnd: bCheck = true; break;
      case GameStateType.GameExit: bCheck = true; break;
    }

    SetActive(bCheck);
  }
}
