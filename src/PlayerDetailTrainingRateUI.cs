/*
 * Shows a player's training progress panel: a state label, training counts, an experience
 * percentage with a current slider and a preview slider, and a Training or Upgrade button chosen
 * by the training state. Apply fills the panel from a PlayerBase whose myClubInfo is set, and
 * falls back to a neutral layout otherwise. Adjust_ExpUp refreshes the panel the same way after an
 * experience gain and also replays the gain animation. The stored player is passed back through
 * onClickTraining, or through onClickUpgrade once the upgrade box returns a type, so Apply must
 * run before either button is clicked.
 */
using UnityEngine;
using UnityEngine.UI;
using Unit;

public class PlayerDetailTrainingRateUI : UIBase
{
	[SerializeField] 
	private Unit.UnitStringUI stringUIs;
	[SerializeField] 
	private Text text_State						= null;
	[SerializeField]
	private Text text_TrainingCount				= null;
	[SerializeField]
	private Text text_Exp						= null;
	[SerializeField]
	private Text text_CurTrainingCount			= null;
	[SerializeField]
	private Slider slider_Exp					= null;
	[SerializeField]
	private Slider slider_NextExp				= null;
	[SerializeField]
	private Button button_Training				= null;
	[SerializeField]
	private Button button_Upgrade				= null;
	[SerializeField] 
	private Animation anim_ExpUp				= null;

	/// <summary>
	/// Player last accepted by Apply. The click handlers pass it to the callbacks, and it keeps its
	/// earlier value when Apply falls back to NullSetting.
	/// </summary>
	private PlayerBase pBase					= null;

	public System.Action<PlayerBase> onClickTraining;
	public System.Action<PlayerBase, int> onClickUpgrade;

	public override void Init()
	{
		base.Init();

		SetStaticUIs();
	}

	public override void Clear()
	{
		base.Clear();
	}

	private void SetStaticUIs()
    {
		// Fills the two fixed labels in stringUIs by slot index 0 and 1. This runs once, from
		// Init.
		UnitStringUI.Set(stringUIs, 0, 930176);
		UnitStringUI.Set(stringUIs, 1, 930657);
	}

	/// <summary>
	/// Disables both buttons without hiding them; SetState decides later which one is visible.
	/// </summary>
	public void Reset()
	{
        UIUtil.SetSlider(slider_Exp, 0);
        UIUtil.SetSlider(slider_NextExp, 0);
		UIUtil.SetButtonEnabled(button_Training, false);
		UIUtil.SetButtonEnabled(button_Upgrade, false);
	}

	public void Apply(PlayerBase pBase)
    {
		// Both checks are needed because SetState and SetExp read pBase.myClubInfo.training
		// directly.
		if(null != pBase &&
			null != pBase.myClubInfo)
        {
			this.pBase = pBase;
			SetActive(true);
			SetState(pBase);
			SetExp(pBase);
			// The preview slider starts empty, and the owner raises it through SetNextExp once an
			// exp-up option is picked.
			SetNextExp(0f);
		}
        else
        {
			NullSetting();
        }
    }

	public void Adjust_ExpUp(PlayerBase pBase)
	{
		// This method has no null check, so the caller must pass a player whose myClubInfo is set.
		SetActive(true);
		SetState(pBase);
		SetExp(pBase);
		SetNextExp(0f);
		// The gain animation plays only while the percentage is below 100, so a full bar gets no
		// effect. Rewind before Play restarts the animation even if it is still running.
		if(null != anim_ExpUp &&
			100 > pBase.myClubInfo.training.expPercnet)
		{
			anim_ExpUp.Rewind();
			anim_ExpUp.Play();
		}
	}

    public void SetNextExp(float rate)
    {
        UIUtil.SetSlider(slider_NextExp, rate);
    }

	private void SetState(PlayerBase pBase)
    {
		// Both buttons are hidden first so that only the one the current state turns on is
		// visible. In the None and ExpUp states neither button shows.
		UIUtil.SetActive(button_Training, false);
		UIUtil.SetActive(button_Upgrade, false);
		switch (pBase.myClubInfo.training.state)
        {
			case MyClub.Training.State.None:
			case MyClub.Training.State.ExpUp:
			{
				UIUtil.SetText(text_State, 930654);
				UIUtil.SetText(text_TrainingCount, Manage.Utility.GetStringFormat(930656, pBase.myClubInfo.training.count, pBase.myClubInfo.training.maxCount));
                // When exp-up is allowed, the current count is shown at font size 40. Otherwise a
                // fixed message replaces it at size 36, which is the size the other states use.
                if (pBase.myClubInfo.training.isAbleExpUp)
                {
					if((bool)text_CurTrainingCount)
						text_CurTrainingCount.fontSize = 40;

					UIUtil.SetText(text_CurTrainingCount, Manage.Utility.GetStringFormat(930655, pBase.myClubInfo.training.count));
				}
                else
                {
					if((bool)text_CurTrainingCount)
						text_CurTrainingCount.fontSize = 36;

					UIUtil.SetText(text_CurTrainingCount, Manage.Utility.GetString(930744));
				}
			} break;

			case MyClub.Training.State.Training:
			{
				UIUtil.SetText(text_State, 930654);
				if((bool)text_CurTrainingCount)
					text_CurTrainingCount.fontSize = 36;

				UIUtil.SetText(text_CurTrainingCount, Manage.Utility.GetStringFormat(930662, pBase.myClubInfo.training.count));
				UIUtil.SetText(text_TrainingCount, Manage.Utility.GetStringFormat(930656, pBase.myClubInfo.training.count, pBase.myClubInfo.training.maxCount));

				UIUtil.SetActive(button_Training, true);
				UIUtil.SetButtonEnabled(button_Training, true);
			} break;
			// The upgrade state replaces both count texts with fixed messages and shows only the
			// upgrade button.
			case MyClub.Training.State.Upgarade:
			{
				UIUtil.SetText(text_State, 930200);
				if((bool)text_CurTrainingCount)
					text_CurTrainingCount.fontSize = 36;

				UIUtil.SetText(text_CurTrainingCount, Manage.Utility.GetString(930663));
				UIUtil.SetText(text_TrainingCount, Manage.Utility.GetString(930664));
				UIUtil.SetActive(button_Upgrade, true);
					UIUtil.SetButtonEnabled(button_Upgrade, true);
			} break;
        }
    }

	private void SetExp(PlayerBase pBase)
    {
		// expPercnet fills the text as "{value}%" (45 gives "45%"), while the slider takes the
		// separate expRate field.
		UIUtil.SetText(text_Exp, string.Format("{0}%", pBase.myClubInfo.training.expPercnet));
		UIUtil.SetSlider(slider_Exp, pBase.myClubInfo.training.expRate);
    }

	/// <summary>
	/// Default look when there is no usable player: zero exp, a zero count, both sliders empty and
	/// both buttons hidden.
	/// </summary>
	private void NullSetting()
    {
		UIUtil.SetText(text_State, 930654);
		UIUtil.SetText(text_Exp, string.Format("{0}%", 0));
		UIUtil.SetText(text_CurTrainingCount, Manage.Utility.GetStringFormat(930655, 0));
		UIUtil.SetText(text_TrainingCount, 930695);
		UIUtil.SetSlider(slider_Exp, 0f);
		UIUtil.SetSlider(slider_NextExp, 0f);
		UIUtil.SetActive(button_Training, false);
		UIUtil.SetActive(button_Upgrade, false);
	}

    public void OnClickTraining()
    {
        if (null != onClickTraining)
        {
			onClickTraining(pBase);
		}
    }

	public void OnClickUpgrade()
    {
		// The upgrade callback fires only after PlayerDetailUpgradeBoxUI reports a type. The
		// lambda reads the pBase field when it runs, so it uses whichever player is current at
		// that moment.
		PlayerDetailUpgradeBoxUI.Open(pBase, (type) =>
        {
            if (null != onClickUpgrade)
            {
				onClickUpgrade(pBase, type);
			}
		});
	}
}
