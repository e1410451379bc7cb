/*
 * Runs the quick-match settings popup: three dropdowns (play type, weather, time) and a horizontal
 * list of stadium items, whose chosen values are written back to QuickMatchManager. Init wires the
 * dropdown listeners and creates the TID lists, and SetActive(true) then runs ApplyState,
 * SetDropdown and SetStadiumList in that order. Each dropdown option index maps to a TID through a
 * list filled in SetDropdown, so the selection handlers rely on those lists being rebuilt together
 * with the options. OnClickApply pushes the pending TIDs to the manager and raises onClickApply,
 * while cancelling or shutting only plays a sound and hides the popup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class QuickMatchSettingUI : UIBase
{
    [SerializeField]
    PopupFrameUI           uiFrame;
    [SerializeField]
    Unit.UnitStringUI      stringUIs;
    [SerializeField]
    ToggleGroup            toggleGroup;
    [SerializeField]
    ScrollRect             scroll_Stadium;
    [SerializeField]
    QuickMatchSettingItemUI go_SettingItem;     //  스폰을 위한 원본 아이템 오브젝트
    [SerializeField]
    Dropdown                dd_PlayType;        
    [SerializeField]
    Dropdown                dd_Weather;         
    [SerializeField]
    Dropdown                dd_Time;            
    [SerializeField]
    Image                   imgStadiumMask;
    [SerializeField]
    Image                   imgWeatherMask;
    [SerializeField]
    Image                   imgTimeMask;

    /// <summary>
    /// These three hold the pending selection; they reach QuickMatchManager only when OnClickApply
    /// runs.
    /// </summary>
    private int             playTypeOptionTID;  //  플레이 타입 TID
    private int             weatherOptionTID;   //  날씨 TID
    private int             timeOptionTID;      //  시간 TID

    /// <summary>
    /// Updated by OnToggleStadium from the item whose toggle is on.
    /// </summary>
    public int              stadiumTID;         //  구장 TID

    /// <summary>
    /// Each list is parallel to its dropdown's options: entry n is the TID shown as option n, so
    /// OnSelect* handlers index it with the dropdown value.
    /// </summary>
    private List<int>       listPlayType;
    private List<int>       listWeatherType;
    private List<int>       listTimeType;

    public Action           onClickApply;

    private QuickMatchManager   quickMatchMgr { get { return Singleton<QuickMatchManager>.Inst; } }

    public override void Init()
    {
        base.Init();

        if (uiFrame != null)
        {
            uiFrame.Init();
        }

        if (dd_PlayType != null)
        {
            // Removing first means repeated Init calls leave one handler per dropdown instead of
            // stacking copies.
            dd_PlayType.onValueChanged.RemoveAllListeners();
            dd_PlayType.onValueChanged.AddListener(OnSelectPlayType);
        }

        if (dd_Weather != null)
        {
            dd_Weather.onValueChanged.RemoveAllListeners();
            dd_Weather.onValueChanged.AddListener(OnSelectWeather);
        }

        if (dd_Time != null)
        {
            dd_Time.onValueChanged.RemoveAllListeners();
            dd_Time.onValueChanged.AddListener(OnSelectTime);
        }

        // The lists are created only here, so Clear and SetDropdown need Init to have run first.
        listPlayType = new List<int>();
        listWeatherType = new List<int>();
        listTimeType = new List<int>();

        Unit.UnitStringUI.Set(stringUIs, 0, 900502);
        Unit.UnitStringUI.Set(stringUIs, 1, 920053);
        Unit.UnitStringUI.Set(stringUIs, 2, 920067);
        Unit.UnitStringUI.Set(stringUIs, 3, 920074);

        if (go_SettingItem != null)
        {
            // The template stays hidden; only its instantiated copies appear in the stadium list.
            UIUtil.SetActive(go_SettingItem, false);
        }
    }

    public override void Clear()
    {
        base.Clear();

        listPlayType.Clear();
        listWeatherType.Clear();
        listTimeType.Clear();
    }

    public override bool Shuts()
    {
        // Shutting is treated as a cancel, so it plays the cancel sound and hides the popup.
        OnClickCancel();

        return true;
    }

    public override void SetActive(bool value)
    {
        base.SetActive(value);

        // Only showing rebuilds the popup; hiding leaves the lists and pending TIDs as they are.
        if (value)
        {
            //  설정 제한 사항 반영
            ApplyState();

            //  드랍다운 옵션 설정
            SetDropdown();

            //  구장 목록 설정
            SetStadiumList();
        }
    }

    /// <summary>
    /// 매치 옵션 설정 여부 반영
    /// </summary>
    public void ApplyState()
    {
        // In the four friend states and any unlisted state the stadium list scrolls and its mask
        // is hidden. In Random the scroll is disabled and the stadium mask is shown. The weather
        // and time masks are shown in every case.
        switch (quickMatchMgr.state)
        {
            case QuickMatch.QuickMatchState.Friend:
            case QuickMatch.QuickMatchState.Friend_Invite:
            case QuickMatch.QuickMatchState.Friend_ChangeLineup:
            case QuickMatch.QuickMatchState.Friend_MatchStart:
                {
                    scroll_Stadium.enabled = true;
                    UIUtil.SetActive(imgStadiumMask, false);
                    UIUtil.SetActive(imgWeatherMask, true);
                    UIUtil.SetActive(imgTimeMask, true);
                }
                break;
            case QuickMatch.QuickMatchState.Random:
                {
                    scroll_Stadium.enabled = false;
                    UIUtil.SetActive(imgStadiumMask, true);
                    UIUtil.SetActive(imgWeatherMask, true);
                    UIUtil.SetActive(imgTimeMask, true);
                }
                break;
            default:
                {
                    scroll_Stadium.enabled = true;
                    UIUtil.SetActive(imgStadiumMask, false);
                    UIUtil.SetActive(imgWeatherMask, true);
                    UIUtil.SetActive(imgTimeMask, true);
                }
                break;
        }
    }

    public void SetDropdown()
    {
        // One text buffer is reused for all three dropdowns and is cleared before each one.
        var textList = new List<string>();
        listPlayType.Clear();
        listWeatherType.Clear();
        listTimeType.Clear();

        if (dd_PlayType != null)
        {
            // The preselected option falls back to index 0 when no row matches the manager's
            // current TID.
            int index = 0;
            textList.Clear();
            var pTable = QuickMatchPlayTypeOptionTBL.GetListData();
            for (int i = 0; i < pTable.Count; ++i)
            {
                if (quickMatchMgr.playTypeOptionTID == pTable[i].tID)
                {
                    // index is taken before the Add, so it equals the new entry's position; e.g.
                    // if the match is the third row, Count is 2 and index becomes 2.
                    index = listPlayType.Count;
                }

                listPlayType.Add(pTable[i].tID);
                textList.Add(Manage.Utility.GetString(pTable[i].playTypeString));
            }

            dd_PlayType.ClearOptions();
            dd_PlayType.AddOptions(textList);
            // Assigning value can raise onValueChanged, and the listener then reads listPlayType,
            // which is already filled at this point.
            dd_PlayType.value = index;
            // The guard matters on an empty table: index stays 0 and listPlayType[0] would throw,
            // so the pending TID keeps its previous value instead.
            if (listPlayType.Count > 0) playTypeOptionTID = listPlayType[index];
        }

        if (dd_Weather != null)
        {
            int index = 0;
            textList.Clear();
            var pTable = QuickMatchWeatherOptionTBL.GetListData();
            for (int i = 0; i < pTable.Count; ++i)
            {
                // Rows without a WeatherSettingTBL entry are skipped, so list positions count only
                // the kept rows; that is why the match index is Count - 1 after the Add.
                var dataTable = WeatherSettingTBL.GetData(pTable[i].tID);
                if (dataTable != null)
                {
                    listWeatherType.Add(pTable[i].tID);
                    textList.Add(Manage.Utility.GetString(dataTable.nameTID));

                    if (quickMatchMgr.weatherOptionTID == pTable[i].tID)
                    {
                        index = listWeatherType.Count - 1;
                    }
                }
            }

            dd_Weather.ClearOptions();
            dd_Weather.AddOptions(textList);
            dd_Weather.value = index;
            if (listWeatherType.Count > 0) weatherOptionTID = listWeatherType[index];
        }

        if (dd_Time != null)
        {
            int index = 0;
            textList.Clear();
            var pTable = QuickMatchTimeOptionTBL.GetListData();
            for (int i = 0; i < pTable.Count; i++)
            {
                // Same filtering as weather: only rows with a TimeSettingTBL entry become options.
                var dataTable = TimeSettingTBL.GetData(pTable[i].tID);
                if (dataTable != null)
                {
                    listTimeType.Add(pTable[i].tID);
                    textList.Add(Manage.Utility.GetString(dataTable.nameTID));

                    if (quickMatchMgr.timeOptionTID == pTable[i].tID)
                    {
                        index = listTimeType.Count - 1;
                    }
                }
            }

            dd_Time.ClearOptions();
            dd_Time.AddOptions(textList);
            dd_Time.value = index;
            if (listTimeType.Count > 0) timeOptionTID = listTimeType[index];
        }
    }

    /// <summary>
    /// 구장 목록 설정
    /// </summary>
    public void SetStadiumList()
    {
        // Old items are cleared first so reopening the popup does not add a second set.
        UIUtil.DestroyChildren(scroll_Stadium.content);

        int selectedIndex = 0;
        var pTable = QuickMatchStadiumOptionTBL.GetListData();
        for(int i = 0; i < pTable.Count; ++i)
        {
            var dataTable = StadiumTBL.GetData(pTable[i].stadiumTID);
            // Rows with no stadium data, or with isUsed false, get no item.
            if (dataTable == null || !dataTable.isUsed)
            {
                continue;
            }

            var item = Instantiate(go_SettingItem);
            UIUtil.SetActive(item, true);
            // SetParent keeps the world transform by default, so the scale is reset to one
            // afterwards to undo any scaling from the new parent.
            item.transform.SetParent(scroll_Stadium.content);
            item.transform.localScale = Vector3.one;
            item.SetItem(pTable[i].teamGroupTID);

            // 현재 저장중인 경기장 TID인 경우
            bool isStadium = false;
            TeamListData dataTeam = TeamListTBL.GetDataByTeamGroupTID(pTable[i].teamGroupTID);
            isStadium = (dataTeam.teamTID == quickMatchMgr.HomeTeamTID);
            
            // An item is switched on if its team's teamTID equals the manager's HomeTeamTID, or,
            // when StadiumTID is below 1, if it came from the first table row (only when that row
            // was not skipped). If several items match, the last one sets selectedIndex.
            if ((quickMatchMgr.StadiumTID < 1 && i == 0) || isStadium)
            {
                item.gameObject.GetComponent<Toggle>().isOn = true;
                // childCount - 1 is the position of the item just added among the spawned
                // children.
                selectedIndex = scroll_Stadium.content.childCount - 1;
            }
        }

        HorizontalLayoutGroup layout = scroll_Stadium.content.GetComponent<HorizontalLayoutGroup>();
        // Item count, selected index, item width, viewport width and layout spacing go to
        // ScrollByIndex, and its result becomes the horizontal scroll position.
        scroll_Stadium.horizontalNormalizedPosition = Manage.Utility.ScrollByIndex(scroll_Stadium.content.childCount, selectedIndex,   //  리스트 전체 갯수, 선택 인덱스
                                                                                    go_SettingItem.rectTransform.rect.width,    //  아이템 넓이
                                                                                    scroll_Stadium.viewport.rect.width,     //  뷰포트 넓이
                                                                                    layout.spacing);                        //  간격
    }

    public void OnToggleStadium()
    {
        // Takes the first active toggle in the group; if none is on, stadiumTID keeps its value.
        var toggle = toggleGroup.ActiveToggles().FirstOrDefault();
        if (toggle == null) return;

        var item = toggle.GetComponent<QuickMatchSettingItemUI>();
        if (item != null)
        {
            stadiumTID = item.StadiumTID;
        }
    }

    public void OnSelectPlayType(int value)
    {
        // value is the dropdown index and is mapped to a TID through listPlayType.
        playTypeOptionTID = listPlayType[value];
    }

    public void OnSelectWeather(int value)
    {
        weatherOptionTID = listWeatherType[value];
    }

    public void OnSelectTime(int value)
    {
        timeOptionTID = listTimeType[value];
    }


    public void OnClickApply()
    {
        // The sound plays first, then the stadium and the three pending TIDs are written to the
        // manager before the callback runs.
        AppSound.PlayUISound(UIEffectSound.Ok);

        quickMatchMgr.matchDataMgr.setInfo.stadiumTID = stadiumTID;
        quickMatchMgr.matchDataMgr.setInfo.stadiumTID = StadiumManager.jBuildStadiumTID;
        quickMatchMgr.SetPlayType(playTypeOptionTID);
        quickMatchMgr.SetWeatherType(weatherOptionTID);
        quickMatchMgr.SetTimeType(timeOptionTID);

        // The callback is optional; without a listener the settings are still applied.
        if (onClickApply != null)
        {
            onClickApply();
        }
    }

    public void OnClickCancel()
    {
        AppSound.PlayUISound(UIEffectSound.Cancel);
        SetActive(false);
    }
}
