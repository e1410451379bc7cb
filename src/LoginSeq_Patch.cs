/*
 * Second patch state, run for PatchPhase.Base. It sets the shared AssetManager callbacks but
 * accepts any download-size prompt without asking. On completion it goes to SEQ_OPTIONAL_PATCH
 * when AssetManager reports an optional patch, and otherwise straight to SEQ_CACHING.
 */
using Manage;
using System;
using UnityEngine;

using Gong.Platform;
/// <summary>
/// 로그인 씬, 게임 패치      
/// </summary>
public class LoginSeq_Patch : LoginSceneSequenceState
{
    // ------------------------------------------------------------- 생성자 --
    public LoginSeq_Patch(TStateManager<LoginSequence> mgr, LoginScene scene) : base(mgr, scene)
    { }

    public override void Enter()
    {
        base.Enter();

        MainUI.SettingUI();

        Singleton<AssetManager>.Inst.onDownLoading = OnDownLoading;
        Singleton<AssetManager>.Inst.onDownLoadAgreementPopup = OnDownloadAgreementPopup;
        Singleton<AssetManager>.Inst.onCachedAssetLoading = OnCachedAssetLoading;
        Singleton<AssetManager>.Inst.ExecutePatchList(PatchPhase.Base, scene, PatchComplete);
    }

    // 패치 양이 많을때 처리.
    void OnDownloadAgreementPopup(Action onOK, string dataSize)
    {
        // No popup is shown: the continuation runs at once, and a null onOK does nothing here.
        if (onOK != null)
        {
            onOK();
        }
    }

    void OnDownLoading(int currentCount, int maxCount, string name, float progressRate)
    {
        if (null != scene)
        {
            // Example: 2 of 8 gives 0.25 and the label 2/8.
            scene.sceneUI.SetPatchStateUI(PatchPhase.Base, (float)currentCount / maxCount, string.Format("{0}/{1}", currentCount, maxCount), progressRate, name);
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
        if (Singleton<AssetManager>.Inst.existOptionalPatch)
        {
            sequenceMgr.ChangeState(LoginSequence.SEQ_OPTIONAL_PATCH);
        }
        else
        {
            sequenceMgr.ChangeState(LoginSequence.SEQ_CACHING);
            return;
        }
    }
}
