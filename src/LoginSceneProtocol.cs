/*
 * Handles the login scene's packets. Initialize binds to the LoginScene, registers OnRecvMessage
 * with the network manager and wires the UI's create-account button to a name check. A login reply
 * either fails into the error step or, for a new account, opens the name input. A passing name
 * check sends the creation request, and refusals from the check or the creation show a text built
 * from the name change box's codes. Unlisted packets fall through to the global handler.
 */
using Net;
using UnityEngine;

/// <summary>
/// 로그인 씬 프로토콜: 로그인, 계정 생성, 접속 직후의 계정 데이터.
/// </summary>
public class LoginSceneProtocol : IProtocol
{
    LoginScene scene;
    LoginSceneUI sceneUI { get { return scene.sceneUI; } }

    public bool Initialize(IScene obj)
    {
        scene = obj as LoginScene;
        // Any scene other than LoginScene is refused before anything is registered.
        if (null == scene)
        {
            Debug.LogError("[PROTOCOL] LoginScene object failed!");
            return false;
        }
        Singleton<NetworkManager>.Inst.RegistRecvCallback(OnRecvMessage);
        // With no UI yet, the create button gets no handler, and account creation cannot start.
        if (null != sceneUI)
            sceneUI.onCreateAccount = OnSend_R_ACCOUNT_NAMECHECK;
        return true;
    }

    public void Destroy()
    {
    }

    public void OnRecvMessage(PROTOCOL_TYPE type, PacketRead reader)
    {
        Debug.LogFormat("[ Login ] RECV Packet >> {0} !!", type.ToString());

        switch (type)
        {
            case PROTOCOL_TYPE.A_ACCOUNT_LOGIN:     OnRecv_A_ACCOUNT_LOGIN(reader);     break;
            case PROTOCOL_TYPE.A_ACCOUNT_NAMECHECK: OnRecv_A_ACCOUNT_NAMECHECK(reader); break;
            case PROTOCOL_TYPE.A_ACCOUNT_CREATE:    OnRecv_A_ACCOUNT_CREATE(reader);    break;
            case PROTOCOL_TYPE.E_LOAD_GAMEINFO:     GProtocol.OnRecv_E_LOAD_GAMEINFO(reader); break;
            case PROTOCOL_TYPE.E_LOAD_ITEMINFO:
                {
                    // The item info is the last of the account's data: the main menu follows.
                    GProtocol.OnRecv_E_LOAD_ITEMINFO(reader);
                    AppScene.Load(SceneType.MainMenuScene, true);
                }
                break;
            default: GlobalProtocol.OnRecvMessage(type, reader); break;
        }
    }

    public void OnSend_R_ACCOUNT_LOGIN(string deviceID)
    {
        GProtocol.OnSend_R_ACCOUNT_LOGIN(deviceID);
    }

    void OnRecv_A_ACCOUNT_LOGIN(PacketRead reader)
    {
        LoginResult loginResult;
        Result result = GProtocol.OnRecv_A_ACCOUNT_LOGIN(reader, out loginResult);
        // A successful login of an existing account changes nothing here; only a failure or a new
        // account touches the UI.
        if (false == result.isOK)
        {
            sceneUI.SetResultText(result.GetMessage());
            scene.sequenceMgr.ChangeState(LoginSequence.ERROR);
        }
        else if (loginResult.isNewAccount)
        {
            sceneUI.SetResultText(string.Empty);
            sceneUI.SetAccountCreate();
        }
    }

    void OnSend_R_ACCOUNT_NAMECHECK(string accountName)
    {
        GProtocol.OnSend_R_ACCOUNT_NAMECHECK(accountName);
    }

    void OnRecv_A_ACCOUNT_NAMECHECK(PacketRead reader)
    {
        Result result = GProtocol.OnRecv_A_ACCOUNT_NAMECHECK(reader);
        // Account creation is sent only after the name check passes.
        if (result.isOK)
            GProtocol.OnSend_R_ACCOUNT_CREATE();
        else
            sceneUI.SetResultText(NameRefusal(result));
    }

    void OnRecv_A_ACCOUNT_CREATE(PacketRead reader)
    {
        Result result = GProtocol.OnRecv_A_ACCOUNT_CREATE(reader);
        // Success only marks the user as created; the UI is not changed here.
        if (result.isOK)
            Singleton<UserInfo>.Inst.isCreate = true;
        else
            sceneUI.SetResultText(NameRefusal(result));
    }

    /// <summary> A refused name's text, as the name change box shows the same codes. </summary>
    static string NameRefusal(Result result)
    {
        var check = new UserNameChangeBoxUI.SetInfo { returnCode = result.returnCode };
        return Manage.Utility.GetString(UserNameChangeBoxUI.GetResultStringID(check.nameCheckRes));
    }
}
