/*
 * Login state that clears the result text, starts the platform login with the scene's connect and
 * failure callbacks, and then hides the waiting indicator.
 */
using Gong.Platform;
/// <summary>
/// 로그인 씬, 서버 접속
/// </summary>
public class LoginSeq_ConnectServer : LoginSceneSequenceState
{
    // ------------------------------------------------------------- 생성자 --
    public LoginSeq_ConnectServer(TStateManager<LoginSequence> mgr, LoginScene scene) : base(mgr, scene)
    { }

    ///////////////////////////////////////////////////////////////////////////////////////////////
    // implement
    ///////////////////////////////////////////////////////////////////////////////////////////////
    public override void Enter()
    {
        base.Enter();

        sceneUI.SetResultText(string.Empty);
        
        int loginResult = FieldSDK.Login(10000, scene.TryServerConnect, scene.LoginFailed);

        // A result of -1 switches the screen to account creation; other results are left to the
        // callbacks.
        if (-1 == loginResult)
            sceneUI.SetAccountCreate();

        WaitingUI.Active(false);
    }
}
