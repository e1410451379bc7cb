/*
 * Rebuilds a scroll list of daily mission slots from a list, optionally keeping only missions
 * whose reward can be claimed, and routes slot callbacks: ongoing missions jump to their scene and
 * claimable ones send a reward request.
 */
using System;
using System.Collections.Generic;
using Unit;
using UnityEngine;

public class DailyMissionSlotGroupUI : UIBase
{
	[SerializeField]
	private GameObject content;

	[SerializeField]
	private UnitScrollRectUI unit_scrollRect;

    public override void Init()
	{
		base.Init();
	}

	public void Apply(List<DailyMission.Item> missionList, bool isFilterReward = false)
	{
		if (missionList == null)
		{
			return;
		}
		if (null != this.unit_scrollRect)
		{
			// Removing all slots first makes each Apply replace the list instead of appending to
			// it.
			this.unit_scrollRect.RemoveAll();
		}
		int slotOrderNum = 1;
		for (int i = 0; i < missionList.Count; i++)
		{
			if (missionList[i] != null)
			{
				if (isFilterReward)
				{
					if (missionList[i].missionState == DailyMission.Item.State.EligibleReward)
					{
						this.AddFilledMissionSlots(missionList, i, slotOrderNum);
					}
				}
				else
				{
					this.AddFilledMissionSlots(missionList, i, slotOrderNum);
				}
				// The order number advances for every non-null mission, filtered or not, so
				// numbers match positions in the full list: with A ongoing and B claimable under
				// the filter, only B is added, numbered 2.
				slotOrderNum++;
			}
		}
	}

	private void AddFilledMissionSlots(List<DailyMission.Item> missionList, int i, int slotOrderNum)
	{
		DailyMissionSlotUI dailyMissionSlotUI = this.unit_scrollRect.AddItem<DailyMissionSlotUI>();
		dailyMissionSlotUI.Apply(missionList[i], slotOrderNum, new Action<DailyMission.Item>(this.OnInteractMission), new Action<List<int>>(this.OnReceiveReward));
	}

	public void OnSceneMove(DailyMission.Item missionBase)
	{
		if (missionBase != null && missionBase.missionTBLData != null)
		{
			AppMove.Action(missionBase.missionTBLData.moveSceneNo);
		}
	}

	public void OnReceiveReward(List<int> slotIdxList)
	{
		if (slotIdxList != null)
		{
			Singleton<DataGlobalProtocol>.Inst.OnSend_R_MISSION_DAILY_RECV_REWARD(slotIdxList);
		}
	}

	public void OnInteractMission(DailyMission.Item missionBase)
	{
		if (missionBase != null)
		{
			DailyMission.Item.State missionState = missionBase.missionState;
			switch (missionState)
			{
			case DailyMission.Item.State.OnGoing:
				this.OnSceneMove(missionBase);
				break;
			case DailyMission.Item.State.EligibleReward:
				{
					List<int> list = new List<int>();
					// A single claim sends a one-element list holding that mission's uiSlotNum.
					list.Add(missionBase.uiSlotNum);
					this.OnReceiveReward(list);
					break;
				}
			case DailyMission.Item.State.Completed:
				break;
			}
		}
	}
}
