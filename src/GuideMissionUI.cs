/*
 * Guide mission panel whose tab and reward button handlers use the fixed season ids 1000 and 2000;
 * a reward click passes its id to onClickReward when a listener is set.
 */
using Mission;
using System;
using UnityEngine;
using UnityEngine.UI;

//  GuideMissionUI
//  초보자 가이드 UI

public class GuideMissionUI: MissionUI
{
    public Growth growthMgr { get { return Singleton<MissionManager>.Inst.gorwthMission; } }

    public System.Action<int> onClickReward;

    protected override void ApplyString()
    {
    }

    //- Mission
    public override void Apply()
    {
        base.Apply();

        // Each Apply reselects the first season tab, id 1000.
        OnClickTabS1();
    }

    //- Mission
    public override void Refresh()
    {
    }

    public void OnClickTabS1()
    {
        OnClickSeason(1000);
    }

    public void OnClickTabS2()
    {
        OnClickSeason(2000);
    }

    void OnClickSeason(int season)
    {
    }

    public void OnClickRewardS1()
    {
        if (null != onClickReward)
        {
            onClickReward(1000);
        }
    }

    public void OnClickRewardS2()
    {
        if (null != onClickReward)
        {
            onClickReward(2000);
        }
    }
}
