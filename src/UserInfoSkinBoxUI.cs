/*
 * Runs the user skin picker popup: a pooled scroll of skin items, a kind filter dropdown, and a
 * detail panel for the selected skin showing its name, description, preview, expiry and one action
 * button. Init builds the items once through Setup. Each activation calls Apply, which rebuilds
 * the filter options, lays the sorted skins of the chosen kind over the existing items and hides
 * the rest; deactivation resets the selection and filter. The action button equips, unequips,
 * opens the shop or moves to a reward screen depending on ownership, and reports through the
 * onClickEquip, onClickShop and onClickAppMove callbacks set by the owner.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class UserInfoSkinBoxUI : UIBase
{
    [SerializeField]
    private PopupFrameUI uiFrame;
    [SerializeField]
    private Unit.UnitStringUI uiString;
    [SerializeField]
    private GameObjectPool objPool;
    [SerializeField]
    private Image imgSelectSkin;
    [SerializeField]
    private Text txtSkinName;
    [SerializeField]
    private Text txtSkinDescription;
    [SerializeField]
    private Text txtSkinExpireTime;
    [SerializeField]
    private ScrollRect scrollSkin;
    [SerializeField]
    private Image skinItemUI_BG;
    [SerializeField]
    private Button btnEquip;
    [SerializeField]
    private DropdownEx dropdown_Kind;

    /// <summary>
    /// Zero or less means nothing is selected, and Setup and Apply then pick a default.
    /// </summary>
    private int selectTID = 0;
    private User.SkinBase selectItem;

    public Action<int> onClickShop;
    public Action<int> onClickEquip;
    public Action<int> onClickAppMove;

    /// <summary>
    /// Position in the dropdown; filterType is the kind value at that position, resolved by
    /// ApplyFillter.
    /// </summary>
    public int selectFilterIndex;
    public int filterType = 0;

    /// <summary>
    /// The options added here are replaced by ApplyFillter on each activation; Reset runs before
    /// Setup so Setup starts with no selection.
    /// </summary>
    public override void Init()
    {
        base.Init();
        
        if (uiFrame != null)
        {
            uiFrame.Init();
        }

        Unit.UnitStringUI.Set(uiString, 0, 929196);
        Unit.UnitStringUI.Set(uiString, 1, 929138);     // ready to game & Select Skin
        Unit.UnitStringUI.Set(uiString, 2, 929141);

        UIUtil.SetActive(skinItemUI_BG, false);

        if (null != dropdown_Kind)
        {
            dropdown_Kind.onValueChanged.RemoveAllListeners();
            dropdown_Kind.onValueChanged.AddListener(OnClickModifyKindFiltter);
            dropdown_Kind.ClearOptions();
            dropdown_Kind.AddOptions(UserSkinKindTBL.GetNameDatas());
        }

        Reset();
        Setup();
    }
    public override void Clear()
    {
        base.Clear();
    }
    // 뒤로가기
    public override bool Shuts()
    {
        if (isActive == false)
            return false;
        OnClickClose();
        return true;
    }
    /// <summary>
    /// Showing refreshes everything through Apply; hiding clears the selection and filter so the
    /// next open starts from the first filter.
    /// </summary>
    public override void SetActive(bool value)
    {
        base.SetActive(value);
        if (value == true)
        {
            Apply();
        }
        else
        {
            Reset();
        }
    }
    /// <summary>
    /// Does not redraw items; the next Apply does.
    /// </summary>
    public void Reset()
    {
        selectTID = 0;
        selectFilterIndex = 0;

        if (null != dropdown_Kind)
        {
            dropdown_Kind.value = selectFilterIndex;
        }
    }
    /// <summary>
    /// Creates one pooled item per non-default skin row and puts it in the shared toggle group so
    /// only one stays on. The item index is the row's position in the full table list, which
    /// OnSelectItem later matches. While nothing is selected, a row with isOnDisplay selects
    /// itself, so the first such row sets selectTID and later ones are skipped.
    /// </summary>
    public void Setup()
    {
        if (null != scrollSkin && null != objPool)
        {
            ToggleGroup toggleGroup = scrollSkin.GetComponentInChildren<ToggleGroup>();
            var list = UserSkinListTBL.GetList();
            if (null != objPool)
            {
                objPool.Init();
                objPool.Remove(scrollSkin.content.gameObject);
                for (int i = 0; i < list.Count; ++i)
                {
                    // 기본 평범설정 넣으면 안된다.
                    if (list[i].isDefault)
                        continue;

                    UserInfoSkinItemUI item = objPool.AddChild<UserInfoSkinItemUI>(scrollSkin.content);
                    if (item != null)
                    {
                        UIUtil.SetActive(item, true);
                        item.Apply(i, list[i].TID);
                        item.onClickItem = OnSelectItem;
                        var toggle = item.GetComponent<ToggleEx>();
                        if (null != toggle)
                        {
                            toggle.group = toggleGroup;
                        }

                        if (selectTID <= 0)
                        {
                            if (list[i].isOnDisplay == true)
                            {
                                ApplySelectSkin(list[i].TID);
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Every frame while a timed skin is in use, the detail panel is redrawn so its countdown stays
    /// current.
    /// </summary>
    private void Update()
    {
        if (selectItem != null && selectItem.isPeriod == true && selectItem.isUsed == true)
        {
            ApplySelectSkin(selectTID);
        }
    }

    /// <summary>
    /// Reuses items by position: the i-th sorted skin is drawn on the i-th item regardless of the
    /// skin it was built for, and the item keeps its original index. With nothing selected, the
    /// first sorted skin becomes the selection; there must be at least as many items as sorted
    /// skins.
    /// </summary>
    public void Apply()
    {
        ApplyFillter();

        // Passing true includes inactive items, since earlier calls may have hidden some.
        UserInfoSkinItemUI[] items = scrollSkin.GetComponentsInChildren<UserInfoSkinItemUI>(true);
        var skinList = Manage.Skin.Utility.GetSortList(filterType);
        if (items != null && 0 < items.Length && skinList != null)
        {
            int itemIdx = 0;
            foreach (var data in skinList)
            {
                UserInfoSkinItemUI item = items[itemIdx++];
                if(selectTID <= 0)
                {
                    selectTID = data.TID;
                }
                UIUtil.SetActive(item, true);
                item.Apply(item.index, data.TID);
                item.SetUseableState(Singleton<UserInfo>.Inst.skinMgr.isContain(data.TID)); // 내가 가진 스킨만 활성화 , 가끔 까먹고 바꿔말함 체크
                item.SetEquipState((Singleton<UserInfo>.Inst.accountSkinTID == data.TID));
                item.SetToggleState((selectTID == data.TID));
            }

            for (int i = itemIdx; i < items.Length; ++i)
            {
                UIUtil.SetActive(items[i], false);
            }
        }
        ApplySelectSkin(selectTID);
    }

    /// <summary>
    /// The listener is removed while options and value are rebuilt, so setting the value cannot
    /// call OnClickModifyKindFiltter, and is added back afterward. Options come from the kinds the
    /// skin manager reports as active; filterType becomes the kind at selectFilterIndex and keeps
    /// its old value when the index is past the end.
    /// </summary>
    private void ApplyFillter()
    {
        if (null != dropdown_Kind)
        {
            dropdown_Kind.onValueChanged.RemoveAllListeners();

            dropdown_Kind.ClearOptions();

            var filterList = Singleton<UserInfo>.Inst.skinMgr.GetActiveFilterList();
            var filterNameList = new List<string>();

            for (int i = 0; i < filterList.Count; i++)
            {
                if(i == selectFilterIndex)
                {
                    filterType = filterList[i];
                }
                int keyString = UserSkinKindTBL.GetStringTID(filterList[i]);
                filterNameList.Add(Manage.Utility.GetString(keyString));
            }

            dropdown_Kind.AddOptions(filterNameList);
            dropdown_Kind.value = selectFilterIndex;
            dropdown_Kind.onValueChanged.AddListener(OnClickModifyKindFiltter);
        }
    }


    /// <summary>
    /// selectItem is the owned skin, or null when not owned, which shows the not-owned text. A
    /// timed skin shows its total duration until first used, then a countdown from expireTimer.
    /// </summary>
    public void ApplySelectSkin(int TID)
    {
        selectTID = TID;
        selectItem = Singleton<UserInfo>.Inst.skinMgr.Get(selectTID);

        UserSkinListData listData = UserSkinListTBL.GetData(selectTID);
        if (listData != null)
        {
            UIUtil.SetText(txtSkinName, Manage.Utility.GetString(listData.skinNameTID));
            UIUtil.SetText(txtSkinDescription, Manage.Utility.GetString(listData.skinDescTID));
            UIUtil.SetImage(imgSelectSkin, Manage.Skin.Utility.GetImage_UserSkinPreview(listData.TID), false);

            SetButtonName(selectTID);

            if (selectItem != null)
            {
                if (selectItem.isPeriod == true)
                {
                    if (selectItem.isUsed == false)
                        UIUtil.SetText(txtSkinExpireTime, Manage.Utility.ToTimeString(selectItem.expireHour, true));
                    else
                        UIUtil.SetText(txtSkinExpireTime, Manage.Utility.ToExpireTimerString(selectItem.expireTimer));
                }
                else
                {
                    UIUtil.SetText(txtSkinExpireTime, 900822);      // 무제한(*)
                }
            }
            else
            {
                UIUtil.SetText(txtSkinExpireTime, 929185);
            }
        }
    }

    /// <summary>
    /// The default skin disables the button; an owned skin shows equip, or the in-use label when it
    /// is already equipped; a skin not owned stays enabled and shows shop or get-reward depending
    /// on isReward.
    /// </summary>
    public void SetButtonName(int TID)
    {
        UserSkinListData userSkinData = UserSkinListTBL.GetData(TID);

        if (userSkinData.isDefault)
        {
            UIUtil.SetButtonEnabled(btnEquip, false);

            UIUtil.SetButtonName(btnEquip, 929175);   // 적용중
        }
        else
        {
            if (Singleton<UserInfo>.Inst.skinMgr.isContain(TID))
            {
                UIUtil.SetButtonEnabled(btnEquip, true);

                if (TID != Singleton<UserInfo>.Inst.accountSkinTID)
                {
                    UIUtil.SetButtonName(btnEquip, 929138);   // 적용하가
                }
                else
                {
                    UIUtil.SetButtonName(btnEquip, 929175);   // 적용중
                }
            }
            else
            {
                UIUtil.SetButtonEnabled(btnEquip, true);

                if (userSkinData.isReward == false)
                {
                    UIUtil.SetButtonName(btnEquip, 929173);     // shop
                }
                else
                {
                    UIUtil.SetButtonName(btnEquip, 929174);     // get reward
                }
            }
        }
    }

    /// <summary>
    /// Changing the filter clears the selection, so Apply picks the first skin of the new kind.
    /// </summary>
    public void OnClickModifyKindFiltter(int index)
    {
        selectFilterIndex = index;
        selectTID = 0;
        Apply();
    }

    /// <summary>
    /// Finds the item by the index set in Setup, not by its place in the list, and shows the TID it
    /// currently displays; only active items are searched.
    /// </summary>
    public void OnSelectItem(int index)
    {
        UserInfoSkinItemUI[] items = scrollSkin.GetComponentsInChildren<UserInfoSkinItemUI>();
        if (items != null && 0 < items.Length)
        {
            foreach (var item in items)
            {
                if (index == item.index)
                {
                    ApplySelectSkin(item.TID);
                    return;
                }
            }
        }
    }

    /// <summary>
    /// Follows the same cases as SetButtonName: owned and not equipped equips, owned and equipped
    /// unequips to the default, and not owned goes to the shop or the reward move depending on
    /// isReward.
    /// </summary>
    public void OnClickActionButton()
    {
        // 기본 스킨이니 바로 종료
        if (selectTID == UserSkinListTBL.GetDefaultTID())
        { }
        else
        {
            if (Singleton<UserInfo>.Inst.skinMgr.isContain(selectTID) == true)
            {
                if (selectTID != Singleton<UserInfo>.Inst.accountSkinTID)
                {
                    OnClickEquip();
                }
                else
                {
                    OnClickUnEquip();
                }
            }
            else
            {
                UserSkinListData userSkinData = UserSkinListTBL.GetData(selectTID);
                if (userSkinData == null)
                    return;

                if (userSkinData.isReward == false)
                {
                    OnClickShop(userSkinData.shopLinkTID);
                }
                else
                {
                    OnClickAppMove(userSkinData.appMoveTID);
                }
            }
        }
    }
    public void OnClickAppMove(int appMoveType)
    {
        if (null != onClickAppMove)
        {
            onClickAppMove(appMoveType);
        }
    }
    public void OnClickShop(int shopLinkID)
    {
        if (null != onClickShop)
        {
            onClickShop(shopLinkID);
        }
    }

    /// <summary>
    /// Closing after reporting also runs Reset through SetActive(false).
    /// </summary>
    public void OnClickEquip()
    {
        if (null != onClickEquip)
        {
            onClickEquip(selectTID);
        }

        SetActive(false);
    }

    /// <summary>
    /// Unequipping is reported as equipping the default skin.
    /// </summary>
    public void OnClickUnEquip()
    {
        if (null != onClickEquip)
        {
            onClickEquip(UserSkinListTBL.GetDefaultTID());
        }

        SetActive(false);
    }

    public void OnClickClose()
    {
        SetActive(false);
    }
}
