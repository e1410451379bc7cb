/*
 * Third patch state. It works like the essential step but runs PatchPhase.Optional, and its
 * download prompt can be declined. Both declining and finishing move to SEQ_CACHING, so the
 * sequence continues without the optional content when the player refuses it.
 */
using Manage;
using System;
using UnityEngine;
using Gong.Platform;

public class LoginSeq_OptionalPatch : LoginSceneSequenceState
{

    // ------------------------------------------------------------- 생성자 --
    public LoginSeq_OptionalPatch(TStateManager<LoginSequence> mgr, LoginScene scene) : base(mgr, scene)
    { }

    public override void Enter()
    {
        base.Enter();

        MainUI.SettingUI();

        // Replaces the handlers the base patch state left on the shared AssetManager before the
        // optional run starts.
        Singleton<AssetManager>.Inst.onDownLoading = OnDownLoading;
        Singleton<AssetManager>.Inst.onDownLoadAgreementPopup = OnDownloadAgreementPopup;
        Singleton<AssetManager>.Inst.onCachedAssetLoading = OnCachedAssetLoading;
        Singleton<AssetManager>.Inst.ExecutePatchList(PatchPhase.Optional, scene, PatchComplete);
    }

    // 패치 양이 많을때 처리.
    void OnDownloadAgreementPopup(Action onOK, string dataSize)
    {
        MessageBoxUI.Open(MsgType.OkCancel, (selMsgID) =>
        {
            if (selMsgID == MsgID.Ok && onOK != null)
            {
                onOK();
            }
            else
            {
                // Unlike the other patch states, Cancel skips ahead to caching instead of
                // quitting. OK with a null onOK also lands here.
                sequenceMgr.ChangeState(LoginSequence.SEQ_CACHING);
            }
        }, string.Format(Manage.Utility.GetString(999060), dataSize), Manage.Utility.GetString(900958), Manage.Utility.GetString(900951), Manage.Utility.GetString(900952));
    }

    void OnDownLoading(int currentCount, int maxCount, string name, float progressRate)
    {
        if (null != scene)
        {
            // Example: 1 of 4 gives 0.25 and the label 1/4. If maxCount is 0, the float division
            // yields NaN or infinity instead of throwing.
            scene.sceneUI.SetPatchStateUI(PatchPhase.Optional, (float)currentCount / maxCount, string.Format("{0}/{1}", currentCount, maxCount), progressRate, name);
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
        sequenceMgr.ChangeState(LoginSequence.SEQ_CACHING);
        return;
    }
}
