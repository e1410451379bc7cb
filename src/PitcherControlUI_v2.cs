/*
 * Pitcher-side control panel with pitch-type toggles, base-hold buttons showing runner speed,
 * intentional-walk, catcher-lead and camera buttons, and a hold-to-show pitch log. Init binds it
 * to a MatchPitcherUI_v2 before anything else, since the lead toggle and the walk and pitch
 * buttons forward to that object. The chosen pitch lives in selectedIdx. Changetoggle derives it
 * from a toggle's name, while SetCatcherLead(PitchType) and Reset set it directly, and
 * ResetPitches pushes it back onto the toggles. State callbacks show the panel in Ready2Hit and
 * ThrowRelease and switch which buttons are visible.
 */
using System;
using UnityEngine;
using UnityEngine.U2D;
using UnityEngine.UI;

public class PitcherControlUI_v2 : CommonControlUI
{
    /// <summary>Slots of item_function, in the order of the first pitcher panel's slots.</summary>
    private enum functionItem
    {
        /// <summary>
        /// Values are cast to int to index item_function, so the array order must match this list.
        /// </summary>
        hold_1b, hold_2b, hold_3b, ctr_camera, ctr_lead, ctr_ibb, pit_btn_pitch, pit_btn_pitchLog, total,
    }

    private MatchPitcherUI_v2 pitcherUI;
    private Match.Player pitcher;

    #region [Variables]

    [SerializeField]
    private GameObject obj_group_pitchType = null;
    [SerializeField]
    private GameObject obj_group_left = null;

    [SerializeField]
    private SpriteAtlas atlas = null;
    [SerializeField]
    public CommonControlItemUI[] item_pitchType;
    public Action onChange;
    public CommonControlItemUI[] item_function;

    #endregion

    #region [Properties]

    private Match.GameInterface gameInterface { get { return Match.Instance.gameInterface; } }


    #endregion

    #region [Public methods]
    public void Init(MatchPitcherUI_v2 ui)
    {
        pitcherUI = ui;
        // Restores the saved catcher-lead toggle and applies it at once, which also notifies
        // pitcherUI, so pitcherUI has to be assigned before this.
        if(null != item_function[(int)functionItem.ctr_lead])
        {
            item_function[(int)functionItem.ctr_lead].toggle_Object.isOn = GameSetting.GetSetting_Bool(SettingType.PlayOptionCatcherLead);
            SetCatcherLead(item_function[(int)functionItem.ctr_lead].toggle_Object);
        }

        SetString();

    }

    public override void Clear()
    {
        base.Clear();
    }

    /// <summary>
    /// The three hold buttons share one text id in slot 1. RefreshHold runs last so those buttons
    /// reflect the current runners.
    /// </summary>
    public void SetString()
    {
		item_function[(int)functionItem.ctr_ibb].SetText(910140  , 0);
		item_function[(int)functionItem.hold_1b].SetText(910141  , 0);
		item_function[(int)functionItem.hold_2b].SetText(910142  , 0);
		item_function[(int)functionItem.hold_3b].SetText(910143  , 0);

		item_function[(int)functionItem.hold_1b].SetText(910144  , 1);
		item_function[(int)functionItem.hold_2b].SetText(910144  , 1);
		item_function[(int)functionItem.hold_3b].SetText(910144  , 1);

        RefreshHold();
    }

    public void RefreshHold()
    {
        SetValidRunner(item_function[(int)functionItem.hold_1b], E_PLAYER_POSITION.ePP_RUNNER_1B);
        SetValidRunner(item_function[(int)functionItem.hold_2b], E_PLAYER_POSITION.ePP_RUNNER_2B);
        SetValidRunner(item_function[(int)functionItem.hold_3b], E_PLAYER_POSITION.ePP_RUNNER_3B);
    }

    /// <summary>
    /// Shows a hold button only when a runner is on that base, and writes that runner's R_Speed
    /// stat into text slot 2.
    /// </summary>
    private void SetValidRunner(CommonControlItemUI item, E_PLAYER_POSITION targetRole)
    {
        Match.Player runnner = Match.Instance.gameMgr.playerMgr.GetPlayer(targetRole);
        if (runnner != null)
        {
            item.SetText(runnner.playerAttribute.GetStat(PlayerDetailStat.R_Speed).ToString(), 2);
            item.gameObject.SetActive(true);
        }else
        {
            item.gameObject.SetActive(false);
        }
    }

    public int selectedIdx { get; private set; }
    /// <summary>
    /// A negative index falls back to PitchType 0: -1 gives 0 and 3 gives 3.
    /// </summary>
    public PitchType selectType { get { return (PitchType)(0 > selectedIdx ? 0 : selectedIdx); } }

    public void Set(Match.Player player)
    {
        this.pitcher = player;

        if (player == null){ return; }
        if (item_pitchType == null){ return; }
        for (int i= 0; i< item_pitchType.Length; ++i)
        {
            if (null == item_pitchType[i]){ continue; }

            // Grades are read from the defending team's pitcher by pitch type i. Slots with no
            // pitch or a pitchTID of 0 are hidden, and the rest follow pitch.isValid.
            PlayerPitchStat pitch = Match.Instance.gameMgr.defenseTeam.pitcher.playerAttribute.GetPitch((PitchType)i);
            if (pitch != null && 0 < pitch.pitchTID)
            {
                string grade = string.Empty;
                Sprite gradeSprite = null;
                Match.MatchUtility.GetPitchGrade(atlas, pitch.average, out grade, out gradeSprite);
                                
                item_pitchType[i].SetSprite(gradeSprite);
                item_pitchType[i].SetText(grade);
                item_pitchType[i].SetText(Manage.Utility.GetPitchTypeEngString(pitch.pitchTID), 1);
                item_pitchType[i].SetActive(pitch.isValid);
            }else
            {
                item_pitchType[i].SetActive(false);
            }
        }
    }

    public void Reset()
    {
        selectedIdx = 0;
        ResetPitches();
    }

    public void SetName(Text label, int pitchTID)
    {
    }

    public void ResetPitches()
    {
        // The loop bound is the pitch-type array length, so every pitch toggle is synced to the
        // selection.
        for (int i = 0; i < item_pitchType.Length; ++i)
        {
            Toggle toggle = item_pitchType[i].toggle_Object;
            if (null != toggle)
            {
                item_pitchType[i].toggle_Object.isOn = (i == selectedIdx);
            }
        }
    }

    public void Changetoggle(CommonControlItemUI item)
    {
        if (null == item || null == item.toggle_Object) { return; }
        if (item.toggle_Object.isOn)
        {
            for (int i = 0; i < (int)PitchType.Max; i++)
            {
                if (item.toggle_Object.name.Equals(string.Format("toggle_PitchType_{0}", i+1)))
                {
                    selectedIdx = i;
                    if (onChange != null)
                    {
                        onChange();
                    }
                    break;
                }
            }
        }

        // Runs even when a toggle turns off, activating the item object of every slot except the
        // selected one. With selectedIdx 1, slots 0, 2 and 3 get it.
        for (int i = 0; i < item_pitchType.Length; i++)
        {
            item_pitchType[i].SetActiveItemObject(!(selectedIdx == i));

        }
    }

    #region OnClick
    public void OnHold1Base() {  gameInterface.OnHold(Match.BaseType.Base_1); }
    public void OnHold2Base() { gameInterface.OnHold(Match.BaseType.Base_2); }
    public void OnHold3Base() { gameInterface.OnHold(Match.BaseType.Base_3); }
    public void OnIBB() { pitcherUI.OnBalls(); }
    public void OnPitchPress() { pitcherUI.OnPitch(); }
    public void OnPitchRelease() { }
    public void OnPitchLogPress() { SetActive_PitchLog(true); }
    public void OnPitchLogRelease() { SetActive_PitchLog(false); }

    /// <summary>
    /// Tints the lead button's text while the toggle is on, then passes the state to pitcherUI.
    /// </summary>
    public void SetCatcherLead(Toggle toggle) 
    {
        item_function[(int)functionItem.ctr_lead].SetColorSetter((int)ColorSetter.Target.Text, toggle.isOn ? ColorSetter.State.Color_00ffff : ColorSetter.State.Normal);
        pitcherUI.OnCatcherLead(toggle.isOn);
    }

    /// <summary>
    /// Sets the selection from a pitch type and syncs the toggles without firing onChange.
    /// </summary>
    public void SetCatcherLead(PitchType pitchType)
    {
        selectedIdx = (int)pitchType;
        ResetPitches();
    }
    
    public void OnCameraChange() { gameInterface.OnViewCamChange(); }
    #endregion

    #endregion



    #region [Interface]
    public override void OnEnter(Match.GameStateType state)
    {
        SetActive(state);
        if (!isActive) { return; }

        switch (state)
        {
            case Match.GameStateType.Ready2Hit:
                // Hold buttons are hidden and the pitch, lead and log buttons shown. The loop
                // shows every pitch slot first, so the Set call after it can hide the unusable
                // ones again.
                item_function[(int)functionItem.hold_1b].SetActive(false);
                item_function[(int)functionItem.hold_2b].SetActive(false);
                item_function[(int)functionItem.hold_3b].SetActive(false);
                item_function[(int)functionItem.pit_btn_pitch].SetActive(true);
                item_function[(int)functionItem.ctr_lead].SetActive(true);
                item_function[(int)functionItem.pit_btn_pitchLog].SetActive(true);

                item_function[(int)functionItem.ctr_camera].SetActive(false);
                for(int i =0; i < item_pitchType.Length; i++)
                {
                    item_pitchType[i].SetActive(true);
                }

                Set(Match.Instance.defenseTeam.pitcher);
                ResetPitches();

                // The current lead state is re-sent to pitcherUI on every Ready2Hit.
                pitcherUI.OnCatcherLead(pitcherUI.isCatcherLead);
                break;
            case Match.GameStateType.ThrowRelease:
                // Hold buttons are not touched here; SetActive(state) has already run RefreshHold
                // for this state.
                item_function[(int)functionItem.pit_btn_pitch].SetActive(false);
                item_function[(int)functionItem.ctr_lead].SetActive(false);
                item_function[(int)functionItem.pit_btn_pitchLog].SetActive(false);

                item_function[(int)functionItem.ctr_camera].SetActive(false);
                for (int i = 0; i < item_pitchType.Length; i++)
                {
                    item_pitchType[i].SetActive(false);
                }
                break;
            case Match.GameStateType.ThrowWait:
                item_function[(int)functionItem.ctr_camera].SetActive(false);
                break;
            case Match.GameStateType.ThrowStart:
                item_function[(int)functionItem.ctr_camera].SetActive(false);
                break;
            case Match.GameStateType.BatterAdmission:
            case Match.GameStateType.ChangeInningEnd:
                break;
            case Match.GameStateType.PitcherAdmission:
            case Match.GameStateType.ChangePlayer:
                // A new pitcher or player change returns the selection to the first pitch type.
                Reset();
                break;
        }
    }
    public override void OnUpdate(Match.GameStateType state)
    {
    }
    public override void OnExit(Match.GameStateType state)
    {
    }
    #endregion
    #region [UI control]
    public void SetActive(Match.GameStateType gameState)
    {
        bool isActive = false;


        switch (gameState)
        {
            case Match.GameStateType.Ready2Hit:
                isActive = true;
                break;
            case Match.GameStateType.ThrowRelease:
                isActive = true;
                RefreshHold();
                break;
            case Match.GameStateType.ThrowWait:
                // ThrowWait keeps the panel hidden, but first closes any open pitch log and hides
                // the joystick.
                OnPitchLogRelease();
                UIUtil.SetActive(pitcherUI.joystickUI, false);
                break;

        }

        SetActive(isActive);

    }
    /// <summary>
    /// While the log is held, the log, competence and hot/cold views show, and the joystick, pitch
    /// types, left group and intentional-walk button hide. Releasing reverses each of these.
    /// </summary>
    public void SetActive_PitchLog(bool bActive)
    {
        UIUtil.SetActive(pitcherUI.strikeZoneUI.pitchLog, bActive);
        UIUtil.SetActive(pitcherUI.competenceUI, bActive);
        UIUtil.SetActive(pitcherUI.hotColdZoneUI, bActive);
        UIUtil.SetActive(pitcherUI.joystickUI, !bActive);

        UIUtil.SetActive(obj_group_pitchType, !bActive);
        UIUtil.SetActive(obj_group_left, !bActive);
        item_function[(int)functionItem.ctr_ibb].SetActive(!bActive);
    }
    #endregion
}
