/*
 * Shows a selectable list of account emblems with a kind filter, a detail panel for the selected
 * emblem, and one action button that equips it, unequips it, or leads to where it is obtained.
 * Init builds one pooled list item per non-default emblem once. Each opening runs Apply, which
 * rebuilds the filter dropdown, reassigns those items to the sorted emblems of the chosen kind and
 * hides the surplus. selectTID is the shared state: Apply, selection events and Update all go
 * through ApplySelectEmblem, and closing resets it to 0 so the next opening picks a fresh
 * selection. Results leave the box only through the callbacks that the host assigns.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

/// <summary>
///  사용 엠블럼 선택 창.
/// </summary>
public class UserInfoEmblemBoxUI : UIBase
{
    [SerializeField]
    private PopupFrameUI uiFrame;

    [SerializeField]
    private Unit.UnitStringUI uiString;      // 스트링 UI

    [SerializeField]
    private GameObjectPool objPool;          // 타이틀 아이템 풀링

    [SerializeField]
    private Image imgSelectEmblem;           // 선택된 타이틀 이미지

    [SerializeField]
    private Text txtEmblemName;              // 선택된 타이틀 이름

    [SerializeField]
    private Text txtEmblemDescription;       // 선택된 설명

    [SerializeField]
    private Text txtEmblemExpireTime;        // 선택된 유효 기간

    [SerializeField]
    private ScrollRect scrollEmblem;         // 타이틀 목록

    [SerializeField]
    private Image emblemItemUI_BG;

    [SerializeField]
    private Button btnEquip;                 // 장착 버튼

    [SerializeField]
    private DropdownEx dropdown_Kind;        // 종류별 필터

    /// <summary>
    /// A value of 0 or less means nothing is selected yet, and Setup and Apply then select the
    /// first candidate they reach.
    /// </summary>
    int selectTID = 0;                              // 선택된 TID
    User.EmblemBase selectItem;                     // 선택된 엠블럼 아이템

    public Action<int> onClickShop;                 // 상점 가기 콜백
    public Action<int> onClickEquip;                // 설정하기 콜백
    public Action<int> onClickAppMove;
    /// <summary>
    /// selectFilterIndex is a position in the dropdown, and filterType is the kind value at that
    /// position, copied from the active filter list by ApplyFillter.
    /// </summary>
    public int selectFilterIndex = 0;                // 필터 인덱스
    public int filterType = 0;                       // 필터 타입 

    /// <summary>
    /// 초기화
    /// </summary>
    public override void Init()
    {
        base.Init();

        if (uiFrame != null)
        {
            uiFrame.Init();
        }

        Unit.UnitStringUI.Set(uiString, 0, 929140);
        Unit.UnitStringUI.Set(uiString, 1, 929130);
        Unit.UnitStringUI.Set(uiString, 2, 929138);
        Unit.UnitStringUI.Set(uiString, 3, 929141);
        Unit.UnitStringUI.Set(uiString, 4, 929142);

        UIUtil.SetActive(emblemItemUI_BG, false);

        // Reset runs before Setup so that selectTID is 0 and Setup's check can select the first
        // emblem marked isOnDisplay.
        Reset();
        Setup();
    }

    //! 클리어
    public override void Clear()
    {
        base.Clear();
    }

    //! 이 UI가 닫히는지 확인하고, 닫혔으면 그 후속 처리를 직접 컨트롤 한다.
    //! return false면 이 ui가 이미 닫혀있다.
    public override bool Shuts()
    {
        // Returning false tells the caller the box was already closed; otherwise it closes through
        // the same path as the close button.
        if (isActive == false)
        {
            return false;
        }

        OnClickClose();
        return true;
    }

    //! 액티브 전환
    public override void SetActive(bool value)
    {
        base.SetActive(value);

        // Closing resets the selection and the filter, so every reopening starts on the first
        // filter option.
        if (value == true)
            Apply();
        else
            Reset();
    }

    //! 초기화
    public void Reset()
    {
        selectTID = 0;
        selectFilterIndex = 0;

        if (null != dropdown_Kind)
        {
            dropdown_Kind.value = selectFilterIndex;
        }
    }

    //! 셋업
    public void Setup()
    {
        if (null != scrollEmblem && null != objPool)
        {
            var toggleGroup = scrollEmblem.GetComponentInChildren<ToggleGroup>();

            List<UserEmblemData> emblemList = UserEmblemListTBL.GetList();

            if (null != objPool)
            {
                objPool.Init();
                objPool.Remove(scrollEmblem.content.gameObject);

                // Items are built once per table entry, and index is the entry's position in the
                // full table, so skipped defaults leave gaps: with a default at position 0, the
                // first item gets index 1. Apply later reuses these objects for other emblems but
                // keeps their index.
                for (int i = 0; i < emblemList.Count; i++)
                {
                    // 기본은 패스
                    if (emblemList[i].isDefault == true)
                        continue;
                        
                    UserInfoEmblemItemUI item = objPool.AddChild<UserInfoEmblemItemUI>(scrollEmblem.content);
                    if (item != null)
                    {
                        UIUtil.SetActive(item, true);

                        item.Apply(i, emblemList[i].TID);
                        item.onClickItem = OnSelectItem;

                        var toggle = item.GetComponent<ToggleEx>();
                        if (null != toggle)
                        {
                            toggle.group = toggleGroup;
                        }

                        //! 장착된 엠블럼이 맞다면 초기화
                        if (selectTID <= 0 && emblemList[i].isOnDisplay)
                        {
                            ApplySelectEmblem(emblemList[i].TID);
                        }
                    }
                }
            }
        }
    }

    private void Update()
    {
        // Runs every frame so the expiry countdown text keeps moving; it also re-reads the owned
        // emblem, the texts and the button state each frame.
        ApplySelectEmblem(selectTID);
    }

    /// <summary>
    /// 엠블럼 ui 적용
    /// </summary>
    public void Apply()
    {
        ApplyFillter();

        // The true argument includes inactive items, so items hidden by a previous filter can be
        // reused.
        var items = scrollEmblem.GetComponentsInChildren<UserInfoEmblemItemUI>(true);
        List<UserEmblemData> emblemList = Manage.Emblem.Utility.GetSortList(filterType);

        if (items != null && 0 < items.Length && emblemList != null)
        {
            int i = 0;
            foreach (var iter in emblemList)
            {
                // Items are filled in the order of the sorted list, and item.index stays what
                // Setup gave it, which is the key OnSelectItem matches on.
                UserInfoEmblemItemUI item = items[i++];

                // After a filter change or a reopening, selectTID is 0, so the first emblem of the
                // sorted list becomes the selection.
                if (selectTID <= 0)
                {
                    selectTID = iter.TID;
                }

                UIUtil.SetActive(item, true);
                item.Apply(item.index, iter.TID);
                item.SetUseableState(Singleton<UserInfo>.Inst.emblemMgr.isContain(iter.TID));
                item.SetEquipState((Singleton<UserInfo>.Inst.emblemTID == iter.TID) ? true : false);
                item.SetToggleState((selectTID == iter.TID) ? true : false);
            }

            // Items beyond the filtered count are hidden: with 10 items and 3 emblems, items 3 to
            // 9 are deactivated.
            for (int i2 = i; i2 < items.Length; i2++)
            {
                UIUtil.SetActive(items[i2], false);
            }
        }

        ApplySelectEmblem(selectTID);
    }

    /// <summary>
    /// 필터 ui 적용.
    /// </summary>
    private void ApplyFillter()
    {
        if (null != dropdown_Kind)
        {
            // Listeners are removed first so that value changes raised while the options are
            // rebuilt don't reach OnClickModifyKindFiltter, which would run Apply again; the
            // listener is added back last.
            dropdown_Kind.onValueChanged.RemoveAllListeners();
            dropdown_Kind.ClearOptions();

            List<int> kindTypes = Singleton<UserInfo>.Inst.emblemMgr.GetActiveFilterList();
            List<string> kindStrs = new List<string>();

            for (int i = 0; i < kindTypes.Count; i++)
            {
                // filterType comes from the option at selectFilterIndex: kinds [3, 5, 8] with
                // index 1 give filterType 5. If the index is past the end of the list, filterType
                // keeps its previous value.
                if (i == selectFilterIndex)
                {
                    filterType = kindTypes[i];
                }

                int stringTID = UserEmblemKindTBL.GetStringTID(kindTypes[i]);

                kindStrs.Add(Manage.Utility.GetString(stringTID));
            }

            dropdown_Kind.AddOptions(kindStrs);
            dropdown_Kind.value = selectFilterIndex;
            dropdown_Kind.onValueChanged.AddListener(OnClickModifyKindFiltter);
        }
    }

    /// <summary>
    /// 선택된 엠블럼 정보
    /// </summary>
    public void ApplySelectEmblem(int TID)
    {
        // selectTID is set even when the table has no such emblem; in that case the panel keeps
        // its previous content.
        selectTID = TID;

        // selectItem is the user's owned emblem entry, or null when the emblem isn't owned, and
        // that choice picks the expiry text below.
        selectItem = Singleton<UserInfo>.Inst.emblemMgr.Get(selectTID);

        UserEmblemData data = UserEmblemListTBL.GetData(selectTID);
        if (null != data)
        {
            UIUtil.SetText(txtEmblemName, Manage.Utility.GetString(data.nameStringTID));
            UIUtil.SetText(txtEmblemDescription, Manage.Utility.GetString(data.descriptionStringTID));
            UIUtil.SetImage(imgSelectEmblem, Manage.Emblem.Utility.GetUserEmblem(data.TID), false);

            SetButtonName(selectTID);

            if (selectItem != null)
            {
                // 유효일 때
                if (selectItem.isPeriod == true)
                {
                    // 시간제한이 시작되지 않았을 때
                    if (selectItem.isUsed == false)
                    {
                        UIUtil.SetText(txtEmblemExpireTime, Manage.Utility.ToTimeString(selectItem.expireHour, true));
                    }
                    else
                        UIUtil.SetText(txtEmblemExpireTime, Manage.Utility.ToExpireTimerString(selectItem.expireTimer));
                }
                else
                {
                    // 무기한
                    UIUtil.SetText(txtEmblemExpireTime, 900822);
                }
            }
            else
            {
                UIUtil.SetText(txtEmblemExpireTime, 929185);
            }
        }
    }

    /// <summary>
    /// 버튼의 text 갱신.
    /// </summary>
    /// <param name="emblemTID"></param>
    public void SetButtonName(int emblemTID)
    {
        UserEmblemData data = UserEmblemListTBL.GetData(emblemTID);
        // The three branches match OnClickActionButton. A default emblem gets a disabled button
        // with the same label as the equipped case. An owned emblem switches between the equip and
        // unequip labels. An emblem that isn't owned is labelled by whether it is a reward or
        // sold.
        if (true == data.isDefault)
        {
            UIUtil.SetButtonEnabled(btnEquip, false);
            UIUtil.SetButtonName(btnEquip, 929175);
        }
        else if (true == Singleton<UserInfo>.Inst.emblemMgr.isContain(emblemTID))
        {
            UIUtil.SetButtonEnabled(btnEquip, true);

            //! 장착 버튼이 나와야 하는지..
            if (emblemTID != Singleton<UserInfo>.Inst.emblemTID)
            {
                UIUtil.SetButtonName(btnEquip, 929138);
            }
            else
            {
                UIUtil.SetButtonName(btnEquip, 929175);
            }
        }
        else
        {
            UIUtil.SetButtonEnabled(btnEquip, true);

            //! 장착 버튼이 나와야 하는지..
            UIUtil.SetButtonName(btnEquip, (true == data.isReward) ? 929174 : 929173);
        }
    }
    #region 이벤트 함수
    public void OnClickModifyKindFiltter(int index)
    {
        selectFilterIndex = index;
        // Clearing selectTID makes Apply select the first emblem of the new filter.
        selectTID = 0;

        Apply();
    }

    public void OnSelectItem(int index)
    {
        // Without the includeInactive flag only shown items are searched, and the match is on the
        // index stored by Setup, not on the list position.
        var items = scrollEmblem.GetComponentsInChildren<UserInfoEmblemItemUI>();
        if (items != null && 0 < items.Length)
        {
            foreach (var item in items)
            {
                if (index == item.index)
                {
                    ApplySelectEmblem(item.TID);
                    return;
                }
            }
        }
    }

    /// <summary>
    /// 장착 or 상점 가기
    /// </summary>
    public void OnClickActionButton()
    {
        //! 기본 칭호는..
        if (selectTID == UserEmblemListTBL.GetDefaultTID())
        {
        }
        else if (true == Singleton<UserInfo>.Inst.emblemMgr.isContain(selectTID))
        {
            // Choosing the emblem that is already equipped unequips it, which falls back to the
            // default emblem.
            if (selectTID != Singleton<UserInfo>.Inst.emblemTID)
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
            // An emblem that isn't owned sends reward emblems through onClickAppMove with the
            // table's linkType; other emblems go to the shop with linkID.
            UserEmblemData emblem = UserEmblemListTBL.GetData(selectTID);

            if (null == emblem)
                return;

            //! 보상 타입이면..
            if (true == emblem.isReward)
            {
                OnClickAppMove(emblem.linkType);
            }
            else
            {
                OnClickShop(emblem.linkID);
            }
        }
    }

    public void OnClickAppMove(int appMoveType)
    {
        if(null != onClickAppMove)
        {
            onClickAppMove(appMoveType);
        }
    }

    /// <summary>
    /// 상점 가기
    /// </summary>
    public void OnClickShop(int shopLinkID)
    {
        if (null != onClickShop)
        {
            onClickShop(shopLinkID);
        }
    }

    /// <summary>
    /// 장착
    /// </summary>
    public void OnClickEquip()
    {
        if (null != onClickEquip)
        {
            // 선택된 Emblem을 장착시킨다
            onClickEquip(selectTID);
        }
        // The box closes even when no callback is set, and SetActive(false) also resets the
        // selection and the filter.
        SetActive(false);
    }

    /// <summary>
    /// 장착 해제
    /// </summary>
    public void OnClickUnEquip()
    {
        // Unequipping is an equip of the default emblem through the same callback.
        if (null != onClickEquip)
        {
            // 기본 Emblem으로 장착
            onClickEquip(UserEmblemListTBL.GetDefaultTID());
        }

        SetActive(false);
    }

    /// <summary>
    /// UI 닫기
    /// </summary>
    public void OnClickClose()
    {
        SetActive(false);
    }
    #endregion
}
