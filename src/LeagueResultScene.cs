/*
 * Runs the league result sub-scene. Entering first closes any open result box. If the league has
 * ended, it asks whether to continue; otherwise it shows the result UI and turns its new-league
 * click into a league-end request on the scene protocol. Exit hides the top bar and deactivates
 * the result UI.
 */
using Manage;
using UnityEngine;

public class LeagueResultScene : LeagueSubScene
{
  public LeagueResultScene(LeagueScene root, LeagueSubScene.Type type, bool bRootScene, bool bBackScene)
    : base(root, type, bRootScene, bBackScene)
  {
  }

  public LeagueResultSceneUI subSceneUI { get; private set; }

  public override void Enter()
  {
    base.Enter();
    LeagueResultBoxUI.Close();
    // For End or EndToMain, no result UI is activated. OK switches to the Start sub-scene, and any
    // other answer loads the main menu.
    if (this.leagueMgr.leagueState == LeagueSeason.ProgressState.End || this.leagueMgr.leagueState == LeagueSeason.ProgressState.EndToMain)
    {
      MessageBoxUI.Open(MsgType.OkCancel, (dgMsgInvoke) (id =>
      {
        if (id == MsgID.Ok)
          this.scene.ChangeSubScene(LeagueSubScene.Type.Start, false);
        else
          AppScene.Load(SceneType.MainMenuScene, true);
      }), Utility.GetString(940058), Utility.GetString(940057), (string) null, (string) null, (string) null, 0.0f);
    }
    else
    {
      this.sceneUI.SetActiveAll(false, (System.Action) null);
      this.subSceneUI = this.sceneUI.ActiveSubSceneUI<LeagueResultSceneUI>(LeagueSceneUI.UIType.Result, true);
      if ((Object) null != (Object) this.subSceneUI)
      {
        this.subSceneUI.onStartNewLeague = new System.Action(this.OnNewLeagueStart);
        this.subSceneUI.Apply();
      }
    }
  }

  public override void Exit()
  {
    MainTopUI.Hide();
    if ((Object) null != (Object) this.subSceneUI)
      this.subSceneUI = (LeagueResultSceneUI) null;
    if ((Object) null != (Object) this.sceneUI)
      this.sceneUI.InactiveSubSceneUI<LeagueResultSceneUI>(LeagueSceneUI.UIType.Result);
    base.Exit();
  }

  public override bool Back()
  {
    return base.Back();
  }

  private void OnNewLeagueStart()
  {
    this.sceneProtocol.OnSend_R_LEAGUE_END();
  }
}
