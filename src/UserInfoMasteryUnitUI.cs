/*
 * Shows one mastery node inside a slot and handles presses on it. Apply stores the mastery, its
 * step and its lock state, and Refresh picks the button sprite and level labels from the mastery
 * state. A short press goes through OnClickUp to OnInteractAttribute, which confirms and sends a
 * level-up request. Holding for 0.4 s instead fires onActiveDescription, set by the owning screen,
 * to show the tooltip and turns on this node's canvas sorting override until release.
 */
using Manage;
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UserInfoMasteryUnitUI : UIBase
{
	[SerializeField]
	private GameObject group_Level;
	[SerializeField]
	private GameObject		display_LevelNum;
	[SerializeField]
	private GameObject		display_LevelMax;
	[SerializeField]
	private Text			text_LevelNum;
	[SerializeField]
	private Text			text_LevelMax;
	[SerializeField]
	private Sprite			sprite_Zero;
	[SerializeField]
	private Sprite			sprite_avaliableLevelup;
	[SerializeField]
	private Sprite			sprite_Learning;
	[SerializeField]
	private Sprite			sprite_Master;
	[SerializeField]
	private Button				button_Interaction;
	[SerializeField]
	private Text				text_title;
	[SerializeField]
	private RectTransform		pivot_Tooltip;

	[SerializeField]
	private EventTrigger eventTrigger;
	[SerializeField]
	private Canvas		canvas;

	public	Mastery.MasteryBase			masteryBase { get; private set; }

	// 진입 조건
	private int						step;

	/// <summary>
	/// Set by the owning screen; when it is null, long presses show no tooltip and the canvas
	/// sorting is left alone.
	/// </summary>
	public Action<bool, Mastery.MasteryBase, RectTransform>	onActiveDescription;

	private bool isLock;

	/// <summary>
	/// Sorting override starts off, so the node draws with its parent canvas until a tooltip opens.
	/// </summary>
	public void Start()
	{
		if (null != canvas)
		{
			canvas.overrideSorting = false;
		}
	}

	/// <summary>
	/// A null mastery is ignored and keeps the previous step, lock state and mastery.
	/// </summary>
	public void Apply(Mastery.MasteryBase masteryBase, int step, bool isLock)
	{
		if (null == masteryBase)
		{
			return;
		}
		this.step			= step;
		this.isLock			= isLock;
		
		this.masteryBase	= masteryBase;
		Refresh(isLock);
	}


	public void Enable(bool isEnabled)
	{
		SetActive(isEnabled);
	}

	public void Refresh(bool isLock)
	{
		if (null == masteryBase)
		{
			return;
		}

		UIUtil.SetText(text_title,				Utility.GetStringFormat(929303, masteryBase.title));

		if (null != text_title)
		{
			ColorSetterUtil.SetColorSetter(text_title, (masteryBase.state == Mastery.MasteryBase.State.NonPossibleLearning) ? ColorSetter.State.Disabled : ColorSetter.State.Normal);
		}

		// A missing button image stops here, before the level labels are updated.
		if (null == button_Interaction.image)
		{
			return;
		}

		// The sprites do not follow the state names: Zero shows the learning sprite, Learning
		// shows the level-up sprite, and NonPossibleLearning shows the zero sprite.
		switch (masteryBase.state)
		{
			case Mastery.MasteryBase.State.Zero:				UIUtil.SetImage(button_Interaction.image, sprite_Learning);				break;
			case Mastery.MasteryBase.State.Learning:			UIUtil.SetImage(button_Interaction.image, sprite_avaliableLevelup);		break;
			case Mastery.MasteryBase.State.Master:				UIUtil.SetImage(button_Interaction.image, sprite_Master);				break;
			case Mastery.MasteryBase.State.NonPossibleLearning:	UIUtil.SetImage(button_Interaction.image, sprite_Zero);					break;
		}

		UIUtil.SetText			(text_LevelNum,				masteryBase.levelString);
		UIUtil.SetText			(text_LevelMax,				masteryBase.nextLevelString);
		// The level number shows only while Learning, the max label shows only at Master, and the
		// whole level group is hidden at Zero.
		UIUtil.SetActive		(display_LevelNum,			masteryBase.state == Mastery.MasteryBase.State.Learning);
		UIUtil.SetActive		(display_LevelMax,			masteryBase.state == Mastery.MasteryBase.State.Master);
		UIUtil.SetActive( group_Level, !(masteryBase.state == Mastery.MasteryBase.State.Zero));
	}

	/// <summary>
	/// Cancels any pending tooltip call so repeated presses don't stack. It then shows the
	/// long-press indicator over this node's scaled rect and schedules the tooltip after 0.3 + 0.1
	/// = 0.4 s.
	/// </summary>
	public void OnClickDown()
	{
		CancelInvoke("ActvieDescription");

		Vector3 scale = GameObjectUtil.GetParentsScale(rectTransform);
		float width = rectTransform.rect.width * scale.x;
		float height = rectTransform.rect.height * scale.y;

		float pressTime = 0.3f;
		float progressTime = 0.1f;

		LongTouchUI.Active(transform.position, width, height, pressTime, progressTime, false);

		Invoke("ActvieDescription", pressTime + progressTime);
	}

	/// <summary>
	/// Release cancels the pending tooltip, tries the tap action, then hides the tooltip. If the
	/// tooltip was already open, the tap action returns early because the screen's description flag
	/// is still set.
	/// </summary>
	public void OnClickUp()
	{
		LongTouchUI.Inactive();

		CancelInvoke("ActvieDescription");

		OnInteractAttribute();

		InactiveDescrption();
	}

	// UI Event
	public void OnInteractAttribute()
	{
		if (null == masteryBase || null == masteryBase.skillData)
		{
			return;
		}

		if (UserInfoBoxUI.inst.MasteryUI.isEnabledDescription == true)
		{
			return;
		}

		// Locked nodes past the first step only show a message with the previous step number; for
		// example, step 3 reports 2.
		if (this.isLock == true && this.step > 1)
		{
			MessageBoxUI.Open(MsgType.Ok, Utility.GetStringFormat(929308, step - 1));
			return;
		}

		User.MasteryManager mgr = Singleton<UserInfo>.Inst.masteryMgr;
		switch (masteryBase.state)
		{
			// Zero and Learning confirm first and send the request only if TryLevelUp accepts.
			// Master and NonPossibleLearning send the request directly, with no local check.
			case Mastery.MasteryBase.State.Zero:
				MessageBoxUI.Open(MsgType.OkCancel,
					(id) =>
					{
						if (id == MsgID.Ok)
						{
							if (mgr.TryLevelUp(masteryBase) == true)
							{
								Singleton<DataGlobalProtocol>.Inst.OnSend_R_ACCOUNT_MASTERY_LEVELUP(0, masteryBase.listData.TID, masteryBase.skillData.level);
							}
						}
					},
					Utility.GetStringFormat(929296, masteryBase.title, masteryBase.nextLevelRequiredPoint));
				break;
			case Mastery.MasteryBase.State.Learning:
				MessageBoxUI.Open(MsgType.OkCancel,
					(id) =>
					{
						if (id == MsgID.Ok)
						{
							if (mgr.TryLevelUp(masteryBase) == true)
							{
								Singleton<DataGlobalProtocol>.Inst.OnSend_R_ACCOUNT_MASTERY_LEVELUP(0, masteryBase.listData.TID, masteryBase.skillData.level);
							}
						}
					},
					Utility.GetStringFormat(929297, masteryBase.title, masteryBase.levelString, masteryBase.nextLevelString, masteryBase.nextLevelRequiredPoint));
				break;
			case Mastery.MasteryBase.State.Master:
				Singleton<DataGlobalProtocol>.Inst.OnSend_R_ACCOUNT_MASTERY_LEVELUP(0, masteryBase.listData.TID, masteryBase.skillData.level);
				break;
			case Mastery.MasteryBase.State.NonPossibleLearning:
				Singleton<DataGlobalProtocol>.Inst.OnSend_R_ACCOUNT_MASTERY_LEVELUP(0, masteryBase.listData.TID, masteryBase.skillData.level);
				break;
		}
	}

	/// <summary>
	/// Hides the press indicator, then turns on the canvas sorting override so this node sorts on
	/// its own while its tooltip is open.
	/// </summary>
	private void ActvieDescription()
	{
		if (null != onActiveDescription)
		{
			LongTouchUI.Inactive();
			onActiveDescription(true, masteryBase, pivot_Tooltip);

			if (null != canvas)
			{
				canvas.overrideSorting = true;
			}
		}
	}
	private void InactiveDescrption()
	{
		if (null != onActiveDescription)
		{
			onActiveDescription(false, masteryBase, pivot_Tooltip);

			if (null != canvas)
			{
				canvas.overrideSorting = false;
			}
		}
	}
}
