/*
 * Shows the in-game missions for one side, chosen by the serialized type. Apply fetches that
 * side's missions from the data manager and feeds them to a summary with counts and to a detail
 * list of slots. The summary starts visible and the detail hidden, and OnPress and OnRelease swap
 * the two. Each slot writes the mission text with a progress or clear suffix and shows the reward
 * item looked up by reward id.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

using Unit;
using Manage;

public class MissionGamePlayInfoUI : UIBase, Match.IGameStateUI
{
    public enum Type {
        Attack,
        Deffense,
    }

	[Serializable]
	public class SummeryUI
	{		
		public GameObject go_This;
		public Text text_Title;		// 오늘의 미션
		public Text text_Count;		// 클리어 미션/전체미션
		public GameObject go_Ing;   // 수행미션
		public Text text_ClearNotice; //미션클리어
		public GameObject go_Clear;   // 클리어

		/// <summary>
		/// Ready and Doing missions count as remaining and Clear as cleared; other states count as
		/// neither. For example, Ready, Clear and Doing give 2 and 1, passed in that order to
		/// format 910252.
		/// </summary>
		public void Apply(List<Match.InGameMission> missions)
		{
			if (missions == null) return;
			int readyCount = 0;
			int clearCount = 0;
			for (int i = 0; i < missions.Count; ++i)
            {
                switch(missions[i].state)
                {
                    case global::Match.Mission.eState.eReady:
                    case global::Match.Mission.eState.eDoing:
                        readyCount += 1;
                        break;
                    case global::Match.Mission.eState.eClear:
                        clearCount += 1;
                        break;
                }
			}

			UIUtil.SetText( text_Title, 910251);
			string strCount = Utility.GetStringFormat(910252, readyCount, clearCount ); //(0/3)
			UIUtil.SetText( text_Count, strCount );
		}

		public void SetActive(bool isActive)
		{
			UIUtil.SetActive(go_This, isActive);
		}
	}

	[Serializable]
	public class SlotUI
	{
		public Text text_Mission;
		public UnitItemUI uiReward;

		public GameObject go_This;

		public Image image_Clear;

		public void Apply(Match.InGameMission mission)
		{
			// A null or invalid mission blanks the text but leaves the clear image and the reward
			// as they were.
			if (mission == null || mission.isVaild == false)
			{
				UIUtil.SetText(text_Mission, string.Empty);
				return;
			}

			SetMission(mission);
			SetReward(mission);
		}

		void SetMission(Match.InGameMission mission)
		{
            // A cleared counting mission shows the clear image and text 910247. Otherwise the
            // count is capped at maxCount, so 5 against a max of 3 shows 3 and 3. Missing terms
            // return before the text is written, leaving the old text.
            if (mission.IsCounting())
            {
                string str = string.Empty;            
                //기존 진행형 미션과 전혀 다른 진행 미션

                if (mission.state == Match.Mission.eState.eClear)
                {
                    UIUtil.SetActive(image_Clear, true);                    
                    str = Utility.GetString(910247);
                }
                else
                {
                    UIUtil.SetActive(image_Clear, false);
                    var terms = mission.GetTerms();
                    if (terms == null)
                        return;

                    int count = Mathf.Min(terms.count, terms.maxCount);

                    str = Utility.GetStringFormat(910246, count, terms.maxCount);
                }

                // The description format receives the mission's count, and the progress or clear
                // text is appended with no separator.
                UIUtil.SetText(text_Mission, string.Format("{0}{1}", Utility.GetStringFormat(mission.data.desc, mission.data.count), str));
               
            }
            else
            {
                // A non-counting mission shows only its description, with the clear text appended
                // once it is cleared.
                UIUtil.SetActive(image_Clear, mission.state == Match.Mission.eState.eClear);
                var strmission = (mission.state != Match.Mission.eState.eClear) ? Utility.GetStringFormat(mission.data.desc, mission.data.count) 
                    : string.Format("{0}{1}", Utility.GetStringFormat(mission.data.desc, mission.data.count), Utility.GetString(910247));
                UIUtil.SetText(text_Mission, strmission);    
            }
            
		}

		/// <summary>
		/// A reward id with no table row leaves the reward widget unchanged.
		/// </summary>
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
	public class DetailUI
	{
        public Image image_Title;

		public Text text_Title;		// 미션 정보
		public SlotUI[] uiSlots;	// 내용슬롯

		public GameObject go_This;

		/// <summary>
		/// Null missions skip both the title and the slots, so the previous content stays.
		/// </summary>
		public void Apply(List<Match.InGameMission> missions, bool isDeffense)
		{
			if (missions == null) return;

            SetTitle(isDeffense);
            SetSlots(missions);
		}
        
        private void SetTitle(bool isDeffense) {
            UIUtil.SetText(text_Title, Utility.GetString(isDeffense ? 910236 : 910235));
            
            if (null != image_Title)
            {
                ColorSetterUtil.SetColorSetter(image_Title, isDeffense ? ColorSetter.State.Tag2 : ColorSetter.State.Tag1);
            }
        }

		void SetSlots(List<Match.InGameMission> lst)
		{
			// Slots beyond the list are hidden, and missions beyond the slot count are not shown.
			// For example, 3 slots and 2 missions show slots 0 and 1 and hide slot 2.
			for (int i = 0; i < uiSlots.Length; ++i)
			{
				if (lst.Count <= i)
				{
					uiSlots[i].SetActive(false);
					continue;
				}

                uiSlots[i].SetActive(true);
				uiSlots[i].Apply(lst[i]);
			}
		}

		public void SetActive(bool isActive)
		{
			UIUtil.SetActive(go_This, isActive);
		}
	}

	[SerializeField]
	private SummeryUI uiSummery;

	[SerializeField]
	private DetailUI uiDetail;

    [SerializeField]
    private Type type;

	Match.GameManager gameMgr { get { return Match.Instance.gameMgr; } }
	Match.DataManager dataMgr { get { return Match.Instance.dataMgr; } }

    public void Apply()
    {
        // Without game mission data, both views stay as they were.
        if (dataMgr.gameMission == null)
            return;
        
        // type picks defense or attack missions, and the list is fetched separately for the
        // summary and for the detail.
        bool isDeffense = (Type.Deffense == type);
        if (uiSummery != null)
        {
            uiSummery.Apply(dataMgr.gameMission.GetInGameMissions(isDeffense));
            uiSummery.SetActive(true);
        }

        if (uiDetail != null)
        {
            uiDetail.Apply(dataMgr.gameMission.GetInGameMissions(isDeffense), isDeffense);
            // Each Apply returns the panel to the summary view.
            uiDetail.SetActive(false);
        }
    }

    public void OnPress()
    {
        if (uiSummery != null)
        {
            uiSummery.SetActive(false);
        }

        if (uiDetail != null)
        {
            uiDetail.SetActive(true);
        }
    }

    public void OnRelease()
    {
        if (uiSummery != null)
        {
            uiSummery.SetActive(true);
        }

        if (uiDetail != null)
        {
            uiDetail.SetActive(false);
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
    /// The panel shows in a club versus game while the pitch is readied (Ready2Hit), hidden in
    /// every other state and mode.
    /// </summary>
    public void SetActive(Match.GameStateType state)
	{
		bool bEnable = false;
		switch (state)
		{
            case Match.GameStateType.Ready2Hit:
                {
                    //ep2.1에서 기획변경
                    if (dataMgr.gameMode == Match.GameMode.MyClub)
                    {
                        if( dataMgr.gameSubMode == Match.GameSubMode.MyClub_Versus)
                        {
                            bEnable = true;
                        }
                        else
                        {
                            bEnable = false;
                        }
                    }
                    else
                    {
                        bEnable = false;
                    }
                }
                break;
            case Match.GameStateType.ThrowWait:
                {
                    bEnable = false;
                }
                break;
            case Match.GameStateType.ThrowStart:
                {
                    bEnable = false;
                }
                break;
		}

		SetActive(bEnable);
	}
    #endregion
}
