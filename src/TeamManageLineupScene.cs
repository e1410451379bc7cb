/*
 * Controls the lineup-management sub-scene of the club screen. Enter shows the top bar and the
 * lineup UI, hooks the UI's callbacks to the handlers here and draws it; Exit clears and hides it.
 * The handlers turn UI actions into requests on sceneProtocol or DataGlobalProtocol after local
 * checks: swaps must start in the lineup, position swaps must stay in it, and auto-setting is sent
 * only when the optimizer's result differs from the current lineup and storage. Condition-up
 * confirmations are forwarded unchanged.
 */
using System;
using System.Collections.Generic;
using Manage;
using UnityEngine;
using UnityEngine.Events;

public class TeamManageLineupScene : MyClubSubScene, IScene
{
    public TeamManageLineupScene(MyClubScene root, Type type, bool bRootScene, bool bBackScene) :
        base(root, type, bRootScene, bBackScene)
    {
    }

    public TeamManageLineupSceneUI subSceneUI { get; private set; }

    public override void Enter()
    {
        base.Enter();

        MainTopUI.Active(930001, null, null);

        // Callbacks are assigned before Apply so the first draw already reports user actions to
        // the handlers here.
        subSceneUI = sceneUI.ActiveSubSceneUI<TeamManageLineupSceneUI>(MyClubSceneUI.UIType.TeamManageLineup, true);
        if (null != subSceneUI)
        {
            subSceneUI.onSwapPlayer         = OnSwapPlayer;
            subSceneUI.onSwapPosition       = OnSwapPosition;
            subSceneUI.onLineupOptimize     = OnLineupOptimize;
            subSceneUI.onClickTab           = OnClickTab;
            subSceneUI.onClickConditionUp   = OnClickConditionUp;

            Apply();
        }

        // Sent on every entry, whether or not the sub-scene UI became active.
        Singleton<DataGlobalProtocol>.Inst.OnSend_N_MISSION_CONTENTS_ENTER(Net.PROTOCOL_TYPE.N_MYCLUB_MANAGEMENT_ENTER);
    }

    public override void Exit()
    {
        // The UI is cleared before it is deactivated, and base.Exit runs last.
        if (null != subSceneUI)
            subSceneUI.Clear();
        sceneUI.InactiveSubSceneUI<TeamManageLineupSceneUI>(MyClubSceneUI.UIType.TeamManageLineup);

        base.Exit();
    }

    /// <summary>
    /// Back reports false, while OnBack loads the main menu and reports true; OnMove never handles
    /// a move.
    /// </summary>
    public override bool Back()
    {
        return false;
    }

    public bool OnBack()
    {
        AppScene.Load(SceneType.MainMenuScene);
        return true;
    }

    public bool OnMove(int subScene, int subTab)
    {
        return false;
    }

    public void Apply()
    {
        if (null != subSceneUI)
            subSceneUI.Apply();
    }

    public void Refresh()
    {
        if (null != subSceneUI)
            subSceneUI.Refresh();
    }

    /// <summary>
    /// Adjust redraws through Refresh, the same as the public Refresh.
    /// </summary>
    public override void Adjust()
    {
        if (null != subSceneUI)
            subSceneUI.Refresh();
    }

    void OnSwapPlayer(Roster teamRoster, int srcUID, RosterType srcRoster, int dstUID, RosterType dstRoster)
    {
        // Only drags that start in the lineup are sent; any other source closes the change UI and
        // shows a message.
        if (srcRoster != RosterType.Lineup)
        {
            LineupChangeUI.Close(false);

            // 인벤을 드래그할수 없습니다.
            MessageBoxUI.Open(MsgType.Ok, 990126);
            return;
        }

        // The destination roster picks the request; a destination outside these three cases sends
        // nothing.
        switch (dstRoster)
        {
            case RosterType.Lineup:                       sceneProtocol.OnSend_R_MYCLUB_LINEUP_SWAP(srcUID, dstUID); break;
            case RosterType.Inven:                        sceneProtocol.OnSend_R_MYCLUB_LINEUP_REGIST_FROM_INVEN(srcUID, dstUID); break;
            case RosterType.Storage:                      sceneProtocol.OnSend_R_MYCLUB_LINEUP_REGIST_FROM_FARM(srcUID, dstUID); break;
        }
    }

    void OnSwapPosition(Roster teamRoster, int srcUID, RosterType srcRoster, int dstUID, RosterType dstRoster)
    {
        // Position swaps are allowed only when both cards are in the lineup.
        if (srcRoster != RosterType.Lineup || dstRoster != RosterType.Lineup)
        {
            LineupChangeUI.Close(false);

            // 인벤 또는 퍼포밍센터의 포지션은 변경할수 없습니다.
            MessageBoxUI.Open(MsgType.Ok, 990127);
            return;
        }

        sceneProtocol.OnSend_R_MYCLUB_POSITION_SWAP(srcUID, dstUID);
    }

    void OnLineupOptimize()
    {
        // On OK, the optimizer builds a new lineup from every player and SecondOptimize picks
        // storage card UIDs from it; the waiting indicator stays on unless no change is found.
        MessageBoxUI.Open(MsgType.OkCancel, (MsgID id) =>
        {
            if (id == MsgID.Ok)
            {
                WaitingUI.Active(true, null);
                Roster roster                               = Singleton<MyClubManager>.Inst.roster;
                List<PlayerBase> allPlayers                 = roster.GetPlayers();
                List<PlayerBase> currLineupPlayers          = roster.GetPlayers(RosterType.Lineup);
                List<PlayerBase> currCompPlayers            = roster.GetPlayers(RosterType.Storage);
                List<OptimizerData> newLineupData           = LineupOptimizer.AllOptimize(allPlayers, true);
                List<int> newCompPlayerUIDs                 = LineupOptimizer.SecondOptimize(newLineupData, currLineupPlayers, currCompPlayers);
                bool isSameLineupSetting                    = true;

                for (int i = 0; i < currLineupPlayers.Count; i++)
                {
                    // isSameSetting true here means no new-lineup entry has this card with the
                    // same position and slot index; one such card marks the lineup as changed.
                    // Only current players are checked against the new data, not the other way
                    // round.
                    bool isSameSetting = true;
                    for (int j = 0; j < newLineupData.Count; j++)
                    {
                        if (currLineupPlayers[i].cardUID == newLineupData[j].cardUID &&
                            currLineupPlayers[i].position == newLineupData[j].position &&
                            currLineupPlayers[i].slotIndex == newLineupData[j].lineupIndex)
                        {
                            isSameSetting = false;
                            break;
                        }
                    }
                    if (isSameSetting)
                    {
                        isSameLineupSetting = false;
                        break;
                    }
                }

                // Storage is compared only when the lineup matched: each current storage card must
                // appear in the new UID list.
                if (isSameLineupSetting)
                {
                    for (int i = 0; i < currCompPlayers.Count; i++)
                    {
                        bool isSameSetting = true;
                        for (int j = 0; j < newCompPlayerUIDs.Count; j++)
                        {
                            if (currCompPlayers[i].cardUID == newCompPlayerUIDs[j])
                            {
                                isSameSetting = false;
                                break;
                            }
                        }
                        if (isSameSetting)
                        {
                            isSameLineupSetting = false;
                            break;
                        }
                    }
                }

                // When nothing changed, the user is told so, the waiting indicator is turned off
                // and no request is sent.
                if (isSameLineupSetting)
                {
                    MessageBoxUI.Open(MsgType.Ok, 930099);
                    WaitingUI.Active(false, null);
                }
                else
                {
                    sceneProtocol.OnSend_R_MYCLUB_LINEUP_AUTOSETTING(newLineupData, newCompPlayerUIDs);  // 최적화로 라인업 설정하기
                }
            }
        }, Utility.GetString(930086), Utility.GetString(990106));
    }

    void OnClickTab(Type type)
    {
        scene.ChangeSubScene(type);
    }

    /// <summary>
    /// Passes the coupon item UID, the item count, the chosen condition as an int and the card UIDs
    /// straight to the recovery request.
    /// </summary>
    void OnClickConditionUp(int uID, int useCount, int selCondition, List<int> players)
    {
        Singleton<DataGlobalProtocol>.Inst.OnSend_R_MYCLUB_CARD_CONDITION_RECOVERY(uID, useCount, selCondition, players);
    }
}
