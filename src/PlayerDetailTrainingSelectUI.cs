/*
 * Shows one selectable exp-up option slot: its grade image, its percentage, its TP cost, and a
 * block overlay when the player cannot gain exp. Toggles are reported to the owner through
 * onClickSelect. Apply binds an option and its index; it hides the slot when the option is null
 * and uses a player-independent layout when the player is null. The owner calls Adjust on every
 * slot after any selection, so the chosen slot plays its open animation and gets highlighted while
 * the slot selected before closes. Images and colors are picked by the option's grade.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerDetailTrainingSelectUI : UIBase
{
	[SerializeField] 
	private Toggle toggle								= null;
	[SerializeField]
	private RectMask2D rectMask_Grade					= null;
	[SerializeField]
	private Image image_Grade							= null;
	[SerializeField]
	private Image image_Select							= null;
	[SerializeField]
	private Text text_Percent							= null;
	[SerializeField]
	private Text text_Title_Exp							= null;
	[SerializeField]
	private Text text_TP								= null;
	[SerializeField]
	private Image image_Block							= null;
	[SerializeField] 
	private Animation anim_Slot							= null;

	/// <summary>
	/// Option and slot index from the last Apply. Adjust and OnClickSelect both read them, so Apply
	/// must run first.
	/// </summary>
	private MyClubEXPIncreaseData data					= null;
	private int idx;

	public System.Action<MyClubEXPIncreaseData, int> onClickSelect;

	/// <summary>
	/// Clear and Reset both return the slot animation to its default clip.
	/// </summary>
	public override void Clear()
	{
		if (null != anim_Slot)
		{
			anim_Slot.Rewind();
			anim_Slot.Play("Eff_TrainingSlot_default");
		}

		base.Clear();
	}

	public void Reset()
    {
		if(null != toggle)
			toggle.isOn = false;

		if (null != anim_Slot)
		{
			anim_Slot.Rewind();
			anim_Slot.Play("Eff_TrainingSlot_default");
		}
	}

	public void Apply(PlayerBase pBase, MyClubEXPIncreaseData data, int idx)
    {
		// A null option hides the slot and keeps the previous data and idx.
		if (null == data) 
		{
			SetActive(false);
			return;
		}

		// data and idx are stored before the null-player check, so a slot shown through
		// NullSetting still reports its option when toggled.
		this.data = data;
		this.idx = idx;
		if(null == pBase)
        {
			NullSetting();
			return;
        }

		SetActive(true);
		// Reset turns the toggle off and replays the default animation before the visuals are
		// refreshed.
		Reset();
		SetImageGrade();
        SetPercent();
		SetUseTP(pBase);
		SetColor();
		SetEnabled(pBase);
		UIUtil.SetText(text_Title_Exp, 920185);
    }

	public void Adjust(MyClubEXPIncreaseData data, int idx)
	{
		// A slot counts as selected when the incoming option has the same tID as its own. A null
		// option, sent when a toggle turns off, deselects every slot. For example, picking the
		// option at index 1 opens slot 1 while the other slots take the else branch.
		var select		= null != data && this.data.tID == data.tID;
		if(select)
        {
			if (null != anim_Slot)
			{
				anim_Slot.Rewind();
				anim_Slot.Play("Eff_TrainingSlot_Open");
			}

			if((bool)text_Percent)
				ColorSetterUtil.SetColorSetter_Graphics(text_Percent, ColorSetter.State.Custom3);
		}
		else
        {

			if (null != anim_Slot &&
				this.idx == idx)																	// 선택이 된 idx일때만 닫기를 해준다.
			{
				anim_Slot.Rewind();
				anim_Slot.Play("Eff_TrainingSlot_Close");
			}

			// Re-enabling the mask and restoring the grade color undo the selected look.
			if (null != rectMask_Grade)
				rectMask_Grade.enabled = true;
			SetColor();
		}
	}

	private void SetPercent()
    {
		UIUtil.SetActive(text_Percent, true);
		UIUtil.SetText(text_Percent, Manage.Utility.GetStringFormat(930658, data.value));
	}

	private void SetUseTP(PlayerBase pBase)
    {
		// The cost comes from MyClub.Utility.GetUseTP for this player and option, is formatted as
		// money, and is inserted into the label text.
		UIUtil.SetText(text_TP, Manage.Utility.GetStringFormat(930473, Manage.Utility.GetMoneyText(MyClub.Utility.GetUseTP(pBase, data))));
    }

	/// <summary>
	/// A grade other than Base, Middle or High leaves the image unchanged; SetColor behaves the
	/// same way.
	/// </summary>
	private void SetImageGrade()
    {
		switch(data.grade)
        {
			case MyClubEXPIncreaseData.Grade.Base:
            {
				UIUtil.SetImage(image_Grade, MyClub.Utility.GetMyClubAtlas(), "MC_BTN_003");
            } break;

			case MyClubEXPIncreaseData.Grade.Middle:
            {
				UIUtil.SetImage(image_Grade, MyClub.Utility.GetMyClubAtlas(), "MC_BTN_004");
			} break;

			case MyClubEXPIncreaseData.Grade.High:
            {
				UIUtil.SetImage(image_Grade, MyClub.Utility.GetMyClubAtlas(), "MC_BTN_005");
			} break;
        }
    }

	private void SetColor()
    {
		switch (data.grade)
		{
			case MyClubEXPIncreaseData.Grade.Base:
			{
				if(null != text_Percent)
					ColorSetterUtil.SetColorSetter_Graphics(text_Percent, ColorSetter.State.Custom0);

				if (null != image_Select)
					ColorSetterUtil.SetColorSetter_Graphics(image_Select, ColorSetter.State.Custom0);
			}
			break;

			case MyClubEXPIncreaseData.Grade.Middle:
			{
				if (null != text_Percent)
					ColorSetterUtil.SetColorSetter_Graphics(text_Percent, ColorSetter.State.Custom1);

				if (null != image_Select)
					ColorSetterUtil.SetColorSetter_Graphics(image_Select, ColorSetter.State.Custom1);
			}
			break;

			case MyClubEXPIncreaseData.Grade.High:
			{
				if (null != text_Percent)
					ColorSetterUtil.SetColorSetter_Graphics(text_Percent, ColorSetter.State.Custom2);

				if (null != image_Select)
					ColorSetterUtil.SetColorSetter_Graphics(image_Select, ColorSetter.State.Custom2);
			}
			break;
		}
	}

	/// <summary>
	/// The toggle and the block overlay follow isAbleExpUp. With no player the slot is locked and
	/// the overlay is shown.
	/// </summary>
	private void SetEnabled(PlayerBase pBase)
	{
		if(null == pBase)
        {
			if (null != toggle)
				toggle.interactable = false;

			UIUtil.SetActive(image_Block, true);
			return;
        }
		if (null != toggle)
			toggle.interactable = pBase.myClubInfo.training.isAbleExpUp;
		UIUtil.SetActive(image_Block, !pBase.myClubInfo.training.isAbleExpUp);
	}

	/// <summary>
	/// Used when no player is known: the grade, color and percentage still show, but the cost text
	/// is replaced and the slot is locked.
	/// </summary>
	private void NullSetting()
    {
		SetImageGrade();
		SetColor();
		SetEnabled(null);
		SetPercent();
		UIUtil.SetText(text_TP, 930695);
		UIUtil.SetText(text_Title_Exp, 920185);
	}

	public void OnClickSelect(bool isOn)
    {
        if (null != onClickSelect)
        {
			// Turning the toggle off reports null instead of the option. The owner stores that
			// null as its selection and passes it to Adjust, which deselects all slots.
			onClickSelect(isOn ? data : null, idx);
		}
    }
}
