/*
 * Initializes the platform SDK, then moves straight to SEQ_ESSENTIAL_PATCH, so the SDK is set up
 * before any patch state runs.
 */
using Gong.Platform;
using UnityEngine;

/// <summary>
/// 로그인 씬 SDK 초기화.
/// </summary>
public class LoginSeq_SDK : LoginSceneSequenceState
{
    // ------------------------------------------------------------- 생성자 --
    public LoginSeq_SDK(TStateManager<LoginSequence> mgr, LoginScene scene) : base(mgr, scene)
    { }

    public override void Enter()
    {
        base.Enter();

        FieldSDK.InitSDK();
        sequenceMgr.ChangeState(LoginSequence.SEQ_ESSENTIAL_PATCH);
    }
}
