/*
 * Login state that shows the in-progress text, reads the device ID and sends an account login
 * request keyed by it. Enter itself moves to no other state.
 */
using Gong.Platform;
/// <summary>
/// 로그인 처리. (Title 씬 시작)
/// </summary>
public class LoginSeq_Login : LoginSceneSequenceState
{
    // ------------------------------------------------------------- 생성자 --
    public LoginSeq_Login(TStateManager<LoginSequence> mgr, LoginScene scene) : base(mgr, scene)
    { }
    
    ///////////////////////////////////////////////////////////////////////////////////////////////
    // implement
    ///////////////////////////////////////////////////////////////////////////////////////////////
    public override void Enter()
    {
        base.Enter();

        sceneUI.SetResultText("로그인 중 입니다.");
        
        // The same device ID goes to the platform log, the Unity console and the login request.
        string deviceID = GameGlobal.GetDeviceID();
        GPSDK.PushLog("[OnConnectResult] 로그인 중 입니다. - platormUID : " + deviceID);
        UnityEngine.Debug.LogFormat(" Try to login !! DeviceID = {0}", deviceID);
        sceneProtocol.OnSend_R_ACCOUNT_LOGIN(deviceID);
    }
}
