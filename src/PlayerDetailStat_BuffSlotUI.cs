/*
 * Renders one buff slot of a player's stat panel: a name label, a description and a button,
 * coloured through a ColorSetter. Apply decides from the value whether the slot is usable, then
 * fills the texts and records the type. For the timed types (head coach, uniform, patch), the slot
 * caches the coach or item data so that Update can redraw the countdown every frame. When the
 * shared ExpireTimer reports expiry, CheckExpire drops that cache and raises onExpire once with
 * the slot type as an int. Clicks forward the slot type through onClickSlot, and Adjust recolours
 * the slot against the currently selected type.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class PlayerDetailStat_BuffSlotUI : UIBase
{
    /// <summary>
    /// 속성 종류
    /// </summary>
    public enum Type
    {
        None        = -1,

        Training,   /// 특타권
        Attribute,  /// 속성 강화 - 선수
        HeadCoach,  /// 감독
        Uniform,    /// 유니폼
        Patch,      /// 응원 인발
    }

    /// <summary>
    /// 상태
    /// </summary>
    public enum State
    {
        Usable,     /// 사용 가능
        Unuseable,  /// 사용 불가
    }
    
////////////////////
//// Variables
    [SerializeField] private Text text_Name = null;
    [SerializeField] private Text text_Desc = null;
    [SerializeField] private Button button_OnClick = null;
    [SerializeField] private ColorSetter colorSetter = null;

    /// <summary>
    /// Raised at most once per Apply, when a timed slot's timer turns expired; the argument is the
    /// Type cast to int, so Uniform arrives as 3.
    /// </summary>
    public Action<int> onExpire = null;
    public Action<Type> onClickSlot = null;

    /// <summary>
    /// While true, onExpire is blocked; Apply sets it true so slots without a timer never fire, and
    /// the timer overload then resets it from the timer.
    /// </summary>
    private bool isExpire;
    private Type type;
    private State state;
    /// <summary>
    /// Assigned only by the three-argument Apply; SetDesc and SetTime read it to build the
    /// countdown text of timed types.
    /// </summary>
    private ExpireTimer expireTimer = null;

    // 감독, 용품
    private MyClubHeadCoachKindData headCoach = null;
    /// <summary>
    /// Cached by SetDesc and cleared on expiry or in NullSetting; while it is non-null, SetTime
    /// rewrites the description each frame.
    /// </summary>
    private ItemData equip = null;


////////////////////
//// Mehtods
    public override void Init()
    {
        base.Init();
        UIUtil.SetButtonAction(button_OnClick, OnClickSlot);
    }
    public override void Clear() { base.Clear(); }
    /// <summary>
    /// Only the timed types poll; Training and Attribute descriptions stay as Apply left them.
    /// </summary>
    private void Update()
    {
        switch (type)
        {
        case Type.HeadCoach:
        case Type.Uniform:
        case Type.Patch:
            SetTime();
            CheckExpire();
            break;
        }
    }
    private void CheckExpire()
    {
        SetTime();
        // Fires on the transition to expired only: once detected, isExpire stays true until the
        // next Apply, so onExpire does not repeat every frame.
        if (false == isExpire && true == expireTimer.isExpire)
        {
            switch (type)
            {
            // Clearing the cache makes later SetTime calls skip this slot, leaving the last
            // rendered text in place.
            case Type.HeadCoach:    headCoach = null; break;
            case Type.Uniform:
            case Type.Patch:
                equip = null;
                break;
            }
            isExpire = true;
            if (null != onExpire)
            {
                onExpire((int)type);
            }
        }
    }
    public void Apply(Type type, int value)
    {
        this.type = type;
        // Starts as expired so that CheckExpire stays silent unless the timer overload overwrites
        // this afterwards.
        this.isExpire = true;

        // 속성 사용 불가
        if (0 >= value)
        {
            // Zero or negative means no buff, such as the -1 the owning panel passes when a coach
            // or item is not valid.
            state = State.Unuseable;
            NullSetting();
        }
        // 속성 사용 가능
        else
        {
            state = State.Usable;
            SetName();
            SetDesc(value);
            // Custom0 is the unselected usable colour; Adjust switches to Custom1 while this slot
            // is the selected one.
            SetColor(ColorSetter.State.Custom0);
            UIUtil.SetButtonEnabled(button_OnClick, true);
        }
    }
    /// <summary>
    /// The timer is set before the first call, whose SetDesc shows its countdown text.
    /// </summary>
    public void Apply(Type type, int value, ExpireTimer expireTimer)
    {
        this.expireTimer = expireTimer;
        Apply(type, value);
        // Replaces the true set inside Apply, so a running timer lets CheckExpire fire later,
        // while a timer that has already expired stays silent.
        isExpire = expireTimer.isExpire;

    }
    /// <summary>
    /// Called on every slot after a click; passing None matches no slot, so every slot returns to
    /// its usable or unusable colour.
    /// </summary>
    public void Adjust(Type type)
    {
        // 이번에 켜진 속성
        if (this.type == type)
        {
            SetColor(ColorSetter.State.Custom1);
        }
        // 그 외 속성
        else
        {
            // Unusable slots keep Custom2, the same colour NullSetting applies.
            SetColor((State.Usable == state) ? ColorSetter.State.Custom0 : ColorSetter.State.Custom2);
        }
    }
    

    private void SetName()
    {
        switch (type)
        {
        case Type.Training:     UIUtil.SetText(text_Name, 931112); break;
        case Type.Attribute:    UIUtil.SetText(text_Name, 931113); break;
        case Type.HeadCoach:    UIUtil.SetText(text_Name, 931114); break;
        case Type.Uniform:      UIUtil.SetText(text_Name, 931115); break;
        case Type.Patch:        UIUtil.SetText(text_Name, 931116); break;
        }
    }
    private void SetDesc(int value)
    {
        if (null == text_Desc) return;
        // Font is reset first because a slot may be reused for another type; only Training
        // switches to italic at size 20.
        text_Desc.fontStyle = FontStyle.Normal;
        text_Desc.fontSize = 16;
        switch (type)
        {
        case Type.Training:
            {
                text_Desc.fontStyle = FontStyle.Italic;
                text_Desc.fontSize = 20;
                UIUtil.SetText(text_Desc, Manage.Utility.GetStringFormat(931117, value));     // {0}배
            }
            break;
        case Type.Attribute:
            {
                UIUtil.SetText(text_Desc, Manage.Utility.GetStringFormat(931118, value));     // {0}배
            }
            break;
        case Type.HeadCoach:
            {
                // Here the value is a coach table id; if the lookup fails, the description keeps
                // its previous text and SetTime has nothing to refresh.
                headCoach = MyClubHeadCoachKindTBL.GetData(value);
                if (null != headCoach)
                {
                    // The year is cut to two digits before formatting, so 2019 becomes 19,
                    // followed by the coach name and the remaining time.
                    UIUtil.SetText(text_Desc, Manage.Utility.GetStringFormat(931119, headCoach.year % 100, headCoach.name, Manage.Utility.ToTimerString(expireTimer, true)));   // '{0}년 {1}' 감독
                }
            }
            break;
        case Type.Uniform:
            {
                // For Uniform and Patch the value is an item table id, resolved to the item whose
                // name is displayed.
                equip = ItemTBL.GetData(value);
                if (null != equip)
                {
                    UIUtil.SetText(text_Desc, Manage.Utility.GetStringFormat(931120, equip.itemName, Manage.Utility.ToTimerString(expireTimer, true)));         // '{0}' 착용중
                }
            }
            break;
        case Type.Patch:
            {
                equip = ItemTBL.GetData(value);
                if (null != equip)
                {
                    UIUtil.SetText(text_Desc, Manage.Utility.GetStringFormat(931120, equip.itemName, Manage.Utility.ToTimerString(expireTimer, true)));         // '{0}' 착용중
                }
            }
            break;
        }
    }
    /// <summary>
    /// Repeats the SetDesc formatting for timed types from the cached data, so only the countdown
    /// part changes between frames.
    /// </summary>
    private void SetTime()
    {
        switch (type)
        {
        case Type.HeadCoach:
            {
                if (null != headCoach)
                {
                    UIUtil.SetText(text_Desc, Manage.Utility.GetStringFormat(931119, headCoach.year % 100, headCoach.name, Manage.Utility.ToTimerString(expireTimer, true)));   // '{0}년 {1}' 감독
                }
            }
            break;
        case Type.Uniform:
            {
                if (null != equip)
                {
                    UIUtil.SetText(text_Desc, Manage.Utility.GetStringFormat(931120, equip.itemName, Manage.Utility.ToTimerString(expireTimer, true)));         // '{0}' 착용중
                }
            }
            break;
        case Type.Patch:
            {
                if (null != equip)
                {
                    UIUtil.SetText(text_Desc, Manage.Utility.GetStringFormat(931120, equip.itemName, Manage.Utility.ToTimerString(expireTimer, true)));         // '{0}' 착용중
                }
            }
            break;
        }
    }
    private void SetColor(ColorSetter.State state)
    {
        if (null != colorSetter)
        {
            colorSetter.SetColor(state);
        }
    }
    /// <summary>
    /// Shows placeholder text for an empty slot and disables its button, so only usable slots can
    /// raise onClickSlot.
    /// </summary>
    private void NullSetting()
    {
        if (null != text_Desc)
        {
            text_Desc.fontSize = 16;
            text_Desc.fontStyle = FontStyle.Normal;
        }
        switch (type)
        {
        case Type.Training:     UIUtil.SetText(text_Desc, "-"); break;
        case Type.Attribute:    UIUtil.SetText(text_Desc, 931121);break;        // 사용 불가
        case Type.HeadCoach:
            {
                // Dropping the cached data stops SetTime from overwriting the placeholder.
                headCoach = null;
                UIUtil.SetText(text_Desc, 931122);      // 미착용
            }
            break;
        case Type.Uniform:
        case Type.Patch:
            {
                equip = null;
                UIUtil.SetText(text_Desc, 931123);      // 미착용
            }
            break;
        }

        // SetName still runs so that an empty slot keeps its title.
        SetName();
        SetColor(ColorSetter.State.Custom2);
        UIUtil.SetButtonEnabled(button_OnClick, false);
    }

    /// <summary>
    /// Passes the slot type to the owning panel, which toggles its stat detail block.
    /// </summary>
    private void OnClickSlot()
    {
        if (null != onClickSlot)
        {
            onClickSlot(type);
        }
    }

}
