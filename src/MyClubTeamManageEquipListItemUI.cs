/*
 * A single selectable row in the equipment picker list. Apply stores the item, clears and regroups
 * its toggle, shows the equipped marker and picks a uniform or patch icon. OnClickItem hands the
 * stored item to onClickItem once the toggle turns on.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class MyClubTeamManageEquipListItemUI : UIBase
{
    [SerializeField] Toggle toggle;
    [SerializeField] Image image_Icon;
    [SerializeField] Text text_Equip;
    [SerializeField] GameObject go_Equip;

    ItemBase data;
    public Action<ItemBase> onClickItem;

    public override void Init()
    {
        base.Init();

        UIUtil.SetText(text_Equip, 930526);
    }

    public void Apply(ToggleGroup toggleGroup, ItemBase data, MyClub.EquipType type, bool isEquip)
    {
        this.data = data;

        // The row starts unselected so a reused row never keeps an earlier selection; the owning
        // list turns on its first row itself.
        SetToggle(false);
        SetToggleGroup(toggleGroup);
        SetActiveEquip(isEquip);
        SetItemIcon(type);
    }

    private void SetItemIcon(MyClub.EquipType type)
    {
        if (data == null) { return; }
        switch(type)
        {
            case MyClub.EquipType.Uniform: UIUtil.SetImage(image_Icon, Manage.Utility.GetUniformIcon(data.itemData.itemIcon)); break;
            case MyClub.EquipType.Patch:   UIUtil.SetImage(image_Icon, Manage.Utility.GetPatchIcon(data.itemData.itemIcon));   break;
        }
    }

    private void SetActiveEquip(bool isEquip) { UIUtil.SetActive(go_Equip, isEquip); }

    private void SetToggleGroup(ToggleGroup toggleGroup) { if (null != toggle) { toggle.group = toggleGroup; } }
    private void SetToggle(bool isOn) { if (null != toggle) { toggle.isOn = isOn; } }

    /// <summary>
    /// Only the turn-on is forwarded; when the group turns this row off, nothing is raised.
    /// </summary>
    public void OnClickItem(bool isOn)
    {
        if (isOn)
        {
            SetToggle(true);
            if (onClickItem != null) { onClickItem(data); }
        }
    }
}
