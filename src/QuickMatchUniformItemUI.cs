/*
 * Shows one uniform entry in a quick-match uniform list. Apply stores the team and item ids, puts
 * the toggle in a shared group, sets its on-state from the equipped flag, loads the item icon and
 * shows the equip marker. OnToggle recolors the entry and, only when switched on, sends both ids
 * through the selection callback.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class QuickMatchUniformItemUI : UIBase
{
	[SerializeField]
    private ColorSetter colorSetter;		// 컬러 설정.
    [SerializeField]
    private Image       image_uniform;		// 유니폼 이미지.
	[SerializeField]
	private Toggle 	   toggle_item;			// 토글 스위치
    [SerializeField]
    private GameObject obj_equip;			// 장착 완료
    public int itemTID { get; private set; }
    public int teamTID { get; private set; }

    public Action<int, int> onActionSelctUniform;
    
    public void Apply(int _teamTID, int _itemTID, ToggleGroup toggleGroup, bool isEquip)
    {
        itemTID = _itemTID;
        teamTID = _teamTID;

        if (null != toggle_item)
        {
            toggle_item.group = toggleGroup;
            toggle_item.isOn = isEquip;
            // Called directly so the color and callback run even when isOn already held this
            // value.
            OnToggle(toggle_item.isOn);
        }

        ItemData itemData = ItemTBL.GetData(itemTID);
        if (itemData != null)
        {
            UIUtil.SetImage(image_uniform, "ItemIcon", string.Empty, itemData.itemIcon);
        }

        UIUtil.SetActive(obj_equip, isEquip);
    }

    public void OnToggle(bool isOn)
    {
        colorSetter.SetColor(isOn ? ColorSetter.State.SELECT : ColorSetter.State.NONSELECT);
        if (isOn && onActionSelctUniform != null)
        {
            onActionSelctUniform(teamTID, itemTID);
        }
    }
}
