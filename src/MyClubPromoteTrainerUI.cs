/*
 * Shows the trainer staff state. With a valid trainer it shows the effect, a custom icon color,
 * and text with grade, rate and remaining time. Otherwise it shows a placeholder. Apply records
 * whether the trainer is already invalid. UpdateTrainer is meant to be called repeatedly: when the
 * timer runs out it marks the trainer expired, clears it through MyClubManager, and switches to
 * the empty view once.
 */
using UnityEngine;
using UnityEngine.UI;

using Gong.UI;

public class MyClubPromoteTrainerUI : UIBase 
{
	[SerializeField] GameObject go_TrainerEff;
	[SerializeField] UISprite image_Staff;
	[SerializeField] Text text_Staff;
	[SerializeField] ToolTipUI uiToolTip;

	MyClubManager myClubMgr {get{ return Singleton<MyClubManager>.Inst;}}
	MyClub.TeamStaffInfo trainer {get{ return myClubMgr.teamStaff.trainer;}}
	bool isValid {get { return (null != this.trainer && true == this.trainer.isVaild);}}
	bool isExpire {get; set;}



	public override void Init () 
	{
		base.Init();

		if(null != this.uiToolTip)
			this.uiToolTip.Init();
	}

	public void Apply()
	{
		this.isExpire = (false == this.isValid);

		if(null != this.uiToolTip)
			this.uiToolTip.SetString(931153);
		Refresh();
	}

	public void Refresh()
	{
		if(true == this.isValid)
			ApplyTrainer();
		else
			ApplyEmpty();
	}

	/// <summary>
	/// When the trainer is already invalid and marked expired, only RefreshTimer runs, and it
	/// returns early.
	/// </summary>
	public void UpdateTrainer()
	{
		RefreshTimer();
		if(false == this.isValid && 
			true == this.isExpire)
			return;
		if(false == this.isExpire &&
			true == this.isValid)
		{
			if(true == this.trainer.remainTimer.isExpire)
			{
				this.isExpire = true;
				myClubMgr.ClearTrainerCoach();
			}
			Refresh();
		}
	}

	void RefreshTimer()
	{
		if(false == this.isValid)
			return;
		// rate is scaled by 100, so 0.15 becomes 15.
		string strStaff = Manage.Utility.GetStringFormat(930707,
														MyClub.Utility.GetStaffGradeName(this.trainer.grade),
														this.trainer.rate * 100d,
														Manage.Utility.ToExpireTimerString_Colon(this.trainer.remainTimer));
		UIUtil.SetText(this.text_Staff, strStaff);
	}

	void ApplyTrainer()
	{
		UIUtil.SetActive(this.go_TrainerEff, true);
		RefreshTimer();
		if(null != this.image_Staff)
			this.image_Staff.SetColorOption(ColorUnit.State.Custom0);
	}

	void ApplyEmpty()
	{
		UIUtil.SetActive(this.go_TrainerEff, false);
		UIUtil.SetText(this.text_Staff, 931154); //트레이너를 선발해 주세요.
		if(null != this.image_Staff)
			this.image_Staff.SetColorOption(ColorUnit.State.Normal);
	}

	
}
