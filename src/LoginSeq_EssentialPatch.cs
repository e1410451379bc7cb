/*
 * First patch state after SDK setup. Enter points AssetManager's download, agreement and
 * cached-loading callbacks at this state and runs the Essential patch list. Completion moves to
 * SEQ_PATCH. Declining the download-size prompt quits the app, so this phase cannot be skipped
 * from the prompt.
 */
using Manage;
using System;
using UnityEngine;
using Gong.Platform;
public class LoginSeq_EssentialPatch : LoginSceneSequenceState
{
    // ------------------------------------------------------------- 생성자 --
    public LoginSeq_EssentialPatch(TStateManager<LoginSequence> mgr, LoginScene scene) : base(mgr, scene)
    { }

    public override void Enter()
    {
        base.Enter();

        MainUI.SettingUI();

        // All three callbacks are set before ExecutePatchList, so reports from the start of the
        // run reach this state. They replace the handlers of any earlier state.
        Singleton<AssetManager>.Inst.onDownLoading = OnDownLoading;
        Singleton<AssetManager>.Inst.onDownLoadAgreementPopup = OnDownloadAgreementPopup;
        Singleton<AssetManager>.Inst.onCachedAssetLoading = OnCachedAssetLoading;
        Singleton<AssetManager>.Inst.ExecutePatchList(PatchPhase.Essential, scene, PatchComplete);
    }

    // 패치 양이 많을때 처리.
    void OnDownloadAgreementPopup(Action onOK, string dataSize)
    {
        // The message is string 999035 formatted with dataSize. Only OK with a non-null onOK
        // continues; anything else force-quits.
        MessageBoxUI.Open(MsgType.OkCancel, (selMsgID) =>
        {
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

    void OnDownLoading(int currentCount, int maxCount, string name, float progressRate)
    {
        if (null != scene)
        {
            // The phase is fixed to Essential because this handler's signature carries none.
            // Example: 5 of 20 gives 0.25 and the label 5/20.
            scene.sceneUI.SetPatchStateUI(PatchPhase.Essential, (float)currentCount / maxCount, string.Format("{0}/{1}", currentCount, maxCount), progressRate, name);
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
        sequenceMgr.ChangeState(LoginSequence.SEQ_PATCH);
        return;
    }
}
