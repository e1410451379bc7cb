/*
 * Fills a fixed set of reward slots from a SetInfo list, hiding unused slots, and plays a per-type
 * effect clip on each slot. Apply must run before Enter, because slot filling reads the stored
 * info's type and Enter starts the clips. Enter, Execute and Exit follow the IState pattern,
 * activating and hiding the panel. A tap reports the info's type through onClickTouch once any
 * shown slot has finished its clip.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

using Gong.UI;

public class RewardItemUI : UIBase, IState
{
    [Serializable]
    public class ItemUI
    {
        public Unit.UnitItemUI uiItem;
        public GameObject go_This;
        public Animation anim;

        /// <summary>
        /// Set by Apply and used only to choose the clip in OnPlayAnim.
        /// </summary>
        RewardEffectBoxUI.Type type = RewardEffectBoxUI.Type.None;

        public void Apply(ItemUnitEx item, Unit.UnitItemUI.NameType nameType, RewardEffectBoxUI.Type type)
        {
            this.type = type;
            SetItem(item, nameType);
        }

        public void OnPlayAnim()
        {
            if (null == anim) { return; }

            // Rewinding first restarts the clip from its start on every Enter. Types other than
            // the two cases below play nothing.
            anim.Rewind();

            switch (this.type)
            {
                case RewardEffectBoxUI.Type.LevelUpReward:
                    anim.Play(ANIM_NAME_LEVEL_UP);
                    break;

                case RewardEffectBoxUI.Type.MissionReward:
                    anim.Play(ANIM_NAME_MISSION_REWARD);
                    break;
            }
        }

        /// <summary>
        /// True means the clip has stopped on an active slot. A missing anim or uiItem, or a hidden
        /// slot, always counts as not finished.
        /// </summary>
        public bool IsPlayingEndAnim()
        {
            if (null == anim) { return false; }
            if (null == uiItem) { return false; }

            if(false == go_This.activeSelf)
            {
                return false;
            }

            return anim.isPlaying == false;
        }

        void SetItem(ItemUnitEx item, Unit.UnitItemUI.NameType nameType)
        {
            if (null != uiItem)
            {
                uiItem.Apply(item, nameType);
            }
        }

        public void SetActive(bool isActive)
        {
            UIUtil.SetActive(go_This, isActive);
        }
    }
    public class SetInfo
    {
        public int titleID;
        public int descID;

        public string title;
        public string desc;

        public List<ItemUnitEx> lst;
        public Unit.UnitItemUI.NameType nameType;

        public RewardEffectBoxUI.Type type;

        /// <summary>
        /// The list is always created here, so isVaild only has to check that it holds at least one
        /// item.
        /// </summary>
        public SetInfo()
        {
            if (null == lst) { lst = new List<ItemUnitEx>(); }
            lst.Clear();

            nameType = Unit.UnitItemUI.NameType.NAME;
            type = RewardEffectBoxUI.Type.None;

            titleID = 0;
            descID = 0;

            title = string.Empty;
            desc = string.Empty;
        }

        public bool isVaild { get { return null != lst && 0 < lst.Count; } }

        /// <summary>
        /// Empties the same list instance instead of replacing it, so any outside reference to lst
        /// sees it emptied.
        /// </summary>
        public void Clear()
        {
            lst.Clear();
            nameType = Unit.UnitItemUI.NameType.NAME;
            type = RewardEffectBoxUI.Type.None;

            titleID = 0;
            descID = 0;

            title = string.Empty;
            desc = string.Empty;
        }

        public void Add(ItemUnitEx item)
        {
            lst.Add(item);
        }
    }

    //=-

    [SerializeField]
    ItemUI[] uiItems = null;

    [SerializeField]
    UILabel label_RewardDesc = null;

    /// <summary>
    /// Kept so SetList and OnClickTouch can read the reward type.
    /// </summary>
    SetInfo setInfo = null;
    //=-

    private const string ANIM_NAME_LEVEL_UP = "Eff_Mission_Levelup_Base";
    private const string ANIM_NAME_MISSION_REWARD = "Eff_Mission_Reward_Base";

    public Action<RewardEffectBoxUI.Type> onClickTouch = null;

    //=-

    public override void Init()
    {
        base.Init();
    }

    public override void Clear()
    {
        base.Clear();
    }


    public void Enter()
    {
        SetActive(true);
        // The panel is activated before the clips start, so the clips play on an active object.
        OnPlayAnimation();

    }

    public void Execute()
    {

    }

    public void Exit()
    {
        SetActive(false);
    }

    //=-

    public void Apply(SetInfo setInfo)
    {
        // Must be stored before SetList, which reads this.setInfo.type for each slot.
        this.setInfo = setInfo;

        SetList(setInfo.lst, setInfo.nameType);
        UIUtil.SetText(label_RewardDesc, 990978);
    }

    void SetList(List<ItemUnitEx> items, Unit.UnitItemUI.NameType nameType)
    {
        for (int n = 0; n < uiItems.Length; n++)
        {
            // Example: 3 items and 5 slots fill slots 0-2 and hide 3-4. Items beyond the slot
            // count are never shown.
            if (items.Count <= n)
            {
                uiItems[n].SetActive(false);
            }
            else
            {
                uiItems[n].SetActive(true);
                uiItems[n].Apply(items[n], nameType, this.setInfo.type);
            }
        }
    }

    //=-
    void OnPlayAnimation()
    {
        for (int n = 0; n < uiItems.Length; n++)
        {
            uiItems[n].OnPlayAnim();
        }
    }

    public void OnClickTouch()
    {
        // The callback runs once per tap when at least one visible slot has finished its animation.
        for (int n = 0; n < uiItems.Length; n++)
        {
            if (uiItems[n].IsPlayingEndAnim())
            {
                if (null != onClickTouch)
                {
                    onClickTouch(this.setInfo.type);
                }
                break;
            }
        }
    }
}
