/*
 * Shows one staff card in one of two modes. Apply shows a recruit offer: the price is shown, the
 * timer is hidden, the recruit button is enabled and info is cleared. Refresh shows a hired coach:
 * data comes from info.coachInfo, the timer is shown and the button is disabled. Update updates
 * the remaining time every frame while a coach is hired and raises onExpire once when the timer
 * expires. A recruit click opens an OK/Cancel box whose price, message and title depend on the
 * money type and on whether a matching buff is active; confirming forwards data.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class TeamManageStaffSlotUI : UIBase
{
	[SerializeField] ColorSetter colorSetter_Grade;

	[SerializeField] Image image_Bg;
	[SerializeField] Image image_Icon;
	[SerializeField] Text text_Name;
	[SerializeField] Text text_Eff;
	[SerializeField] Text text_RemainTime;
	[SerializeField] Text text_Money;
	[SerializeField] Image image_MoneyIcon;

	[SerializeField] Button button_Recruit;

	public Action<MyClubStaffConstData> onExpire;
	public Action<MyClubStaffConstData> onClickRecruit;

	public MyClubStaffConstData data { get; private set; }
	/// <summary>
	/// With no data these return None, so a slot without data never matches a hired coach's type
	/// and grade.
	/// </summary>
	public MyClubStaffConstData.Type type{ get { return data == null ? MyClubStaffConstData.Type.None : data.type; } }
	public MyClubStaffConstData.Grade grade{ get { return data == null ? MyClubStaffConstData.Grade.None : data.grade; } }

	public MyClub.TeamStaffInfo info{ get; private set; }

	/// <summary>
	/// Set only by Refresh and cleared on expiry, so onExpire fires once per Refresh.
	/// </summary>
	bool isAbleCoach;

	void Update()
	{
		if ( info != null && isAbleCoach )
		{
			SetRemainTime();

			if ( info.remainTimer.isExpire )
			{
				isAbleCoach = false;
				if (null != onExpire)
					onExpire(data);
			}		
		}
	}

	public void Apply(MyClubStaffConstData data)
	{
		if ( data == null )
			return;

		this.data = data;
		// Clearing info stops the timer in Update even if isAbleCoach is still true.
		info = null;

		SetResc();
		SetNameGrade();
		SetEff();
		SetGradeColor();
		SetActiveTime(false);
		SetMoney();

		UIUtil.SetButtonEnabled( button_Recruit, true );
	}

	public void Refresh(MyClub.TeamStaffInfo info)
	{
		if ( info == null )
			return;

		isAbleCoach = true;

		this.info = info;
		data = info.coachInfo;

		SetResc();
		SetNameGrade();
		SetEff();
		SetGradeColor();
		SetActiveTime(true);
		SetRemainTime();

		UIUtil.SetButtonEnabled( button_Recruit, false );
	}

	void SetResc()
	{
		UIUtil.SetImage( image_Bg, MyClub.Utility.GetMyClubAtlas(), data.rescBg );
		UIUtil.SetImage( image_Icon, MyClub.Utility.GetMyClubAtlas(), data.rescIcon );
	}

	void SetNameGrade()
	{
		// The grade word comes first, then the staff name, separated by a space; an unknown type
		// or grade shows "-".
		UIUtil.SetText( text_Name, string.Format("{0} {1}", GetGrade(), GetName()) );
	}

	string GetName()
	{
		switch (data.type)
		{
		case MyClubStaffConstData.Type.Farm:
			return Manage.Utility.GetString(930114);
		case MyClubStaffConstData.Type.Scouter:
			return Manage.Utility.GetString(930115);
		case MyClubStaffConstData.Type.Trainer:
			return Manage.Utility.GetString(930116);
		}
		return "-";
	}

	string GetGrade()
	{
		switch (data.grade)
		{
		case MyClubStaffConstData.Grade.Low:
			return Manage.Utility.GetString(930109);
		case MyClubStaffConstData.Grade.Middle:
			return Manage.Utility.GetString(930110);
		case MyClubStaffConstData.Grade.High:
			return Manage.Utility.GetString(930111);
		}
		return "-";
	}

	void SetEff()
	{
		string eff = string.Empty;
		// The effect text is formatted with data.nRate using a per-type id; any other type leaves
		// the text empty.
		switch(data.type)
		{
		case MyClubStaffConstData.Type.Farm:
			eff = Manage.Utility.GetStringFormat( 930119, data.nRate );
			break;
		case MyClubStaffConstData.Type.Scouter:
			eff = Manage.Utility.GetStringFormat( 930120, data.nRate );
			break;
		case MyClubStaffConstData.Type.Trainer:
			eff = Manage.Utility.GetStringFormat( 930121, data.nRate );
			break;
		}
		UIUtil.SetText( text_Eff, eff );
	}

	void SetGradeColor()
	{
		// Low, Middle and High map to Custom0, Custom1 and Custom2; any other grade leaves the
		// color unchanged.
		switch (data.grade)
		{
		case MyClubStaffConstData.Grade.Low:
			colorSetter_Grade.SetColor( ColorSetter.State.Custom0 );
			break;
		case MyClubStaffConstData.Grade.Middle:
			colorSetter_Grade.SetColor( ColorSetter.State.Custom1 );
			break;
		case MyClubStaffConstData.Grade.High:
			colorSetter_Grade.SetColor( ColorSetter.State.Custom2 );
			break;
		}
	}

	void SetRemainTime()
	{
		UIUtil.SetText( text_RemainTime, Manage.Utility.GetStringFormat( 930113, Manage.Utility.ToExpireTimerString(info.remainTimer) ) );
	}

	void SetMoney()
	{
		UIUtil.SetActive( image_MoneyIcon, true );
		SetMoneyIcon();
		UIUtil.SetText( text_Money, Manage.Utility.GetStringFormat( 930112, Manage.Utility.GetMoneyText(data.moneyValue) ) );
	}

	void SetMoneyIcon()
	{
		switch (data.moneyType)
		{
		case 1:
			break;
		case 2:
			break;
		}
	}

	/// <summary>
	/// The timer and the price are never shown together.
	/// </summary>
	void SetActiveTime(bool isTimer)
	{
		UIUtil.SetActive( text_Money, !isTimer );
		UIUtil.SetActive( image_MoneyIcon, !isTimer );
		UIUtil.SetActive( text_RemainTime, isTimer );
	}

	public void OnClickRecruit()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);

		// Only the amount for the card's money type is passed; the other two are -1. For example,
		// moneyType 1 with moneyValue 500 gives clubFund -1, cash 500 and chips -1.
		int clubFund = data.moneyType == 0 ? data.moneyValue : -1;
		int cash = data.moneyType == 1 ? data.moneyValue : -1;
		int chips = data.moneyType == 2 ? data.moneyValue : -1;

		// The callback reads data when the box is confirmed and forwards it only on Ok with a
		// listener attached.
		MessageBoxUI.Open(MsgType.OkCancel, delegate (MsgID id)
			{
				if ( id == MsgID.Ok && null != onClickRecruit)
				{
					onClickRecruit( data );
				}
			}, GetMessage(), clubFund, cash, chips, GetTitle());
	}

	/// <summary>
	/// Returns true when the manager's buff flag for this card's type is set; null data or any
	/// other type gives false.
	/// </summary>
	bool IsSame()
	{
		if (data != null)
		{
			switch (data.type)
			{
			case MyClubStaffConstData.Type.Farm:
				if (Singleton<MyClubManager>.Inst.isFarmBuff)
					return true;
				break;
			case MyClubStaffConstData.Type.Scouter:
				if (Singleton<MyClubManager>.Inst.isTrainingBuff)
					return true;
				break;
			case MyClubStaffConstData.Type.Trainer:
				if (Singleton<MyClubManager>.Inst.isTrainerBuff)
					return true;
				break;
			}
		}

		return false;
	}

	string GetMessage()
	{
		// The message and title switch text ids when a buff of the same type is active, and both
		// include the grade and name.
		return IsSame() ? Manage.Utility.GetStringFormat(930118, GetGrade(), GetName()) : Manage.Utility.GetStringFormat(930117, GetGrade(), GetName());
	}

	string GetTitle()
	{
		return Manage.Utility.GetStringFormat( IsSame() ? 930122 : 930112, GetName() );
	}
}
