/*
 * One emblem entry in the emblem box list. Apply binds a table slot index and an emblem TID, loads
 * the emblem image into both the normal image and the lock-mask image, and sets the text on how to
 * obtain it. The setters switch the lock, equip and selection visuals. When its toggle turns on,
 * the item reports its index through onClickItem, which the box uses to find and show the emblem.
 */
using UnityEngine;
using UnityEngine.UI;

using System;

/// <summary>
/// EmblemItem
/// </summary>
public class UserInfoEmblemItemUI : UIBase
{
    [SerializeField]
    private ToggleEx toggle;

    [SerializeField]
    private Image imgEmblem;

    [SerializeField]
    private Image imgEquip;

    [SerializeField]
    private ColorSetter colorSetter;

    [SerializeField]
    private GameObject goLockGroup;

    [SerializeField]
    private Image imgLockMask;

    [SerializeField]
    private Image imgLock;

    [SerializeField]
    private Text txtLock;

    public bool isUseable { get; private set; }
    public bool isEquip { get; private set; }
    public int index { get; private set; }
    public int TID { get; private set; }
    public Action<int> onClickItem;

    /// <summary>
    /// 아이템 적용.
    /// </summary>
    /// <param name="userEmblemTID"></param>
    public void Apply(int index, int userEmblemTID)
    {
        this.index = index;
        this.TID = userEmblemTID;

        UIUtil.SetImage(imgLockMask, Manage.Emblem.Utility.GetUserEmblem(userEmblemTID), false);
        UIUtil.SetImage(imgEmblem, Manage.Emblem.Utility.GetUserEmblem(userEmblemTID), false);

        UIUtil.SetText(txtLock, Manage.Emblem.Utility.GetTxt_GetMethod(userEmblemTID));
    }

    //! 장착 중
    public void OnEquip()
    {
        UIUtil.SetActive(imgEquip, true);
    }

    public void OnToggle(bool isOn)
    {
        // Only turning on reports, so the toggle that switches off in the group raises nothing.
        if (true == isOn && null != onClickItem)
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

    public void SetUseableState(bool state)
    {
        isUseable = state;

        // An emblem that isn't useable shows the lock group and the disabled colors.
        UIUtil.SetActive(goLockGroup, !isUseable);

        if (null != colorSetter)
        {
            colorSetter.SetColor((isUseable == false) ? ColorSetter.State.Disable : ColorSetter.State.Enable);
        }
    }

    public void SetEquipState(bool state)
    {
        isEquip = state;

        UIUtil.SetActive(imgEquip, isEquip);
    }
}
