/*
 * Shows one growth mission slot. Apply stores the mission, activates the slot, then writes the
 * name and description, picks a state panel, fills the reward, sets the button text, and hides the
 * next-arrow on the last mission. Each state panel derives from CommonUI and sets its own atlas
 * images, button enabled flag and label colour. SetState switches them all off before turning on
 * the one matching data.state. Selection highlighting is driven separately through Adjust, and the
 * two click handlers pass the stored mission to their callbacks.
 */
using System;

using UnityEngine;
using UnityEngine.UI;

using Mission;

using Manage;

using Unit;

using Gong;
using Gong.UI;


public class GrowthMissionSlotUI : UIBase 
{
	[SerializeField]
	private UILabel label_Name = null;
	[SerializeField]
	private UnitItemUI uiRewardItem = null;
	[SerializeField]
	private UILabel label_Reward_Exp = null;
	[SerializeField]
	private UILabel label_ButtonDesc = null;
	[SerializeField]
	private UISprite sprite_Next = null;

	[SerializeField]
	private LockUI uiLock = null;
	[SerializeField]
	private DoingUI uiDoing = null;
	[SerializeField]
	private RewardUI uiReward = null;
	[SerializeField]
	private CompleteUI uiComplete = null;
	[SerializeField]
	private SelectUI uiSelect = null;

	private GrowthBase data = null;
	private bool isSelect = false;
	
	public Action<GrowthBase> onClickSlot = null;
	public Action<GrowthBase> onClickAction = null;
	
	/// <summary>
	/// Base for the state panels. On and Off are empty hooks that each subclass overrides to show
	/// its sprites and set up the shared button.
	/// </summary>
	[Serializable]
	public class CommonUI
	{
		public UISprite sprite_Light = null;
		public UISprite sprite_Bg_Reward = null;
		public UILabel label_ButtonDesc = null;
		public UnityEngine.UI.Button button_Action = null;

		public virtual void On()
		{}
		public virtual void Off()
		{}
	}
	
	/// <summary>
	/// Locked state: shows the block sprite, uses the same images as Doing and Complete, disables
	/// the button and colours its label Custom0.
	/// </summary>
	[Serializable]
	public class LockUI : CommonUI
	{
		public UISprite sprite_Block = null;
		
		public override void On()
		{
			base.On();

			UIUtil.SetActive(sprite_Block, true);

			SetBgReward();
			SetLight();
			SetButton();
		}

		public override void Off()
		{
			base.Off();
	
			UIUtil.SetActive(sprite_Block, false);
		}

		private void SetBgReward()
		{			
			UIUtil.SetImage(sprite_Bg_Reward, Mission.Utility.GetMissionAtlas(), "MQ_IMG_004");
		}
		
		private void SetLight()
		{
			UIUtil.SetImage(sprite_Light, Mission.Utility.GetMissionAtlas(), "MQ_LIGHT_001");
		}

		private void SetButton()
		{
			UIUtil.SetButtonEnabled(button_Action, false);
			
			if(null != label_ButtonDesc)
			{
				label_ButtonDesc.SetColorOption(ColorUnit.State.Custom0);
			}
		}
	}

	/// <summary>
	/// In-progress state: same images as Lock, button enabled, label Custom1.
	/// </summary>
	[Serializable]
	public class DoingUI : CommonUI
	{		
		public override void On()
		{
			base.On();

			SetBgReward();
			SetLight();
			SetButton();
		}

		public override void Off()
		{
			base.Off();
		}

		private void SetBgReward()
		{			
			UIUtil.SetImage(sprite_Bg_Reward, Mission.Utility.GetMissionAtlas(), "MQ_IMG_004");
		}

		private void SetLight()
		{
			UIUtil.SetImage(sprite_Light, Mission.Utility.GetMissionAtlas(), "MQ_LIGHT_001");
		}

		private void SetButton()
		{
			UIUtil.SetButtonEnabled(button_Action, true);
			
			if(null != label_ButtonDesc)
			{
				label_ButtonDesc.SetColorOption(ColorUnit.State.Custom1);
			}
		}
	}

	/// <summary>
	/// Claimable state: the only panel with its own image pair. It also shows the exp-reward and
	/// background sprites, enables the button and colours its label Custom2.
	/// </summary>
	[Serializable]
	public class RewardUI : CommonUI
	{	
		public UISprite sprite_ExpReward;
		public UISprite sprite_Bg;
		
		public override void On()
		{
			base.On();

			UIUtil.SetActive(sprite_ExpReward, true);
			UIUtil.SetActive(sprite_Bg, true);

			SetBgReward();
			SetLight();
			SetButton();
		}

		public override void Off()
		{
			base.Off();

			UIUtil.SetActive(sprite_ExpReward, false);
			UIUtil.SetActive(sprite_Bg, false);
		}

		private void SetBgReward()
		{			
			UIUtil.SetImage(sprite_Bg_Reward, Mission.Utility.GetMissionAtlas(), "MQ_IMG_003");
		}

		private void SetLight()
		{
			UIUtil.SetImage(sprite_Light, Mission.Utility.GetMissionAtlas(), "MQ_LIGHT_002");
		}

		private void SetButton()
		{
			UIUtil.SetButtonEnabled(button_Action, true);
			
			if(null != label_ButtonDesc)
			{
				label_ButtonDesc.SetColorOption(ColorUnit.State.Custom2);
			}
		}
	}

	/// <summary>
	/// Finished state: same images as Lock, button disabled, label Custom3.
	/// </summary>
	[Serializable]
	public class CompleteUI : CommonUI
	{		
		public override void On()
		{
			base.On();

			SetBgReward();
			SetLight();
			SetButton();
		}

		public override void Off()
		{
			base.Off();
		}

		private void SetBgReward()
		{			
			UIUtil.SetImage(sprite_Bg_Reward, Mission.Utility.GetMissionAtlas(), "MQ_IMG_004");
		}

		private void SetLight()
		{
			UIUtil.SetImage(sprite_Light, Mission.Utility.GetMissionAtlas(), "MQ_LIGHT_001");
		}

		private void SetButton()
		{
			UIUtil.SetButtonEnabled(button_Action, false);

			if(null != label_ButtonDesc)
			{
				label_ButtonDesc.SetColorOption(ColorUnit.State.Custom3);
			}
		}
	}

	/// <summary>
	/// Selection highlight. It has no CommonUI base and only toggles the background line.
	/// </summary>
	[Serializable]
	public class SelectUI
	{
		public GameObject go_Bg_Line = null;
		
		public void On()
		{
			UIUtil.SetActive(go_Bg_Line, true);
		}

		public void Off()
		{
			UIUtil.SetActive(go_Bg_Line, false);
		}
	}

	public override void Init()
	{
		base.Init();
	}

	public override void Clear()
	{
		base.Clear();
	}

	private void SetStaticUIs()
	{
		
	}

	/// <summary>
	/// SetState switches the selection highlight off, so a caller must call Adjust after Apply to
	/// restore it. A null mission hides the slot and keeps the previous data.
	/// </summary>
	public void Apply(GrowthBase data, bool isLastMission)
	{
		if(null == data)
		{
			SetActive(false);
			return;
		}
		
		this.data = data;
		isSelect = false;

		SetActive(true);
		SetMission();
		SetState();
		SetReward();
		SetButtonDesc();

		UIUtil.SetActive(sprite_Next, !isLastMission);
	}

	/// <summary>
	/// 현재 선택된 data만 밝힌다.
	/// </summary>
	public void Adjust(GrowthBase data)
	{
		if(this.data == data)
		{
			uiSelect.On();
		}
		else
		{
			uiSelect.Off();
		}
	}

	private void SetMission() // 미션 제목 / 설명
	{
		string name;
		string desc;
		Mission.Utility.GetGrowthString(data, out name, out desc);
		
		// Name and description share one label, separated by a newline.
		UIUtil.SetText(label_Name, string.Format("{0}\n{1}", name, desc));
	}

	private void SetState()
	{
		// Every panel is cleared first so a reused slot shows no panel from its previous state. A
		// state outside the four cases leaves all panels off.
		uiLock.Off();
		uiDoing.Off();
		uiReward.Off();
		uiComplete.Off();
		uiSelect.Off();

		switch(data.state)
		{
			case GrowthState.Lock:
				uiLock.On();
				break;

			case GrowthState.Doing:
				uiDoing.On();
				break;

			case GrowthState.Reward:
				uiReward.On();
				break;

			case GrowthState.Complete:
				uiComplete.On();
				break;
		}
	}

	private void SetReward()
	{
		// With no reward, both the item cell and the exp label are hidden.
		if(null == data.reward)
		{
			UIUtil.SetActive(uiRewardItem, false);
			UIUtil.SetActive(label_Reward_Exp, false);
			return;
		}

		// 아이템 보상
		if(null != uiRewardItem)
		{
			UIUtil.SetActive(uiRewardItem, true);
			uiRewardItem.Apply(data.reward.item, UnitItemUI.NameType.NAMExCOUNT);
		}

		// The exp label appears only when expType is positive; the amount is money-formatted into
		// string 990854.
		if(0 < data.reward.expType) // 경험치 보상이 있다.
		{
			UIUtil.SetActive(label_Reward_Exp, true);
			
			string exp = Manage.Utility.GetStringFormat(990854, Manage.Utility.GetMoneyText(data.reward.expValue));
			UIUtil.SetText(label_Reward_Exp, exp);
		}
		else
		{
			UIUtil.SetActive(label_Reward_Exp, false);
		}
	}

	private void SetButtonDesc()
	{
		switch(data.state)
		{
			case GrowthState.Lock:
			{
				UIUtil.SetText(label_ButtonDesc, 990853); 
			}
			break;

			case GrowthState.Doing:
			{
				// String 990851 receives count and maxCount, e.g. 3 and 10 for three of ten steps
				// done.
				string doingDesc = Manage.Utility.GetStringFormat(990851, data.count, data.maxCount);
				UIUtil.SetText(label_ButtonDesc, doingDesc);
			}
			break;

			case GrowthState.Reward:
			{
				UIUtil.SetText(label_ButtonDesc, 990852);
			}
			break;

			case GrowthState.Complete:
			{
				UIUtil.SetText(label_ButtonDesc, 990857);
			}
			break;
		}
	}

	/// <summary>
	/// Fired by the slot body, while OnClickAction is fired by the action button. Both pass the
	/// stored mission, which is null if Apply never received one.
	/// </summary>
	public void OnClickSlot()
	{
		if(null != onClickSlot)
		{
			onClickSlot(data);
		}
	}

	public void OnClickAction()
	{
		if(null != onClickAction)
		{
			onClickAction(data);
		}
	}
}
