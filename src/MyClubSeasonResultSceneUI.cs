/*
 * Runs the season result screen, which chooses one of two flows in Apply. If the season state is
 * already End or EndToMain, an OK/Cancel message box routes to the reconnect callbacks. Otherwise
 * the end result popup opens, and its restart and no-start callbacks are forwarded to the normal
 * callbacks. The four callback properties must be set before Apply, as MyClubSeasonResultScene
 * does.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Unit;
using Manage;
using LeagueSeason;
using Utility = Manage.Utility;

public class MyClubSeasonResultSceneUI : UIBase
{
    public System.Action onNormalRestart { get; set; }
    public System.Action onNormalNoStart { get; set; }

    public System.Action onReconnectRestart { get; set; }
    public System.Action onReconnectNoStart { get; set; }

    private MyClub.Season seasonMgr { get { return Singleton<MyClubManager>.Inst.season; } }
    private ScheduleManager scheduleMgr { get { return seasonMgr.scheduleMgr; } }

    public override void Init()
    {
        base.Init();
    }

    public override void Clear()
    {
        base.Clear();
    }

    public void Apply()
    {
        MainTopUI.Active(932070, null, null); // 시즌 결과
        // The back button is hidden, so the player must answer the box or popup to leave.
        MainTopUI.HideBackButton();
        
        if (ReconnectSeasonEnd())
            return;

        OpenResultBox();
    }


    private bool ReconnectSeasonEnd()
    {
        if (seasonMgr.seasonState == LeagueSeason.ProgressState.End || seasonMgr.seasonState == LeagueSeason.ProgressState.EndToMain)
        {
            // OK leads to the reconnect restart; any other button ID leads to the reconnect
            // no-start.
            MessageBoxUI.Open(MsgType.OkCancel, (id) =>
            {
                if(id == MsgID.Ok)
                {
                    if (onReconnectRestart != null)
                        onReconnectRestart();
                }
                else
                {
                    if (onReconnectNoStart != null)
                        onReconnectNoStart();
                }
            }, Utility.GetString(932102), Utility.GetString(932100));

            return true;
        }
        return false;
    }

    /// <summary>
    /// The popup's SetInfo is fetched and its callbacks overwritten on every open, so a reused
    /// SetInfo always points at this screen.
    /// </summary>
    private void OpenResultBox()
    {
        MyClubSeasonEndResultBoxUI.SetInfo setInfo = MyClubSeasonEndResultBoxUI.GetSetInfo();
        if (setInfo != null)
        {
            setInfo.onRestartSeason = OnRestartSeason;
            setInfo.onNoStartSeason = OnNoStartSeason;

            MyClubSeasonEndResultBoxUI.Open(setInfo);
        }
    }

    private void OnRestartSeason()
    {
        // main change
        if (onNormalRestart != null)
            onNormalRestart();
    }

    private void OnNoStartSeason()
    {
        // main change
        if (onNormalNoStart != null)
            onNormalNoStart();
    }
}
