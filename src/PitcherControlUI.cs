/*
 * Runs the pitcher's control panel: pitch-type toggles plus function buttons held by fixed slot in
 * item_function. Init stores the pitcher UI, applies the saved catcher-lead option to slot 4 and
 * passes it back to that UI, then sets labels and runner info. The chosen pitch is kept as
 * selectedIdx, which Changetoggle sets from a toggle's name before firing onChange, and selectType
 * exposes it as a PitchType. OnEnter fills the pitch list in Ready2Hit and resets the choice when
 * the batter, inning or players change.
 */
using UnityEngine;
using UnityEngine.U2D;
using UnityEngine.UI;

using System;

public class PitcherControlUI : CommonControlUI
{
    private Match.GameInterface gameInterface  { get { return Match.Instance.gameInterface; } }

    private MatchPitcherUI pitcherUI;

    private Match.Player pitcher;

    [SerializeField] private GameObject obj_group_pitchType = null;
    [SerializeField] private GameObject obj_group_left      = null;

    [SerializeField] private SpriteAtlas atlas              = null;

    public CommonControlItemUI[] item_pitchType             = null;
    
    public Action onChange                                  = null;
    /// <summary>
    /// Slots used here: 0 to 2 hold first to third base, 4 is catcher lead, 5 is intentional walk,
    /// 6 is pitch, and 7 shows in Ready2Hit and ThrowWait but hides in ThrowStart.
    /// </summary>
    public CommonControlItemUI[] item_function              = null;

    ///////////////////////////////////////////////////////////////////////////////////////////////
    #region INIT

    public void Init(MatchPitcherUI ui)
    {
        // Must be assigned before SetCatcherLead, which calls back into the pitcher UI.
        this.pitcherUI  = ui;

        if(((null != this.item_function[4])))
        {
            this.item_function[4].toggle_Object.isOn = GameSetting.GetSetting_Bool(SettingType.PlayOptionCatcherLead);
            this.SetCatcherLead(this.item_function[4].toggle_Object);
        }

        this.SetString();
    }

    public override void Clear()
    {
        base.Clear();
    }

    #endregion

    ///////////////////////////////////////////////////////////////////////////////////////////////
    #region PITCHER UI

    public void SetString() // 文言設定
    {
        this.item_function[ 6 ].SetText(910140, 0);         // 投球

        this.item_function[ 0 ].SetText(910141, 0);
        this.item_function[ 1 ].SetText(910142, 0);
        this.item_function[ 2 ].SetText(910143, 0);

        // Text index 1 of the three hold buttons gets the same label; index 2 is left for runner
        // speed.
        this.item_function[ 0 ].SetText(910144, 1);         // 走塁阻止壁
        this.item_function[ 1 ].SetText(910144, 1);
        this.item_function[ 2 ].SetText(910144, 1);

        this.Refresh();
    }

    public void Refresh() // リフレッシュ
    {
        this.SetValidRunner( this.item_function[ 0 ], E_PLAYER_POSITION.ePP_RUNNER_1B );
        this.SetValidRunner( this.item_function[ 1 ], E_PLAYER_POSITION.ePP_RUNNER_2B );
        this.SetValidRunner( this.item_function[ 2 ], E_PLAYER_POSITION.ePP_RUNNER_3B );
    }

    /// <summary>
    /// Shows the item only when a runner is on that base, and writes the runner's speed stat into
    /// its text index 2.
    /// </summary>
    private void SetValidRunner(CommonControlItemUI item, E_PLAYER_POSITION targetRole)
    {
        Match.Player runner = Match.Instance.gameMgr.playerMgr.GetPlayer(targetRole);
        if(null != runner)
        {
            item.SetText(runner.playerAttribute.GetStat(PlayerDetailStat.R_Speed).ToString(), 2);

            item.gameObject.SetActive(true);
        }
        else
        {
            item.gameObject.SetActive(false);
        }
    }

    #endregion

    ///////////////////////////////////////////////////////////////////////////////////////////////
    #region PITCH CHANGE

    public int selectedIdx          { get; private set; } = 0;
    /// <summary>
    /// A negative index is clamped to 0, so -1 yields (PitchType)0.
    /// </summary>
    public PitchType selectType     { get { return (PitchType)((0 > this.selectedIdx) ? 0 : this.selectedIdx); } }

    public void Set(Match.Player player)
    {
        this.pitcher = player;

        if(null == player)
        {
            return;
        }

        if(null == this.item_pitchType)
        {
            return;
        }

        // Item index i stands for PitchType i. Pitch data comes from the defense team's current
        // pitcher. A slot is shown only when that pitch exists with a positive TID and is valid,
        // with the grade icon and text taken from its average and the English name in text 1.
        for(int i = 0; i < this.item_pitchType.Length; i++)
        {
            if(null == this.item_pitchType[i])
            {
                continue;
            }

            PlayerPitchStat pitch = Match.Instance.gameMgr.defenseTeam.pitcher.playerAttribute.GetPitch((PitchType)i);
            if((null != pitch) && (0 < pitch.pitchTID))
            {
                string grade = string.Empty;
                Sprite img = null;
                
                Match.MatchUtility.GetPitchGrade(atlas , pitch.average , out grade , out img);
                item_pitchType[i].SetSprite(img, 0);
                item_pitchType[i].SetText(grade, 0);
                    
                item_pitchType[i].SetText(Manage.Utility.GetPitchTypeEngString(pitch.pitchTID), 1);

                item_pitchType[i].SetActive(pitch.isValid);
            }
            else
            {
                item_pitchType[i].SetActive(false);
            }
        }
    }

    public void Reset()
    {
        this.selectedIdx = 0;
        this.ResetPitches();
    }

    public void SetName(Text label, int pitchTID)
    {
    }

    /// <summary>
    /// Turns on only the toggle at selectedIdx among the first eight items.
    /// </summary>
    public void ResetPitches()
    {
        for(int i = 0; i < 8; i++)
        {
            Toggle t = this.item_pitchType[i].toggle_Object;
            if(null != t)
            {
                this.item_pitchType[i].toggle_Object.isOn = (i == this.selectedIdx);
            }
        }
    }

    public void Changetoggle(CommonControlItemUI item)
    {
        if((null == item) || (null == item.toggle_Object))
        {
            return;
        }

        // Maps a toggle name to its index, so "toggle_PitchType_3" selects index 2 and fires
        // onChange. Toggles turning off change nothing here.
        if(item.toggle_Object.isOn)
        {
            for(int i = 0; i < 8; i++)
            {
                if(item.toggle_Object.name.Equals(string.Format("toggle_PitchType_{0}", i + 1)))
                {
                    this.selectedIdx = i;
                    if(null != this.onChange)
                    {
                        this.onChange();
                    }

                    break;
                }
            }
        }

        // Runs for every toggle event. It calls SetActiveItemObject with false for the selected
        // item and true for all others.
        for(int i = 0; i < this.item_pitchType.Length; i++)
        {
            this.item_pitchType[i].SetActiveItemObject( (this.selectedIdx != i) );
        }
    }

    #endregion

    ///////////////////////////////////////////////////////////////////////////////////////////////
    #region BUTTON CLICK EVENTS

    public void OnHold1Base()
    {
        this.gameInterface.OnHold(Match.BaseType.Base_1);
    }
    public void OnHold2Base()
    {
        this.gameInterface.OnHold(Match.BaseType.Base_2);
    }
    public void OnHold3Base()
    {
        this.gameInterface.OnHold(Match.BaseType.Base_3);
    }
    public void OnIBB()
    {
        this.pitcherUI.OnBalls();
    }
    public void OnPitchPress()
    {
        this.pitcherUI.OnPitch();
    }
    public void OnPitchRelease()
    {
    }
    public void OnPitchLogPress()
    {
        this.SetActive_PitchLog(true);
    }
    public void OnPitchLogRelease()
    {
        this.SetActive_PitchLog(false);
    }
    public void SetCatcherLead(Toggle toggle)
    {
        // Slot 4 is coloured as active while the toggle is on, and the new value is passed to the
        // pitcher UI.
        this.item_function[4].SetColorSetter(0, toggle.isOn ? ColorSetter.State.Activation : ColorSetter.State.Default);
        this.pitcherUI.OnCatcherLead(toggle.isOn);
    }
    public void SetCatcherLead(PitchType pitchType)
    {
        // Selects the pitch chosen by the catcher-lead calculation, then syncs the toggles to it.
        this.selectedIdx = (int)pitchType;
        
        this.ResetPitches();
    }

    public void OnCameraChange()
    {
        this.gameInterface.OnViewCamChange();
    }

    #endregion

    ///////////////////////////////////////////////////////////////////////////////////////////////
    #region INTERFACE

    public override void OnEnter(Match.GameStateType state)
    {
        this.SetActive(state);
        
        if(false == this.isActive)
        {
            return;
        }

        switch(state)
        {
            // Each time Ready2Hit begins, the pitch list is refilled, toggles are synced and
            // catcher lead is applied again.
            case Match.GameStateType.Ready2Hit:
                this.Set(Match.Instance.defenseTeam.pitcher);
                this.ResetPitches();

                this.pitcherUI.OnCatcherLead(this.pitcherUI.isCatcherLead);

                this.item_function[ 7 ].SetActive(true);
                break;

                /// 投球 NOW
            case Match.GameStateType.ThrowWait:
    
            this.item_function[ 7 ].SetActive(true);
                break;

            case Match.GameStateType.ThrowStart:
                this.item_function[ 7 ].SetActive(false);
                break;

            case Match.GameStateType.BatterAdmission:
            case Match.GameStateType.ChangeInningEnd:
            case Match.GameStateType.ChangePlayer:
            case Match.GameStateType.PitcherAdmission:
                // These transitions return the selection to the first pitch type.
                this.Reset();
                break;
        }
    }

    public override void OnUpdate(Match.GameStateType state)
    {
        
    }

    public override void OnExit(Match.GameStateType state)
    {

    }

    /// <summary>
    /// Keeps the panel visible only in Ready2Hit. ThrowWait closes the pitch log and hides the
    /// joystick, while the panel itself is hidden.
    /// </summary>
    public void SetActive(Match.GameStateType state)
    {
        bool bActive = false;

        switch(state)
        {
            case Match.GameStateType.Ready2Hit:
                bActive = true;
                this.Refresh();
                break;

            case Match.GameStateType.ThrowWait:
                this.OnPitchLogRelease();
                UIUtil.SetActive(this.pitcherUI.joystickUI, false);
                break;
        }

        this.SetActive(bActive);
    }

    /// <summary>
    /// Swaps the log view (strike zone log, competence, hot/cold zone) with the control view
    /// (joystick, pitch types, left group, Balls and Pitch buttons).
    /// </summary>
    public void SetActive_PitchLog(bool bActive)
    {
        UIUtil.SetActive(this.pitcherUI.strikeZoneUI.pitchLog, bActive);
        UIUtil.SetActive(this.pitcherUI.competenceUI, bActive);
        UIUtil.SetActive(this.pitcherUI.hotColdZoneUI, bActive);
        
        UIUtil.SetActive(this.pitcherUI.joystickUI, !bActive);
        UIUtil.SetActive(this.obj_group_pitchType, !bActive);
        UIUtil.SetActive(this.obj_group_left, !bActive);

        this.item_function[ 5 ].SetActive( !bActive );
        this.item_function[ 6 ].SetActive( !bActive );
    }
    
    #endregion
}
