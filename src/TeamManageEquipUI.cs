/*
 * A team equipment panel holds a uniform slot and a patch slot. Init points both slots' callbacks
 * at the same private relays, so every delete, equip and expiry event comes out through one set of
 * public actions, with the type telling which slot raised it. Apply feeds each slot from the
 * club's patch and uniform data.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class TeamManageEquipUI : UIBase
{
    [SerializeField] TeamManageEquipSlotUI uiUniform;
    [SerializeField] TeamManageEquipSlotUI uiPatch;

    [SerializeField] Text text_Shop;
    public Action onClickShop;

    public Action<int, MyClub.EquipType> onClickDelete;
    public Action<int, MyClub.EquipType> onClickEquip;

    public Action<int, MyClub.EquipType> onExpireEquipped;
    public Action<int, MyClub.EquipType> onExpireListItem;

    public override void Init()
    {
        base.Init();

        UIUtil.SetText(text_Shop, 930137);

        if (null != uiUniform)
        {
            uiUniform.onClickDelete    = OnClickDelete;
            uiUniform.onClickEquip     = OnClickEquip;
            uiUniform.onExpire         = OnExpireEquipped;
            uiUniform.onExpireListItem = OnExpireListItem;

        }
        if (null != uiPatch)
        {
            uiPatch.onClickDelete      = OnClickDelete;
            uiPatch.onClickEquip       = OnClickEquip;
            uiPatch.onExpire           = OnExpireEquipped;
            uiPatch.onExpireListItem   = OnExpireListItem;
        }

    }

    /// <summary>
    /// patch and uniform are read without null checks, so both must be set; valid entries pass
    /// their item's uID, tID, effect id and remaining timer.
    /// </summary>
    public void Apply(MyClub.TeamPatch patch, MyClub.TeamUniform uniform)
    {
        if (null != uiPatch)
        {
            // An entry that is not isVaild gives the slot its raw uID with zero ids and a fresh
            // timer; a uID below 1 then shows the empty group.
            if (!patch.isVaild) { uiPatch.Apply(patch.uID, 0, 0, new ExpireTimer(), MyClub.EquipType.Patch); }
            else { uiPatch.Apply(patch.itemBase.itemUID, patch.itemBase.itemTID, patch.itemBase.itemUnit.itemEffectTID, patch.remainTimer, MyClub.EquipType.Patch); }
        }

        if (null != uiUniform)
        {
            if (!uniform.isVaild) { uiUniform.Apply(uniform.uID, 0, 0, new ExpireTimer(), MyClub.EquipType.Uniform); }
            else { uiUniform.Apply(uniform.itemBase.itemUID, uniform.itemBase.itemTID, uniform.itemBase.itemUnit.itemEffectTID, uniform.remainTimer, MyClub.EquipType.Uniform); }
        }
    }

    public void OnClickShop()
    {
        if (onClickShop != null) { onClickShop(); }
    }

    private void OnClickDelete(int uID, MyClub.EquipType type)
    {
        if (onClickDelete != null) { onClickDelete(uID, type); }
    }

    private void OnClickEquip(int uID, MyClub.EquipType type)
    {
        if (onClickEquip != null) { onClickEquip(uID, type); }
    }

    private void OnExpireEquipped(int uID, MyClub.EquipType type)
    {
        if (onExpireEquipped != null) { onExpireEquipped(uID, type); }
    }

    private void OnExpireListItem(int uID, MyClub.EquipType type)
    {
        if (onExpireListItem != null) { onExpireListItem(uID, type); }
    }
}
