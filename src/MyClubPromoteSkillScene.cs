/*
 * Sub-scene for promoting player skills. Enter sets the top bar title, activates the sub-scene UI,
 * wires its tab and level-up callbacks, and applies it. Exit clears the UI before deactivating it.
 * Back always loads the main menu, and a tab pick switches to another sub-scene without making it
 * the root.
 */
using UnityEngine;

public class MyClubPromoteSkillScene : MyClubSubScene, IScene 
{
	public MyClubPromoteSkillScene(MyClubScene root, MyClubSubScene.Type type, 
									bool bRootScene, bool bBackScene) : base(root, type, bRootScene, bBackScene)
	{}

	public MyClubPromoteSkillSceneUI	subSceneUI	{get; set;}

	public override void Enter()
	{
		base.Enter();
		MainTopUI.Active(931204);		// '개조'
		this.subSceneUI = sceneUI.ActiveSubSceneUI<MyClubPromoteSkillSceneUI>(MyClubSceneUI.UIType.PromoteSkill, true);
		if(null != this.subSceneUI)
		{
			this.subSceneUI.Init();
			this.subSceneUI.onSelectTab = OnSelectTab;
			this.subSceneUI.onSkillLevelUp = OnSkillLevelUp;
		}
		Apply();
	}

	public override void Exit()
	{
		this.subSceneUI.Clear();
		sceneUI.InactiveSubSceneUI<MyClubPromoteSkillSceneUI>(MyClubSceneUI.UIType.PromoteSkill);
		
		base.Exit();
	}

	public bool OnBack()
	{
		/// Move MainMenu
		AppScene.Load(SceneType.MainMenuScene, false);

		return true;
	}

	public bool OnMove(int subScene, int subTab)
	{
		return false;
	}

	public void Apply()
	{
		if(null == this.subSceneUI)
			return;
		this.subSceneUI.Apply();
	}

	public void Refresh()
	{
		if(null == this.subSceneUI)
			return;
		this.subSceneUI.Refresh();
	}

	void OnSelectTab(MyClubSubScene.Type type)
	{
		this.scene.ChangeSubScene(type, false);
	}

	/// <summary>
	/// Sends the level-up request to the server with the card's UID and the chosen skill slot
	/// index.
	/// </summary>
	void OnSkillLevelUp(PlayerBase pBase, int slotIdx)
	{
		Singleton<DataGlobalProtocol>.Inst.OnSend_R_MYCLUB_CARD_SKILL_LEVELUP(pBase.cardUID, slotIdx);
	}

}
