/*
 * Shows the quick match mode menu. Init fills eleven labels, applies each mode button, and writes
 * the roster update time into label 8, overwriting the ID set there just before. The three mode
 * handlers play the OK sound and report the chosen subscene type to onClickModeSelect, while the
 * statistics handler only forwards to its listener. Showing the menu also clears the manager's
 * ready flags.
 */
using UnityEngine;
using System;
using Manage;
using Net;
using Match;
using System.Globalization;
using Manage.Skin;

public class QuickMatchModeSelectUI : UIBase
{
    [SerializeField] Unit.UnitStringUI stringUIs = null;

    [SerializeField] QuickMatchModeButtonUI[] modeButtonUI;

    public System.Action<QuickMatchSubScene.Type> onClickModeSelect;
    public System.Action onClickStatistics;

    QuickMatchManager quickMatchMgr { get { return Singleton<QuickMatchManager>.Inst; } }
    Match.DataManager matchDataMgr { get { return quickMatchMgr.matchDataMgr; } }
    int accountSkinID { get { return Singleton<UserInfo>.Inst.accountSkinTID; } }

    public override void Init()
    {
        base.Init();

        Unit.UnitStringUI.Set(stringUIs, 0, 920081);
        Unit.UnitStringUI.Set(stringUIs, 1, 920082);
        Unit.UnitStringUI.Set(stringUIs, 2, 920083);
        Unit.UnitStringUI.Set(stringUIs, 3, 920084);
        Unit.UnitStringUI.Set(stringUIs, 4, 920085);
        Unit.UnitStringUI.Set(stringUIs, 5, 920086);
        Unit.UnitStringUI.Set(stringUIs, 6, 920087);
        Unit.UnitStringUI.Set(stringUIs, 7, 920088);
        Unit.UnitStringUI.Set(stringUIs, 8, 920089);
        Unit.UnitStringUI.Set(stringUIs, 9, 920090);
        Unit.UnitStringUI.Set(stringUIs, 10, 934004);

        Apply();
        SetDate();
    }

    /// <summary>
    /// On show, the team IDs are reset only while the manager status is None, but both ready flags
    /// are cleared every time.
    /// </summary>
    public override void SetActive(bool value)
    {
        base.SetActive(value);

        if (value)
        {
            if (QuickMatchScene.Status.None == quickMatchMgr.status)
            {
                quickMatchMgr.OpponentTeamTID = 0;
                quickMatchMgr.MyTeamTID = 0;
            }

            quickMatchMgr.isOpponentReady = false;
            quickMatchMgr.isMyReady = false;
        }
    }

    public void Apply() 
    {
        int colorTeamTID = Manage.Utility.GetTeamColorTID (0);
        UserSkinListData userSkinListData = UserSkinListTBL.GetData(accountSkinID);

        // Each button gets its array position as its menu index, so the first three buttons map to
        // the three lobby skins; no team ID is passed, so every button uses the default.
        for (int iter = 0; iter < modeButtonUI.Length; ++iter)
        {
            modeButtonUI[iter].Apply(Singleton<UserInfo>.Inst.accountSkinTID, iter);
        }
    }

    public void SetDate()
    {
        // Formats the roster time with the format text from 920089 under the Korean culture, so
        // month and day names follow that culture.
        CultureInfo culture = CultureInfo.CreateSpecificCulture("ko-KR");
        string dateString = quickMatchMgr.rosterUpdateTime.ToString(string.Format( Manage.Utility.GetString(920089)), culture);
        Unit.UnitStringUI.Set(stringUIs, 8, dateString);
    }

    public void OnClick_VS_AI()
    {
        AppSound.PlayUISound(UIEffectSound.Ok, true);

        if (onClickModeSelect != null)
        {
            onClickModeSelect(QuickMatchSubScene.Type.Match_vsAI);
        }
    }

    public void OnClick_VS_Random()
    {
        AppSound.PlayUISound(UIEffectSound.Ok, true);

        if (onClickModeSelect != null)
        {
            onClickModeSelect(QuickMatchSubScene.Type.Match_vsUser);
        }
    }

    public void OnClick_VS_Friend()
    {
        AppSound.PlayUISound(UIEffectSound.Ok, true);

        if (onClickModeSelect != null)
        {
            onClickModeSelect(QuickMatchSubScene.Type.Match_vsFriend);
        }
    }


    public void OnClickStatistic()
    {
        if (onClickStatistics != null)
        {
            onClickStatistics();
        }
    }
}
