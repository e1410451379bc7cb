/*
 * One row of the championship room list: Apply shows the row for a room or hides it for null, and
 * a click passes the stored room ID to onEnterRoom, which the lobby UI assigns.
 */
using UnityEngine;

public class ChampionshipRoomListItemUI : UIBase 
{
    [SerializeField]
    private ChampionshipRoomItemUI ui_RoomItem;

    //  Runtime Data
    private EventMode.Championship.RoomInfo roomInfo;

    public System.Action<int> onEnterRoom;

    public override void Init()
    {
        base.Init();

        // reference
        if (null != ui_RoomItem)
            ui_RoomItem.Init();
    }

    public void Apply(EventMode.Championship.RoomInfo roomInfo)
    {
        // The room is stored before the null check, so a hidden row holds null.
        this.roomInfo = roomInfo;

        if (null == roomInfo)
        {
            UIUtil.SetActive(gameObject, false);
            return;
        }

        UIUtil.SetActive(gameObject, true);

        if (null != ui_RoomItem)
            ui_RoomItem.Apply(roomInfo);
    }

    public void OnClicked()
    {
        if (null != onEnterRoom)
            onEnterRoom(roomInfo.roomID);
    }

    public void OnOKSound()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
    }
}
