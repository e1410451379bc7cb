/*
 * Shows an account's quick-match records against the computer, random opponents and friends in
 * three record widgets. The first Apply after Init or Clear only sends a request for the account's
 * records and marks the panel valid. A later Apply draws the widgets from entries 0, 1 and 2 of
 * the shared set info's quickMatchWLD.
 */
using UnityEngine;
using UnityEngine.UI;
using Unit;

// QuickMatch상태를 표시한다

public class UserInfoPlayBoardQuickMatchUI : UIBase
{
    [SerializeField] private UnitStringUI uiString;
    [SerializeField] private UserInfoPlayBoardRecordUI vsComUI;
    [SerializeField] private UserInfoPlayBoardRecordUI vsRandomUI;
    [SerializeField] private UserInfoPlayBoardRecordUI vsFriendUI;



    /// <summary>
    /// Clear resets this, so the next Apply sends a fresh request.
    /// </summary>
    private bool isValid = false;



    public override void Init()
    {
        base.Init();
        // Slots 3 to 8 alternate between two string ids, and slots 9 to 11 share one id.
        UnitStringUI.Set(uiString, 0, 920082);
        UnitStringUI.Set(uiString, 1, 920084);
        UnitStringUI.Set(uiString, 2, 920086);
        UnitStringUI.Set(uiString, 3, 929120);
        UnitStringUI.Set(uiString, 4, 929123);
        UnitStringUI.Set(uiString, 5, 929120);
        UnitStringUI.Set(uiString, 6, 929123);
        UnitStringUI.Set(uiString, 7, 929120);
        UnitStringUI.Set(uiString, 8, 929123);
        UnitStringUI.Set(uiString, 9, 929125);
        UnitStringUI.Set(uiString, 10, 929125);
        UnitStringUI.Set(uiString, 11, 929125);
    }

    public override void Clear()
    {
        isValid = false;
        base.Clear();
    }

    public override void SetActive(bool value)
    {
        base.SetActive(value);
        if (value)
        {
            Apply();
        }
    }

    public void Apply()
    {
        // While hidden, Apply neither sends nor draws.
        if (isActive == false)
        {
            return;
        }

        UserInfoBoxUI.SetInfo setInfo = UserInfoBoxUI.GetSetInfo();
        // The same call never both requests and draws, so the widgets fill only on a later call.
        if (isValid == false)
        {
            isValid = true;
            Singleton<DataGlobalProtocol>.Inst.OnSend_R_ACCOUNT_PLAYBOARD_QUICKMATCH(setInfo.account.accountID);
        }
        else
        {
            vsComUI.Apply(setInfo.quickMatchWLD[0]);
            vsRandomUI.Apply(setInfo.quickMatchWLD[1]);
            vsFriendUI.Apply(setInfo.quickMatchWLD[2]);
        }        
    }
}
