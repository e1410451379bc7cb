/*
 * Shows the info panel for one main-menu content mode: a background, up to three labeled
 * statistics, rank tab labels, a ranked player list and an enter button. The owner sets the mode
 * with SetContentsNo and then calls ApplyMainInfo. ApplyMainInfo resets to the first tab and goes
 * through per-mode switches that fill the slots from the QuickMatch, MyClub or Challenge manager
 * singletons, or with fixed placeholder text. Tab clicks change curTab and redraw only the tab
 * highlight and the rank list. The MyClub and Challenge rank lists are cached in curRankers, so a
 * row click can find the clicked account and request its lineup.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Text;
using System.Collections.Generic;

public class MainMenuModeInfoUI : UIBase
{
    /// <summary>
    /// Shown only while the MyClub mode reports no club yet; ApplyGroup keeps it and go_AfterCreate
    /// mutually exclusive.
    /// </summary>
    [SerializeField]
    private GameObject      go_BeforeCreate        = null;
    [SerializeField]
    private GameObject      go_AfterCreate         = null;
    [SerializeField]
    private GameObject      go_RankingGroup        = null;
    /// <summary>
    /// Statistic slots are filled by index 0 to 2, and each mode method checks the length and null
    /// for each slot. An array shorter than three simply leaves the missing statistics out.
    /// </summary>
    [SerializeField]
    private DataItemUI[]    dataItemUIs            = null;
    /// <summary>
    /// Ranked rows are indexed from 0; when a row is filled with a placeholder, row i shows rank
    /// i+1.
    /// </summary>
    [SerializeField]
    private RankItmeUI[]    rankItmeUIs            = null;
    [SerializeField]
    private RankTabItemUI[] rankTabUIs             = null;
    /// <summary>
    /// Optional; Apply rewinds it to its begin state, and ApplyMainInfo plays it forward after the
    /// data is filled.
    /// </summary>
    [SerializeField]
    private Unit.UnitTweener unit_Tweener          = null;

    [SerializeField]
    private Image           image_Background       = null;

    /// <summary>
    /// Invoked by OnClickEnter with the current contentsNo; while it is null, the enter button does
    /// nothing.
    /// </summary>
    public Action<int>      onEnter                = null;

    //============================================================================
    public class MainMenuInfo
    {
        //기본 정보
        public int mostTeamTID;
        public int mostCount;
        public int bestWinTeamTID;
        public float bestWinRate;
        public int bestERATeamTID;
        public float bestERA;
        public int myActionRank;
        public int myHighlightRank;
        public int myOverall;

        //탭_1
        public bool isMyClubCreate = true;
        public class Ranker
        {
            public string accountName;
            public int emblemTID;
        }
        public class RankerEx
        {
            public Ranker ranker1st;
            public Ranker ranker2nd;
            public Ranker ranker3rd;            

            /// <summary>
            /// Creating all three entries here means ranker1st to ranker3rd are never null on a
            /// fresh instance.
            /// </summary>
            public RankerEx()
            {
                this.ranker1st = new Ranker();
                this.ranker2nd = new Ranker();
                this.ranker3rd = new Ranker();
            }
        }
        public RankerEx rankerTab1 = new RankerEx();

        //탭_2
        public RankerEx rankerTab2 = new RankerEx();
    }

    /// <summary>
    /// Serializable so its Text references can be assigned in the Inspector as elements of
    /// dataItemUIs.
    /// </summary>
    [System.Serializable]
    public class DataItemUI
    {        
        public Text text_Title;
        public Text text_MainDesc;        
        public Text text_SubDesc;

        /// <summary>
        /// Resolves the title through the string table, then defers to the string overload.
        /// </summary>
        public void Set(int titleID, string mainDesc, string subDesc = null)
        {
            this.Set(Manage.Utility.GetString(titleID), mainDesc, subDesc);
        }

        public void Set(string title, string mainDesc, string subDesc = null)
        {
            UIUtil.SetText(this.text_Title, title);
            UIUtil.SetText(this.text_MainDesc, mainDesc);
            // The sub line is hidden for a null or empty subDesc, so callers pass null to show
            // only a title and main line. For example, ApplyMyClub's rank rows omit the argument
            // and get no sub line.
            UIUtil.SetActive(this.text_SubDesc, !string.IsNullOrEmpty(subDesc));
            UIUtil.SetText(this.text_SubDesc, subDesc);
        }
    }

    [System.Serializable]
    public class RankTabItemUI
    {
        public Button button_Object;
        public Text text_Name;       

        public void SetName(int nameID)
        {
            UIUtil.SetText(this.text_Name, nameID);
        }

        public void Adjust(bool bSelect)
        {
            // A selected tab is made non-clickable so selecting it again cannot start a refresh,
            // and it is drawn in the Focus color state; the other tabs return to Normal.
            this.button_Object.interactable = !bSelect;
            ColorSetterUtil.SetColorSetter(this.button_Object, bSelect ? ColorSetter.State.Focus : ColorSetter.State.Normal);
        }
    }

    [System.Serializable]
    public class RankItmeUI
    {
        public Text text_AccountName;
        public GameObject[] go_RankingGroups;
        public Text text_Ranking;

        /// <summary>
        /// ranking is 1-based.
        /// </summary>
        public void Set(string accountName, int ranking)
        {
            UIUtil.SetText(this.text_AccountName, accountName);
            for (int i = 0; i < this.go_RankingGroups.Length; ++i)
            {
                // At most one badge object lights up. With three badges, ranking 2 activates index
                // 1 only, while ranking 7 activates none.
                this.go_RankingGroups[i].SetActive(ranking == i+1);
            }
            
            UIUtil.SetText(this.text_Ranking, 930274, ranking);
            // Numbered text appears only from rank 4 on, so ranks 1 to 3 rely on the badge objects
            // alone.
            UIUtil.SetActive(this.text_Ranking, ranking >= 4);
        }
    }

    //============================================================================
    int contentsNo = 0;    //컨텐츠 구분자
    /// <summary>
    /// Index of the selected rank tab (0 or 1). The tab buttons set it and ApplyMainInfo resets it
    /// to 0. It selects which rankTabUIs entry is highlighted and which list is taken from
    /// curRankers.
    /// </summary>
    int curTab = 0;

    /// <summary>
    /// Stored by ApplyMainInfo; a null value there stops the whole refresh.
    /// </summary>
    MainMenuInfo mainMenuInfo = null;

    /// <summary>
    /// Must be called before Refresh or ApplyMainInfo. Every switch below reads this value and does
    /// nothing when it matches none of the cases.
    /// </summary>
    public void SetContentsNo(int contentsNo) { this.contentsNo = contentsNo; }

    /// <summary>
    /// Only re-applies the background; data and ranks are refreshed through ApplyMainInfo.
    /// </summary>
    public void Refresh()
    {
        this.ApplyBackground();
    }

    /// <summary>
    /// Rewinds the tween so that a following ApplyMainInfo animates in from the start.
    /// </summary>
    public void Apply()
    {
        if(null != this.unit_Tweener)
        {
            this.unit_Tweener.SetBeginState();
        }
    }

    /// <summary>
    /// The argument is only checked for null; the figures shown are read from the mode managers.
    /// </summary>
    public void ApplyMainInfo(MainMenuInfo mainMenuInfo)
    {
        this.mainMenuInfo = mainMenuInfo;
        if(null == mainMenuInfo) return;

        // Each new info resets to the first tab before the tabs and ranks are drawn.
        this.curTab = 0;

        this.ApplyBackground();

        // Fills the data slots, tab names, tab highlight and rank rows in that order. RefreshRank
        // reads curTab, so it must run after the reset above.
        this.RefreshData();        
        this.ApplyRankTab();        
        this.AdjustTab();
        this.RefreshRank();
        
        // Played last, so the panel animates in with its content already set.
        if(null != this.unit_Tweener)
        {
            this.unit_Tweener.PlayForward();
        }
    }

    void ApplyGroup(bool isCreate)
    {
        UIUtil.SetActive(this.go_BeforeCreate, !isCreate);
        UIUtil.SetActive(this.go_AfterCreate, isCreate);
    }

    //============================================================================
    void ApplyBackground()
    {
        // Modes without a case here keep whatever background the image already had.
        switch(this.contentsNo)
        {
            case (int)MainMenuSceneUI.Contents.QuickMatch: UIUtil.SetImage(this.image_Background, Manage.Skin.Utility.GetResource(SkinType.MainSub_QuickMatch, -1), false);  break;
            case (int)MainMenuSceneUI.Contents.MyClub    : UIUtil.SetImage(this.image_Background, Manage.Skin.Utility.GetResource(SkinType.MainSub_MyClub, -1), false);      break;
            case (int)MainMenuSceneUI.Contents.League    : UIUtil.SetImage(this.image_Background, Manage.Skin.Utility.GetResource(SkinType.MainSub_League, -1), false);      break;
            case (int)MainMenuSceneUI.Contents.EventMatch: UIUtil.SetImage(this.image_Background, Manage.Skin.Utility.GetResource(SkinType.MainSub_Event, -1), false);       break;
            case (int)MainMenuSceneUI.Contents.Challenge : UIUtil.SetImage(this.image_Background, Manage.Skin.Utility.GetResource(SkinType.MainSub_Challenge, -1), false);   break;
        }
    }

    /// <summary>
    /// Only modes with a rank list name their tabs; QuickMatch has no case here or in RefreshRank.
    /// </summary>
    void ApplyRankTab()
    {        
        switch(this.contentsNo)
        {   
            case (int)MainMenuSceneUI.Contents.MyClub    : this.ApplyMyClubTab();    break;
            case (int)MainMenuSceneUI.Contents.League    : this.ApplyLeagueTab();    break;
            case (int)MainMenuSceneUI.Contents.EventMatch: this.ApplyEventModeTab(); break;
            case (int)MainMenuSceneUI.Contents.Challenge : this.ApplyChallengeTab(); break;
        }
    }

    void RefreshData()
    {
        switch(this.contentsNo)
        {
            case (int)MainMenuSceneUI.Contents.QuickMatch: ApplyQuickMatch();    break;
            case (int)MainMenuSceneUI.Contents.MyClub    : ApplyMyClub();        break;
            case (int)MainMenuSceneUI.Contents.League    : ApplyLeague();        break;
            case (int)MainMenuSceneUI.Contents.EventMatch: ApplyEventMode();     break;
            case (int)MainMenuSceneUI.Contents.Challenge : ApplyChallenge();     break;
        }
    }

    void RefreshRank() 
    {
        switch(this.contentsNo)
        {   
            case (int)MainMenuSceneUI.Contents.MyClub    : ApplyMyClubRank();    break;
            case (int)MainMenuSceneUI.Contents.League    : ApplyLeagueRank();    break;
            case (int)MainMenuSceneUI.Contents.EventMatch: ApplyEventModeRank(); break;
            case (int)MainMenuSceneUI.Contents.Challenge : ApplyChallengeRank(); break;
        }
    }

    void ApplyQuickMatch()
    {
        if(null == this.dataItemUIs) return;

        QuickMatch.MainMenuInfo info = Singleton<QuickMatchManager>.Inst.mainMenuInfo;

        //1. 가장 많이 사용한 팀
        if(1 <= this.dataItemUIs.Length && null != this.dataItemUIs[0])
        {   
            // A team TID of 0 or below means no team is recorded; the slot then shows a
            // placeholder string and hides the sub line.
            if(0 < info.mostTeamTID)
            {
                string desc = Manage.Utility.GetTeamNameFromTeamTID(info.mostTeamTID);
                this.dataItemUIs[0].Set(929029, desc, Manage.Utility.GetStringFormat( 929041, info.mostCount)  ); //가장 많이 사용한 팀 || ~회
            }
            else
            {
                this.dataItemUIs[0].Set(929029, Manage.Utility.GetString(929040), null);   //가장 많이 사용한 팀
            }            
        }
        //2. 가장 높은 승률 팀
        if(2 <= this.dataItemUIs.Length && null != this.dataItemUIs[1])
        {
            if(0 < info.bestWinTeamTID)
            {
                string desc = Manage.Utility.GetTeamNameFromTeamTID(info.bestWinTeamTID);
                this.dataItemUIs[1].Set(929030, desc, Manage.Utility.GetStringFormat(929042, info.bestWinRate) ); //가장 높은 승률 팀
            }
            else
            {
                this.dataItemUIs[1].Set(929030, Manage.Utility.GetString(929040), null);   //가장 높은 승률 팀
            }            
        }
        //3. 베스트 방어율
        if(3 <= this.dataItemUIs.Length && null != this.dataItemUIs[2])
        {
            if(0 < info.bestERATeamTID)
            {
                string desc = Manage.Utility.GetTeamNameFromTeamTID(info.bestERATeamTID);
                // ERA is shown with two decimals, so 3.456 becomes 3.46; the other two slots
                // format their sub text through string-table formats instead.
                this.dataItemUIs[2].Set(929031, desc, info.bestERA.ToString("0.00") );  //베스트 방어율
            }
            else
            {
                this.dataItemUIs[2].Set(929031, Manage.Utility.GetString(929040), null);   //베스트 방어율
            }  
        }
    }

    void ApplyMyClub()
    {
        if(null == this.dataItemUIs) return;

        bool isCreate = Singleton<MyClubManager>.Inst.isCreate;

        // The before/after-create groups switch first. Without a club, the data slots are left
        // untouched and keep their previous text.
        this.ApplyGroup(isCreate);
        if(!isCreate) return;

        MyClub.MainMenuInfo info = Singleton<MyClubManager>.Inst.mainMenuInfo;

        //1.나의 기량 진행 순위
        if(1 <= this.dataItemUIs.Length && null != this.dataItemUIs[0])
        {
            if(0 < info.myActionRank)
            {
                this.dataItemUIs[0].Set(929032, Manage.Utility.GetStringFormat(929043, info.myActionRank));    //나의 기량 진행 순위 || ~위
            }
            else
            {
                this.dataItemUIs[0].Set(929032, Manage.Utility.GetString(929040), null);   //나의 기량 진행 순위
            }            
        }
        //2.나의 타격폼 순위
        if(2 <= this.dataItemUIs.Length && null != this.dataItemUIs[1])
        {
            if(0 < info.myHighlightRank)
            {
                this.dataItemUIs[1].Set(929033, Manage.Utility.GetStringFormat(929043, info.myHighlightRank) );     //나의 타격폼 순위
            }
            else
            {
                this.dataItemUIs[1].Set(929033, Manage.Utility.GetString(929040), null);   //나의 타격폼 순위
            }            
        }
        //3.구단 총 전력
        if(3 <= this.dataItemUIs.Length && null != this.dataItemUIs[2])
        {
            if(0 < info.myOverall)
            {
                // Overall is shown as a plain integer; a value of 0 or below uses a different
                // placeholder string than the rank slots.
                this.dataItemUIs[2].Set(929034, info.myOverall.ToString(), null);   //구단 총 전력
            }
            else
            {
                this.dataItemUIs[2].Set(929034, Manage.Utility.GetString(929055), null);
            }            
        }
    }

    /// <summary>
    /// Every slot gets the same placeholder main text, whatever the data.
    /// </summary>
    void ApplyLeague()
    {
        if(null == this.dataItemUIs) return;

        //1.마지막참여시즌 내 최고순위
        if(1 <= this.dataItemUIs.Length && null != this.dataItemUIs[0])
        {
            //마지막시즌 조회 API 대신 lock
            this.dataItemUIs[0].Set(929035, Manage.Utility.GetString(929054), null);
        }
        //2.명예의 전당 진출
        if(2 <= this.dataItemUIs.Length && null != this.dataItemUIs[1])
        {
            //마지막시즌 조회 API 대신 lock
            this.dataItemUIs[1].Set(929036, Manage.Utility.GetString(929054), null);
        }
        //3.마지막 등급
        if(3 <= this.dataItemUIs.Length && null != this.dataItemUIs[2])
        {
            //마지막시즌 조회 API 대신 lock
            this.dataItemUIs[2].Set(929037, Manage.Utility.GetString(929054), null);
        }
    }

    /// <summary>
    /// Fills only two slots; a third slot in the array keeps its previous content.
    /// </summary>
    void ApplyEventMode()
    {
        if(null == this.dataItemUIs) return;

        //1.월드챔피언십
        if(1 <= this.dataItemUIs.Length && null != this.dataItemUIs[0])
        {
            //마지막시즌 조회 API 대신 lock
            this.dataItemUIs[0].Set(929038, Manage.Utility.GetString(929054), null);
        }
        //2.명예의 전당 진출
        if(2 <= this.dataItemUIs.Length && null != this.dataItemUIs[1])
        {
            //마지막시즌 조회 API 대신 lock
            this.dataItemUIs[1].Set(929039, Manage.Utility.GetString(929054), null);
        }        
    }

    void ApplyChallenge()
    {
        if(null == this.dataItemUIs) return;

        // Every value depends on info.isValid. When it is false, the first slot shows a
        // placeholder and the other two show a dash.
        Challenge.MainMenuInfo info = Singleton<ChallengeManager>.Inst.GetMainMenuInfo();

        //1. 주차 챌린지
        if(1 <= this.dataItemUIs.Length && null != this.dataItemUIs[0])
        {
            this.dataItemUIs[0].Set(960002, info.isValid ? Challenge.Utility.GetContentName(Challenge.Mode.Weekly, info.tID) : Manage.Utility.GetString(929040));   
        }
        //2. 주차 챌린지 추천순위
        if(2 <= this.dataItemUIs.Length && null != this.dataItemUIs[1])
        {
            // The title is a format string that wraps another string-table entry. A rank of 0 or
            // below also shows a dash; for example, a valid info with rank 0 gives "-".
            this.dataItemUIs[1].Set(Manage.Utility.GetStringFormat(960004, Manage.Utility.GetString(960002)), info.isValid && 0 < info.rank ? info.rank.ToString() : "-");   
        }
        //3. 업적 달성도
        if(3 <= this.dataItemUIs.Length && null != this.dataItemUIs[2])
        {
            // The achievement title comes from the weekly list's achievementKind, not from info.
            this.dataItemUIs[2].Set(Manage.Utility.GetStringFormat(960005, Challenge.Utility.GetAchievementName(Singleton<ChallengeManager>.Inst.weeklyList.achievementKind)), info.isValid && 0 < info.achieveValue ? info.achieveValue.ToString() : "-");   
        }
    }


    /// <summary>
    /// Also caches the manager's rankers in curRankers, so OnRankerDetail resolves clicks against
    /// the same lists.
    /// </summary>
    void ApplyMyClubRank()
    {
        if(null == this.rankItmeUIs) return;

        MyClub.MainMenuInfo info = Singleton<MyClubManager>.Inst.mainMenuInfo;

        this.curRankers = info.rankers;
        // curTab 0 or 1 picks that tab's list; a null list hides the whole ranking group.
        List<MainMenu.Ranker> rankers = this.curRankers.Get(this.curTab);

        UIUtil.SetActive(this.go_RankingGroup, null != rankers);
        if(null == rankers) return;

        // Iterates the ranker list, not the rows. Rows beyond rankers.Count keep what they last
        // showed, and rankers beyond the row count are skipped by the length check.
        for (int i = 0; i < rankers.Count; ++i)
        {
            if(i+1 <= rankItmeUIs.Length && null != rankItmeUIs[i])
            {
                MainMenu.Ranker ranker = ((null == rankers) || (i+1 > rankers.Count)) ? null : rankers[i];
                // An entry marked invalid still keeps its position; for example, an invalid third
                // entry shows the placeholder name with rank 3.
                if(null != ranker && ranker.isValid)
                {                    
                    rankItmeUIs[i].Set(ranker.accountName, ranker.ranking);
                }
                else
                {
                    rankItmeUIs[i].Set(Manage.Utility.GetString(929056), i+1);
                }
            }
        }
    }

    /// <summary>
    /// League has no ranking data here, so every row shows the placeholder name with its position
    /// as the rank; for example, row 4 shows rank 4 as numbered text.
    /// </summary>
    void ApplyLeagueRank()
    {
        if(null == this.rankItmeUIs) return;

        for (int i = 0; i < rankItmeUIs.Length; ++i)
        {
            rankItmeUIs[i].Set(Manage.Utility.GetString(929056), i+1);
        }
    }    

    /// <summary>
    /// Same placeholder fill as ApplyLeagueRank.
    /// </summary>
    void ApplyEventModeRank()
    {
        if(null == this.rankItmeUIs) return;

        for (int i = 0; i < rankItmeUIs.Length; ++i)
        {
            rankItmeUIs[i].Set(Manage.Utility.GetString(929056), i+1);
        }
    }    

    /// <summary>
    /// Written by the MyClub and Challenge rank methods and read by OnRankerDetail; it stays null
    /// until one of them runs.
    /// </summary>
    MainMenu.RankerEx curRankers;
    void ApplyChallengeRank()
    {
        if(null == this.rankItmeUIs) return;

        curRankers = Singleton<ChallengeManager>.Inst.rankers;
        List<MainMenu.Ranker> rankers = curRankers.Get(this.curTab);
        
        // Unlike ApplyMyClubRank, a null list returns without hiding go_RankingGroup, and the rows
        // keep their previous content.
        if(null == rankers) return;

        for (int i = 0; i < rankers.Count; ++i)
        {
            if(i+1 <= rankItmeUIs.Length && null != rankItmeUIs[i])
            {
                MainMenu.Ranker ranker = ((null == rankers) || (i+1 > rankers.Count)) ? null : rankers[i];
                if(null != ranker && ranker.isValid)
                {                    
                    rankItmeUIs[i].Set(ranker.accountName, ranker.ranking);
                }
                else
                {
                    rankItmeUIs[i].Set(Manage.Utility.GetString(929056), i+1);
                }
            }
        }
    }

    /// <summary>
    /// Names the two rank tabs with fixed string IDs; the MyClub and event versions differ only in
    /// the IDs.
    /// </summary>
    void ApplyLeagueTab()
    {
        if(null == this.rankTabUIs) return;
            
        if(1 <= this.rankTabUIs.Length && null != this.rankTabUIs[0])
        {
            this.rankTabUIs[0].SetName(929050);
        }
        if(2 <= this.rankTabUIs.Length && null != this.rankTabUIs[1])
        {
            this.rankTabUIs[1].SetName(929051);
        }
    }

    void ApplyMyClubTab()
    {
        if(null == this.rankTabUIs) return;
            
        if(1 <= this.rankTabUIs.Length && null != this.rankTabUIs[0])
        {
            this.rankTabUIs[0].SetName(929048);
        }
        if(2 <= this.rankTabUIs.Length && null != this.rankTabUIs[1])
        {
            this.rankTabUIs[1].SetName(929049);
        }
    }
    void ApplyEventModeTab()
    {
        if(null == this.rankTabUIs) return;
            
        if(1 <= this.rankTabUIs.Length && null != this.rankTabUIs[0])
        {
            this.rankTabUIs[0].SetName(929052);
        }
        if(2 <= this.rankTabUIs.Length && null != this.rankTabUIs[1])
        {
            this.rankTabUIs[1].SetName(929053);
        }
    }

    /// <summary>
    /// Challenge names only the first tab; a second tab keeps its previous label.
    /// </summary>
    void ApplyChallengeTab()
    {
        if(null == this.rankTabUIs) return;

        if(1 <= this.rankTabUIs.Length && null != this.rankTabUIs[0])
        {
            this.rankTabUIs[0].SetName(960002);
        }
    }

    void AdjustTab()
    {
        if(null == this.rankTabUIs) return;

        // Every rankTabUIs entry must be assigned, because the elements are used here without a
        // null check.
        for (int i = 0; i < rankTabUIs.Length; i++)
        {
            rankTabUIs[i].Adjust(i == this.curTab);
        }
    }

    /// <summary>
    /// A tab change redraws only the highlight and the ranks; the data slots and tab names stay as
    /// they are.
    /// </summary>
    void OnRankTabChange(int tabID)
    {
        this.curTab = tabID;

        this.AdjustTab();
        this.RefreshRank();
    }
    //============================================================================
    public void OnClickEnter()
    {
        if(null != this.onEnter)
        {
            this.onEnter(this.contentsNo);
        }
    }

    /// <summary>
    /// Button hooks that map the two tab buttons to indices 0 and 1.
    /// </summary>
    public void OnClickRankTab_1() { this.OnRankTabChange(0); }
    public void OnClickRankTab_2() { this.OnRankTabChange(1); }

    /// <summary>
    /// index is the 0-based row that was clicked. Out-of-range rows and invalid entries are
    /// ignored; a valid entry sends a lineup request for that account.
    /// </summary>
    void OnRankerDetail(int index)
    {
        List<MainMenu.Ranker> rankers = this.curRankers.Get(this.curTab);
        MainMenu.Ranker ranker = (0 > index || index >= rankers.Count) ? null : rankers[index];
        if(null != ranker && ranker.isValid)
        {
            Singleton<DataGlobalProtocol>.Inst.OnSend_R_VERSUS_USER_LINEUP(ranker.accountID);
        }
    }

    /// <summary>
    /// The five row hooks map to indices 0 to 4.
    /// </summary>
    public void OnClickDetailRanking1() { this.OnRankerDetail(0); }
    public void OnClickDetailRanking2() { this.OnRankerDetail(1); }
    public void OnClickDetailRanking3() { this.OnRankerDetail(2); }
    public void OnClickDetailRanking4() { this.OnRankerDetail(3); }
    public void OnClickDetailRanking5() { this.OnRankerDetail(4); }

    //============================================================================
}
