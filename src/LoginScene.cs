/*
 * Runs the login flow. Start registers the scene, shows the login UI and resets the account-level
 * managers and the network. It then builds a state machine of login steps and forces it into the
 * SDK step. Update ticks that machine each frame, and OnDestroy tears down the machine, the
 * protocol and the UI. A step calls TryServerConnect, whose result moves the machine to the login
 * step or the error step; LoginFailed jumps straight to the error step.
 */
using UnityEngine;

/// <summary>
/// 로그인 씬: SDK, 패치, 캐싱, 데이터 로드, 서버 접속, 로그인 단계를 차례로 밟는다.
/// </summary>
public class LoginScene : MonoBehaviour, IScene
{
    public LoginSceneUI sceneUI { get; private set; }
    public LoginSceneProtocol sceneProtocol { get; private set; }
    public TStateManager<LoginSequence> sequenceMgr { get; private set; }

    void Start()
    {
        AppScene.Push(this);
        // The patch steps' prompts read the app strings before the tables load.
        AppString.Initialize();

        // The UI has to exist before the protocol initializes, because the protocol hooks the
        // create-account button through sceneUI.
        sceneUI = MainUI.ActiveUI<LoginSceneUI>(UI.LoginScene, new UIResc("Login", "LoginSceneUI"), 1, true, false);

        // The account's managers start empty here; the login's account data fills them.
        UserInfo.Initialize();
        Singleton<ItemManager>.Inst.Initialize();
        Singleton<EventModeManager>.Inst.Initialize();
        Singleton<ConditionTimer>.Inst.Initialize();
        Singleton<GameNotiManager>.Inst.Initialize();
        Singleton<QuickMatchManager>.Inst.Initialize();
        Singleton<FriendsManager>.Inst.Initialize();

        // The network manager is set up before the protocol, since the protocol's Initialize
        // registers its receive callback with it.
        Singleton<NetworkManager>.Inst.Initialize();
        sceneProtocol = new LoginSceneProtocol();
        sceneProtocol.Initialize(this);

        // Every step, ERROR included, is registered before the first state change.
        sequenceMgr = new TStateManager<LoginSequence>();
        sequenceMgr.Add(LoginSequence.SEQ_SDK, new LoginSeq_SDK(sequenceMgr, this));
        sequenceMgr.Add(LoginSequence.SEQ_ESSENTIAL_PATCH, new LoginSeq_EssentialPatch(sequenceMgr, this));
        sequenceMgr.Add(LoginSequence.SEQ_PATCH, new LoginSeq_Patch(sequenceMgr, this));
        sequenceMgr.Add(LoginSequence.SEQ_OPTIONAL_PATCH, new LoginSeq_OptionalPatch(sequenceMgr, this));
        sequenceMgr.Add(LoginSequence.SEQ_CACHING, new LoginSeq_Caching(sequenceMgr, this));
        sequenceMgr.Add(LoginSequence.SEQ_PATCH_COMPLETE, new LoginSeq_PatchComplete(sequenceMgr, this));
        sequenceMgr.Add(LoginSequence.SEQ_CONNECT_SERVER, new LoginSeq_ConnectServer(sequenceMgr, this));
        sequenceMgr.Add(LoginSequence.SEQ_LOGIN, new LoginSeq_Login(sequenceMgr, this));
        sequenceMgr.Add(LoginSequence.ERROR, new LoginSeq_Error(sequenceMgr, this));
        // SEQ_SDK is the manager's starting value, so the first change is forced.
        sequenceMgr.ChangeState(LoginSequence.SEQ_SDK, true);
    }

    void Update()
    {
        if (null != sequenceMgr)
            sequenceMgr.Update();
    }

    void OnDestroy()
    {
        if (null != sequenceMgr)
            sequenceMgr.Destroy();
        if (null != sceneProtocol)
            sceneProtocol.Destroy();
        if (null != sceneUI)
        {
            // CleanUIs runs only when a UI was shown.
            sceneUI = null;
            MainUI.CleanUIs();
        }
    }

    /// <summary>
    /// Back and sub-scene moves are accepted but do nothing while logging in.
    /// </summary>
    public bool OnBack() { return true; }

    public bool OnMove(int subScene, int subTab) { return true; }

    /// <summary>SDK 로그인 완료: 설정의 게임 서버에 접속한다.</summary>
    public void TryServerConnect()
    {
        ServerConfig.Server server = Config.serverConfig.selected;
        Singleton<NetworkManager>.Inst.ConnectedToServer(server.host, server.port, OnConnectResult, SERVER_TYPE.GSERVER);
    }

    public void LoginFailed()
    {
        sequenceMgr.ChangeState(LoginSequence.ERROR);
    }

    void OnConnectResult(NetworkResult result)
    {
        // A failed connection goes straight to the error step rather than retrying.
        sequenceMgr.ChangeState(result.bResult ? LoginSequence.SEQ_LOGIN : LoginSequence.ERROR);
    }
}
