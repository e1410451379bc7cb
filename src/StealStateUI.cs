/*
 * Steal panel for the defending side: it shows a steal indicator and a button that sends a steal
 * throw to the game interface. OnEnter first decides from the state, the steal flag and the count
 * whether the panel is visible at all. Only then does Apply pick which of the two widgets to show
 * for the current match state.
 */
using UnityEngine;
using Unit;
using Match;
using Manage;

public class StealStateUI : UIBase, IGameStateUI
{
    [SerializeField]
    private GameObject object_isSteal;  //도루 중일 때 표시
    [SerializeField]
    private UnityEngine.UI.Button button_Throw; //도루 취소했을 때 표시
    [SerializeField]
    private UnityEngine.UI.Text txt_Throw;  //도루 취소했을 때 표시

    bool isSteal { get { return Match.Instance.MatchInfo.isSteal && Match.Instance.defenseTeam.isMyTeam; } } //도루인지 체크

    public override void Init()
    {
        base.Init();

        //도루 취소
        UIUtil.SetText(txt_Throw, 910166); //처리

        //처음엔 일단 비활성화.
        ApplyActive(false, false);
    }

    /// <summary>
    /// Reads the match's current game state rather than the state that was entered. Control has no
    /// case here, so the widgets keep their previous state. The button appears in Throw and
    /// ThrowEnd only when auto defense is off.
    /// </summary>
    public void Apply()
    {
        switch (Match.Instance.MatchInfo.gameState)
        {
            case GameStateType.ThrowStart:
                ApplyActive(true, false);
                break;
            case GameStateType.Throw:
                ApplyActive(true, !Match.Instance.MatchInfo.isAutoDefense);
                break;
            case GameStateType.ThrowEnd:
                ApplyActive(false, !Match.Instance.MatchInfo.isAutoDefense);
                break;
        }
    }
    
    private void ApplyActive(bool isStealActive, bool throwActive)
    {
        if (object_isSteal != null)
            UIUtil.SetActive(object_isSteal, isStealActive);
        if (button_Throw != null)
            UIUtil.SetActive(button_Throw, throwActive);
    }

    //도루를 취소하고 1루수가 던지는 버튼
    public void OnThrow()
    {
        Match.Instance.gameInterface.OnStealThrow();
    }


    #region IGameStateUI
    public void OnEnter(Match.GameStateType state)
    {
        SetActive(state);
        if (false == isActive)
            return;

        Apply();
    }
    public void OnUpdate(Match.GameStateType state) { }
    public void OnExit(Match.GameStateType state) { }

    /// <summary>
    /// Outside the three throw states and Control the panel is hidden.
    /// </summary>
    public void SetActive(GameStateType state)
    {
        bool bActive = false;
        switch (state)
        {
            case GameStateType.ThrowStart:
            case GameStateType.Throw:
            case GameStateType.ThrowEnd:
            case GameStateType.Control:
                {
                    bActive = isSteal; //도루 중
                    // With two outs, three balls and two strikes, a runner on first hides the
                    // panel whatever else is on base. The exception is runners on first and third,
                    // where the panel shows only if both the steal flag and the third-to-home
                    // steal flag are set. Other runner states fall back to the plain steal check.
                    if (Match.Instance.MatchInfo.outCount == 2 && Match.Instance.MatchInfo.ballCount == 3 && Match.Instance.MatchInfo.strikeCount == 2)
                    {
                        switch (Gong.Mechanism.AIFunc.GetBaseRunnerState())
                        {
                            case BaseRunnerState.Base1B:
                            case BaseRunnerState.Base1B2B:
                            case BaseRunnerState.BaseFull:
                                bActive = false;
                                break;
                            case BaseRunnerState.Base1B3B:
                                bActive = Match.Instance.gameMgr.gameAct.steal.isSteal3BtoHB && isSteal;
                                break;
                            default:
                                bActive = isSteal;
                                break;
                        }
                    }
                }
                break;
            default:
                //일반적으로 던진 후부터 없어집니다. 
                bActive = false;
                break;
        }
        base.SetActive(bActive);
    }
    #endregion
}
