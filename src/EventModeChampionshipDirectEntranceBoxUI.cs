/*
 * Popup where the user types a room number to join a championship room directly. Open and the
 * static Close reach the instance through MainUI. Apply stores the caller's callbacks, clears the
 * field and runs Refresh, which enables the entry button only while the field has text.
 * OnChangeRoomNumber keeps that button state current, and OnClickEntry closes the popup, then
 * passes the parsed number to onCheckSecret.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class EventModeChampionshipDirectEntranceBoxUI : UIBase
{
    #region ItemData
    /// <summary>
    /// Caller-supplied callbacks: onClose runs whenever the popup closes, and onCheckSecret
    /// receives the typed room number on entry.
    /// </summary>
    public class SetInfo
    {
        public System.Action onClose;
        public System.Action<int> onCheckSecret;
    }
    #endregion

    #region Variables
    [SerializeField] private Button button_Entry;
    [SerializeField] private InputField inputField_RoomNumber;
    [SerializeField] private PopupFrameUI popupFrameUI;
    [SerializeField] private Unit.UnitStringUI unitStringUI;

    private EventModeChampionshipDirectEntranceBoxUI.SetInfo setInfo;
    #endregion

    #region Show & Hide
    public static EventModeChampionshipDirectEntranceBoxUI Open(EventModeChampionshipDirectEntranceBoxUI.SetInfo setInfo)
    {
        if (setInfo == null) return null;

        EventModeChampionshipDirectEntranceBoxUI ui = MainUI.ActiveUI<EventModeChampionshipDirectEntranceBoxUI>(UI.EventModeChampionshipDirectEntranceBoxUI,
                                          new UIResc("EventMode", "Championship", "EventModeChampionshipDirectEntranceBoxUI"),
                                          920, false, false);
        if (null != ui)
        {
            ui.Apply(setInfo);
        }
        ui.SetActive(true);

        return null;
    }

    public static void Close()
    {
        EventModeChampionshipDirectEntranceBoxUI ui = MainUI.GetUI<EventModeChampionshipDirectEntranceBoxUI>(UI.EventModeChampionshipDirectEntranceBoxUI);
        if (null != ui)
        {
            ui.ClosePopup();
        }
    }
    #endregion

    #region UIBase
    public override void Init()
    {
        base.Init();
        if (null != popupFrameUI)
        {
            popupFrameUI.Init();
        }

        if (null != unitStringUI)
        {
            unitStringUI.Init();
        }

        popupFrameUI.SetTitle(950020);

        Unit.UnitStringUI.Set(this.unitStringUI, 0, 950521);
        Unit.UnitStringUI.Set(this.unitStringUI, 1, 950522);
        Unit.UnitStringUI.Set(this.unitStringUI, 2, 950523);
        Unit.UnitStringUI.Set(this.unitStringUI, 3, 900501);
    }

    public override void Clear()
    {
        base.Clear();
    }

    public override bool Shuts()
    {
        ClosePopup();
        return true;
    }
    #endregion

    #region common functions
    /// <summary>
    /// Clears the room number before Refresh, so the entry button starts disabled on each open.
    /// </summary>
    public void Apply(EventModeChampionshipDirectEntranceBoxUI.SetInfo setInfo)
    {
        this.setInfo = setInfo;
        inputField_RoomNumber.text = string.Empty;
        Refresh();
    }

    public void ClosePopup()
    {
        Clear();
        if (null != setInfo.onClose)
        {
            setInfo.onClose();
        }
        SetActive(false);
    }


    /// <summary>
    /// The entry button is enabled exactly when the field holds any text.
    /// </summary>
    private void Refresh()
    {
        if (null == inputField_RoomNumber) return;
        var isExistRoomNumber = inputField_RoomNumber.text.Length != 0;
        UIUtil.SetButtonEnabled(button_Entry, isExistRoomNumber);

    }
    #endregion

    #region Buttons
    public void OnClickClose()
    {
        ClosePopup();
    }

    /// <summary>
    /// ClosePopup runs first, so onClose fires before onCheckSecret. The field text is then parsed
    /// as an int, so "105" gives 105.
    /// </summary>
    public void OnClickEntry()
    {
        ClosePopup();
        if(null != setInfo.onCheckSecret)
        {
            setInfo.onCheckSecret(int.Parse(inputField_RoomNumber.text));
        }
    }

    /// <summary>
    /// Strips a leading '-' and refreshes the button state on every change.
    /// </summary>
    public void OnChangeRoomNumber()
    {
        if (null != inputField_RoomNumber && inputField_RoomNumber.text.Length > 0 && inputField_RoomNumber.text[0] == '-')
        {            
            inputField_RoomNumber.text = inputField_RoomNumber.text.Remove(0, 1);
        }

        Refresh();
    }
    #endregion
}
