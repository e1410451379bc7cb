/*
 * Shows one bag item's details in an inventory panel, or an empty state when no item is given.
 * Init fills three fixed string slots. Apply stores the item and then switches between SetEmpty
 * and SetSelect, which toggle the empty and item groups and the use button. SetSelect fills the
 * icon, count and description, and shows an equip marker when the item's UID matches the club's
 * equipped uniform or patch.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// <see cref="InvenBoxItemUI"/> UI 표현 담당 클래스입니다.
/// </summary>
public class InvenBoxItemUI : UIBase
{
    [SerializeField]
    private Unit.UnitStringUI unit_String;

    [SerializeField]
    private GameObject go_EmptyGroup;

    [SerializeField]
    private GameObject go_ItemGroup;

    [SerializeField]
    private Unit.UnitItemUI unit_Item;

    [SerializeField]
    private Text text_ItemCount;

    [SerializeField]
    private Text text_ItemDesc;

    [SerializeField]
    private Button button_Use;

    [SerializeField]
    private Image image_Equip;

    // 현재 선택된 가방 아이템
    private ItemBase itemBase { get; set; }

    public override void Init()
    {
        base.Init();

        // 문자열 그룹 초기화
        InitString();
    }

    /// <summary>
    /// 문자열 그룹을 초기화 합니다.
    /// </summary>
    private void InitString()
    {
        Unit.UnitStringUI.Set(unit_String, 0, 980020);
        Unit.UnitStringUI.Set(unit_String, 1, 980021);
        Unit.UnitStringUI.Set(unit_String, 2, 980019);
    }

    /// <summary>
    /// 아이템을 적용합니다.
    /// </summary>
    public void Apply(ItemBase itemBase)
    {
        // The item is stored before branching because SetSelect reads it from this property rather
        // than from a parameter.
        this.itemBase = itemBase;
        
        var onEmpty = itemBase == null;
        if(onEmpty)
        {
            SetEmpty();
        }
        else
        {
            SetSelect();
        }
    }

    /// <summary>
    /// 아이템을 비웁니다.
    /// </summary>
    private void SetEmpty()
    {
        UIUtil.SetActive(go_EmptyGroup, true);
        UIUtil.SetActive(go_ItemGroup, false);

        // In the empty state the use button is always disabled, whatever was selected before.
        UIUtil.SetButtonEnabled(button_Use, false);
    }

    /// <summary>
    /// 선택 시 아이템 정보를 표현합니다.
    /// </summary>
    private void SetSelect()
    {
        UIUtil.SetActive(go_EmptyGroup, false);
        UIUtil.SetActive(go_ItemGroup, true);

        // The button is enabled only when the item's data marks it usable.
        UIUtil.SetButtonEnabled(button_Use, itemBase.itemData.isUseable);
        // The icon unit is optional; when it is unassigned, the count and description are still
        // filled.
        if(null != unit_Item)
        {
            unit_Item.Apply(itemBase.itemTID);
        }

        // The count text comes from a helper that takes the whole item and works it out by effect
        // type, not from a stored quantity field.
        UIUtil.SetText(text_ItemCount, Items.Utility.GetItemCountByEffectType(itemBase));
        UIUtil.SetText(text_ItemDesc, itemBase.itemData.itemDesc);

        // onEquip starts false, so the uniform check always runs, and the patch check runs only
        // when the uniform UID did not match.
        bool onEquip = false;
        if (!onEquip)
            onEquip = itemBase.itemUID == Singleton<MyClubManager>.Inst.teamOption.equip.uniform.uID;
        if (!onEquip)
            onEquip = itemBase.itemUID == Singleton<MyClubManager>.Inst.teamOption.equip.patch.uID;

        UIUtil.SetActive(image_Equip, onEquip);
    }
}
