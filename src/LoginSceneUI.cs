/*
 * Drives the login screen. SetPatchStateUI fills the two-bar progress view while patching, or only
 * its lower bar while caching. SetResultText shows step messages, and SetAccountCreate reveals the
 * hidden name input.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 로그인 씬 UI: 패치 진행, 진행 문구, 계정 생성(이름 입력).
/// </summary>
public class LoginSceneUI : UIManager
{
    /// <summary>계정 생성 버튼: 입력한 이름을 넘긴다.</summary>
    public Action<string> onCreateAccount;

    [SerializeField]
    PatchStateUI patchStateUI;
    [SerializeField]
    Text text_Result;
    [SerializeField]
    GameObject obj_AccountCreate;
    [SerializeField]
    InputField input_Name;
    [SerializeField]
    Button btn_Create;

    public override void Init()
    {
        NewBases(1);
        base.Init();

        // The name input stays hidden until a new account needs it.
        UIUtil.SetActive(obj_AccountCreate, false);
        // The handler is read at click time, so the protocol can set it after Init; a click with
        // none set does nothing.
        btn_Create.onClick.AddListener(() => { if (null != onCreateAccount) onCreateAccount(input_Name.text); });
    }

    /// <summary>단계별 다운로드: 위는 파일 수, 아래는 받는 파일.</summary>
    public void SetPatchStateUI(PatchPhase phase, float topValue, string topText, float bottomValue, string bottomText)
    {
        patchStateUI.downLoadPhase = phase.ToString();
        patchStateUI.topActive = true;
        patchStateUI.topValue = topValue;
        patchStateUI.topText = topText;
        patchStateUI.bottomActive = true;
        patchStateUI.bottomValue = bottomValue;
        patchStateUI.bottomText = bottomText;
    }

    /// <summary>캐시 올리기: 아래 막대만.</summary>
    public void SetPatchStateUI(float value, string text)
    {
        // The top bar is hidden, and downLoadPhase keeps its last value.
        patchStateUI.topActive = false;
        patchStateUI.bottomActive = true;
        patchStateUI.bottomValue = value;
        patchStateUI.bottomText = text;
    }

    public void SetResultText(string text)
    {
        UIUtil.SetText(text_Result, text);
    }

    public void SetAccountCreate()
    {
        UIUtil.SetActive(obj_AccountCreate, true);
    }
}
