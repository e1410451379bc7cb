/*
 * Drives the player-detail panel where club skills are shown and leveled up with the club
 * skill-point balance. Apply, or NullSetting when there is no player, fills the skill cards, the
 * per-slot select rows and the SP summary. Each slot row reports toggles through
 * OnClickLevelUpSlot. That handler records the chosen slotIdx, updates the SP preview and enables
 * the level-up button. OnClickSkillLevelUp then reads that slotIdx and opens a confirmation box
 * that raises onClickSkillLevelUp. Apply must run first, because pBase and slotIdx are shared
 * across these calls and Apply resets slotIdx to -1.
 */
using System;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using Net;

public class PlayerDetailMentoringUI : UIBase
{
	[SerializeField]
	private PlayerDetailSkillSelectUI[]				uiSlots;
	[SerializeField]
	private SkillUI[]								uiSkill;
	[SerializeField]
	private SPUI									uiSP;

	[SerializeField]
	private Text								text_Desc;
	[SerializeField]
	private Button								button_LevelUp;
	[SerializeField]
	private GameObject							go_Disactive;
	[SerializeField]
	private Text								text_DisactiveDesc;

	/// <summary>
	/// Raised with the selected slot index only after the player presses OK in the confirmation
	/// box.
	/// </summary>
	public Action<int>							onClickSkillLevelUp;
	private PlayerBase							pBase;
	/// <summary>
	/// Slot last reported by a slot row; -1 after Apply until a row is toggled.
	/// </summary>
	private int									slotIdx;

	[Serializable]
	public class SkillUI
	{
		public Image							image_Bg;
		public Image							image_Icon;
		public Text								text_Name;
		public Text								text_Effect;
		public Text								text_Empty;
		public Text								text_Level;
		public GameObject						go_Skill;
		public GameObject						go_Empty;
		public GameObject						go_This;

		public void Apply(MyClub.Attribute attribute)
		{
			SetSkill(attribute);
		}

		public void SetSkill(MyClub.Attribute attribute)
		{
			// A null attribute, one without data, or an empty slot all show the empty placeholder
			// and skip the other setters, because they read attribute.data.
			if (attribute == null || attribute.data == null || attribute.isEmpty)
			{
				UIUtil.SetText(text_Empty, 930195);
				SetActiveEmpty(true);
				return;
			}
			SetActiveEmpty(false);
			SetPosType(attribute);

			SetLevel(attribute);
			SetEffect(attribute);
			SetName(attribute);
			SetIcon(attribute);
		}

		private void SetLevel(MyClub.Attribute attribute)
		{
			if (null != text_Level)
				UIUtil.SetText(text_Level, Manage.Utility.GetStringFormat(931150, attribute.level.ToString()));
		}

		private void SetEffect(MyClub.Attribute attribute)
		{
			if (null != text_Effect)
				UIUtil.SetText(text_Effect, Manage.Utility.GetString(attribute.data.descTID));
		}

		private void SetName(MyClub.Attribute attribute)
		{
			if (null != text_Name)
				UIUtil.SetText(text_Name, Manage.Utility.GetStringFormat(930666, attribute.level.ToString(), Manage.Utility.GetString(attribute.data.nameTID)));
		}

		private void SetIcon(MyClub.Attribute attribute)
		{
			if (null != image_Icon)
				UIUtil.SetImage(image_Icon, MyClub.Utility.GetMyClubAtlas(), attribute.data.icon);
		}

		/// <summary>
		/// Pitcher maps to Custom1, Batter to Custom0 and All to Custom2, the same mapping
		/// PlayerDetailSkillSelectUI uses for its select frame; other position types leave the tint
		/// unchanged.
		/// </summary>
		private void SetPosType(MyClub.Attribute attribute)
		{
			MyClubPlayerSkillListData.PosType posType = attribute.data.posType;
			switch (posType)
			{
			case MyClubPlayerSkillListData.PosType.Pitcher:
				if (null != image_Bg)
					ColorSetterUtil.SetColorSetter_Graphics(image_Bg, ColorSetter.State.Custom1);
				break;
			case MyClubPlayerSkillListData.PosType.Batter:
				if (null != image_Bg)
					ColorSetterUtil.SetColorSetter_Graphics(image_Bg, ColorSetter.State.Custom0);
				break;
			case MyClubPlayerSkillListData.PosType.All:
				if (null != image_Bg)
					ColorSetterUtil.SetColorSetter_Graphics(image_Bg, ColorSetter.State.Custom2);
				break;
			}
		}

		private void SetActiveEmpty(bool isEmpty)
		{
			UIUtil.SetActive(go_Skill, !isEmpty);
			UIUtil.SetActive(go_Empty, isEmpty);
		}

		public void SetActive(bool isActive)
		{
			UIUtil.SetActive(go_This, isActive);
		}
	}

	[Serializable]
	public class SPUI
	{
		public Unit.UnitStringUI			stringUIs;
		public GameObject					go_Mine;
		public GameObject					go_Other;
		public Text							text_OwnTP;
		public Text							text_UseTP;
		public Text							text_RemainTP;

		public void Init()
		{
			Unit.UnitStringUI.Set(stringUIs, 0, 930667);
			Unit.UnitStringUI.Set(stringUIs, 1, 930668);
			Unit.UnitStringUI.Set(stringUIs, 2, 930669);
			Unit.UnitStringUI.Set(stringUIs, 3, 930816);
		}

		/// <summary>
		/// Resets the preview to nothing spent, so remaining equals owned.
		/// </summary>
		public void Apply(long own, bool isMine)
		{
			UIUtil.SetText(text_OwnTP, Manage.Utility.GetMoneyText(own));
			UIUtil.SetText(text_UseTP, Manage.Utility.GetMoneyText(0));
			UIUtil.SetText(text_RemainTP, Manage.Utility.GetMoneyText(own));
			SetActiveMine(isMine);
		}

		/// <summary>
		/// A negative remainder shows a fixed string instead of an amount; for example, owning 100
		/// and selecting a cost of 150 gives remain -50.
		/// </summary>
		public void Refresh(long use, long remain)
		{
			UIUtil.SetText(text_UseTP, Manage.Utility.GetMoneyText(use));
			UIUtil.SetText(text_RemainTP, remain < 0 ? Manage.Utility.GetString(930670) : Manage.Utility.GetMoneyText(remain));
		}

		public void SetActiveMine(bool isMine)
		{
			UIUtil.SetActive(go_Mine, isMine);
			UIUtil.SetActive(go_Other, !isMine);
		}
	}
	#region Property
	/// <summary>
	/// Read from the user's wallet on every access, so each use sees the current balance.
	/// </summary>
	private long skillPoint
	{
		get { return Singleton<UserInfo>.Inst.GetMoney(MoneyType.MyClubSP); }
	}
	#endregion

	#region Interface UIBase
	public override void Init()
	{
		base.Init();
		UIUtil.SetText(text_DisactiveDesc, 920193);
		UIUtil.SetButtonName(button_LevelUp, 930239);

		// Every slot row reports its toggle changes back to this panel.
		for (int i = 0; i < uiSlots.Length; i++)
			uiSlots[i].onClickLevelUp = OnClickLevelUpSlot;
		if (null != uiSP)
			uiSP.Init();
	}

	public override void Clear()
	{
		for (int i = 0; i < uiSlots.Length; i++)
			uiSlots[i].Clear();
		base.Clear();
	}
	#endregion

	#region public
	public void Apply(PlayerBase pBase, bool isMine)
	{
		if (pBase == null)
		{
			this.pBase = null;
			NullSetting(isMine);
			return;
		}

		// With a player but no club info, the method returns before any field or widget changes,
		// so the previous display stays.
		if (pBase.myClubInfo == null)
			return;
		this.pBase = pBase;
		slotIdx = -1;

		if (null != go_Disactive)
			go_Disactive.SetActive(!pBase.myClubInfo.attribute.isAttribute);
		SetSkills();
		RefreshSP(isMine);
		SetButtonEnabled(false);
		SetDesc(isMine);
	}

	/// <summary>
	/// Also rebuilds the slot rows, because each row's cost and enabled state depend on the current
	/// balance.
	/// </summary>
	public void RefreshSP(bool isMine)
	{
		if (null != uiSP)
			uiSP.Apply(skillPoint, isMine);
		SetSlots(isMine);
	}
	#endregion

	#region private
	private void SetSkills()
	{
		for (int i = 0; i < uiSkill.Length; i++)
		{
			// Cards past attribute.maxCount are hidden; with maxCount 3 and five cards, indices 3
			// and 4 are hidden.
			if (pBase.myClubInfo.attribute.maxCount <= i)
				uiSkill[i].SetActive(false);
			else
			{
				uiSkill[i].SetActive(true);
				uiSkill[i].Apply(pBase.myClubInfo.attribute[i]);
			}
		}
	}

	private void SetSlots(bool isMine)
	{
		// When pBase is null, as during NullSetting, the rows keep the null state NullSetting
		// already applied.
		if (pBase != null)
		{
			int kindTID = pBase.cardKindTID;
			for (int i = 0; i < uiSlots.Length; i++)
			{				
				if (pBase.myClubInfo.attribute.maxCount <= i)
					uiSlots[i].SetActive(false);
				else
					uiSlots[i].Apply(kindTID, isMine, pBase.myClubInfo.attribute[i]);
			}
		}
	}

	private void SetButtonEnabled(bool isEnabled)
	{
		UIUtil.SetButtonEnabled(button_LevelUp, isEnabled);
		if (null != button_LevelUp)
			ColorSetterUtil.SetColorSetter_Graphics(button_LevelUp, (!isEnabled ? ColorSetter.State.Custom4 : ColorSetter.State.Custom5));
	}

	private void SetDesc(bool isMine)
	{
		UIUtil.SetText(text_Desc, !isMine ? 930817 : 930671);
	}

	private void NullSetting(bool isMine)
	{
		for (int i = 0; i < uiSkill.Length; i++)
			uiSkill[i].Apply(null);
		for (int i = 0; i < uiSlots.Length; i++)
			uiSlots[i].Apply(0, isMine, null);
		RefreshSP(isMine);
		SetDesc(isMine);
		SetButtonEnabled(false);
	}

	private void OnClickLevelUpSlot(int slotIdx, int needPoint)
	{
		this.slotIdx = slotIdx;

		// this.slotIdx was just assigned, so this is true exactly when needPoint is below 1. A row
		// sends 0 when its toggle turns off, so Adjust then plays the close animation.
		bool isOpen		= (this.slotIdx == slotIdx) && needPoint < 1;
		int use			= needPoint;
		long remain		= skillPoint - use;
		// The button enables only for a real slot, a cost other than zero, and a balance that
		// covers it; for example, 500 SP against a cost of 200 leaves 300 and enables it, while a
		// cost of 600 leaves -100 and disables it.
		bool isABled	= -1 < slotIdx && -1 < remain && use != 0;

		uiSlots[slotIdx].Adjust(slotIdx, isOpen);
		if (null != uiSP)
			uiSP.Refresh(needPoint, remain);
		SetButtonEnabled(isABled);
	}
	
	public void OnClickSkillLevelUp()
	{
		// Uses the slot from the last row toggle, so this expects OnClickLevelUpSlot to have run
		// after Apply.
		var attribute		= pBase.myClubInfo.attribute[slotIdx];
		if (attribute == null)
			return;
		if (!attribute.isVaild || attribute.isEmpty)
			return;

		// The cost is computed again here from the card kind and attribute, and the message
		// formats that cost, the skill name, its level, and the balance before and after.
		int needPoint		= MyClub.Utility.GetSkillLevelUpNeedPoint(pBase.cardKindTID, attribute);
		string msg			= Manage.Utility.GetStringFormat(930240, needPoint.ToString(), Manage.Utility.GetString(attribute.data.nameTID), attribute.level.ToString(),
													 Manage.Utility.GetMoneyText(skillPoint), Manage.Utility.GetMoneyText(skillPoint - needPoint));
		MessageBoxUI.Open(MsgType.OkCancel, (MsgID msgID) =>
			{
				// The lambda reads the slotIdx field when OK is pressed, not when the box opens.
				if (msgID == MsgID.Ok && null != onClickSkillLevelUp)
					onClickSkillLevelUp(slotIdx);
			}, msg, Manage.Utility.GetString(930239), Manage.Utility.GetString(930239));
	}
	#endregion
}
