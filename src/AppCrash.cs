/// <summary>
/// The way out of a lost connection: the message box's OK closes every socket and starts the game
/// again from its first scene. Initialize closes them as Release does and leaves the empty slots
/// that the network's frame update reads through the logo.
/// </summary>
public static class AppCrash
{
    public static void RestartGame(MsgID selMsgID)
    {
        Singleton<NetworkManager>.Inst.Initialize();
        AppScene.Load(SceneType.LogoScene);
    }
}
