/*
 * Hosts a championship lineup popup with three pages: lineup management, formation view and second
 * lineup, each backed by its own child UI. Open hands a SetInfo to Apply, which sets the tab
 * labels, forces a page refresh and builds the tooltip text from the mode name. ApplyPage acts
 * only when the target differs from mCurrPage. It then refreshes the page, the frame and the
 * bottom tabs, in that order. RefreshPage hides every child, then shows the chosen one after
 * copying the shared roster, team TID and user-team flag into that page's own SetInfo.
 */
using UnityEngine;

public class EventModeChampionshipLineupBoxUI : UIManager
{
	/// <summary>
	/// Settings for one opening. isFormation and isSeconds gate both the Formation and SecondLineup
	/// pages and their bottom tabs, and both default to true.
	/// </summary>
	public class SetInfo
	{
		public bool								isFormation		= true;
		public bool								isSeconds		= true;

		public EventMode.Championship.ModeType	modeType;							//	모드 타입
		
		public LineupManageUI.SetInfo			manageInfo;							//	라인업
		public FormationViewUI.SetInfo			formationInfo;						//	진형
		public SecondLineupUI.SetInfo			storageInfo;						//	대기명단
				
		public int								teamTID;							//	팀 테이블 ID
		public Roster							teamRoster;							//	팀 로스터

		public Page								activePage;							//	활성화 페이지
		public bool								isUserTeam;							//	유저팀 여부

		public System.Action					onClose;							//	닫기
		public System.Action<bool>				onRefresh;							//	새로고침

		//	-----------------------------------------------------------
		public				SetInfo()
		{
			// No field has an initializer here, so all three nested infos are always allocated
			// when a SetInfo is built.
			if( manageInfo == null ) manageInfo = new LineupManageUI.SetInfo();
			if( formationInfo == null ) formationInfo = new FormationViewUI.SetInfo();
			if( storageInfo == null ) storageInfo = new SecondLineupUI.SetInfo();
		}

		#region	//	변수 프로퍼티

		/// <summary>
		/// The properties in this region read and write manageInfo directly, or storageInfo for
		/// isSecondView. Setting one before Open therefore changes the object the page child later
		/// receives.
		/// </summary>
		public Lineup.MainTab									manageTab
		{
			get { return manageInfo.mainTab; }
			set { manageInfo.mainTab = value; }
		}
		
		public Lineup.SubTab									manageSubTab
		{
			get { return manageInfo.subTab; }
			set { manageInfo.subTab = value; }
		}
		
		public Lineup.GraphType									graphType
		{
			get { return manageInfo.graphType; }
			set { manageInfo.graphType = value; }
		}
		
		public bool												isManageView
		{
			get { return manageInfo.isViewMode; }
			set { manageInfo.isViewMode = value; }
		}
		
		public bool												isManageGraphTab
		{
			get { return manageInfo.isGraphTab; }
			set { manageInfo.isGraphTab = value; }
		}
		
		public bool												isManageStorageTab
		{
			get { return manageInfo.isStorageTab; }
			set { manageInfo.isStorageTab = value; }
		}

		public bool												isManageInvenTab
		{
			get { return manageInfo.isInventoryTab; }
			set { manageInfo.isInventoryTab = value;}
		}

		public bool												isDetailBoxTab
		{
			get { return manageInfo.isDetailBoxTab; }
			set { manageInfo.isDetailBoxTab = value; }
		}
		
		public bool												isMyPlayer
		{
			get { return manageInfo.isMyPlayer; }
			set { manageInfo.isMyPlayer = value; }
		}
		
		public int												starterPitcher
		{
			get { return manageInfo.starterPitcher; }
			set { manageInfo.starterPitcher = value; }
		}
		
		public bool												isSecondView
		{
			get { return storageInfo.isViewMode; }
			set { storageInfo.isViewMode = value; }
		}

		public Lineup.OnChangePlayer							onSwapPlayer
		{
			// The swap callbacks live one level deeper, in manageInfo.changeInfo.
			get { return manageInfo.changeInfo.onSwapPlayer; }
			set { manageInfo.changeInfo.onSwapPlayer = value; }
		}
		
		public Lineup.OnChangePlayer							onSwapPosition
		{
			get { return manageInfo.changeInfo.onSwapPosition; }
			set { manageInfo.changeInfo.onSwapPosition = value; }
		}
		#endregion

		//	-----------------------------------------------------------

		public void						Reset()
		{
			this.modeType = EventMode.Championship.ModeType.None;
			// The nested infos are reset in place rather than replaced. isFormation and isSeconds
			// keep their current values.
			this.manageInfo.Reset();
			this.formationInfo.Reset();
			this.storageInfo.Reset();

			this.teamTID = 0;
			this.teamRoster = null;

			this.activePage = Page.Management;

			this.isUserTeam = false;
			this.onClose = null;
			this.onRefresh = null;
		}
	}

	/// <summary>
	/// Each value is used as the child slot index, the botTabs index and the label index for its
	/// page. Max means no page is selected.
	/// </summary>
	public enum Page
	{
		Management,			//	라인업 관리
		Formation,			//	진형 보기
		SecondLineup,		//	세컨드 라인업
		Max,
	}

	[SerializeField] PopupFrameUI		frameUI;
	[SerializeField] Unit.UnitStringUI	unitString;

	[SerializeField] ColorSetter[]		botTabs;
	[SerializeField] ToolTipRC			toolTipRc;
	
	private LineupManageUI				manageUI;
	private FormationViewUI				formationUI;
	private SecondLineupUI				sndLineupUI;

	/// <summary>
	/// Starting at Max makes the first ApplyPage always refresh.
	/// </summary>
	private Page						mCurrPage		= Page.Max;
	
	public  SetInfo						mSetInfo;


	//	-------------------------------------------------------------------
	//	외부 인터페이스
	//	-------------------------------------------------------------------
	
	public static SetInfo				setInfo
	{
		get
		{
			EventModeChampionshipLineupBoxUI pBox = MainUI.GetUI<EventModeChampionshipLineupBoxUI>(UI.EventModeChampionshipLineupBoxUI);
			// When the box or its info is missing, this returns a fresh default SetInfo that is
			// not stored anywhere, so anything written to it is lost.
			if( null != pBox && pBox.mSetInfo != null ) return pBox.mSetInfo;
			return new SetInfo();
		}
	}

	//-----------------------------------------------------------------------------

	public static EventModeChampionshipLineupBoxUI	Open(SetInfo setInfo)
	{
		if( setInfo == null ) return null;

		EventModeChampionshipLineupBoxUI		ui	= MainUI.ActiveUI<EventModeChampionshipLineupBoxUI>(	UI.EventModeChampionshipLineupBoxUI,
			new UIResc("EventMode", "Championship", "EventModeChampionshipLineupBoxUI"),
			920, true, false);

		if( null != ui )
		{
			ui.Apply(setInfo);
		}

		return ui;
	}
	
	//	-------------------------------------------------------------------

	public static void	Close()
	{
		EventModeChampionshipLineupBoxUI	ui	= MainUI.GetUI<EventModeChampionshipLineupBoxUI>(UI.EventModeChampionshipLineupBoxUI);
		if( null != ui )
		{
			ui.ClosePopup();
		}
	}

	//	-------------------------------------------------------------------
	//	상속 함수
	//	-------------------------------------------------------------------

	public override void	Init()
	{
		// Called with 3, one per page before Max, which matches the slot indices ActiveManage,
		// ActiveFormation and ActiveSecondLineup pass to Active.
		NewBases(3);

		base.Init();
		
		if( frameUI != null )
		{
			frameUI.Init();
		}
		
		// All three children are created here and then hidden, so a later page switch mostly just
		// toggles which one is visible.
		ActiveManage(false);
		ActiveFormation(false);
		ActiveSecondLineup(false);
		
		SetActiveAll(false, null);
	}

	//	-------------------------------------------------------------------

	public override void	Clear()
	{
		if( manageUI != null ) manageUI.Clear();
		if( formationUI != null ) formationUI.Clear();
		
		base.Clear();
	}

	public override bool	Shuts()
	{
		ClosePopup();

		return true;
	}


	//	-------------------------------------------------------------------
	//	내부 함수
	//	-------------------------------------------------------------------

	public void								Apply(SetInfo setInfo)
	{
		mSetInfo = setInfo;
		if( mSetInfo == null )
		{
			ClosePopup();
			return;
		}

		ApplyString();
		// Resetting mCurrPage to Max makes ApplyPage refresh even when activePage equals the page
		// shown last time, so new team data always reaches the child.
		mCurrPage = Page.Max;
		ApplyPage(setInfo.activePage);
		string modeName = EventMode.Utility.GetModeString(setInfo.modeType);
		toolTipRc.SetDesc(Manage.Utility.GetStringFormat(950551, new object[]{ modeName }));
	}


	//	-------------------------------------------------------------------

	private void							ApplyPage(Page activePage)
	{
		// Example: pressing the Formation tab while Formation is shown returns here and rebuilds
		// nothing; the caller still plays the button sound.
		if( mCurrPage == activePage ) return;
		
		mCurrPage = activePage;

		RefreshPage();
		RefreshFrame();
		RefreshPageButton();
	}

	//	-------------------------------------------------------------------
	
	private void								RefreshPage()
	{
		// Every child is hidden first. If the chosen page is turned off by isFormation or
		// isSeconds, the case breaks before showing anything, and the box shows no page body.
		SetActiveAll(false, null);
		
		switch(mCurrPage)
		{
		case Page.Management:		//	라인업 관리
			if( ActiveManage(true) != null )
			{
				LineupManageUI.SetInfo		setInfo = mSetInfo.manageInfo;
				// The roster, TID and user flag are copied into the page's own info on every
				// refresh. isDetailBoxTab is forced to true whatever the caller set.
				setInfo.teamRoster = mSetInfo.teamRoster;
				setInfo.teamTID = mSetInfo.teamTID;
				setInfo.isUserTeam = mSetInfo.isUserTeam;
				setInfo.isDetailBoxTab = true;
				
				manageUI.Apply(setInfo);
				// On this page the tooltip is shown for every mode except System.
				UIUtil.SetActive(toolTipRc,EventMode.Championship.ModeType.System != mSetInfo.modeType);
			}
			break;
		case Page.Formation:		//	진형 관리
			if( !mSetInfo.isFormation ) break;
			if( ActiveFormation(true) != null )
			{
				FormationViewUI.SetInfo		setInfo = mSetInfo.formationInfo;				
				setInfo.teamRoster = mSetInfo.teamRoster;
				setInfo.teamTID = mSetInfo.teamTID;
				setInfo.isMyPlayer = mSetInfo.isUserTeam;
				setInfo.isDetailBoxTab = true;
				
				formationUI.Apply(setInfo);
				// The SecondLineup case below never touches the tooltip, so it keeps whatever
				// state the previous page left.
				UIUtil.SetActive(toolTipRc,false);
			}
			break;
		case Page.SecondLineup:		//	세컨드 라인업
			if( !mSetInfo.isSeconds ) break;
			if( ActiveSecondLineup(true) != null )
			{
				SecondLineupUI.SetInfo		setInfo = mSetInfo.storageInfo;		
				
				setInfo.teamRoster = mSetInfo.teamRoster;
				setInfo.teamTID = mSetInfo.teamTID;
				setInfo.isUserTeam = mSetInfo.isUserTeam;
				sndLineupUI.Apply(setInfo);
			}
			break;
		}
	}

	//	-------------------------------------------------------------------

	private void							RefreshFrame()
	{
		if( frameUI == null ) return;

		string modeName = EventMode.Utility.GetModeString(mSetInfo.modeType);
		frameUI.SetTeamLogoByTeamTID(mSetInfo.teamTID);		// 2017.10.26 팀로고 세팅
		frameUI.SetTitle(Manage.Utility.GetStringFormat(950550, new object[]{modeName}));
	}

	//	-------------------------------------------------------------------

	private void							RefreshPageButton()
	{
		// botTabs is indexed by Page. The current page's tab gets Custom1 and the others get
		// Custom0.
		for(int i=0; i<botTabs.Length; ++i)
		{
			if( i == (int)mCurrPage ) botTabs[i].SetColor(ColorSetter.State.Custom1);
			else botTabs[i].SetColor(ColorSetter.State.Custom0);
		}
		
		// Reading indices 1 and 2 directly means botTabs needs at least three entries. A
		// turned-off page also has its tab hidden, so it cannot be selected.
		UIUtil.SetActive(botTabs[(int)Page.Formation].gameObject, mSetInfo.isFormation);
		UIUtil.SetActive(botTabs[(int)Page.SecondLineup].gameObject, mSetInfo.isSeconds);
	}
	
	//	-------------------------------------------------------------------

	private LineupManageUI			ActiveManage(bool bActive)
	{
		// Each child is created and initialised once, on the first call, under its Page slot.
		// Later calls only change its visibility.
		if( manageUI == null ) 
		{
			manageUI = this.Active<LineupManageUI>((int)Page.Management,
				new UIResc("Lineup", "LineupManageUI"), base.gameObject, true, true);
			manageUI.Init();
		}
		
		if( manageUI != null )
		{
			manageUI.SetActive(bActive);
		}

		return manageUI;
	}

	//------------------------------------

	private FormationViewUI			ActiveFormation(bool bActive)
	{
		if( formationUI == null )
		{
			formationUI = this.Active<FormationViewUI>((int)Page.Formation,
				new UIResc("Lineup", "FormationViewUI"), base.gameObject, true, true);
			formationUI.Init();
		}
		
		if( formationUI != null )
		{
			formationUI.SetActive(bActive);
		}

		return formationUI;
	}
	
	//------------------------------------

	private SecondLineupUI			ActiveSecondLineup(bool bActive)
	{
		if( sndLineupUI == null )
		{
			sndLineupUI = this.Active<SecondLineupUI>((int)Page.SecondLineup,
				new UIResc("Lineup", "SecondLineupUI"), base.gameObject, true, true);
			sndLineupUI.Init();
		}
		
		if( sndLineupUI != null )
		{
			sndLineupUI.SetActive(bActive);
		}
		return sndLineupUI;
	}

	//	-------------------------------------------------------------------

	private void							ApplyString()
	{
		// Label 0 picks between two string IDs depending on isManageView. Label 3 is set with its
		// own string ID, outside the Page range.
		Unit.UnitStringUI.Set(unitString, (int)Page.Management, mSetInfo.isManageView ? 990505 : 990501);
		Unit.UnitStringUI.Set(unitString, (int)Page.Formation, 990502);
		Unit.UnitStringUI.Set(unitString, (int)Page.SecondLineup, 990503);
		Unit.UnitStringUI.Set(unitString, 3, 990504);
	}
	
	//	-------------------------------------------------------------------

	public void							ClosePopup()
	{
		// Resetting to Max makes the next Apply or tab press rebuild the page. onClose runs before
		// the box is hidden.
		mCurrPage = Page.Max;

		if(null != mSetInfo && null != mSetInfo.onClose)
		{
			mSetInfo.onClose();
		}
		
		SetActive(false);
	}

	//	-------------------------------------------------------------------
	//	버튼 이벤트 함수
	//	-------------------------------------------------------------------

	public void				OnClickClose()
	{
		ClosePopup();
		AppSound.PlayUISound(UIEffectSound.Cancel);
	}

	//------------------------------------

	public void				OnLineupManage()
	{
		ApplyPage(Page.Management);
		AppSound.PlayUISound(UIEffectSound.Ok);
	}
	
	//------------------------------------

	public void				OnFormationView()
	{
		ApplyPage(Page.Formation);
		AppSound.PlayUISound(UIEffectSound.Ok);
	}
	
	//------------------------------------

	public void				OnSecondLineup()
	{
		ApplyPage(Page.SecondLineup);
		AppSound.PlayUISound(UIEffectSound.Ok);
	}
}
