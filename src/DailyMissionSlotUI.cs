/*
 * Renders one daily mission row. Apply stores the mission and both callbacks, then fills the row
 * in a fixed order: title and detail text, a background colour chosen by row parity and finished
 * state, a task counter or a completed label, a coloured progress text, a state-specific
 * interaction button, and the reward cells. The reward cells are laid out differently for one
 * reward than for several. A button click hands the stored mission back to the interaction
 * callback.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;
using UnityEngine.UI;

using Manage;
using Gong;
using Unit;

public class DailyMissionSlotUI : UIBase
{
	/// <summary>
	/// Layout constants. A single reward widens the first box to 147.6 and moves its count text to
	/// x 33.3. With several rewards, each box is 72.2 wide and its count text sits at x -2.8. Only
	/// the x and width values change; y and height are kept.
	/// </summary>
	private const float ONE_ITEM_BOX_WIDTH = 147.6f;
	private const float TWO_ITEM_BOX_WIDTH = 72.2f;
	private const float ONE_ITEM_TEXT_POSITION_X = 33.3f;
	private const float TWO_ITEM_TEXT_POSITION_X = -2.8f;

	[SerializeField]
	private Button button_interaction = null;

	[SerializeField]
	private GameObject group_taskNotice = null;

	[SerializeField]
	private Image image_BG = null;

	[SerializeField]
	private Text text_Title = null;

	[SerializeField]
	private Text text_Detail = null;

	[SerializeField]
	private Text text_Progress = null;

	[SerializeField]
	private Text text_taskCount = null;

	[SerializeField]
	private Text text_completedTask = null;

	private Action<List<int>> receiveReward = null;

	[Header("Reward")]
	[SerializeField]
	private RectTransform firstSlotTransform = null;
	
	[SerializeField]
	private RewardUI[] rewardUIs = null;

	/// <summary>
	/// One reward cell. go_Reward is the object shown or hidden, icon_Item shows the item sprite,
	/// and text_Count shows the formatted amount.
	/// </summary>
	[Serializable]
	public class RewardUI
	{
		public Text text_Count = null;
		public GameObject go_Reward = null;
		public UnitIconUI icon_Item = null;
	}

	/// <summary>
	/// Set by Apply even when the argument is null, so after a null Apply it holds null until the
	/// next call.
	/// </summary>
	public DailyMission.Item missionBase { get; private set; }
	private Action<DailyMission.Item> interactMission { get; set; }

	public override void Init()
	{
		base.Init();
	}

	/// <summary>
	/// The fields are assigned before the null check, so a null call still replaces the stored
	/// callbacks. It then hides the whole slot and returns false; otherwise it returns true.
	/// missionBase.Apply() runs before any Apply* step reads the mission's state, counts or reward
	/// data.
	/// </summary>
	public bool Apply(DailyMission.Item missionBase, int slotOrderIndex, Action<DailyMission.Item> interactMission, Action<List<int>> receiveReward)
	{
		this.missionBase = missionBase;
		this.interactMission = interactMission;
		this.receiveReward = receiveReward;

		if(missionBase == null)
		{
			UIUtil.SetActive(this, false);
			return false;
		}

		missionBase.Apply();

		ApplyDescription();		
		// The second argument is true for every state except OnGoing, so EligibleReward and
		// Completed rows share the "finished" colours.
		ApplyBG(slotOrderIndex, (missionBase.missionState != DailyMission.Item.State.OnGoing));
		ApplyTaskCount();
		ApplyProgress();		
		ApplyInteractionButton();
		ApplyRewardUIs();
		return true;
	}
	private void ApplyDescription()
	{
		if(missionBase == null)
		{
			UIUtil.SetActive(this, false);
			return;
		}

		UIUtil.SetText(text_Title, Utility.GetString(missionBase.missionTBLData.titleID));
		UIUtil.SetText(text_Detail, Utility.GetString(missionBase.missionTBLData.detailID));
	}

	/// <summary>
	/// If any UI piece is missing, the reward item is null, or no icon is found for itemTID, the
	/// whole slot is hidden, not just this cell.
	/// </summary>
	private void ApplyRewardUI(Text text, UnitIconUI iconUI, DailyMissionRewardTBLData.RewardItem rewardItem)
	{
		if(null == iconUI || rewardItem == null || null == text)
		{
			UIUtil.SetActive(this, false);
			return;
		}
		Sprite icon = Utility.GetItemIcon(rewardItem.itemTID);
		if(null == icon)
		{
			UIUtil.SetActive(this, false);
			return;
		}

		var contentText = "";
		iconUI.Apply(icon, false);
		// Gold, cash and mileage show the bare grouped amount, e.g. 12000 becomes "12,000" under a
		// comma-grouping culture. Any other item gets an "x" prefix, e.g. 3 becomes "x3".
		if(rewardItem.itemTID == ItemTBL.goldTID || rewardItem.itemTID == ItemTBL.cashTID || rewardItem.itemTID == ItemTBL.mileageTID)
		{
			contentText = string.Format("{0:n0}", rewardItem.itemCount);
		}
		else
		{
			contentText = string.Format("x{0:n0}", rewardItem.itemCount);	
		}

		UIUtil.SetText(text, contentText);
	}

	/// <summary>
	/// Colour table by parity and state. A finished odd row uses Custom2 and a finished even row
	/// Custom3. An ongoing odd row uses Custom0 and an ongoing even row Custom1.
	/// </summary>
	private void ApplyBG(int slotOrderNum, bool isActived)
	{
		if(null != image_BG)
		{			
			// Any non-zero remainder counts as odd, so index 3 and index -3 (remainder -1) are
			// both odd, and 4 is even.
			bool isOdd = ((slotOrderNum % 2) == 0) ? false : true;

			if(isActived)
			{			
				if(isOdd)
				{
        				ColorSetterUtil.SetColorSetter(image_BG, ColorSetter.State.Custom2);
				}
				else
				{
					ColorSetterUtil.SetColorSetter(image_BG, ColorSetter.State.Custom3);
				}
			}
			else
			{
				if(isOdd)
				{
					ColorSetterUtil.SetColorSetter(image_BG, ColorSetter.State.Custom0);
				}
				else
				{
					ColorSetterUtil.SetColorSetter(image_BG, ColorSetter.State.Custom1);
				}
			}
		}
	}

	/// <summary>
	/// The task notice group and the completed label are always toggled opposite to each other, so
	/// exactly one of them is shown.
	/// </summary>
	private void ApplyTaskCount()
	{
		if(missionBase != null)
		{
			UIUtil.SetActive(group_taskNotice, (missionBase.missionState == DailyMission.Item.State.OnGoing));
			UIUtil.SetActive(text_completedTask, (missionBase.missionState != DailyMission.Item.State.OnGoing));

			if((missionBase.missionState == DailyMission.Item.State.OnGoing))
			{
				// String 990820 receives taskCount as {0} and maxTaskCount as {1}.
				UIUtil.SetText(text_taskCount, string.Format(Utility.GetString(990820), missionBase.taskCount, missionBase.maxTaskCount));
			}
			else
			{
				UIUtil.SetText(text_completedTask, Utility.GetString(990821));
			}
		}
	}
	private void ApplyProgress()
	{
		if(missionBase != null)
		{
			// Text is written for every state; only the colour depends on state. A state outside
			// the three listed cases keeps whatever colour was set last.
			UIUtil.SetText(text_Progress, string.Format(Utility.GetString(990819), missionBase.progress));

			switch(missionBase.missionState)
			{
				case DailyMission.Item.State.OnGoing:
				{
					ColorSetterUtil.SetColorSetter(text_Progress, ColorSetter.State.Custom0);
				}
				break;
				case DailyMission.Item.State.EligibleReward:
				case DailyMission.Item.State.Completed:
				{
					ColorSetterUtil.SetColorSetter(text_Progress, ColorSetter.State.Custom1);
				}
				break;
			}
		}
	}

	/// <summary>
	/// Reads missionBase without a null check and relies on Apply having already returned on a null
	/// mission. Only Completed disables the button; a state outside the three cases leaves the
	/// previous label, colour and interactable value.
	/// </summary>
	private void ApplyInteractionButton()
	{
		switch(missionBase.missionState)
		{
			case DailyMission.Item.State.OnGoing:
			{
				UIUtil.SetButtonName(button_interaction, 990816);
				ColorSetterUtil.SetColorSetter(button_interaction, ColorSetter.State.Custom0);

				button_interaction.interactable = true;
			}
			break;
			case DailyMission.Item.State.EligibleReward:
			{
				UIUtil.SetButtonName(button_interaction, 990817);
				ColorSetterUtil.SetColorSetter(button_interaction, ColorSetter.State.Custom1);

				button_interaction.interactable = true;
			}
			break;
			case DailyMission.Item.State.Completed:
			{
				UIUtil.SetButtonName(button_interaction, 990818);
				ColorSetterUtil.SetColorSetter(button_interaction, ColorSetter.State.Custom2);
				
                button_interaction.interactable = false;
			}
			break;
		}
	}

	/// <summary>
	/// With no reward table or no item list, the method returns without touching the cells, so they
	/// keep what the previous mission showed.
	/// </summary>
	private void ApplyRewardUIs()
	{
		if(missionBase.rewardTBLData == null || missionBase.rewardTBLData.rewardItemList == null)
        	{
        		return;
        	}

        	if(rewardUIs != null && rewardUIs.Length >= 1)
		{
			// The branch is chosen by rewardCount, not by the list length. A value of 0 or any
			// value above 1 takes the multi-reward layout.
			int missonCount = missionBase.rewardCount;

			if(missonCount == 1)
			{
				if(rewardUIs[0] != null)
				{
					firstSlotTransform.sizeDelta = new Vector2(ONE_ITEM_BOX_WIDTH, firstSlotTransform.sizeDelta.y);
					rewardUIs[0].text_Count.rectTransform.localPosition = new Vector2(ONE_ITEM_TEXT_POSITION_X, rewardUIs[0].text_Count.rectTransform.localPosition.y);
					UIUtil.SetActive(rewardUIs[0].go_Reward, true);
					// Cells after the first are hidden so a row reused from a multi-reward mission
					// shows only one reward.
					for(int i=1; i<rewardUIs.Length; i++)
					{
						UIUtil.SetActive(rewardUIs[i].go_Reward, false);
					}
					ApplyRewardUI(rewardUIs[0].text_Count, rewardUIs[0].icon_Item, missionBase.rewardTBLData.rewardItemList[0]);
				}
			}
			else
			{
				// Every cell is narrowed. Cell i is shown only if the list has an item at index i;
				// ElementAtOrDefault gives null past the end. For example, 2 items and 3 cells
				// hide the third cell.
				for(int i=0; i<rewardUIs.Length; i++)
				{
					var rectTransform = rewardUIs[i].go_Reward.GetComponent<RectTransform>();

					if(null != rectTransform)
					{
						rectTransform.sizeDelta = new Vector2(TWO_ITEM_BOX_WIDTH, rectTransform.sizeDelta.y);
					}

					if(rewardUIs[i] != null)
					{
						rewardUIs[i].text_Count.rectTransform.localPosition = new Vector2(TWO_ITEM_TEXT_POSITION_X, rewardUIs[i].text_Count.rectTransform.localPosition.y);
						var rewardItem = missionBase.rewardTBLData.rewardItemList.ElementAtOrDefault(i);
						UIUtil.SetActive(rewardUIs[i].go_Reward, rewardItem != null);
						if(rewardItem != null)
							ApplyRewardUI(rewardUIs[i].text_Count, rewardUIs[i].icon_Item, rewardItem);
					}
				}
			}
		}
	}

	/// <summary>
	/// Forwards the mission stored by the last Apply, which is null if that call received null.
	/// </summary>
	public void OnClickInteractionButton()
	{	
		if(interactMission != null)
			interactMission(missionBase);
	}
}
