/*
 * Displays one skill slot as a toggle row in the mentoring panel, showing the skill, its level-up
 * cost and success percentage, with open and close animations. Apply computes the cost, whether
 * leveling is possible and whether the skill is at max level, then sets interactivity, texts and
 * images from those values. A null attribute switches the row to a blocked empty state instead.
 * Toggling reports the slot index and cost, or 0 when turned off, through onClickLevelUp. The
 * parent answers by calling Adjust to animate the row.
 */
using System;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public class PlayerDetailSkillSelectUI : UIBase
{
	[SerializeField]
	private Toggle						toggle;
	[SerializeField]
	private RectMask2D					rectMask;
	[SerializeField]
	private Text						text_Name;
	[SerializeField]
	private Text						text_SP;
	[SerializeField]
	private Text						text_Title_Percent;
	[SerializeField]
	private Text						text_Percent;
	[SerializeField]
	private Text						text_Unabled;
	[SerializeField]
	private Image						image_Bg;
	[SerializeField]
	private Image						image_Select;
	[SerializeField]
	private Image						image_Block;

	[SerializeField]
	private Animation					anim_Slot;
	/// <summary>
	/// Copied from the attribute in Apply and sent back with each toggle.
	/// </summary>
	private int							slotIdx;
	/// <summary>
	/// Cost cached in Apply so OnClickSelect can report it without recomputing.
	/// </summary>
	private int							needPoint;
	private MyClub.Attribute			attribute;
	public Action<int, int>				onClickLevelUp;
	
	#region Interface UIBase
	public override void Init()
	{
		base.Init();
	}

	public override void Clear()
	{
		if (null != anim_Slot)
		{
			anim_Slot.Rewind();
			anim_Slot.Play("Eff_TrainingSlot_default");
		}
		base.Clear();
	}
	#endregion

	#region public
	/// <summary>
	/// Turns the toggle off and returns the slot animation to its default clip.
	/// </summary>
	public void Reset()
	{
		if (null != toggle)
			toggle.isOn = false;
		if (null != anim_Slot)
		{
			anim_Slot.Rewind();
			anim_Slot.Play("Eff_TrainingSlot_default");
		}
	}

	public void Apply(int cardKindTID, bool isMine, MyClub.Attribute attribute)
	{
		if (attribute == null)
		{
			NullSetting();
			return;
		}
		this.attribute		= attribute;

		slotIdx				= attribute.slotIdx;
		// Runs before the new cost and states are computed, so an earlier selection never carries
		// over to new data.
		Reset();
		needPoint			= MyClub.Utility.GetSkillLevelUpNeedPoint(cardKindTID, attribute);
		bool abled			= MyClub.Utility.IsAbleSkillLevelUp(needPoint);
		bool maxlevel		= MyClub.Utility.IsMaxLevel(attribute.tID);
		bool empty			= attribute.isEmpty;

		SetEnabled(isMine, abled, maxlevel, empty);
		SetPerent(cardKindTID, attribute, maxlevel);
		SetDesc(cardKindTID, attribute, needPoint, maxlevel);
		SetImage(attribute);
		UIUtil.SetText(text_Title_Percent, !empty && !maxlevel ? Manage.Utility.GetString(931149) : string.Empty);
	}

	/// <summary>
	/// Rewinds every time. The close clip takes priority, and the open clip plays only when the
	/// index matches this row, so other rows are just rewound.
	/// </summary>
	public void Adjust(int slotIdx, bool isClose)
	{
		bool isOpen = (this.slotIdx == slotIdx);

		if (null != rectMask)
			rectMask.enabled = true;

		if (null != anim_Slot)
		{
			anim_Slot.Rewind();
			if (isClose) // 閉じる時は、何も選択してない時
				anim_Slot.Play("Eff_TrainingSlot_Close");
			else if (isOpen)
				anim_Slot.Play("Eff_TrainingSlot_Open");
		}
	}
	#endregion

	#region private
	/// <summary>
	/// Empty slots get the Custom4 frame and a fixed background sprite. Filled slots pick their
	/// sprite and frame color by position type. Data-less attributes keep their previous images.
	/// </summary>
	private void SetImage(MyClub.Attribute attribute)
	{
		if (attribute.isEmpty)
		{
			if (null != image_Select)
				ColorSetterUtil.SetColorSetter_Graphics(image_Select, ColorSetter.State.Custom4);
			UIUtil.SetImage(image_Bg, MyClub.Utility.GetMyClubAtlas(), "MC_BTN_007");
			return;
		}

		if (attribute.data == null)
			return;

		MyClubPlayerSkillListData.PosType posType = attribute.data.posType;
		switch (posType)
		{
		case MyClubPlayerSkillListData.PosType.Pitcher:
			if (null != image_Select)
				ColorSetterUtil.SetColorSetter_Graphics(image_Select, ColorSetter.State.Custom1);
			UIUtil.SetImage(image_Bg, MyClub.Utility.GetMyClubAtlas(), "MC_BTN_004");
			break;
		case MyClubPlayerSkillListData.PosType.Batter:
			if (null != image_Select)
				ColorSetterUtil.SetColorSetter_Graphics(image_Select, ColorSetter.State.Custom0);
			UIUtil.SetImage(image_Bg, MyClub.Utility.GetMyClubAtlas(), "MC_BTN_005");
			break;
		case MyClubPlayerSkillListData.PosType.All:
			if (null != image_Select)
				ColorSetterUtil.SetColorSetter_Graphics(image_Select, ColorSetter.State.Custom2);
			UIUtil.SetImage(image_Bg, MyClub.Utility.GetMyClubAtlas(), "MC_BTN_006");
			break;
		}
	}

	private void SetPerent(int cardKindTID, MyClub.Attribute attribute, bool isMaxLevel)
	{
		// Empty and max-level slots hide the percentage.
		if (attribute.isEmpty || isMaxLevel)
		{
			UIUtil.SetActive(text_Percent, false);
			return;
		}
		UIUtil.SetActive(text_Percent, true);
		int per	= MyClub.Utility.GetSkillLevelUpProb(cardKindTID, attribute);
		UIUtil.SetText(text_Percent, string.Format("{0}%", per.ToString()));	
		if (null != text_Percent)
		{

			// 100 maps to Custom2, 41–98 to Custom0 and 1–39 to Custom1; any other value leaves
			// the text color unchanged.
			if (per == 100)
				ColorSetterUtil.SetColorSetter_Graphics(text_Percent, ColorSetter.State.Custom2);
			if (40 < per && per < 99)
			{
				ColorSetterUtil.SetColorSetter_Graphics(text_Percent, ColorSetter.State.Custom0);
			}
			if (0 < per && per < 40)
			{
				ColorSetterUtil.SetColorSetter_Graphics(text_Percent, ColorSetter.State.Custom1);
			}
			
		}
	}

	private void SetDesc(int cardKindTID, MyClub.Attribute attribute, int needPoint, bool isMaxLevel)
	{
		// Starts from the message-only layout and switches to name and cost only for a skill that
		// can still level up.
		if (null != rectMask)
			rectMask.enabled = true;
		UIUtil.SetActive(text_Unabled, true);
		UIUtil.SetActive(text_Name, false);
		UIUtil.SetActive(text_SP, false);

		if (attribute.isEmpty)
			UIUtil.SetText(text_Unabled, 930195);
		else if (isMaxLevel)
		{
			// Only the max-level case turns the mask off, and Adjust and NullSetting turn it back
			// on.
			if (null != rectMask)
				rectMask.enabled = false;
			UIUtil.SetText(text_Unabled, 930307);
		}			
		else
		{
			UIUtil.SetActive(text_Unabled, false);
			UIUtil.SetActive(text_Name, true);
			UIUtil.SetActive(text_SP, true);
			UIUtil.SetText(text_Name, Manage.Utility.GetStringFormat(930666, attribute.level.ToString(), Manage.Utility.GetString(attribute.data.nameTID)));
			UIUtil.SetText(text_SP, Manage.Utility.GetStringFormat(930675, needPoint));
		}
	}

	private void SetEnabled(bool isMine, bool isAble, bool isMaxLevel, bool isEmpty)
	{
		// 自分は、スキルポイントのみ変更
		if (isMine)
		{
			// The owner's toggle is enabled for any filled slot below max level, and the block
			// image covers it otherwise.
			bool isEnabled = !isMaxLevel && !isEmpty;
			UIUtil.SetToggleEnabled(toggle, isEnabled);
			UIUtil.SetActive(image_Block, !isEnabled);
		}
		// 他人は、すべて変更不可
		else
		{
			UIUtil.SetToggleEnabled(toggle, false);
			UIUtil.SetActive(image_Block, true);
		}
	}

	private void NullSetting()
	{
		if (null != image_Select)
			ColorSetterUtil.SetColorSetter_Graphics(image_Select, ColorSetter.State.Custom4);
		if (null != rectMask)
			rectMask.enabled = true;
		UIUtil.SetImage(image_Bg, MyClub.Utility.GetMyClubAtlas(), "MC_BTN_007");
		UIUtil.SetActive(text_Percent, false);
		UIUtil.SetActive(text_Unabled, true);
		UIUtil.SetActive(text_Name, false);
		UIUtil.SetActive(text_SP, false);
		UIUtil.SetText(text_Unabled, 930195);
		UIUtil.SetText(text_Title_Percent, string.Empty);
		if (null != toggle)
		{
			toggle.isOn = false;
			// The toggle is made non-interactive directly here, unlike SetEnabled, which goes
			// through UIUtil.
			toggle.interactable = false;
		}
		if (null != anim_Slot)
		{
			anim_Slot.Rewind();
			anim_Slot.Play("Eff_TrainingSlot_default");
		}
		UIUtil.SetActive(image_Block, true);
	}
	#endregion

	#region Event
	public void OnClickSelect(bool isOn)
	{
		if (null != onClickLevelUp)
			onClickLevelUp(slotIdx, !isOn ? 0 : needPoint);
	}
	#endregion
}
