/*
 * One equipment slot (uniform or patch) on the team screen shows either an empty group or the
 * equipped item with its effect, name, icon and countdown. Apply decides which group shows and
 * arms the per-frame countdown, whose expiry raises onExpire once. Change asks for confirmation,
 * then opens TeamManageEquipListBoxUI with the equipped uID from MyClubManager. It relays the
 * popup's pick as onClickEquip and the popup's expiries as onExpireListItem; delete confirms and
 * raises onClickDelete.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class TeamManageEquipSlotUI : UIBase
{
    [Header("Group_Empty")]
    [SerializeField] Text text_Empty;
    [SerializeField] Text text_Equip;
    [SerializeField] Button button_Equip;

    [SerializeField] GameObject go_Empty;
    
    [Header("Group_Equipped")]
    [SerializeField] Text text_Title_Remain;
    [SerializeField] Text text_Remain;
    [SerializeField] GameObject go_Remain;

    [SerializeField] RawImage rawImage_Item;
    [SerializeField] Text text_ItemName;

    [SerializeField] Text text_Eff;
    [SerializeField] Text text_Delet;
    
    [SerializeField] Button button_Delete;
    [SerializeField] Button button_Change;

    [SerializeField] GameObject go_Equipped;
   
    /// <summary>
    /// Set to -1 while the slot is empty, which keeps Update idle through its positive checks.
    /// </summary>
    int uID;
    int tID;

    ExpireTimer expireTimer;

    MyClub.EquipType type;

    public Action<int, MyClub.EquipType> onClickDelete;
    public Action<int, MyClub.EquipType> onClickEquip;

    public Action<int, MyClub.EquipType> onExpire;
    public Action<int, MyClub.EquipType> onExpireListItem;

    private bool isPatch { get { return MyClub.EquipType.Patch == type; } }

    private int equippedPatch   { get { return Singleton<MyClubManager>.Inst.teamOption.equip.patch.uID; } }
    private int equippedUniform { get { return Singleton<MyClubManager>.Inst.teamOption.equip.uniform.uID; } }

    /// <summary>
    /// True whenever nothing should tick: an empty slot, an expired timer, or before Apply.
    /// </summary>
    bool isExpire;

    private void Update()
    {
        if (!isExpire && 0 < uID && 0 < tID)
        {
            SetRemainTime();
            // onExpire fires once when the timer turns expired; isExpire then stops further ticks
            // until the next Apply.
            if (expireTimer.isExpire)
            {
                isExpire = true;
                if (onExpire != null) { onExpire(uID, type); }
            }
        }
    }

    public override void Init()
    {
        base.Init();

        isExpire = true;
    }

    public void Apply(int uID, int tID, int effTID, ExpireTimer expiretimer, MyClub.EquipType type)
    {
        // Cleared to -1 first so an empty slot never keeps the previous item's ids.
        this.uID = -1;
        this.tID = -1;
        this.type = type;
        isExpire = true;

        SetStaticUIs();
        SetText();
        
        // Example: uID 0 hides the equipped group and raises onExpire(0, type) at once, returning
        // before any timer is kept.
        if (uID < 1)
        {
            SetActiveEquipped(false);
            if (onExpire != null) { onExpire(uID, type); }
            return;
        }

        this.uID = uID;
        this.tID = tID;

        expireTimer = expiretimer;
        // A timer already expired on arrival leaves isExpire true, so Update never raises onExpire
        // for it.
        isExpire = expireTimer.isExpire;

        SetEff(effTID);
        SetRemainTime();
        SetItem();
        SetActiveEquipped(true);
    }

    private void SetStaticUIs()
    {
        UIUtil.SetText(text_Title_Remain, 930138);
    }

    private void SetText()
    {
        UIUtil.SetText(text_Empty, !isPatch ? 930139 : 930140);
        UIUtil.SetText(text_Equip, !isPatch ? 930141 : 930142);
        UIUtil.SetText(text_Delet, !isPatch ? 930143 : 930144);
    }

    private void SetActiveEquipped(bool isEquipped)
    {
        UIUtil.SetActive(go_Empty, !isEquipped);
        UIUtil.SetActive(go_Equipped, isEquipped);
    }
    
    /// <summary>
    /// Effect ids of 0 or below show a fixed string instead of an effect lookup.
    /// </summary>
    private void SetEff(int effTID) { UIUtil.SetText(text_Eff, (0 >= effTID) ? Manage.Utility.GetString(930535) : MyClub.Utility.GetTeamEquipEff(effTID)); }

    private void SetRemainTime() { UIUtil.SetText(text_Remain, Manage.Utility.ToExpireTimerString(expireTimer)); }

    private void SetItem()
    {
        // Looks up by tID; when the table has no row, the name and icon keep their previous
        // content.
        ItemData item = ItemTBL.GetData(tID);
        if (item != null)
        {
            UIUtil.SetText(text_ItemName, item.nameStringTID);
            switch(type)
            {
                case MyClub.EquipType.Uniform: UIUtil.SetRawImage(rawImage_Item, Manage.Utility.GetUniformIcon(item.itemIcon)); break;
                case MyClub.EquipType.Patch: UIUtil.SetRawImage(rawImage_Item, Manage.Utility.GetPatchIcon(item.itemIcon)); break;
            }
        }
    }

    /// <summary>
    /// The prompt wording depends on the manager's isDelChangeUniform or isDelChangePatch flag; Ok
    /// opens the list through OnClickEquip, and Cancel does nothing.
    /// </summary>
    public void OnClickChange()
    {
        switch (type)
        {
            case MyClub.EquipType.Uniform:
                MessageBoxUI.Open(MsgType.OkCancel, (msgID) =>
                {
                    if (msgID == MsgID.Ok) { OnClickEquip();  }
                }, (!Singleton<MyClubManager>.Inst.teamOption.equip.isDelChangeUniform ? Manage.Utility.GetString(930147) : Manage.Utility.GetString(930146)), Manage.Utility.GetString(930145));
                break;

            case MyClub.EquipType.Patch:
                MessageBoxUI.Open(MsgType.OkCancel, (msgID) =>
                {
                    if (msgID == MsgID.Ok) { OnClickEquip(); }
                }, (!Singleton<MyClubManager>.Inst.teamOption.equip.isDelChangePatch ? Manage.Utility.GetString(930147) : Manage.Utility.GetString(930146)), Manage.Utility.GetString(930145));
                break;
        }
    }

    public void OnClickDelete()
    {
        MessageBoxUI.Open(MsgType.OkCancel, (msgID) =>
        {
            if(msgID == MsgID.Ok && onClickDelete != null) { onClickDelete(uID, type);}
        }, Manage.Utility.GetString(930148), Manage.Utility.GetString(930158));
    }

    /// <summary>
    /// Fetches the club's items of the matching effect type, sorted by UID; a null list shows a
    /// message and opens nothing.
    /// </summary>
    public void OnClickEquip()
    {
        System.Collections.Generic.List<ItemBase> lst = null;

        switch(type)
        {
            case MyClub.EquipType.Uniform: lst = Singleton<ItemManager>.Inst.GetItems(ItemStorageCategory.MyClub, ItemEffectType.Uniform    , ItemSort.UID); break;
            case MyClub.EquipType.Patch: lst =   Singleton<ItemManager>.Inst.GetItems(ItemStorageCategory.MyClub, ItemEffectType.UniformPatch, ItemSort.UID); break;
        }

        if (lst == null) { MessageBoxUI.Open(MsgType.Ok, Manage.Utility.GetString(930534)); return; }

        // The popup gets the equipped uID so it can mark that row and block re-equipping it; its
        // callbacks are rebound on each open.
        TeamManageEquipListBoxUI ui = TeamManageEquipListBoxUI.Open((type == MyClub.EquipType.Patch ? equippedPatch : equippedUniform), type, lst);
        if (null != ui)
        {
            ui.onClickEquip = OnEquip;
            ui.onExpire = OnExpire;
        }
    }

    /// <summary>
    /// Reorders the popup's (type, uID) arguments into this slot's (uID, type) form.
    /// </summary>
    private void OnEquip(MyClub.EquipType type, int uID)
    {
        if (onClickEquip != null) { onClickEquip(uID, type); }
    }

    private void OnExpire(int uID, MyClub.EquipType type)
    {
        if (onExpireListItem != null) { onExpireListItem(uID, type); }
    }
}
