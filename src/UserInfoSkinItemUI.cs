/*
 * Draws one skin cell in the picker: icon, lock overlay with how-to-get text, equipped mark and a
 * toggle. The parent binds it with Apply and then sets its owned, equipped and selected flags;
 * turning the toggle on reports the cell's index through onClickItem.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class UserInfoSkinItemUI : UIBase
{
    [SerializeField]
    private ToggleEx toggle;
    [SerializeField]
    private Image imgSkin;
    [SerializeField]
    private Image imgEquip;
    [SerializeField]
    private ColorSetter colorSetter;
    [SerializeField]
    private GameObject goLockGroup;
    [SerializeField]
    private Image imgLock;
    [SerializeField]
    private Text txtLock;

    public Action<int> onClickItem;

    /// <summary>
    /// 적용 가능 유무
    /// </summary>
    public bool isUseable { get; private set; }
    public bool isEquip { get; private set; }
    public int index { get; private set; }
    public int TID { get; private set; }

    /// <summary>
    /// Clears the equipped mark, so SetEquipState must follow to show it again.
    /// </summary>
    public void Apply(int index, int userSkinTID)
    {
        this.index = index;
        TID = userSkinTID;

        UIUtil.SetImage(imgSkin, Manage.Skin.Utility.GetImage_UserSkinIcon(userSkinTID), false);
        UIUtil.SetText(txtLock, Manage.Skin.Utility.GetTxt_GetMethod(userSkinTID));

        UIUtil.SetActive(imgEquip, false);
    }

    public void OnEquip()
    {
        UIUtil.SetActive(imgEquip, true);
    }

    /// <summary>
    /// Only the turn-on event is reported, so the group switching another cell off doesn't fire a
    /// second selection.
    /// </summary>
    public void OnToggle(bool isOn)
    {
        if (isOn == true && onClickItem != null)
        {
            onClickItem(index);
        }
    }

    public void SetToggleState(bool isOn)
    {
        if (null != toggle)
        {
            toggle.isOn = isOn;
        }
    }

    /// <summary>
    /// 보유중인지 유무
    /// </summary>
    /// <param name="state"></param>
    public void SetUseableState(bool state)
    {
        isUseable = state;

        // Owned cells hide the lock group and use the Afterimage color; the others show it and use
        // Lock.
        UIUtil.SetActive(goLockGroup, !isUseable);
        if (null != colorSetter)
        {
            colorSetter.SetColor(isUseable ? ColorSetter.State.Afterimage : ColorSetter.State.Lock);
        }
    }

    /// <summary>
    /// 착용중인지
    /// </summary>
    /// <param name="state"></param>
    public void SetEquipState(bool state)
    {
        isEquip = state;
        UIUtil.SetActive(imgEquip, isEquip);
    }
}
