/// <summary>
/// The way out of a lost connection: the message box's OK closes every socket and starts the game
/// again from its first scene.
/// </summary>
public static class AppCrash
{
    public static void RestartGame(MsgID selMsgID)
    {
        Singleton<NetworkManager>.Inst.Release();
        AppScene.Load(SceneType.LogoScene);
    }
}
