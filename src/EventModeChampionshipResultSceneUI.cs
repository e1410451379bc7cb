/*
 * Tournament-end panel. It shows the championship schedule centered, sets one label and forwards
 * the reward button to onReward, which the owning scene assigns.
 */
using System;
using UnityEngine;
using EventMode;

public class EventModeChampionshipResultSceneUI : UIBase
{
    [SerializeField] private Unit.UnitStringUI unit_Strings = null;
    [SerializeField] private EventModeChampionshipScheduleUI ui_Scehdule = null;

    public Action onReward { get; set; }

    private ChampionshipManager champMgr { get { return EventModeManager.Inst.champMgr; } }

    //----------------------------------------------------------

    public override void Init()
    {
        base.Init();

        InitString();

        // Init only initializes the schedule view; Apply has to run afterwards to fill it.
        if (null != ui_Scehdule) { ui_Scehdule.Init(); }
    }

    public override void Clear()
    {
        base.Clear();
    }

    public void Apply()
    {
        if (null != ui_Scehdule)
        {
            ui_Scehdule.Apply();
            // The schedule is centered after it has been filled by Apply.
            ui_Scehdule.CenterPosition();
        }
    }

    private void InitString()
    {
        // String slot 0 of the label set is filled with text 950078.
        Unit.UnitStringUI.Set(unit_Strings, 0, 950078);
    }
    
    #region Event Handler : Button ---------------------------------------

    public void OnClickReward()
    {
        // Without an assigned callback the reward button does nothing.
        if (onReward != null)
        {
            onReward();
        }
    }

    /// <summary>
    /// This handler only plays the OK sound and takes no other action.
    /// </summary>
    public void OnOKSound()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
    }

    #endregion
}
