/// <summary>
/// 로그인 씬 에러 발생시.
/// </summary>
public class LoginSeq_Error : LoginSceneSequenceState
{
    // ------------------------------------------------------------- 생성자 --
    public LoginSeq_Error(TStateManager<LoginSequence> mgr, LoginScene scene) : base(mgr, scene)
    { }
}
