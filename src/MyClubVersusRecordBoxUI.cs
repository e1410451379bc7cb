/*
 * Runs a tabbed popup of a club's versus-match records: team season and total records, pitcher and
 * batter tables, user ranking, a reward tab and top-five leaders. Open activates the popup through
 * MainUI and calls Init to wire the child panels. It then calls Apply, which stores the VersusInfo
 * and selects the team tab. Clicks in the child panels go to private handlers, which forward them
 * to the public Action fields with the stored info's type cast to byte. Team total, user rank and
 * top-five data come in through the static Refresh_ methods, which look up the open instance.
 * Every tab click passes through OnChangeTab before its own panel is shown.
 */
using System;
using System.Collections.Generic;
using Unit;
using UnityEngine;
using UnityEngine.UI;

public class MyClubVersusRecordBoxUI : UIBase
{
    /// <summary>
    /// Slots 0 to 7 of this string group are filled with fixed text in SetStaticUIs.
    /// </summary>
    [SerializeField] UnitStringUI stringUIs;
    [SerializeField] PopupFrameUI uiFrame;

    [SerializeField] MyClubVersusRecordTeamUI uiTeam;
    [SerializeField] MyClubVersusRecordPlayerUI uiPitcher;
    [SerializeField] MyClubVersusRecordPlayerUI uiBatter;
    [SerializeField] MyClubVersusRecordUserRankUI uiUserRank;
    [SerializeField] MyClubVersusRecordTopRankUI uiTop5;

    [SerializeField] Toggle toggle_Team;
    [SerializeField] Toggle toggle_Pitcher;
    [SerializeField] Toggle toggle_Batter;
    [SerializeField] Toggle toggle_UserRank;
    [SerializeField] Toggle toggle_Reward;
    [SerializeField] Toggle toggle_Top5;

    [SerializeField] GameObject go_weekRankContent;

    /// <summary>
    /// Set by the owner of the popup to receive requests from the child panels. A null Action means
    /// the request is dropped silently.
    /// </summary>
    public Action<byte, int> onClickTeamSeasonChangeRecord;
    public Action<byte> onClickTeamTotalRecord;

    public Action<int> onClickLineup;

    public Action<int,int,int> onClickUserRankFilter;// 랭킹 타입, 대항전 타입, 페이지
    public Action<int,int,int> onClickTop5Pitcher;// 대항전 타입, 데이터 타입, 페이지
    public Action<int,int,int> onClickTop5Batter;// 대항전 타입, 데이터 타입, 페이지

    /// <summary>
    /// Stays null from Init until Apply runs. The forwarding handlers below read vsInfo.type
    /// without a null check, so they rely on Apply having run first.
    /// </summary>
    MyClub.VersusInfo vsInfo = null;

    /// <summary>
    /// Init runs before Apply on every open, which rewires the children and clears the old vsInfo.
    /// If ActiveUI yields no instance, nothing is initialised and null is returned.
    /// </summary>
    public static MyClubVersusRecordBoxUI Open(MyClub.VersusInfo info)
    {
        var ui = MainUI.ActiveUI<MyClubVersusRecordBoxUI>(UI.MyClubVersusRecordBoxUI,
            new UIResc("MyClub", "Contents/MyClubVersus", "MyClubVersusRecordBoxUI"), 920, true, false);

        if (null != ui)
        {
            ui.Init();
            ui.Apply(info);
        }

        return ui;
    }

    /// <summary>
    /// Each Refresh_ method only updates a popup that is already open. If none is found, the data
    /// is ignored and null is returned.
    /// </summary>
    public static MyClubVersusRecordBoxUI Refresh_TeamTotal(MyClub.VersusInfo info)
    {
        var ui = MainUI.GetUI<MyClubVersusRecordBoxUI>(UI.MyClubVersusRecordBoxUI);

        if (null != ui)
        {
            ui.SetTeamTotalRecord(info);
        }

        return ui;
    }

    public static MyClubVersusRecordBoxUI Refresh_UserRank
        (MyClub.VersusInfo info, List<MyClub.VersusMatchTeam> lst, int rankType, int rankPoint, int ranking)
    {
        var ui = MainUI.GetUI<MyClubVersusRecordBoxUI>(UI.MyClubVersusRecordBoxUI);

        if (null != ui)
        {
            ui.SetUserRank(info,lst,rankType,rankPoint,ranking);
        }

        return ui;
    }

    public static MyClubVersusRecordBoxUI Refresh_Top5(MyClub.VersusTopRank data)
    {
        var ui = MainUI.GetUI<MyClubVersusRecordBoxUI>(UI.MyClubVersusRecordBoxUI);

        if (null != ui)
        {
            ui.SetTop5(data);
        }

        return ui;
    }

    public static void Close()
    {
        var ui = MainUI.GetUI<MyClubVersusRecordBoxUI>(UI.MyClubVersusRecordBoxUI);

        if (null != ui)
        {
            ui.Closed();
        }
    }

    /// <summary>
    /// Callbacks are assigned with =, not +=, so a repeated Init replaces the child panels'
    /// handlers rather than stacking them. Any missing child panel is skipped.
    /// </summary>
    public override void Init()
    {
        base.Init();

        if (null != uiTeam)
        {
            uiTeam.Init();
            uiTeam.onClickSeasonRecordChange = OnClickTeamSeasonRecordChange;
            uiTeam.onClickTotalRecord = OnClickTeamTotalRecord;
        }
        if (null != uiPitcher)
        {
            uiPitcher.Init();
        }
        if (null != uiBatter)
        {
            uiBatter.Init();
        }
        if (null != uiUserRank)
        {
            uiUserRank.Init();
            uiUserRank.onClickFilter = OnClickUserRankFilter;
            uiUserRank.onClickLineup = OnClickLineup;
        }
        if (null != uiTop5)
        {
            uiTop5.Init();

            uiTop5.onClickPitcher = OnClickTop5Pitcher;
            uiTop5.onClickBatter = OnClickTop5Batter;

            uiTop5.onClickPitcherFilter = OnClickTop5PitcherFilter;
            uiTop5.onClickBatterFilter = OnClickTop5BatterFilter;
        }

        SetFrame();
        SetStaticUIs();
        // Clears the info from an earlier opening so it cannot be used before the next Apply.
        vsInfo = null;
    }

    public override void Clear()
    {
        vsInfo = null;

        base.Clear();
    }

    /// <summary>
    /// Closes the popup itself through Closed and returns true.
    /// </summary>
    public override bool Shuts()
    {
        Closed();
        return true;
    }

    void SetStaticUIs()
    {
        UnitStringUI.Set(stringUIs, 0, 930337);
        UnitStringUI.Set(stringUIs, 1, 930338);
        UnitStringUI.Set(stringUIs, 2, 930339);
        UnitStringUI.Set(stringUIs, 3, 930340);
        UnitStringUI.Set(stringUIs, 4, 930340);
        UnitStringUI.Set(stringUIs, 5, 930607);
        UnitStringUI.Set(stringUIs, 6, 930608);
        UnitStringUI.Set(stringUIs, 7, 930609);
    }

    /// <summary>
    /// Stores the info before any tab handler can read it. Then it selects the team tab and fills
    /// the season record.
    /// </summary>
    public void Apply(MyClub.VersusInfo info)
    {
        vsInfo = info;

        OnClickTeam();
        SetTeamSeasonRecord(info);
    }

    void SetFrame()
    {
        if (null != uiFrame)
        {
            uiFrame.Init();
            uiFrame.SetTitle(930300); // 대항전 기록
        }
    }

    void SetTeamSeasonRecord(MyClub.VersusInfo info)
    {
        if (null != uiTeam)
        {
            uiTeam.Apply_Season(info);
        }
    }

    void SetTeamTotalRecord(MyClub.VersusInfo info)
    {
        if (null != uiTeam)
        {
            uiTeam.Apply_Total(info);
        }
    }

    void SetPlayerRecord(MyClubVersusRecordPlayerUI ui, MyClub.VersusInfo info)
    {
        if (null != ui)
        {
            ui.Apply(info);
        }
    }

    void SetUserRank(MyClub.VersusInfo info, List<MyClub.VersusMatchTeam> lst, int rankType, int rankPoint, int ranking)
    {
        if (null != uiUserRank)
        {
            uiUserRank.Apply(info,lst,rankType,rankPoint,ranking);
        }
    }

    void SetTop5(MyClub.VersusTopRank data)
    {
        if (null != uiTop5)
        {
            uiTop5.Refresh(data);
        }
    }

    /// <summary>
    /// Loads no new data here, so the team panel keeps whatever Apply or Refresh_TeamTotal last
    /// gave it.
    /// </summary>
    public void OnClickTeam()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);

        OnChangeTab(Type.Team);
        
        UIUtil.SetActive(uiTeam, true);
    }

    /// <summary>
    /// Passes the stored info to the pitcher panel each time the tab is opened.
    /// </summary>
    public void OnClickPitcher()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);

        OnChangeTab(Type.Pitcher);
        UIUtil.SetActive(uiPitcher, true);
        SetPlayerRecord(uiPitcher, vsInfo);
    }

    public void OnClickBatter()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);

        OnChangeTab(Type.Batter);
        UIUtil.SetActive(uiBatter, true);
        SetPlayerRecord(uiBatter, vsInfo);
    }

    public void OnClickUserRank()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);

        OnChangeTab(Type.UserRank);
        
        // Moves the ranking content back to its origin so the list starts from the top on each
        // visit.
        if(null != go_weekRankContent)
        {
            go_weekRankContent.transform.localPosition = Vector3.zero;
        }
        
        UIUtil.SetActive(uiUserRank, true);

        // Each visit asks for the season ranking, page 1, through the filter handler.
        OnClickUserRankFilter((int)MyClub.VersusRankingType.Season);
    }

    /// <summary>
    /// No panel is shown for this tab, so after OnChangeTab hides the others only the toggle color
    /// changes.
    /// </summary>
    public void OnClickReward()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);

        OnChangeTab(Type.Reward);
    }

    /// <summary>
    /// Acts only when the toggle turns on, so the off event from leaving the tab does nothing.
    /// Opening the tab asks for the pitcher leaders first.
    /// </summary>
    public void OnClickTop5(bool isOn)
    {
        if(isOn)
        {
            AppSound.PlayUISound(UIEffectSound.MenuSelect);

            OnChangeTab(Type.Top5);
            UIUtil.SetActive(uiTop5, true);
            OnClickTop5Pitcher();
        }        
    }

    /// <summary>
    /// Hides every panel and recolors the toggles. It then resets the player panels that are not
    /// being shown: Pitcher resets only the batter panel, Batter resets only the pitcher panel, and
    /// every other tab resets both.
    /// </summary>
    void OnChangeTab(Type type)
    {
        SetActiveAll(false);
        SetToggleColor(type);

        switch (type)
        {
            case Type.Team:
            case Type.UserRank:
            case Type.Reward:
            case Type.Top5:
                {
                    if (null != uiPitcher)
                        uiPitcher.Reset();
                    if (null != uiBatter)
                        uiBatter.Reset();
                }
                break;

            case Type.Pitcher:
                {
                    if (null != uiBatter)
                        uiBatter.Reset();
                }
                break;

            case Type.Batter:
                {
                    if (null != uiPitcher)
                        uiPitcher.Reset();
                }
                break;
        }
    }

    /// <summary>
    /// Sets every toggle to Custom0 first and then only the selected one to Custom1, so exactly one
    /// present toggle ends up highlighted.
    /// </summary>
    void SetToggleColor(Type type)
    {
        if (null != toggle_Team)
        {
            ColorSetterUtil.SetColorSetter(toggle_Team, ColorSetter.State.Custom0);
        }
        if (null != toggle_Pitcher)
        {
            ColorSetterUtil.SetColorSetter(toggle_Pitcher, ColorSetter.State.Custom0);
        }
        if (null != toggle_Batter)
        {
            ColorSetterUtil.SetColorSetter(toggle_Batter, ColorSetter.State.Custom0);
        }
        if (null != toggle_UserRank)
        {
            ColorSetterUtil.SetColorSetter(toggle_UserRank, ColorSetter.State.Custom0);
        }
        if (null != toggle_Reward)
        {
            ColorSetterUtil.SetColorSetter(toggle_Reward, ColorSetter.State.Custom0);
        }
        if (null != toggle_Top5)
        {
            ColorSetterUtil.SetColorSetter(toggle_Top5, ColorSetter.State.Custom0);
        }

        switch (type)
        {
            case Type.Team:
                {
                    if (null != toggle_Team)
                    {
                        ColorSetterUtil.SetColorSetter(toggle_Team, ColorSetter.State.Custom1);
                    }
                }
                break;

            case Type.Pitcher:
                {
                    if (null != toggle_Pitcher)
                    {
                        ColorSetterUtil.SetColorSetter(toggle_Pitcher, ColorSetter.State.Custom1);
                    }
                }
                break;

            case Type.Batter:
                {
                    if (null != toggle_Batter)
                    {
                        ColorSetterUtil.SetColorSetter(toggle_Batter, ColorSetter.State.Custom1);
                    }
                }
                break;

            case Type.UserRank:
                {
                    if (null != toggle_UserRank)
                    {
                        ColorSetterUtil.SetColorSetter(toggle_UserRank, ColorSetter.State.Custom1);
                    }
                }
                break;

            case Type.Reward:
                {
                    if (null != toggle_Reward)
                    {
                        ColorSetterUtil.SetColorSetter(toggle_Reward, ColorSetter.State.Custom1);
                    }
                }
                break;

            case Type.Top5:
                {
                    if (null != toggle_Top5)
                    {
                        ColorSetterUtil.SetColorSetter(toggle_Top5, ColorSetter.State.Custom1);
                    }
                }
                break;
        }        
    }

    /// <summary>
    /// Pitcher and batter panels use their own SetActive while the rest go through UIUtil. The
    /// reward tab has no panel here.
    /// </summary>
    void SetActiveAll(bool isActive)
    {
        UIUtil.SetActive(uiTeam, isActive);
        if (null != uiPitcher)
            uiPitcher.SetActive(isActive);
        if (null != uiBatter)
            uiBatter.SetActive(isActive);
        UIUtil.SetActive(uiUserRank, isActive);
        UIUtil.SetActive(uiTop5, isActive);
    }

    /// <summary>
    /// Plays the cancel sound and hides the popup. vsInfo is kept; only Clear or the next Init
    /// resets it.
    /// </summary>
    public void Closed()
    {
        AppSound.PlayUISound(UIEffectSound.Cancel);

        SetActive(false);
    }

    /// <summary>
    /// The page number chosen in the team panel is passed on unchanged.
    /// </summary>
    void OnClickTeamSeasonRecordChange(int page)
    {
        if (null != onClickTeamSeasonChangeRecord)
            onClickTeamSeasonChangeRecord((byte)vsInfo.type, page);
    }

    void OnClickTeamTotalRecord()
    {
        if (null != onClickTeamTotalRecord)
            onClickTeamTotalRecord((byte)vsInfo.type);
    }

    void OnClickUserRankFilter(int rankType)
    {
        if (null != onClickUserRankFilter)
            onClickUserRankFilter(rankType, (byte)vsInfo.type, 1);
    }

    /// <summary>
    /// Forwards only the team's userKey to the lineup request.
    /// </summary>
    void OnClickLineup(MyClub.VersusMatchTeam data)
    {
        if(null != onClickLineup)
            onClickLineup(data.userKey);
    }

    /// <summary>
    /// The pitcher leaders start on the FIP filter, page 1.
    /// </summary>
    void OnClickTop5Pitcher()
    {
        OnClickTop5PitcherFilter((int)MyClubVersusRecordTopRankUI.PitcherType.FIP);
    }

    /// <summary>
    /// The batter leaders start on the HR filter, page 1.
    /// </summary>
    void OnClickTop5Batter()
    {
        OnClickTop5BatterFilter((int)MyClubVersusRecordTopRankUI.BatterType.HR);
    }

    void OnClickTop5PitcherFilter(int type)
    {
        if (null != onClickTop5Pitcher)
            onClickTop5Pitcher((byte)vsInfo.type, type, 1);
    }

    void OnClickTop5BatterFilter(int type)
    {
        if (null != onClickTop5Batter)
            onClickTop5Batter((byte)vsInfo.type, type, 1);
    }

    /// <summary>
    /// Tab identifiers used by OnChangeTab and SetToggleColor, one for each toggle field.
    /// </summary>
    public enum Type
    {
        Team = 0,
        Pitcher = 1,
        Batter = 2,
        UserRank =3,
        Reward = 4,
        Top5 =5,
    }
}
