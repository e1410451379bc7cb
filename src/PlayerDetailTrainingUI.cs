/*
 * Runs one player's training screen, combining the progress panel, a fixed array of exp-up option
 * slots and a TP summary, and forwards user actions through onClickTraining, onClickUpgrade and
 * onClickExpUp. Apply and Refresh_ExpUp reset everything, store the player and rebuild the slots
 * from MyClubEXPIncreaseTBL. Selecting a slot stores the option, previews the next exp rate and
 * recomputes TP used and remaining. It enables the exp-up button only when the player can gain exp
 * and owns enough TP. Owned TP is read from the user's money on every access, and Init must run
 * before Apply so the child callbacks are wired.
 */
using UnityEngine;
using UnityEngine.UI;
using Unit;


public class PlayerDetailTrainingUI : UIBase
{
	[System.Serializable]
	public class TPUI
    {
		public UnitStringUI stringUIs;
		public Text text_OwnTP;
		public Text text_UseTP;
		public Text text_RemainTP;

		public void Init()
        {
			UnitStringUI.Set(stringUIs, 0, 930651);
			UnitStringUI.Set(stringUIs, 1, 930652);
			UnitStringUI.Set(stringUIs, 2, 930653);
		}

		/// <summary>
		/// Before any option is chosen nothing is used, so the remaining amount equals the owned
		/// amount.
		/// </summary>
		public void Apply(long own)
        {
			UIUtil.SetText(text_OwnTP, Manage.Utility.GetMoneyText(own));
			UIUtil.SetText(text_UseTP, Manage.Utility.GetMoneyText(0L));
			UIUtil.SetText(text_RemainTP, Manage.Utility.GetMoneyText(own));
		}

		public void Refresh(long use, long remain)
        {
			UIUtil.SetText(text_UseTP, Manage.Utility.GetMoneyText(use));
			// A negative remainder, meaning the cost exceeds what is owned, shows a fixed message
			// instead of a number.
			UIUtil.SetText(text_RemainTP, remain < 0 ? Manage.Utility.GetString(930665) : Manage.Utility.GetMoneyText(remain));
		}
	}

	[SerializeField] 
	private PlayerDetailTrainingRateUI uiTrainingRate		= null;
	[SerializeField] 
	private PlayerDetailTrainingSelectUI[] uiSelects		= null;
	[SerializeField] 
	private TPUI uiTP										= null;
	[SerializeField]
	private Button button_ExpUp								= null;

	private PlayerBase pBase								= null;
	/// <summary>
	/// Option set by OnClickExpUpSelect; it becomes null when a slot toggle is turned off.
	/// </summary>
	private MyClubEXPIncreaseData data						= null;

	private long trainingPoint
    {
		get { return Singleton<UserInfo>.Inst.GetMoney(MoneyType.MyClubTP); }
	}

	public System.Action<PlayerBase, int, int, int> onClickTraining;
	public System.Action<PlayerBase, int> onClickUpgrade;
    public System.Action<PlayerBase, MyClubEXPIncreaseData> onClickExpUp;

    public override void Init()
	{
		base.Init();
		if (null != uiTrainingRate)
		{
			uiTrainingRate.onClickTraining = OnClickTraining;
			uiTrainingRate.onClickUpgrade = OnClickUpgrade;
			uiTrainingRate.Init();
		}

		// uiSelects is used without a null check here and in the other loops, so it must be
		// assigned.
		for(int i = 0; i < uiSelects.Length; ++i)
        {
			uiSelects[i].onClickSelect = OnClickExpUpSelect;
		}

		if(null != uiTP)
        {
			uiTP.Init();
        }
		UIUtil.SetButtonName(button_ExpUp, 930201);
	}

	public override void Clear()
	{
		for(int i = 0; i < uiSelects.Length; ++i)
        {
			uiSelects[i].Clear();
        }
		base.Clear();
	}

	public void Reset()
	{
		pBase									= null;
		for (int i = 0; i < uiSelects.Length; ++i)
		{
			uiSelects[i].Reset();
		}

		if (null != uiTrainingRate)
		{
			uiTrainingRate.Reset();
		}
		SetButtonEnabled(false);
	}

	public void Apply(PlayerBase pBase)
    {
		// Reset clears the player first, and the new player is then stored before SetTraining and
		// RefreshTP read it.
		Reset();
		this.pBase								= pBase;
		SetTraining(pBase);
		RefreshTP();
		SetButtonEnabled(false);
    }

	public void RefreshTP()
    {
		if(null != uiTP)
        {
			uiTP.Apply(trainingPoint);
        }
		// The slots are rebuilt whenever TP is refreshed, because each slot shows a cost and an
		// enabled state for the current player.
		SetTrainingSelect();
	}

	public void Refresh_ExpUp(PlayerBase pBase)
	{
		// Unlike Apply, this skips SetTraining and lets Adjust_ExpUp update the panel and replay
		// the gain animation.
		Reset();
		this.pBase								= pBase;
		RefreshTP();
		SetButtonEnabled(false);
		if (null != uiTrainingRate)
		{
			uiTrainingRate.Adjust_ExpUp(pBase);
		}
	}

	private void Adjust_Select(float rate)
    {
		// Example: owning 500 TP with a cost of 300 gives remain 200, and the button is enabled if
		// the player can gain exp. A cost of 600 gives -100, which shows the fixed message and
		// disables the button.
		var useTP	= MyClub.Utility.GetUseTP(pBase, data);
		var remain	= trainingPoint - useTP;
		var able	= IsAbleExpUp(useTP);
		if (null != uiTrainingRate)
		{
			uiTrainingRate.SetNextExp(rate);
		}
		if (null != uiTP)
		{
			uiTP.Refresh(useTP, remain);
		}
		SetButtonEnabled(able);
	}

	private void SetTraining(PlayerBase pBase)
    {
		if (null != uiTrainingRate)
		{
			uiTrainingRate.Apply(pBase);
		}
	}

	private void SetTrainingSelect()
    {
		var datas = MyClubEXPIncreaseTBL.GetList();
		if (null == datas) 
		{
			for (int i = 0; i < uiSelects.Length; ++i)
			{
				uiSelects[i].Reset();
			}
			return;
		}
		for (int i = 0; i < uiSelects.Length; ++i)
		{
			// Slots beyond the table's length are hidden. Table entries beyond the number of slots
			// are never shown.
			if (datas.Count <= i)
			{
				uiSelects[i].SetActive(false);
				continue;
			}
			uiSelects[i].SetActive(true);
			uiSelects[i].Apply(pBase, datas[i], i);
		}
	}

	private void SetButtonEnabled(bool isEnabled)
	{
		UIUtil.SetButtonEnabled(button_ExpUp, isEnabled);
		if(null != button_ExpUp)
        {
			// The button's color follows its enabled state.
			ColorSetterUtil.SetColorSetter_Graphics(button_ExpUp, isEnabled ? ColorSetter.State.Custom_Yelloww : ColorSetter.State.Custom4);
        }
	}

	private void OnClickTraining(PlayerBase pBase)
    {
		// Opens the training confirmation box. Its result returns through OnConfirmTraining with
		// the type and stat choices.
		var uiCB									= PlayerDetailTrainingBoxUI.Open(pBase);
		if (null != uiCB)
		{
			uiCB.onClickTraining					= OnConfirmTraining;
		}
	}

	private void OnClickUpgrade(PlayerBase pBase, int type)
    {
        if (null != onClickUpgrade)
        {
            onClickUpgrade(pBase, type);
        }
    }

	private void OnClickExpUpSelect(MyClubEXPIncreaseData data, int idx)
    {
		this.data							= data;
		// After the preview, every slot is told about the selection, so the picked slot opens and
		// the one picked before closes.
		Adjust_Select(MyClub.Utility.GetNextExpRate(pBase, data));
		for(int i = 0; i < uiSelects.Length; ++i)
        {
			uiSelects[i].Adjust(data, idx);
        }
	}

	public void OnClickExpUp()
    {
		if (null == pBase || null == data)
			return;

		if (null != onClickExpUp)
        {
			onClickExpUp(pBase, data);
		}
    }

	private void OnConfirmTraining(PlayerBase pBase, int type, int stat, int detailStat)
    {
		if (null != onClickTraining)
        {
			onClickTraining(pBase, type, stat, detailStat);
		}
	}

	/// <summary>
	/// Returns true only when a player and an option are set, exp-up is allowed, and owned TP is at
	/// least the cost. Equal amounts pass.
	/// </summary>
	private bool IsAbleExpUp(int useTP)
    {
		if (null == pBase || null == data)
			return false;

		if (!pBase.myClubInfo.training.isAbleExpUp)
			return false;

		if (trainingPoint < useTP)
			return false;

		return true;
    }
}
