/// <summary>
/// 로그인 씬 진행 단계의 기반: 단계 관리자와 씬, 씬의 UI·프로토콜을 잇는다.
/// </summary>
public class LoginSceneSequenceState : ILoginSequence
{
    public TStateManager<LoginSequence> sequenceMgr { get; private set; }
    public LoginScene scene { get; private set; }

    protected LoginSceneUI sceneUI { get { return scene.sceneUI; } }
    protected LoginSceneProtocol sceneProtocol { get { return scene.sceneProtocol; } }

    /// <summary>
    /// Each step keeps the manager it belongs to, so it can change state itself. It also keeps the
    /// scene, through which it reaches the UI and the protocol.
    /// </summary>
    public LoginSceneSequenceState(TStateManager<LoginSequence> mgr, LoginScene scene)
    {
        this.sequenceMgr = mgr;
        this.scene = scene;
    }

    public virtual void Enter()
    {
        // Overrides that skip this base Enter lose this log line.
        UnityEngine.Debug.LogFormat("[LoginScene] {0}", GetType().Name);
    }

    public virtual void Execute() { }

    public virtual void Exit() { }
}
