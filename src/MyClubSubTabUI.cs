/*
 * Builds a row of sub-scene tab buttons. Apply gives each button a sub-scene type by its position
 * and colors the current one. A click goes from the button to this class, which may block it
 * before passing the type out through onClickTab.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class MyClubSubTabUI : UIBase
{
    [Serializable]
	public class ButtonUI
	{
		[SerializeField]
		private Button button_Tab = null;

        [SerializeField]
        private ColorSetter colorSetter = null;

		[SerializeField]
		MyClubSubScene.Type type = MyClubSubScene.Type.None;

		public Action<MyClubSubScene.Type> onClickTab = null;

		public void Init()
		{
			UIUtil.SetButtonAction(button_Tab, OnClickTab);
			UIUtil.SetButtonEnabled(button_Tab, true);
		}

		public void Apply(MyClubSubScene.Type type, bool isOn)
		{
			this.type = type;

			SetTypeName();
			SetColor(isOn);
		}

        void SetColor(bool isOn)
        {
            // The current tab uses the Disable color state; every other tab uses Normal.
            colorSetter.SetColorGraphics(isOn ? ColorSetter.State.Disable : ColorSetter.State.Normal);
        }

		void SetTypeName()
		{
			switch (type)
			{
			case MyClubSubScene.Type.TeamManageLineup:			UIUtil.SetButtonName(button_Tab, 930626); break;
			case MyClubSubScene.Type.TeamManageStorageManage:	UIUtil.SetButtonName(button_Tab, 930627); break;
			case MyClubSubScene.Type.TeamManageOption: 			UIUtil.SetButtonName(button_Tab, 930629); break;
			case MyClubSubScene.Type.TeamManageStaff: 			UIUtil.SetButtonName(button_Tab, 930630); break;

			case MyClubSubScene.Type.AuctionRecruit:			UIUtil.SetButtonName(button_Tab, 930787); break;
			case MyClubSubScene.Type.AuctionBid:				UIUtil.SetButtonName(button_Tab, 930788); break;
			case MyClubSubScene.Type.AuctionRegist:				UIUtil.SetButtonName(button_Tab, 930789); break;
			case MyClubSubScene.Type.AuctionInterest:			UIUtil.SetButtonName(button_Tab, 930790); break;
			case MyClubSubScene.Type.AuctionHotIssue:			UIUtil.SetButtonName(button_Tab, 930791); break;

			// These two types, and any type not listed, leave the button's name as it was.
			case MyClubSubScene.Type.RecruitFAPlayer:			break;
			case MyClubSubScene.Type.RecruitTrade:				break;

			case MyClubSubScene.Type.PromoteTraining:			UIUtil.SetButtonName(button_Tab, 930938); break;
			case MyClubSubScene.Type.PromoteTPChange:			UIUtil.SetButtonName(button_Tab, 930939); break;
			case MyClubSubScene.Type.PromoteSkill:				UIUtil.SetButtonName(button_Tab, 930940); break;
			case MyClubSubScene.Type.PromoteSPChange:			UIUtil.SetButtonName(button_Tab, 930941); break;
			}
		}

		void OnClickTab()
		{
			if (null != onClickTab)
				onClickTab(type);
		}
	}

    [SerializeField]
	ButtonUI[] uiTabs = null;

	public Action<MyClubSubScene.Type> onClickTab = null;

	public static MyClubSubTabUI Load(GameObject parents, UIResc resc)
	{
		return MakeUI<MyClubSubTabUI>(parents, resc, true);
	}

	public override void Init()
	{
		base.Init();

        for (int i = 0; i < uiTabs.Length; ++i)
        {
            uiTabs[i].Init();
            uiTabs[i].onClickTab = OnClickTab;
        }
	}

	public void Apply(List<MyClubSubScene.Type> lst, MyClubSubScene.Type currType)
	{
		// Entry i of lst goes to uiTabs[i], so lst must not be longer than uiTabs. Buttons past
		// the length of lst keep their earlier type and color.
		for (int i = 0; i < lst.Count; ++i)
		{
			bool isOn = (lst[i] == currType);
			uiTabs[i].Apply(lst[i], isOn);
		}
    }

	void OnClickTab(MyClubSubScene.Type type)
    {
        if (EntryException(type))
            return;

        if (null != onClickTab)
			onClickTab(type);
    }

    bool EntryException(MyClubSubScene.Type type)
    {
        // The hot-issue tab is refused when its on/off value in the common define table is 0. A
        // message box opens, and returning true stops the click from reaching onClickTab.
        if (type == MyClubSubScene.Type.AuctionHotIssue)
        {
            if (MyClubCommonDefineTBL.GetData(MyClubCommonDefineData.AuctionHotIssueOnOff) == 0)
            {
                MessageBoxUI.Open(MsgType.Ok, 930937);
                return true;
            }
        }
        return false;
    }
}
