/*
 * Drives a popup that switches between a mail panel and an inventory panel over one shared
 * SetInfo. Open resets the shared state and requests the first batch of mail; Active shows the
 * popup, and Apply binds the SetInfo so the tab buttons and panels follow curMainTab. Tab clicks
 * change curMainTab and re-run ApplyTab. Closing runs onClose, refreshes other UI groups and hides
 * the popup. Item use from the inventory panel becomes a server request here.
 */
using UnityEngine;
using UnityEngine.UI;
using Unit;
using Gong.UI;

public class MailInvenBoxUI : UIBase {

	[SerializeField] private UnitStringUI unit_String = null;
	[SerializeField] private PopupFrameUI frameUI = null;
	[SerializeField] private Button[] button_Tabs = null;
	[SerializeField] private MailBoxUI mailBoxUI = null;
	[SerializeField] private InvenBoxUI invenBoxUI = null;

	private MailInvenBox.SetInfo setInfo = null;

	/// <summary>
	/// Returns the existing popup's SetInfo, so state carries over between openings. When the popup
	/// doesn't exist or has no SetInfo bound, a fresh instance is returned that nothing else holds.
	/// </summary>
	public static MailInvenBox.SetInfo GetSetInfo() {
		MailInvenBoxUI mailInvenBoxUI = MainUI.GetUI<MailInvenBoxUI>(UI.MailInvenBoxUI);
		if (null != mailInvenBoxUI) {
			MailInvenBox.SetInfo s_setInfo = mailInvenBoxUI.setInfo;
			return s_setInfo == null ? new MailInvenBox.SetInfo() : s_setInfo;
		}
		return new MailInvenBox.SetInfo();
	}

	public static void Open() {
		MailInvenBox.SetInfo setInfo = GetSetInfo();
		if (setInfo != null) {
			setInfo.Reset();
		}

		// GetSetInfo always returns an instance, so setInfo is not null here. After Reset the list
		// is empty, so lastMailIndex is 1 and the request asks for 10 mails starting at index 1.
		Singleton<DataGlobalProtocol>.Inst.OnSend_R_MAILITEM_LIST(setInfo.lastMailIndex, setInfo.reqMailCount);
	}

	public static MailInvenBoxUI Active(MailInvenBox.SetInfo setInfo) {
		// A null SetInfo returns null without activating the popup.
		if (setInfo == null) {
			return null;
		}

		MailInvenBoxUI mailInvenBoxUI = MainUI.ActiveUI<MailInvenBoxUI>(UI.MailInvenBoxUI, new UIResc("Common", "Mail/MailInvenBoxUI"), 950, true);
		if (null != mailInvenBoxUI) {
			mailInvenBoxUI.Apply(setInfo);
		}
		return mailInvenBoxUI;
	}

	public static void Close() {
		MailInvenBoxUI mailInvenBoxUI = MainUI.GetUI<MailInvenBoxUI>(UI.MailInvenBoxUI);
		if (null != mailInvenBoxUI) {
			mailInvenBoxUI.ClosePopup();
		}
	}

	public static void RefreshBox() {
		MailInvenBoxUI mailInvenBoxUI = MainUI.GetUI<MailInvenBoxUI>(UI.MailInvenBoxUI);
		if (null != mailInvenBoxUI) {
			mailInvenBoxUI.Refresh();
		}
	}

	public override void Init() {
		base.Init();

		this.InitString();

		if (null != frameUI) {
			frameUI.Init();
		}

		if (null != mailBoxUI) {
			mailBoxUI.Init();
		}

		if (null != invenBoxUI) {
			invenBoxUI.Init();
			// Item use from the inventory panel goes through OnUseItem below, which sends the
			// server request.
			invenBoxUI.onUseItem = this.OnUseItem;
		}
	}

	public override bool Shuts() {
		this.ClosePopup();
		return true;
	}

	public void Apply(MailInvenBox.SetInfo setInfo) {
		this.setInfo = setInfo;
		if (setInfo == null) {
			return;
		}

		this.AdjustMainTab(setInfo.curMainTab);
		this.ApplyTab();
		this.ApplyFrame();
	}

	/// <summary>
	/// Refreshes only the panel of the current tab. It reads setInfo without a check, so Apply must
	/// have bound a non-null SetInfo first.
	/// </summary>
	public void Refresh() {
		switch (setInfo.curMainTab) {
		case MailInvenBox.MainTab.Mail:
			if (null != mailBoxUI) {
				mailBoxUI.Refresh();
			}
			break;
		case MailInvenBox.MainTab.Inven:
			if (null != invenBoxUI) {
				invenBoxUI.Refresh();
			}
			break;
		}
	}

	private void ApplyTab() {
		if (null != mailBoxUI) {
			mailBoxUI.SetActive(setInfo.curMainTab == MailInvenBox.MainTab.Mail);
		}

		if (null != invenBoxUI) {
			invenBoxUI.SetActive(setInfo.curMainTab == MailInvenBox.MainTab.Inven);
		}

		switch (setInfo.curMainTab) {
		case MailInvenBox.MainTab.Mail:
			// Entering the mail tab clears the inventory filter and selected item, so the
			// inventory starts again from the All tab when it is next shown.
			setInfo.ResetInven();

			if (null != mailBoxUI) {
				// The mail panel rebuilds from SetInfo only on the first show after Reset or after
				// visiting the inventory tab; otherwise it only refreshes.
				if (setInfo.isResetList) {
					mailBoxUI.Apply(setInfo);
					setInfo.isResetList = false;
				}
				else {
					mailBoxUI.Refresh();
				}
			}
			break;
		case MailInvenBox.MainTab.Inven:
			// Flags the mail list for a full rebuild the next time the mail tab is shown.
			setInfo.isResetList = true;

			if (null != invenBoxUI) {
				invenBoxUI.Apply(setInfo);
			}
			break;
		}
	}

	/// <summary>
	/// Each button's index must equal the MainTab enum's integer value. The selected tab is
	/// coloured on and made non-clickable.
	/// </summary>
	private void AdjustMainTab(MailInvenBox.MainTab mainTab) {
		for (int i=0; i<button_Tabs.Length; ++i) {
			bool isSelected = i==(int)mainTab;
			button_Tabs[i].interactable = !isSelected;
			ColorSetterUtil.SetColorSetter(button_Tabs[i], isSelected ? ColorSetter.State.Btn_On : ColorSetter.State.Btn_Off);
		}
	}

	private void InitString() {
		UnitStringUI.Set(unit_String, 0, 980004);
		UnitStringUI.Set(unit_String, 1, 980005);
	}

	private void ApplyFrame() {
		if (frameUI == null) {
			return;
		}

		frameUI.Apply(980002, 0);
	}

	private void ClosePopup() {
		// onClose runs before the refreshes and the hiding, and only Reset clears it.
		if (setInfo.onClose != null) {
			setInfo.onClose();
		}

		RefreshUI.Refresh(RefreshUI.Type.TopInfo);
		RefreshUI.Refresh(RefreshUI.Type.Menu);
		RefreshUI.Refresh(RefreshUI.Type.Quest);
		RefreshUI.Refresh(RefreshUI.Type.Bonus);
		this.SetActive(false);
	}

	private void OnSelectMainTab(MailInvenBox.MainTab mainTab) {
		setInfo.curMainTab = mainTab;
		this.AdjustMainTab(mainTab);
		this.ApplyTab();
	}

	private void OnUseItem(ItemBase itemBase) {
		if (itemBase == null) {
			return;
		}

		int itemCount = 0;
		switch (itemBase.itemData.itemEffectType) {
			case ItemEffectType.CardPack:
				// Card packs are used up to 10 at once: holding 25 sends 10, holding 3 sends 3,
				// and a count of 0 still sends 1. Every other item type sends 1.
				itemCount = Mathf.Clamp(itemBase.itemCount, 1, 10);
				break;
			default:
				itemCount = 1;
				break;
		}

		Singleton<DataGlobalProtocol>.Inst.OnSend_R_INVENTORY_ITEM_USE(itemBase.itemUID, itemCount);
	}

	public void OnClickClose() { this.ClosePopup(); }
	public void OnClickMailTab() { this.OnSelectMainTab(MailInvenBox.MainTab.Mail); }
	public void OnClickInvenTab() { this.OnSelectMainTab(MailInvenBox.MainTab.Inven); }
    public void OnSelectSound() { AppSound.PlayUISound(UIEffectSound.MenuSelect); }
}
