/*
 * Drives the condition section of the player detail screen: a weekly condition graph and a
 * recovery item button. Apply shows the graph, item count and button state only when the player's
 * condition is valid; otherwise it swaps to the unable placeholder. The recovery item is looked up
 * from the item manager on every access, by the condition item id. Pressing the button passes that
 * item's UID, together with the player, to onClickRecovery.
 */
using System;
using UnityEngine;
using UnityEngine.UI;


public class PlayerDetailStat_ConditionUI : UIBase
{
////////////////////
//// Variables
    [SerializeField] private Unit.UnitStringUI stringUIs = null;
    [SerializeField] private Unit.UnitItemUI item_Recovery = null;
    [SerializeField] private Text text_ItemCount = null;
    [SerializeField] private Button button_Recovery = null;
    [SerializeField] private PlayerDetailStat_ConditionGraphUI uiConditionGraph = null;
    [SerializeField] private GameObject go_AbleGraph = null;
    [SerializeField] private GameObject go_UnableGraph = null;

    [SerializeField] private GameObject go_ItemRecovery = null;
    [SerializeField] private GameObject go_UnalbeItemDesc = null;

    private PlayerBase pBase = null;
    public System.Action<PlayerBase, int> onClickRecovery = null;

    private ItemManager itemMgr { get { return Singleton<ItemManager>.Inst; } }
    /// <summary>
    /// Null when the player owns none of the condition item; callers then fall back to the table id
    /// and a count of zero.
    /// </summary>
    private ItemBase conditionItem { get { return itemMgr.GetItemByTID(ItemTBL.GetItemTID(ItemEffectType.Condition)); } }

////////////////////
//// Methods
    public override void Init()
    {
        base.Init();
        UIUtil.SetButtonName(button_Recovery, 930723);
        Unit.UnitStringUI.Set(stringUIs, 0, 930740);        // 기초 능력치
        Unit.UnitStringUI.Set(stringUIs, 1, 930741);        // 회복 할 수 있습니다!
        Unit.UnitStringUI.Set(stringUIs, 2, 930742);        // STATE 올리기
        if (null != uiConditionGraph)
        {
            // The graph sets its static labels here, before any Apply.
            uiConditionGraph.Init();
        }
    }
    private void Update()
    {
        if (null == pBase || null == pBase.condition) return;
    }
    public void Apply(PlayerBase pBase, bool isMyCard)
    {
        if (null == pBase)
        {
            SetActive(false);
            return;
        }

        this.pBase = pBase;
        // Only the valid case touches the graph, item and button; an invalid condition leaves them
        // as they were and only swaps the visible group.
        bool bCheck = pBase.condition.isVaild;
        if (true == bCheck)
        {
            SetActiveGraph(true);
            SetGraph(pBase);
            SetRecoveryItem(isMyCard);
            SetEnableButton();
        }
        else
        {
            SetActiveGraph(false);
        }
    }    

    private void SetGraph(PlayerBase pBase)
    {
        if (null != uiConditionGraph)
        {
            uiConditionGraph.Apply(pBase);
        }
    }
    private void SetRecoveryItem(bool isMyCard)
    {
        // On another player's card the recovery area is replaced by a description, but the item
        // icon and count are still filled.
        UIUtil.SetActive(go_ItemRecovery, isMyCard);
        UIUtil.SetActive(go_UnalbeItemDesc, !isMyCard);
        if (null != item_Recovery)
        {
            item_Recovery.Apply((null == conditionItem) ? ItemTBL.GetItemTID(ItemEffectType.Condition) : conditionItem.itemTID);
            UIUtil.SetText(text_ItemCount, (null == conditionItem) ? 0.ToString() : Manage.Utility.GetMoneyText(conditionItem.itemCount));
        }
    }
    private void SetEnableButton()
    {
        // 최고인가 체크 && 아이템 체크
        bool bNeed = pBase.condition.isNeedUp;
        var curCard = conditionItem;
        // The button is usable only with at least one item in stock, so a count of 0 disables it
        // even when recovery is needed.
        bool bCheck = (null != curCard && 0 < curCard.itemCount);
        UIUtil.SetButtonEnabled(button_Recovery, (true == bNeed) ? bCheck : false);
        if (null != button_Recovery)
        {
            // Custom1 marks the enabled state; a condition that needs no raise, or a missing item,
            // gives Custom0.
            ColorSetterUtil.SetColorSetter_Graphics(button_Recovery, (false == bNeed || false == bCheck) ? ColorSetter.State.Custom0 : ColorSetter.State.Custom1);
        }
    }

    private void SetActiveGraph(bool isAble)
    {
        UIUtil.SetActive(go_AbleGraph, isAble);
        UIUtil.SetActive(go_UnableGraph, !isAble);
    }
    
    // 3. 컨디션 아이템 UID 넘어옴
    public void OnClickRecovery()
    {
        var dbItemInfo = conditionItem;
        // Nothing happens without an owned item or a listener; the UID identifies the owned item,
        // not its table entry.
        if (null != dbItemInfo && null != onClickRecovery)
        {
            onClickRecovery(pBase, dbItemInfo.itemUID);
        }
    }
}
