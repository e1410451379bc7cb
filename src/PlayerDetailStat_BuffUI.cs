/*
 * Builds the buff panel of a player detail screen: five slots for training, attribute, head coach,
 * uniform and patch buffs, plus a detail block listing the stat bonuses of the selected buff.
 * Apply takes the player and fills each slot from the player's club info and from the club's head
 * coach and equipment managers, then hides the detail block. Clicking a slot toggles the selection
 * held in currType. The detail block is then filled with the StatUnit that GetAddStat resolves for
 * that type, and every slot is recoloured. Slot expiry is passed outward through onExpire.
 */
using System;
using MyClub;
using UnityEngine;
using UnityEngine.UI;


public class PlayerDetailStat_BuffUI : UIBase
{
    /// <summary>
    /// One row of the detail block, holding a stat name and its bonus; a bonus of zero or less
    /// shows "-" with Custom0, while 7 shows "+7" with Custom1.
    /// </summary>
    [Serializable]
    public class DetailStatDescUI
    {
        public Text text_Name = null;
        public Text text_AddStat = null;
        public ColorSetter colorSetter = null;

        public void Apply(PlayerDetailStat stat, int value)
        {
            UIUtil.SetText(text_Name, Manage.Utility.GetStatName(stat));
            UIUtil.SetText(text_AddStat, (0 >= value) ? "-" : string.Format("+{0}", value.ToString()));
            if (null != colorSetter)
            {
                colorSetter.SetColor((0 >= value) ? ColorSetter.State.Custom0 : ColorSetter.State.Custom1);
            }
        }
    }

    /// <summary>
    /// The detail block: a title plus twelve rows, filled in a fixed order that depends on whether
    /// the player is a pitcher or a batter.
    /// </summary>
    [Serializable]
    public class StatDescUI
    {
        public Text text_Title = null;
        public DetailStatDescUI[] uiDetail = null;
        public GameObject go_This = null;

        public void Apply(PlayerBase pBase, StatUnit addStat)
        {
            // Missing player or stat data hides the whole block rather than leaving stale rows
            // visible.
            if (null == pBase)
            {
                SetActive(false);
                return;
            }
            if (null == addStat)
            {
                SetActive(false);
                return;
            }
            SetActive(true);

            UIUtil.SetText(text_Title, 931124);     // 스탯
            // Pitchers and batters share rows 8 to 11, which hold the same four defensive stats;
            // rows 0 to 7 differ.
            if (pBase.isPitcher)
            {
                SetPitcher(pBase, addStat);
            }
            else
            {
                SetBatter(pBase, addStat);
            }
        }
        private void SetPitcher(PlayerBase pBase, StatUnit addStat)
        {
            SetDetailStat(0, PlayerDetailStat.P_Command_Normal,         addStat.Get(PlayerDetailStat.P_Command_Normal));
            SetDetailStat(1, PlayerDetailStat.P_Command_Crisis,         addStat.Get(PlayerDetailStat.P_Command_Crisis));
            
            SetDetailStat(2, PlayerDetailStat.P_BallPower_FastBall,     addStat.Get(PlayerDetailStat.P_BallPower_FastBall));
            SetDetailStat(3, PlayerDetailStat.P_BallPower_Others,       addStat.Get(PlayerDetailStat.P_BallPower_Others));
            
            SetDetailStat(4, PlayerDetailStat.P_PitchLimit,             addStat.Get(PlayerDetailStat.P_PitchLimit));
            SetDetailStat(5, PlayerDetailStat.P_Recovery,               addStat.Get(PlayerDetailStat.P_Recovery));

            SetDetailStat(6, PlayerDetailStat.P_Balance,                addStat.Get(PlayerDetailStat.P_Balance));
            SetDetailStat(7, PlayerDetailStat.P_PitchControl,           addStat.Get(PlayerDetailStat.P_PitchControl));

            SetDetailStat(8, PlayerDetailStat.D_STABILITY,              addStat.Get(PlayerDetailStat.D_STABILITY));
            SetDetailStat(9, PlayerDetailStat.D_AGILITY,                addStat.Get(PlayerDetailStat.D_AGILITY));

            SetDetailStat(10, PlayerDetailStat.D_THROW_POWER,           addStat.Get(PlayerDetailStat.D_THROW_POWER));
            SetDetailStat(11, PlayerDetailStat.D_THROW_BALANCE,         addStat.Get(PlayerDetailStat.D_THROW_BALANCE));
        }
        private void SetBatter(PlayerBase pBase, StatUnit addStat)
        {
            SetDetailStat(0, PlayerDetailStat.B_ContactHit,     addStat.Get(PlayerDetailStat.B_ContactHit));
            SetDetailStat(1, PlayerDetailStat.B_BatControl,     addStat.Get(PlayerDetailStat.B_BatControl));
            
            SetDetailStat(2, PlayerDetailStat.B_Impact,         addStat.Get(PlayerDetailStat.B_Impact));
            SetDetailStat(3, PlayerDetailStat.B_FollowSwing,    addStat.Get(PlayerDetailStat.B_FollowSwing));
            
            SetDetailStat(4, PlayerDetailStat.B_GuessHit,       addStat.Get(PlayerDetailStat.B_GuessHit));
            SetDetailStat(5, PlayerDetailStat.B_Acuity,         addStat.Get(PlayerDetailStat.B_Acuity));

            SetDetailStat(6, PlayerDetailStat.R_RunningSense,   addStat.Get(PlayerDetailStat.R_RunningSense));
            SetDetailStat(7, PlayerDetailStat.R_StealSense,     addStat.Get(PlayerDetailStat.R_StealSense));

            SetDetailStat(8, PlayerDetailStat.D_STABILITY,      addStat.Get(PlayerDetailStat.D_STABILITY));
            SetDetailStat(9, PlayerDetailStat.D_AGILITY,        addStat.Get(PlayerDetailStat.D_AGILITY));

            SetDetailStat(10, PlayerDetailStat.D_THROW_POWER,    addStat.Get(PlayerDetailStat.D_THROW_POWER));
            SetDetailStat(11, PlayerDetailStat.D_THROW_BALANCE,  addStat.Get(PlayerDetailStat.D_THROW_BALANCE));
        }
        private void SetDetailStat(int idx, PlayerDetailStat stat, int value)
        {
            // Indices outside the array are ignored, so an array shorter than twelve entries
            // simply shows fewer rows.
            if (uiDetail.Length <= idx || 0 > idx) return;
            uiDetail[idx].Apply(stat, value);
        }
        public void SetActive(bool isActive)
        {
            UIUtil.SetActive(go_This, isActive);
        }
    }
    
////////////////////
//// Variables
    [SerializeField] private PlayerDetailStat_BuffSlotUI[] uiSlots = null;      // 슬롯
    /// <summary>
    /// May be left unassigned; OnClickSlot then ignores clicks, and Apply skips hiding it.
    /// </summary>
    [SerializeField] private StatDescUI uiStatDesc = null;                      // 스탯 설명

    private PlayerBase pBase = null;
    /// <summary>
    /// The selected slot type; None means the detail block is hidden.
    /// </summary>
    private PlayerDetailStat_BuffSlotUI.Type currType = PlayerDetailStat_BuffSlotUI.Type.None;

    /// <summary>
    /// Both managers are read from the club singleton on every access, not cached.
    /// </summary>
    private MyClub.TeamHeadCoach headCoachMgr { get { return Singleton<MyClubManager>.Inst.teamOption.headCoach; } }
    private MyClub.TeamEquip equipMgr { get { return Singleton<MyClubManager>.Inst.teamOption.equip; } }

    /// <summary>
    /// Receives the expired slot's type as an int, from any slot.
    /// </summary>
    public Action<int> onExpire = null;

////////////////////
//// Methods
    public override void Init()
    {
        base.Init();
        // Every element of uiSlots must be assigned; each slot reports back through OnExpireSlot
        // and OnClickSlot.
        for (int i = 0; i < uiSlots.Length; ++i)
        {
            uiSlots[i].Init();
            uiSlots[i].onExpire = OnExpireSlot;
            uiSlots[i].onClickSlot = OnClickSlot;
        }
    }
    public override void Clear() { base.Clear(); }
    public void Apply(PlayerBase pBase)
    {
        if (null == pBase)
        {
            pBase = null;
            SetActive(false);
            return;
        }

        // A player without club info has no buff data, so the panel is hidden exactly as for a
        // null player.
        if (null == pBase.myClubInfo)
        {
            pBase = null;
            SetActive(false);
            return;
        }

        // 현재 타입 None
        currType = PlayerDetailStat_BuffSlotUI.Type.None;
        // Kept for OnClickSlot and GetAddStat, which read the player later, when a slot is
        // clicked.
        this.pBase = pBase;
        SetActive(true);
        // 슬롯
        SetSlots(pBase);
        // None 스탯 비활성화
        if (null != uiStatDesc)
        {
            // With currType reset to None, the block is closed so a newly shown player starts with
            // no selection; slot colours come from each slot's own Apply.
            uiStatDesc.SetActive(false);
        }
    }
    private void Adjust_Slot()
    {
        for (int i = 0; i < uiSlots.Length; ++i)
        {
            uiSlots[i].Adjust(currType);
        }
    }

    private void SetSlots(PlayerBase pBase)
    {
        // Indices 0 to 4 must exist and fix which slot shows which type; a count of zero makes the
        // Training or Attribute slot unusable.
        uiSlots[0].Apply(PlayerDetailStat_BuffSlotUI.Type.Training, pBase.myClubInfo.training.count);
        uiSlots[1].Apply(PlayerDetailStat_BuffSlotUI.Type.Attribute, pBase.myClubInfo.attribute.useCount);
        // An invalid coach or item is sent as -1, which the slot treats as unusable; otherwise its
        // table id and remaining timer are passed so the slot can count down.
        uiSlots[2].Apply(PlayerDetailStat_BuffSlotUI.Type.HeadCoach, (false == headCoachMgr.isVaild) ? -1 : headCoachMgr.coachInfo.TID, headCoachMgr.remainTime);
        uiSlots[3].Apply(PlayerDetailStat_BuffSlotUI.Type.Uniform, (false == equipMgr.uniform.isVaild) ? -1 : equipMgr.uniform.itemBase.itemTID, equipMgr.uniform.remainTimer);
        uiSlots[4].Apply(PlayerDetailStat_BuffSlotUI.Type.Patch, (false == equipMgr.patch.isVaild) ? -1 : equipMgr.patch.itemBase.itemTID, equipMgr.patch.remainTimer);
    }    

    private void OnExpireSlot(int type)
    {
        if (null != onExpire)
        {
            onExpire(type);
        }
    }
    private void OnClickSlot(PlayerDetailStat_BuffSlotUI.Type type)
    {
        if (null == uiStatDesc) return;

        // 이전과 같은 슬롯이면 끈다
        if (currType == type)
        {
            // Clicking the selected slot again deselects it: Uniform then Uniform closes the
            // block, while Uniform then Patch switches its content to Patch.
            currType = PlayerDetailStat_BuffSlotUI.Type.None;
            uiStatDesc.SetActive(false);
        }
        else
        {
            currType = type;
            uiStatDesc.Apply(pBase, GetAddStat(type));
        }
        // Runs in both branches so the previously selected slot loses its highlight.
        Adjust_Slot();

    }
    private StatUnit GetAddStat(PlayerDetailStat_BuffSlotUI.Type type)
    {
        // Starts as an empty unit, which is returned when no case applies or an equipment effect
        // is missing.
        StatUnit retVal = StatUnit.Build();
        switch (type)
        {
        // Training, attribute and coach bonuses are read straight from stats the player already
        // carries.
        case PlayerDetailStat_BuffSlotUI.Type.Training:     retVal = pBase.myClubTrainingStatus;    break;
        case PlayerDetailStat_BuffSlotUI.Type.Attribute:    retVal = pBase.myClubAttributeStatus;   break;
        case PlayerDetailStat_BuffSlotUI.Type.HeadCoach:    retVal = pBase.myClubCoachStatus;       break;
        case PlayerDetailStat_BuffSlotUI.Type.Uniform:
            {
                // Uniform and patch bonuses are computed instead: the equipped item's effect id is
                // looked up in the effect table and applied to this player.
                int itemEffectTID = equipMgr.uniform.itemBase.itemUnit.itemEffectTID;
                var itemEffectData = MyClubUniformPatchEffectTBL.GetData(itemEffectTID);
                if (null == itemEffectData)
                {
                    return retVal;
                }
                // The returned bool is not checked; retVal takes whatever the out parameter
                // receives.
                Utility.IsAdjustEquip(pBase, itemEffectData, out retVal);
            }
            break;
        case PlayerDetailStat_BuffSlotUI.Type.Patch:
            {
                int itemEffectTID = equipMgr.patch.itemBase.itemUnit.itemEffectTID;
                var itemEffectData = MyClubUniformPatchEffectTBL.GetData(itemEffectTID);
                if (null == itemEffectData)
                {
                    return retVal;
                }
                Utility.IsAdjustEquip(pBase, itemEffectData, out retVal);
            }
            break;
        }
        // A null result is replaced by an empty unit, so the detail block shows "-" rows instead
        // of being hidden by StatDescUI.Apply.
        return (null == retVal) ? StatUnit.Build() : retVal;
    }


}
