/*
 * A popup lists the club's uniforms or patches so one can be picked to equip. Open shows it and
 * fills one row per item, each wired to OnClickItem. The first row selects itself, which fills the
 * nested DescUI and enables the equip button only when the picked item differs from equipUID.
 * Update drives DescUI's countdown, and its expiry goes outward with the current type through
 * onExpire. Equip, close and shop all end in Closed, which resets the selection and empties the
 * list.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

using Unit;

public class TeamManageEquipListBoxUI : UIBase
{
    [SerializeField] PopupFrameUI uiFrame;

    [SerializeField] UnitStringUI stringUIs;
    [SerializeField] UnitScrollRectUI uiScrollRect;
    [SerializeField] ToggleGroup toggleGroup;

    [SerializeField] Button button_Equip;

    /// <summary>
    /// Detail panel for the selected item. It keeps its own uID and the item's timer so it can
    /// report expiry by uID.
    /// </summary>
    [Serializable]
    public class DescUI
    {
        public Image image_Icon;

        public Text text_ItemType;
        public Text text_ItemName;
        public Text text_Desc;
        public Text text_RemainTime;

        public Action<int> onExpire;

        ExpireTimer remainTimer;
        int uID;
        /// <summary>
        /// Holds the item's itemCount; SetRemainTime formats it into the text instead of a
        /// countdown once the timer has expired.
        /// </summary>
        int originalTime;

        bool isExpire;

        /// <summary>
        /// Starts expired so no expiry is raised until Apply supplies a live timer.
        /// </summary>
        public void Init()
        {
            isExpire = true;
            remainTimer = new ExpireTimer();
        }
        
        public void UpdateRemainTime()
        {
            SetRemainTime();
            // onExpire fires only when a live timer turns expired, once per Apply; an item that is
            // already expired when applied never raises it.
            if (isExpire) { return; }

            SetRemainTime();
            if (remainTimer.isExpire)
            {
                isExpire = true;
                if (onExpire != null) { onExpire(uID); }
            }
        }

        /// <summary>
        /// item must not be null, because its fields are read before SetIcon's own check.
        /// </summary>
        public void Apply(MyClub.EquipType type, ItemBase item)
        {
            uID = item.itemUID;
            originalTime = item.itemCount;
            remainTimer = item.itemUnit.expireTimer;
            isExpire = remainTimer.isExpire;

            SetIcon(type, item);
            SetName(item);
            SetDeac(type, item);
        }

        private void SetIcon(MyClub.EquipType type, ItemBase item)
        {
            if (item == null) { return; }
            switch (type)
            {
                case MyClub.EquipType.Uniform: UIUtil.SetImage(image_Icon, Manage.Utility.GetUniformIcon(item.itemData.itemIcon)); break;
                case MyClub.EquipType.Patch: UIUtil.SetImage(image_Icon, Manage.Utility.GetPatchIcon(item.itemData.itemIcon)); break;
            }
        }

        private void SetName(ItemBase item)
        {
            UIUtil.SetText(text_ItemName, item.itemData.itemName);
        }

        /// <summary>
        /// Looks up the description by itemEffectValue in the uniform or patch table; when no row
        /// matches, the previous text stays.
        /// </summary>
        private void SetDeac(MyClub.EquipType type, ItemBase item)
        {
            switch (type)
            {
                case MyClub.EquipType.Uniform:
                    UniformListData uniform = UniformListTBL.GetData(item.itemData.itemEffectValue);
                    if (uniform != null) { UIUtil.SetText(text_Desc, uniform.descriptionTID); }
                    break;
                case MyClub.EquipType.Patch:
                    PatchListData patch = PatchListTBL.GetData(item.itemData.itemEffectValue);
                    if (patch != null) { UIUtil.SetText(text_Desc, patch.descTID); }
                    break;
            }
        }

        /// <summary>
        /// A live timer shows its countdown string; an expired one shows originalTime through
        /// format 930536.
        /// </summary>
        private void SetRemainTime() { UIUtil.SetText(text_RemainTime, !remainTimer.isExpire ? Manage.Utility.ToExpireTimerString(remainTimer) : Manage.Utility.GetStringFormat(930536, originalTime)); }
    }


    [SerializeField] DescUI uiDesc;
    [SerializeField] Text text_Desc;

    ItemBase selItem;
    MyClub.EquipType type;
    /// <summary>
    /// UID of the item equipped in this slot; it is 0 after Reset or Refresh_List.
    /// </summary>
    int equipUID;


    public Action<int, MyClub.EquipType> onExpire;
    public Action<MyClub.EquipType, int> onClickEquip;


    /// <summary>
    /// Shows the popup through MainUI and fills it at once, so callers can attach onClickEquip and
    /// onExpire to the returned instance; returns null when MainUI gives none.
    /// </summary>
    public static TeamManageEquipListBoxUI Open(int equipUID, MyClub.EquipType type, System.Collections.Generic.List<ItemBase> lst)
    {
        TeamManageEquipListBoxUI uiBase = MainUI.ActiveUI<TeamManageEquipListBoxUI>(UI.MyClubTeamManageEquipListBoxUI, new UIResc("MyClub", "Contents/TeamManage/TeamManageOption", "MyClubTeamManageEquipListBoxUI"), 920, true);

        if (null != uiBase)
        {
            uiBase.Apply(equipUID, type, lst);
        }

        return uiBase;
    }

    /// <summary>
    /// Rebuilds the list of a popup that is already open; does nothing when none is found.
    /// </summary>
    public static TeamManageEquipListBoxUI Refresh(System.Collections.Generic.List<ItemBase> lst)
    {
        var ui = MainUI.GetUI<TeamManageEquipListBoxUI>(UI.MyClubTeamManageEquipListBoxUI);
        if (null != ui)
        {
            ui.Refresh_List(lst);
        }

        return ui;
    }

    public static void Close()
    {
        TeamManageEquipListBoxUI ui = MainUI.GetUI<TeamManageEquipListBoxUI>(UI.MyClubTeamManageEquipListBoxUI);
        if (null != ui) { ui.Closed(); }
    }
    
    /// <summary>
    /// True only when a selection exists and is not the equipped item; this drives button_Equip.
    /// </summary>
    private bool isEquipped { get { return IsEnableEquip(); } }

    public override void Init()
    {
        base.Init();

        if (null != uiScrollRect) { uiScrollRect.Init(); }

        if (null != uiDesc)
        {
            uiDesc.onExpire = OnExpire;
            uiDesc.Init();
        }

        if (null != uiFrame) { uiFrame.Init(); }
        
        // Selection state is cleared before any Apply, so the equip button starts from the
        // no-selection case.
        Reset();
        SetStaticUIs();
    }

    public override void Clear()
    {
        if (null != uiScrollRect) { uiScrollRect.RemoveAll(); }

        Reset();

        base.Clear();
    }

    public override bool Shuts() { OnClickClose(); return true; }
    
    private void SetStaticUIs()
    {
        UnitStringUI.Set(stringUIs, 0, 930529);
        UnitStringUI.Set(stringUIs, 1, 930528);
    }

    private void Reset()
    {
        selItem = null;
        type = MyClub.EquipType.None;
        equipUID = 0;
    }

    /// <summary>
    /// Runs each frame while the popup is active, keeping the countdown text current and catching
    /// expiry.
    /// </summary>
    private void Update()
    {
        if (null != uiDesc)
        {
            uiDesc.UpdateRemainTime();
        }
    }

    /// <summary>
    /// Order matters. type and equipUID must be set before the rows are built, because AddItem
    /// marks the equipped row and the first-row selection reads them through OnClickItem.
    /// SetEnableEquip then runs again after the list settles.
    /// </summary>
    public void Apply(int equipUID, MyClub.EquipType type, System.Collections.Generic.List<ItemBase> lst)
    {
        this.type = type;
        this.equipUID = equipUID;

        SetTexts();

        SetList(equipUID, type, lst);

        SetEnableEquip();
    }

    public void Refresh_List(System.Collections.Generic.List<ItemBase> lst)
    {
        // With equipUID 0 the equipped marker matches no row holding a nonzero itemUID, and
        // IsEnableEquip treats such a selection as equippable.
        equipUID = 0;
        if (null != uiScrollRect) { uiScrollRect.RemoveAll(); }
        SetList(equipUID, type, lst);

        SetEnableEquip();
    }

    private void SetList(int equipUID, MyClub.EquipType type, System.Collections.Generic.List<ItemBase> lst)
    {
        if (lst == null)
        {
            return;
        }

        for (int i = 0; i < lst.Count; ++i)
        {
            AddItem(i, equipUID, type, lst[i]);
        }
    }

    private void AddItem(int idx, int equipUID, MyClub.EquipType type, ItemBase data)
    {
        // uiScrollRect and each list entry are used without null checks here, so both must be set.
        MyClubTeamManageEquipListItemUI item = uiScrollRect.AddItem<MyClubTeamManageEquipListItemUI>();
        if (null != item)
        {
            // Example: with equipUID 57, only the row whose item has itemUID 57 shows go_Equip.
            bool isEquip = (equipUID == data.itemUID);
            item.onClickItem = OnClickItem;

            item.Apply(toggleGroup, data, type, isEquip);

            // Selecting row 0 turns its toggle on and calls OnClickItem, so the description and
            // button reflect the first item right after filling.
            if (idx == 0) { item.OnClickItem(true); }
        }
    }

    private void SetEnableEquip() { UIUtil.SetButtonEnabled(button_Equip, isEquipped); }

    private void SetDesc()
    {
        if (uiDesc != null)
        {
            uiDesc.Apply(type, selItem);
        }
    }

    private void SetTexts()
    {
        if (null == uiFrame) { return; }

        switch (type)
        {
            case MyClub.EquipType.Uniform:
                uiFrame.SetTitle(930530);
                UIUtil.SetText(text_Desc, 930531);
                break;

            case MyClub.EquipType.Patch:
                uiFrame.SetTitle(930532);
                UIUtil.SetText(text_Desc, 930533);
                break;

        }
    }

    private void OnExpire(int uID)
    {
        if (onExpire != null) { onExpire(uID, type); }
    }

    private void OnClickItem(ItemBase item)
    {
        selItem = item;
        SetDesc();
        SetEnableEquip();
    }

    /// <summary>
    /// Example: equipUID 57 with a selected item of uID 57 gives false, so the current item cannot
    /// be equipped again; no selection also gives false.
    /// </summary>
    private bool IsEnableEquip()
    {
        if (selItem != null)
        {
            if (selItem.itemUID == equipUID) { return false; }
            return true;
        }

        return false;
    }

    public void Closed()
    {
        Reset();
        if (null != uiScrollRect) { uiScrollRect.RemoveAll(); }
        SetActive(false);
    }

    public void OnClickClose(){ Closed(); }

    public void OnClickEquip()
    {
        if (selItem == null) { return; }

        // The callback runs before Closed, since Closed's Reset clears selItem and type.
        if (onClickEquip != null) { onClickEquip(type, selItem.itemUID); }

        Closed();
    }

    /// <summary>
    /// Opens the shop with a preset category and tab, then closes this popup.
    /// </summary>
    public void OnClickShop()
    {
        ShopBox.SetInfo setInfo = ShopBoxUI.GetSetInfo();

        int targetCategory  = 2;
        int tapType         = 22;

        setInfo.Set(targetCategory, tapType);
        ShopBoxUI.Open(setInfo);

        Closed();
    }
}
