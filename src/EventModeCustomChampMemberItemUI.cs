/*
 * Turns a member slot on only when it has a member, after the base class fills in that member's
 * display.
 */
using UnityEngine;
using UnityEngine.UI;
using Gong.UI;
using Manage.Emblem;

public class EventModeCustomChampMemberItemUI : EventModeCustomChampMemberBaseUI {
    [SerializeField] private GameObject go_MainGroup = null;
    public void Apply(EventMode.Championship.User user, bool isManager) {
        base.Apply(user, isManager);

        UIUtil.SetActive(go_MainGroup, null != user);
    }
}
