/// <summary>
/// 로그인 씬 에러 발생시.
/// </summary>
public class LoginSeq_Error : LoginSceneSequenceState
{
    // ------------------------------------------------------------- 생성자 --
    public LoginSeq_Error(TStateManager<LoginSequence> mgr, LoginScene scene) : base(mgr, scene)
    { }

    public override void Enter()
    {
        base.Enter();

        WaitingUI.Active(false);
        // The waiting indicator is hidden first. The OK-only box then calls AppCrash.RestartGame,
        // so restarting is the only way on.
        MessageBoxUI.Open(MsgType.Ok, AppCrash.RestartGame, string.Format(Manage.Utility.GetString(999999), SERVER_TYPE.GSERVER));
    }
}
