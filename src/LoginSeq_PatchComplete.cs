using Manage;
using UnityEngine;

public class LoginSeq_PatchComplete : LoginSceneSequenceState
{
    // ------------------------------------------------------------- 생성자 --
    public LoginSeq_PatchComplete(TStateManager<LoginSequence> mgr, LoginScene scene) : base(mgr, scene)
    { }

    public override void Enter()
    {
        base.Enter();

        // Existing data is destroyed and rebuilt so freshly patched files replace data loaded
        // earlier.
        if (AppData.isValid)
            AppData.Destroy();

        if (false == AppData.isValid)
            AppData.Initialize();
        Singleton<MyClubManager>.Inst.Initialize();     // its scout slots are the tables' (MyClubFarmPlayerSlot)
        if (AppData.isValid)
            Singleton<UserInfo>.Inst.masteryMgr.Reset();    // its list is the loaded tables' (UserMasteryList): LoginScene started it before they loaded

        sequenceMgr.ChangeState(LoginSequence.SEQ_CONNECT_SERVER);
    }
}
