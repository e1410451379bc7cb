/*
 * Shows the defending side's throw buttons while the match is in its Control state and the
 * player's own team is defending manually, and turns button presses into throw calls on the
 * match's game interface. Match state reaches it through OnEnter, which decides visibility through
 * SetActive and then hides the throw button during a steal. While the panel is shown, the throw
 * button's label switches between two text IDs depending on whether the hit stayed in the infield.
 */
using UnityEngine;
using UnityEngine.UI;
using Match;
using Manage;
using Unit;
using Gong.Mechanism;

public class DefenserControlUI : UIBase, IGameStateUI
{
    /// <summary>
    /// Values index directly into item_button, so the serialized array needs at least five entries
    /// in this order; total is the button count.
    /// </summary>
    public enum defenserItem
    {
        hb = 0,
        fb = 1,
        sb = 2,
        tb = 3,
        throwball = 4,
        total = 5,
    }

    private GameInterface gameInterface { get { return Match.Instance.gameInterface; } }
    bool isSteal { get { return Match.Instance.MatchInfo.isSteal && Match.Instance.defenseTeam.isMyTeam; } } //도루인지 체크

    [SerializeField]
    private CommonControlItemUI[] item_button;

    public override void Init()
    {
        base.Init();
        SetStrings();
    }

    public override void Clear()
    {
        base.Clear();
    }

    /// <summary>
    /// Labels each button by text ID; slots left empty in the inspector are skipped.
    /// </summary>
    private void SetStrings()
    {
        if (null != item_button[(int)defenserItem.hb])
            item_button[(int)defenserItem.hb].SetText(910133);
        if (null != item_button[(int)defenserItem.fb])
            item_button[(int)defenserItem.fb].SetText(910134);
        if (null != item_button[(int)defenserItem.sb])
            item_button[(int)defenserItem.sb].SetText(910135);
        if (null != item_button[(int)defenserItem.tb])
            item_button[(int)defenserItem.tb].SetText(910136);
        if (null != item_button[(int)defenserItem.throwball])
            item_button[(int)defenserItem.throwball].SetText(910137);
    }

    #region 수비 Control 버튼 이벤트 처리
    public void OnThrow_FB()
    {
        gameInterface.OnThrow(Match.BaseType.Base_1);
    }

    public void OnThrow_SB()
    {
        gameInterface.OnThrow(Match.BaseType.Base_2);
    }

    public void OnThrow_TB()
    {
        gameInterface.OnThrow(Match.BaseType.Base_3);
    }

    public void OnThrow_HB()
    {
        gameInterface.OnThrow(Match.BaseType.Base_H);
    }

    /// <summary>
    /// On an infield hit the relay becomes a throw to first; otherwise it passes BaseType.Max
    /// instead of a specific base.
    /// </summary>
    public void OnRelay()
    {
        if (AIFunc.IsInfieldHit())
            OnThrow_FB();
        else
            gameInterface.OnThrow(Match.BaseType.Max);
    }
    #endregion

    public void OnEnter(Match.GameStateType state)
    {
        SetActive(state);
        if (false == isActive)
            return;

        //도루인 경우 던지기 숨김
        if (null != item_button[(int)defenserItem.throwball])
            item_button[(int)defenserItem.throwball].gameObject.SetActive(!isSteal);
    }
    public void OnUpdate(Match.GameStateType state) { }
    public void OnExit(Match.GameStateType state) { }

    /// <summary>
    /// Only the Control state can turn the panel on, and only in a manual game where my team is
    /// defending without auto defense; every other state hides it. The throw label is refreshed in
    /// Control even when the panel ends up hidden.
    /// </summary>
    public void SetActive(GameStateType state)
    {
        bool bActive = false;
        switch (state)
        {
            case GameStateType.Control:
                SetThrowText();
                bActive = Match.Instance.MatchInfo.isManualGame && Match.Instance.defenseTeam.isMyTeam &&
                        !Match.Instance.MatchInfo.isAutoDefense;
                break;
        }

        base.SetActive(bActive);
    }

    public void SetThrowText()
    {
        int textId = 0;

        if (AIFunc.IsInfieldHit())
        {
            textId = 910166;        //처리
        }
        else
        {
            textId = 910137;        //던지기
        }

        if (null != item_button[(int)defenserItem.throwball])
            item_button[(int)defenserItem.throwball].SetText(textId);
    }
}
