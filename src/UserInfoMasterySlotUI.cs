/*
 * Shows one mastery step slot. Apply stores the step data, resolves its mastery entries through
 * the user's mastery manager and sets the step label. Refresh then decides whether the slot is
 * locked and pushes that state into the header images, curtain, label color and each unit widget.
 * Refresh does nothing until Apply has set both setInfo and the resolved list.
 */
using Manage;
using Mastery;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UserInfoMasterySlotUI : UIBase
{
    #region VARIABLES
    [SerializeField] GameObject group_Curtain;
    [SerializeField] Image image_ArrowHead;
    [SerializeField] Image image_RectHead;
    [SerializeField] Text text_Step;
    [SerializeField] UserInfoMasteryUnitUI[] masteryUnitUIs;
    #endregion

    #region PROPERTIES
    /// <summary>
    /// Resolved from setInfo.data.lstMasteryListTID in Apply; entry z is shown by
    /// masteryUnitUIs[z].
    /// </summary>
    List<MasteryBase> lstMasteryBase;
    public bool isLock { get; private set; }
    User.MasteryManager masteryMgr;
    #endregion

    #region METHODS
    #region DATA
    public SetInfo setInfo;
    public class SetInfo
    {
        public UserMasteryStepData data;
        public Action onRefresh;
        public Action<bool, MasteryBase, RectTransform> onActiveDescription;
    }
    #endregion

    public void Apply(SetInfo setInfo)
    {
        this.setInfo = setInfo;
        if (setInfo == null)
        {
            SetActive(false);
            return;
        }

        masteryMgr = UserInfo.Inst.masteryMgr;
        lstMasteryBase = masteryMgr.GetMasteryBasesFromListTIDList(setInfo.data.lstMasteryListTID);
        if (lstMasteryBase == null)
        {
            SetActive(false);
            return;
        }

        UIUtil.SetText(text_Step, Utility.GetStringFormat(929313, setInfo.data.slotNum));

        Refresh();
    }

    /// <summary>
    /// Linear search over the widgets; returns null when no widget with a bound mastery has this
    /// list TID.
    /// </summary>
    public UserInfoMasteryUnitUI GetUnitUI(int masteryTID)
    {
        foreach (UserInfoMasteryUnitUI unit in masteryUnitUIs)
        {
            if (unit.masteryBase != null && unit.masteryBase.listData.TID == masteryTID)
                return unit;
        }

        return null;
    }

    public void Refresh()
    {
        if (masteryUnitUIs == null || setInfo == null || lstMasteryBase == null)
            return;

        // Starts locked and unlocks once any one required skill is owned, so a single requirement
        // out of several is enough.
        isLock = true;
        List<int> lstReqMasteryTID = setInfo.data.lstRequiredMasterySkillTID;
        for (int z = 0; z < lstReqMasteryTID.Count; z++)
        {
            if (masteryMgr.ContainMasterySkill(lstReqMasteryTID[z]))
            {
                isLock = false;
                break;
            }
        }

        if (lstReqMasteryTID.Count <= 0)
            isLock = false;

        UIUtil.SetActive(image_RectHead, isLock);
        UIUtil.SetActive(image_ArrowHead, !isLock);
        UIUtil.SetActive(group_Curtain, isLock);
        if (null != text_Step)
            ColorSetterUtil.SetColorSetter(text_Step, isLock ? ColorSetter.State.NOT_OPEN : ColorSetter.State.OPEN);

        // Widgets past the end of the resolved list are disabled: with 3 entries and 5 widgets,
        // indices 3 and 4 are hidden. A null entry inside the range leaves its widget unchanged.
        for (int z = 0; z < masteryUnitUIs.Length; z++)
        {
            if (z >= lstMasteryBase.Count)
            {
                if (null != masteryUnitUIs[z])
                    masteryUnitUIs[z].Enable(false);

                continue;
            }

            if (null == masteryUnitUIs[z] || lstMasteryBase[z] == null)
                continue;

            masteryUnitUIs[z].Enable(true);
            masteryUnitUIs[z].Apply(lstMasteryBase[z], setInfo.data == null ? -1 : setInfo.data.slotNum, isLock);
            // Reassigned on every refresh so each widget uses the handler of the current setInfo.
            masteryUnitUIs[z].onActiveDescription = setInfo.onActiveDescription;
        }
    }
    #endregion
}
