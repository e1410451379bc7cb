/*
 * Lists attack and defense missions side by side. Apply sets three header strings and then fills
 * each ListUI with its side's missions from the data manager. Each ListUI gives one slot to each
 * mission and hides unused slots, or hides every slot when its list is null. Each slot writes the
 * mission description and its reward item.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

using Unit;

public class MissionGamePlayListUI : UIBase, Match.IGameStateUI
{	
	[Serializable]
	public class SlotUI
	{
		public Text text_Mission;
		public UnitItemUI uiReward;

		public GameObject go_This;

		/// <summary>
		/// A null or invalid mission blanks the text without hiding the slot or changing the
		/// reward.
		/// </summary>
		public void Apply(Match.InGameMission mission)
		{
			if (mission == null || mission.isVaild == false)
			{
				UIUtil.SetText( text_Mission, string.Empty );
				return;
			}

			SetMission(mission);
			SetReward(mission);
		}

		void SetMission(Match.InGameMission mission)
		{
			// Only the description with its count is written; progress and clear state are not
			// shown in this list.
			UIUtil.SetText( text_Mission,  Manage.Utility.GetStringFormat(mission.data.desc, mission.data.count) );
		}

		void SetReward(Match.InGameMission mission)
		{
			if (null == uiReward) return;

			if (mission.isVaild == false) return;

			var data = MissionRewardTBL.GetData(mission.data.rewardTID);
			if (data != null)
			{
				uiReward.Apply(data.item, UnitItemUI.NameType.xCOUNT);
				uiReward.SetPrefabPosition(true);
			}
		}

		public void SetActive(bool isActive)
		{
			UIUtil.SetActive(go_This, isActive);
		}
	}

	[Serializable]
	public class ListUI
	{		
		public SlotUI[] uiSlots;	// 내용슬롯

		public void Apply(List<Match.InGameMission> missions)
		{
			// A null list hides every slot, whereas missing mission data in ApplyList leaves both
			// lists as they were.
			if (missions == null)
			{
				NullSetting();
				return;
			}

			SetList(missions);
		}

		void NullSetting()
		{
			for (int i = 0; i < uiSlots.Length; ++i)
			{
				uiSlots[i].SetActive(false);
			}
		}

		void SetList(List<Match.InGameMission> lst)
		{
			for (int i = 0; i < uiSlots.Length; ++i)
			{
				// For example, four slots and two missions show slots 0 and 1 and hide slots 2 and
				// 3.
				if (lst.Count <= i)
				{
					uiSlots[i].SetActive(false);
					continue;
				}

				uiSlots[i].SetActive(true);
				uiSlots[i].Apply(lst[i]);
			}
		}
	}

	[SerializeField]	
	private Unit.UnitStringUI stringUIs;

	[SerializeField]
	private ListUI uiAttack;

	[SerializeField]
	private ListUI uiDeffense;

	Match.GameManager gameMgr { get { return Match.Instance.gameMgr; } }
	Match.DataManager dataMgr { get { return Match.Instance.dataMgr; } }

	public void Apply()
	{
		ApplyString();
		ApplyList();
	}

    void ApplyString() {
        Unit.UnitStringUI.Set(stringUIs, 0, 910235);
        Unit.UnitStringUI.Set(stringUIs, 1, 910236);
        Unit.UnitStringUI.Set(stringUIs, 2, 910237);
    }

	void ApplyList()
	{
		// Attack reads GetInGameMissions(false) and defense reads GetInGameMissions(true). A null
		// list is skipped on its own side.
		if (dataMgr.gameMission == null)
			return;

		if (uiAttack != null)
		{
			uiAttack.Apply(dataMgr.gameMission.GetInGameMissions(false));
		}

		if (uiDeffense != null)
		{
			uiDeffense.Apply(dataMgr.gameMission.GetInGameMissions(true));
		}
	}

    #region Match.IGameStateUI
    public void OnEnter(Match.GameStateType state) {
        SetActive(state);
        if (!isActive)
        {
            return;
        }

        Apply();
    }

    public void OnUpdate(Match.GameStateType state) {
        
    }

    public void OnExit(Match.GameStateType state) {
    }

    /// <summary>
    /// The list shows on the mission screen of the game's start, hidden in every other state.
    /// </summary>
    public void SetActive(Match.GameStateType state)
	{
		bool bEnable = false;
		switch (state)
		{
			case Match.GameStateType.MissionGamePlayInfo :
				bEnable = true;
				break;
		}

		SetActive(bEnable);
	}
	#endregion
}
