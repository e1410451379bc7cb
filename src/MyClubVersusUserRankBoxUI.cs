/*
 * Shows a season rank popup. Open activates the box, Init sets the static labels, the frame title
 * and the nested info and rank views, and Apply fills in the versus info and rebuilds the ranked
 * team list. After filling, the content is scrolled back to its origin. Lineup clicks pass from
 * each list item through RankInfoUI to this box, which forwards only the team's user key. Closing
 * plays the cancel sound and deactivates the box.
 */
using System;
using System.Collections.Generic;
using MyClub;
using UnityEngine;
using Unit;

public class MyClubVersusUserRankBoxUI : UIBase
{
	/// <summary>
	/// Serializable so its scroll rect can be assigned in the inspector; it removes all list items
	/// and rebuilds them on every Apply.
	/// </summary>
	[Serializable]
	public class RankInfoUI
	{
		public UnitScrollRectUI uiScrollRect;
		public Action<VersusMatchTeam> onClickLineup;


		//-----------------------------------------//
		public void Init()
		{
			if(null != uiScrollRect)		uiScrollRect.Init();
		}

		void Clear()
		{
			if(null != uiScrollRect)		uiScrollRect.RemoveAll();
		}

		public void Apply(VersusInfo info, List<VersusMatchTeam> lst)
		{
			Clear();
			SetList(info, lst);
		}

		void SetList(VersusInfo info, List<VersusMatchTeam> lst)
		{
			// Each team becomes one item whose position sets its alternating background; the
			// versus type is read from info for every item, so info must not be null when the list
			// is non-empty.
			for(int i = 0; i < lst.Count; ++i)
				AddItem(i, (int)info.type, lst[i]);
		}

		void AddItem(int idx, int versusType, VersusMatchTeam data)
		{
			MyClubVersusUserRankListItemUI ui = uiScrollRect.AddItem<MyClubVersusUserRankListItemUI>();

			if(ui != null)
			{
				ui.onClickLineup = OnClickLineup;
				ui.Apply(idx, versusType, 1, data);				// 1 == 팀단위
			}
		}

		void OnClickLineup(VersusMatchTeam data)
		{
			if( onClickLineup != null)
				onClickLineup(data);
		}
	}

	//------------------------------------------//
	[SerializeField]
	Unit.UnitStringUI stringUIs;

	[SerializeField]
	PopupFrameUI uiFrame;

	[SerializeField]
	MyClubVersusInfoUI uiInfo;

	[SerializeField]
	RankInfoUI uiRank;

	[SerializeField]
	GameObject go_Rank;

	[SerializeField]
	GameObject go_Content;

	public Action<int> onClickLineup; 

	//------------------------------------------//
	public static MyClubVersusUserRankBoxUI Open(VersusInfo info, List<VersusMatchTeam> lst)
	{
		MyClubVersusUserRankBoxUI ui = MainUI.ActiveUI<MyClubVersusUserRankBoxUI>(UI.MyClubVersusUserRankBoxUI, new UIResc("MyClub", "Contents/MyClubVersus", "MyClubVersusUserRankBoxUI" ), 920, true);

		if( null != ui )
		{
			// Init runs on every Open, so labels and callbacks are set again each time the popup
			// is reused.
			ui.Init();
			ui.Apply(info, lst);
		}

		return ui;
	}

	public static void Close()
	{
		MyClubVersusUserRankBoxUI ui = MainUI.GetUI<MyClubVersusUserRankBoxUI>(UI.MyClubVersusUserRankBoxUI);

		if( null != ui )
		{
			ui.Closed();
		}
	}

	public override void Init()
	{
		base.Init();

		SetStaticUIs();
		SetFrame();

		if(null != uiInfo)				uiInfo.Init();
		
		if(uiRank != null)
		{
			uiRank.onClickLineup = OnClickLineup;
			uiRank.Init();
		}
	}

	public override void Clear()
	{
		base.Clear();
	}

	public override bool Shuts()
	{
		Closed();
		return true;
	}

	void SetStaticUIs()
	{
		UnitStringUI.Set(stringUIs, 0, 930317);		// 시즌 순위표
		UnitStringUI.Set(stringUIs, 1, 930292);		// 승점
		UnitStringUI.Set(stringUIs, 2, 931201);		// 보상
		UnitStringUI.Set(stringUIs, 3, 931200);		// 획득점수
	}

	public void Apply(VersusInfo info, List<VersusMatchTeam> lst)
	{
		SetInfo(info);
		SetRank(info, lst);

		// Resetting the content position shows the top of the list after a refill.
		if(null != go_Content)		go_Content.transform.localPosition = Vector3.zero;
	}

	void SetFrame()
	{
		if(null != uiFrame)
		{
			uiFrame.Init();
			uiFrame.SetTitle(930311);
		}
	}

	void SetInfo(VersusInfo info)
	{
		if(null != uiInfo)		uiInfo.Apply(info, false);
	}

	void SetRank(VersusInfo info, List<VersusMatchTeam> lst)
	{
		if(uiRank != null)
			uiRank.Apply(info, lst);
	}

	
	public void Closed()
	{
		AppSound.PlayUISound( UIEffectSound.Cancel );

		SetActive(false);
	}

	void OnClickLineup(VersusMatchTeam data)
	{
		if( onClickLineup != null )
			onClickLineup(data.userKey);
	}

}
