/*
 * Challenge sub-scene for the homerun race. It activates its UI panel on Enter and deactivates it
 * on Exit.
 */
using Unit;
using UnityEngine;
using UnityEngine.Events;

public class ChallengeHomerunRaceScene : ChallengeSubScene, IScene
{
	public ChallengeHomerunRaceSceneUI subSceneUI { get; private set; } = null;

	public ChallengeHomerunRaceScene(ChallengeScene _scene, ChallengeSubScene.Type _type, bool bRootScene, bool bBackScene)
			: base(_scene, _type, bRootScene, bBackScene)
	{
	}

	public override void Enter()
	{
		base.Enter();

		// The panel returned here is kept in subSceneUI for as long as the sub-scene is entered.
		this.subSceneUI = sceneUI.ActiveSubSceneUI<ChallengeHomerunRaceSceneUI>(ChallengeSceneUI.UIType.HomerunRaceSceneUI);
		
		MainTopUI.Active(960043);
	}

	public override void Exit()
	{
		// The panel is hidden before base.Exit runs, which reverses the order used in Enter.
		sceneUI.InactiveSubSceneUI<ChallengeHomerunRaceSceneUI>(ChallengeSceneUI.UIType.HomerunRaceSceneUI);
		base.Exit();
	}
}
