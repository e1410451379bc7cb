/*
 * Drives the daily mission panel. Apply takes the daily mission from MissionManager, sets the
 * header strings and sends a daily info request. Refresh then writes the remaining-reset text and
 * fills the slot group with the sorted mission list, so it reads dailyMission and needs Apply to
 * have run first. Update polls for day expiry and re-runs Apply once. The reset button picks a
 * message box from the mission's reset state, and confirmed dialogs send the reset request.
 */
using UnityEngine;
using UnityEngine.UI;

using Manage;
using Unit;
using Gong;

public class DailyMissionUI : MissionUI 
{
	[SerializeField]
	private DailyMissionSlotGroupUI missionSlotGroupUI = null;
	[SerializeField]
	private Text text_Reset = null;

	/// <summary>
	/// Latch so expiry triggers Apply only once; once it is true, Update stops checking.
	/// </summary>
	private bool isExpireMissions = false;
	
	private DailyMission dailyMission = null;

	private void Update()
	{
		if(!isExpireMissions)
		{
			if(dailyMission != null && dailyMission.isTodayExpire)
			{
				isExpireMissions = true;
				Apply();
			}
		}
	}

	public override void Init()
	{
		base.Init();

		if(null != missionSlotGroupUI)
		{
			missionSlotGroupUI.Init();
		}
	}

	public override void Apply()
	{
		base.Apply();

		dailyMission = MissionManager.Inst.dailyMission;

		ApplyString();

		// 정보 요청
		DataGlobalProtocol.Inst.OnSend_R_MISSION_DAILY_INFO();
	}

	public override void Refresh()
	{
		AdjustResetButton();

		if(null != missionSlotGroupUI)
		{
			missionSlotGroupUI.Apply(dailyMission.sortMissionList, false);
		}	
	}

	protected override void ApplyString()
	{
		// Header string slots 0 and 1 of unitStringUI.
		UnitStringUI.Set(unitStringUI, 0, 990810);
		UnitStringUI.Set(unitStringUI, 1, 990815);
	}

	private void AdjustResetButton()
	{
		UIUtil.SetText(text_Reset, Utility.GetStringFormat(990811, dailyMission.totalRemainReset));
	}

	/// <summary>
	/// The checks run in order. Unclaimed rewards block a reset even when a free reset is
	/// available, then a free reset is offered, then an unavailable reset is reported, and only
	/// then is a paid reset priced.
	/// </summary>
	public void OnClickMissionReset()
	{
		string desc;
		
		var missionData = MissionManager.Inst.dailyMission;
		var resetInfo = missionData.missionResetInfo;
		int resetCount = resetInfo.resetCount;

		if(missionData.isRemainReceiveReward)
		{
			MessageBoxUI.Open(MsgType.Ok, null, Utility.GetString(990804), null, null, null, null, 0);
		}
		else if(missionData.isAbleFreeReset)
		{
			// Passing OnClickMissionReset as the box callback binds to the MsgID overload, which
			// sends the reset only on Ok.
			MessageBoxUI.Open(MsgType.OkCancel, OnClickMissionReset, Utility.GetStringFormat(990805, dailyMission.currentRemainReset), null, null, null, null, 0);
		}
		else if(missionData.isAbleReset == false)
		{
			MessageBoxUI.Open(MsgType.Ok, null, Utility.GetString(990807), null, null, null, null, 0);
		}
		else
		{
			var info = MissionManager.Inst.dailyMission.missionResetInfo;

			string moneyName = string.Empty;
			long payMoney = 0;
			// Picks the cost field that matches moneyType. Any other type leaves the name empty
			// and the price 0.
			switch(info.moneyType)
			{
				case MoneyType.Gold:
				{
					moneyName = Utility.GetString(900704);
					payMoney = info.useGold;
				}
				break;
				case MoneyType.Cash:
				{
					moneyName = Utility.GetString(900705);
					payMoney = info.useCash;
				}
				break;
				case MoneyType.Mileage:
				{
					moneyName = Utility.GetString(900706);
					payMoney = info.useMileage;
				}
				break;
			}

			desc = Utility.GetStringFormat(990806, dailyMission.currentRemainReset, moneyName, payMoney);
			MessageBoxUI.Open(MsgType.OkCancel, OnClickMissionReset, desc, null, null, null, null, 0);
		}		
	}

	public void OnClickMissionReset(MsgID msgID)
	{
		if(msgID == MsgID.Ok)
		{
			DataGlobalProtocol.Inst.OnSend_R_MISSION_DAILY_RESET();
		}
	}

	public void OnClickReceiveAllRewards()
	{
		// Sends one request carrying every slot number whose reward is currently claimable.
		DataGlobalProtocol.Inst.OnSend_R_MISSION_DAILY_RECV_REWARD(dailyMission.eligibleRewardSlotNumberList);
	}

	
}
