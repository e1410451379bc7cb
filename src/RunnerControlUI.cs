/*
 * Runner control panel for the attacking side. Each button sends a single-base or all-runners
 * request to Match's gameInterface, with true to advance and false to return. The panel shows only
 * in the Control state, and only in a manual game where the attacking team is the player's and
 * auto running is off. Init fills the button labels once.
 */
using UnityEngine;
using UnityEngine.UI;

public class RunnerControlUI : UIBase, Match.IGameStateUI
{

    #region [Variables]

    [SerializeField]
    private CommonControlItemUI[] item_advance;
    [SerializeField]
    private CommonControlItemUI[] item_return;
    [SerializeField]
    private CommonControlItemUI item_advanceAll;
    [SerializeField]
    private CommonControlItemUI item_returnAll;
    public enum runnerItem
    {
        /// <summary>
        /// The first four values index item_advance in SetString.
        /// </summary>
        adv_hb,
        adv_1b,
        adv_2b,
        adv_3b,
        ret_1b,
        ret_2b,
        ret_3b,
        adv_all,
        ret_all,
        total
    }
    #endregion

    #region [Properties]
    private Match.GameInterface gameInterface { get { return Match.Instance.gameInterface; } }
    #endregion


    #region [Public methods]
    public override void Init()
    {
        base.Init();

        SetString();
    }

    public override void Clear()
    {
        base.Clear();
    }
    #endregion

    #region [Private methods]

    #region
    public void OnAdvance2B()
    {
        // Each handler passes a base and a direction flag to OnRun, true for advancing and false
        // for returning.
        gameInterface.OnRun(Match.BaseType.Base_2, true);
    }

    public void OnAdvance3B()
    {
        gameInterface.OnRun( Match.BaseType.Base_3 , true);
    }

    public void OnAdvanceHB()
    {
        gameInterface.OnRun( Match.BaseType.Base_H , true);
    }

    public void OnReturn1B()
    {
        gameInterface.OnRun(Match.BaseType.Base_1, false);
    }

    public void OnReturn2B()
    {
        gameInterface.OnRun(Match.BaseType.Base_2, false);
    }

    public void OnReturn3B()
    {
        gameInterface.OnRun(Match.BaseType.Base_3, false);
    }

    public void OnAdvanceAll()
    {
        gameInterface.OnRunAll(true);
    }

    public void OnReturnAll()
    {
        gameInterface.OnRunAll(false);
    }

    #endregion

    public void SetString()
    {
        // Advance slots that are not assigned are skipped, while the two all-runner buttons are
        // labelled directly.
        if (null != item_advance[(int)runnerItem.adv_hb])
        {
            item_advance[(int)runnerItem.adv_hb].SetText(910133);
        }
        if (null != item_advance[(int)runnerItem.adv_1b])
        {
            item_advance[(int)runnerItem.adv_1b].SetText(910134);
        }
        if (null != item_advance[(int)runnerItem.adv_2b])
        {
            item_advance[(int)runnerItem.adv_2b].SetText(910135);
        }
        if (null != item_advance[(int)runnerItem.adv_3b])
        {
            item_advance[(int)runnerItem.adv_3b].SetText(910136);
        }
        item_advanceAll.SetText(910138);
        item_returnAll.SetText(910139);
    }
    #endregion

    #region [Interface]
    public void OnEnter(Match.GameStateType state)
    {
        SetActive(state);
        if (!isActive) { return; }
    }
    public void OnUpdate(Match.GameStateType state)
    {
    }

    public void OnExit(Match.GameStateType state)
    {
    }


    public void SetActive(Match.GameStateType state)
    {
        bool isActive = false;

        switch (state)
        {
            case Match.GameStateType.Control:
                // For example, a manual game with the player's team batting and auto running off
                // shows the panel. Turning auto running on hides it from the next Control entry,
                // and any other state hides it.
                isActive = Match.Instance.MatchInfo.isManualGame && Match.Instance.attackTeam.isMyTeam && !Match.Instance.MatchInfo.isAutoRunning;
                break;
        }
        SetActive(isActive);
    }
    #endregion
}
