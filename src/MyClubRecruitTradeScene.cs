/// <summary>The club's card trade page (recruit by trading cards): it asks for the trade info on entry.</summary>
public class MyClubRecruitTradeScene : MyClubSubScene, IScene
{
	public MyClubRecruitTradeScene(MyClubScene _scene, Type _type, bool bRootScene, bool bBackScene) : base(_scene, _type, bRootScene, bBackScene)
	{
	}

	public override void Enter()
	{
		base.Enter();
		sceneProtocol.OnSend_R_MYCLUB_COMBINATE_INFO();
	}

	public void Refresh()
	{
	}

	public void OnTradeResult()
	{
	}

	public bool OnBack()
	{
		return Back();
	}

	public bool OnMove(int subScene, int subTab)
	{
		return false;
	}
}
