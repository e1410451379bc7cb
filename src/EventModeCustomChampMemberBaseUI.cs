/*
 * Shows one championship member's emblem, name, level, self marker and manager marker. Apply
 * stores the member and sets each widget through a setter that skips widgets not assigned in the
 * inspector. A detail tap forwards the stored member's account ID and division through
 * onDetailUser.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Gong.UI;
using Manage.Emblem;

public class EventModeCustomChampMemberBaseUI : UIBase {
    [SerializeField] private UISprite   image_UserEmblem = null;
    [SerializeField] private UILabel    text_UserLevel = null;
    [SerializeField] private UILabel    text_UserName = null;
    [SerializeField] private RectTransform rt_LayoutGrid = null;
    [SerializeField] private GameObject go_IsUser = null;
    [SerializeField] private GameObject go_IsManager = null;

    public Action<int, int> onDetailUser { get; set; }                  // 유저 조회 정보

    /// <summary>
    /// Set by Apply, including to null. OnClickDetail reads it, so a slot holding no member ignores
    /// taps.
    /// </summary>
    protected EventMode.Championship.User user { get; private set; } = null;

    /// <summary>
    /// A null member is stored but leaves the widgets showing whatever they held before. Subclasses
    /// hide the slot instead.
    /// </summary>
    public void Apply(EventMode.Championship.User user, bool isManager) {
        this.user = user;
        if (null == user) {
            return;
        }

        SetUserEmblem(user.emblemTID);
        SetUserName(user.accountName);
        SetUserLevel(user.accountLV);
        SetIsUser(user.isUser);
        SetIsManager(isManager);
        // Only marks the grid for rebuild, so its layout updates on the next layout pass, not
        // immediately.
        LayoutRebuilder.MarkLayoutForRebuild(rt_LayoutGrid);
    }

    public void SetUserEmblem(int emblemTID, bool isNativeSize = false) {
        if (null == image_UserEmblem) {
            return;
        }
        UIUtil.SetImage(image_UserEmblem, Utility.GetUserEmblem(emblemTID), isNativeSize);
    }
    public void SetUserName(string userName) {
        if (null == text_UserName) {
            return;
        }
        UIUtil.SetText(text_UserName, userName);
    }
    /// <summary>
    /// With isViewName the level goes through the string-table format. Without it the bare number
    /// is shown, for example 12 becomes "12".
    /// </summary>
    public void SetUserLevel(int level, bool isViewName = true) {
        if (null == text_UserLevel) {
            return;
        }
        string levelText = null;
        if (isViewName) {
            levelText = Manage.Utility.GetStringFormat(950060, level);  // LV.{}
        } else {
            levelText = level.ToString();
        }
        UIUtil.SetText(text_UserLevel, levelText);
    }
    public void SetIsUser(bool isUser) {
        if (null == go_IsUser) {
            return;
        }
        UIUtil.SetActive(go_IsUser, isUser);
    }
    public void SetIsManager(bool isManager) {
        if (null == go_IsManager) {
            return;
        }
        UIUtil.SetActive(go_IsManager, isManager);
    }

    public void OnClickDetail() {
        if (null == user || null == onDetailUser) {
            return;
        }
        // Passes the stored member's account ID and division to the listener.
        onDetailUser(user.accountID, user.accountDivision);
    }
    public void OnClickSound() {
        AppSound.PlayUISound(UIEffectSound.Ok);
    }
}
