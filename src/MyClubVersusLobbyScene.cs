/// <summary>The club's versus lobby (action or highlight, by its page type).</summary>
public class MyClubVersusLobbyScene : MyClubSubScene, IScene
{
	public MyClubVersusLobbyScene(MyClubScene _scene, Type _type, bool bRootScene, bool bBackScene) : base(_scene, _type, bRootScene, bBackScene)
	{
	}

	public MyClub.VersusInfo versusInfo { get { return Type.VersusAction == type ? myClubMgr.versus.action : myClubMgr.versus.highlight; } }

	public void Apply() { }
	public void SetSendQ(bool b) { }
	public void ResetQTime() { }
	public void ResetQStart() { }

	public bool OnBack()
	{
		return Back();
	}

	public bool OnMove(int subScene, int subTab)
	{
		return false;
	}
}
