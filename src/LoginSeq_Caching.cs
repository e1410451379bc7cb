/*
 * Login state that runs AssetManager's caching pass. Enter routes cached-loading progress to the
 * scene's patch bar and starts CachingPatchList, whose completion moves the sequence to
 * SEQ_PATCH_COMPLETE. AssetManager is a shared singleton, so its callback fields hold whatever the
 * latest state assigned.
 */
using Manage;
using System;
using UnityEngine;
using Gong.Platform;
public class LoginSeq_Caching : LoginSceneSequenceState
{
    // ------------------------------------------------------------- 생성자 --
    public LoginSeq_Caching(TStateManager<LoginSequence> mgr, LoginScene scene) : base(mgr, scene)
    { }

    public override void Enter()
    {
        base.Enter();

        MainUI.SettingUI();

        // Assigned before CachingPatchList so that the first progress report already reaches this
        // state.
        Singleton<AssetManager>.Inst.onCachedAssetLoading = OnCachedAssetLoading;
        Singleton<AssetManager>.Inst.CachingPatchList(scene, PatchComplete);
    }

    // 패치 양이 많을때 처리.
    void OnDownloadAgreementPopup(Action onOK, string dataSize)
    {
        MessageBoxUI.Open(MsgType.OkCancel, (selMsgID) =>
        {
            // Only OK with a non-null onOK continues. Cancel, or OK with no continuation, quits
            // the app.
            if (selMsgID == MsgID.Ok && onOK != null)
            {
                onOK();
            }
            else
            {
                AppMaster.ForceQuit();
            }
        }, string.Format(Manage.Utility.GetString(999035), dataSize), Manage.Utility.GetString(900958), Manage.Utility.GetString(900951), Manage.Utility.GetString(900952));
    }

    void OnDownLoading(PatchPhase patchPhase, int currentCount, int maxCount, string name, float progressRate)
    {
        if (null != scene)
        {
            // Example: 3 of 12 gives 0.25 and the label 3/12.
            scene.sceneUI.SetPatchStateUI(patchPhase, (float)currentCount / maxCount, string.Format("{0}/{1}", currentCount, maxCount), progressRate, name);
        }
    }

    void OnCachedAssetLoading(float progressRate)
    {
        if (null != scene)
        {
            scene.sceneUI.SetPatchStateUI(progressRate, "Cached Asset Loading");
        }
    }

    void PatchComplete()
    {
        sequenceMgr.ChangeState(LoginSequence.SEQ_PATCH_COMPLETE);
        return;
    }
}
