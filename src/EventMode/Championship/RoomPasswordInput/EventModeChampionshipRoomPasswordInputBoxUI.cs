/*
 * Shows a popup where the player types a numeric PIN for a championship room, then hands the room
 * ID and the typed number to the caller. Open stores a SetInfo through Apply, which empties the
 * input field and so leaves the entry button disabled. Each edit goes through OnPasswordChanged,
 * which strips a leading '.' or '-' and calls Refresh, so the button is enabled only while text
 * exists. OnClickEntry closes the popup, which fires onClose, and then calls onEnterSecretRoom
 * with roomID and the parsed input.
 */
using EventMode.Championship;

using System.Collections.Generic;

using Manage;

using UnityEngine;
using UnityEngine.UI;

namespace EventMode.Championship.RoomPasswordInput
{
    /// <summary>
    /// Settings for one opening of the popup. roomID and the entered PIN go back through
    /// onEnterSecretRoom; the password field is not read anywhere in this popup.
    /// </summary>
    public class SetInfo
    {
        public int roomID;
        public int password;
        public System.Action onClose;
        public System.Action<int, int> onEnterSecretRoom;
    }
}

public class EventModeChampionshipRoomPasswordInputBoxUI : UIBase
{
    [SerializeField]
    Button button_Entry;

    [SerializeField]
    InputField inputField_Password;

    [SerializeField]
    PopupFrameUI popupFrameUI;

    [SerializeField]
    Unit.UnitStringUI unitStringUI;

    public EventMode.Championship.RoomPasswordInput.SetInfo setInfo;
    string roomNumber;

    public static EventModeChampionshipRoomPasswordInputBoxUI Open(EventMode.Championship.RoomPasswordInput.SetInfo setInfo)
    {
        // A null setInfo opens nothing.
        if (setInfo == null) return null;

        EventModeChampionshipRoomPasswordInputBoxUI ui = MainUI.ActiveUI<EventModeChampionshipRoomPasswordInputBoxUI>(
            UI.EventModeChampionshipRoomPasswordInputBoxUI,
            new UIResc("EventMode", "Championship", "EventModeChampionshipRoomPasswordInputBoxUI"),
            920, false, false);

        if (null != ui)
        {
            ui.Apply(setInfo);
        }

        ui.SetActive(true);
        return null;
    }

    /// <summary>
    /// Returns the open popup's SetInfo. When the popup or its info is missing it returns a new
    /// empty SetInfo instead, so callers never receive null.
    /// </summary>
    public static EventMode.Championship.RoomPasswordInput.SetInfo GetSetInfo()
    {
        EventModeChampionshipRoomPasswordInputBoxUI ui = MainUI.GetUI<EventModeChampionshipRoomPasswordInputBoxUI>(UI.EventModeChampionshipRoomPasswordInputBoxUI);
        if (null != ui)
        {
            EventMode.Championship.RoomPasswordInput.SetInfo info = ui.setInfo;
            return info == null ? new EventMode.Championship.RoomPasswordInput.SetInfo() : info;
        }

        return new EventMode.Championship.RoomPasswordInput.SetInfo();
    }

    public static void Close()
    {
        EventModeChampionshipRoomPasswordInputBoxUI ui = MainUI.GetUI<EventModeChampionshipRoomPasswordInputBoxUI>(UI.EventModeChampionshipRoomPasswordInputBoxUI);
        if (null != ui)
        {
            ui.ClosePopup();
        }
    }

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

        popupFrameUI.SetTitle(950528);

        Unit.UnitStringUI.Set(unitStringUI, 0, 950529);     // 설명1
        Unit.UnitStringUI.Set(unitStringUI, 1, 950530);     // 설명2
        // The third description line is formatted with the RoomPinLimit value from the
        // championship define table as its only argument.
        Unit.UnitStringUI.Set(unitStringUI, 2, 950531, new object[] { ChampionshipDefineTBL.GetData(ChampionshipDefineData.RoomPinLimit) });     // 설명3
        Unit.UnitStringUI.Set(unitStringUI, 3, 900501);     // 입장
    }

    public override void Clear()
    {
        base.Clear();
    }

    /// <summary>
    /// Lets the UI manager close the popup along the same path as the close button, so onClose
    /// still fires; it always returns true.
    /// </summary>
    public override bool Shuts()
    {
        ClosePopup();

        return true;
    }

    #region 외부인터페이스

	public void								Apply(EventMode.Championship.RoomPasswordInput.SetInfo setInfo)
	{
        // Each Apply replaces the stored info and blanks the field, so a reopened popup never
        // shows the previous PIN and its entry button starts disabled.
        this.setInfo = setInfo;

        // 비밀번호 입력창 초기화
        inputField_Password.text = string.Empty;

        Refresh();
	}

    public void				ClosePopup()
    {
        Clear();

		if(null != setInfo.onClose)
		{
			setInfo.onClose();
		}
		
		SetActive(false);
    }
    #endregion

    void Refresh()
    {
        if (null == inputField_Password)
            return;

        // 입력한 비밀번호의 길이가 0 이상일 때 방 입장 버튼 활성화
        bool active = inputField_Password.text.Length == 0 ? false : true;

        UIUtil.SetButtonEnabled(button_Entry, active);
    }

	//	-------------------------------------------------------------------
	//	버튼 이벤트 함수
	//	-------------------------------------------------------------------

	public void				OnClickClose()
	{
		ClosePopup();
	}

    public void OnPasswordChanged()
    {
        // 입력하는 비밀번호의 수가 가득 찼을 때, 『.』키 혹은 『-』키로 인해 의도치 않은 수가 입력된 경우 이를 삭제한다.
        if (null != inputField_Password)
        {
            if (inputField_Password.text.Length > 0)
            {
                // Example: typing '-' into an empty field gives "-", which is trimmed back to "".
                // Only the first character is checked, and at most one character is removed per
                // change event.
                if (inputField_Password.text[0] == '.' || inputField_Password.text[0] == '-')
                {
                    inputField_Password.text = inputField_Password.text.Remove(0, 1);
                }
            }
        }
        
        Refresh();
    }

    public void OnClickEntry()
    {
        // ClosePopup runs first, so onClose fires before onEnterSecretRoom. setInfo is still
        // readable afterwards because Clear here only calls base.Clear.
        ClosePopup();

        if (setInfo.onEnterSecretRoom != null)
        {
            setInfo.onEnterSecretRoom(setInfo.roomID, int.Parse(inputField_Password.text));
        }
    }
}
