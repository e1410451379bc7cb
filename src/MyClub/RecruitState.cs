/*
 * Holds the client-side state for placement matches, free-agent recruit slots, card trades and the
 * auction house. PlacementMatchInfo builds a match against a computer team. SetPlacementMatch
 * resets one MatchInfo and two TeamInfo entries (index 0 away, 1 home) and fills the rule, stadium
 * and both teams at random. It then pushes the result into the versus match data manager and into
 * the Action or Highlight versus mode. RecruitFAData keeps table-sized RecruitFASlot arrays
 * addressed by slot number, RecruitTradeData collects source cards and works out the trade cost,
 * and the auction classes hold listings, their timers and search filters. Most shared state is
 * reached through the MyClubManager and UserInfo singletons.
 */
using System;
using System.Collections.Generic;

namespace MyClub
{
    public class PlacementMatchInfo
    {
        /// <summary>
        /// Creates the match info and exactly two team entries up front, so homeTeam, awayTeam,
        /// myTeam and opTeam can index the array without null checks.
        /// </summary>
        public PlacementMatchInfo()
        {
            matchInfo = new MatchInfo();
            teamInfo = new TeamInfo[2];
            for (int i = 0; i < teamInfo.Length; i++)
            {
                teamInfo[i] = new TeamInfo();
            }

            matchInfo.isPlacemnetMatch = false;
        }

        /// <summary>
        /// Match-level settings for one placement match; Reset and the constructor leave the enums
        /// at Max and the numbers at zero. Nothing in this class assigns weatherTID or timeTID
        /// apart from Reset, so both reach SetMatch as zero.
        /// </summary>
        public class MatchInfo
        {
            public VersusType versusType;
            public PlayRuleType rule;
            public int stadiumTID;
            public int weatherTID;
            public int timeTID;
            public bool isTieBreaking;
            public int startInning; // 시작 이닝
            public int endInning; // 종료 이닝
            public bool isPlacemnetMatch;

            public MatchInfo()
            {
                Reset();
            }
            
            public void Reset()
            {
                versusType = VersusType.Max;
                rule = PlayRuleType.Max;
                stadiumTID = 0;
                weatherTID = 0;
                timeTID = 0;
                isTieBreaking = false;
                startInning = 0;
                endInning = 0;
                isPlacemnetMatch = false;
            }
        }

        /// <summary>
        /// Per-team settings; SetMyTeam and SetOpTeam each fill one entry, and Reset drops the
        /// roster reference to null.
        /// </summary>
        public class TeamInfo
        {
            public Roster roster;
            public int accountID; // 누구인지 알기 위함(고유Key, COM은 accountID=1)
            public FieldType field;
            public int teamTID;
            public int emblemTID;
            public int uniformTID;
            public int startPitcherOrder;
            public int pitchCount; // 경기당 투구 수
            public string name;
            public bool bPlay; // 경기 참여(true: 플레이 / false: 연출)
            public bool isMyTeam;

            public TeamInfo()
            {
                Reset();
            }

            public void Reset()
            {
                roster = null;
                accountID = 0;
                field = FieldType.Max;
                teamTID = 0;
                emblemTID = 0;
                uniformTID = 0;
                startPitcherOrder = 0;
                pitchCount = 0;
                name = string.Empty;
                bPlay = false;
                isMyTeam = false;
            }
        }

        public MatchInfo matchInfo { get; private set; }
        public TeamInfo[] teamInfo { get; private set; }

        /// <summary>
        /// Index 1 is home and index 0 is away; SetMyTeam and SetOpTeam use the same mapping when
        /// they pick an entry from isHome.
        /// </summary>
        public TeamInfo homeTeam { get { return teamInfo[1]; } }
        public TeamInfo awayTeam { get { return teamInfo[0]; } }

        /// <summary>
        /// Both are decided by homeTeam.isMyTeam alone: if the player's team landed at away,
        /// homeTeam.isMyTeam is false and myTeam returns index 0.
        /// </summary>
        public TeamInfo myTeam { get { return homeTeam.isMyTeam ? teamInfo[1] : teamInfo[0]; } }
        public TeamInfo opTeam { get { return homeTeam.isMyTeam ? teamInfo[0] : teamInfo[1]; } }

        private MyClubManager myClubMgr { get { return Singleton<MyClubManager>.Inst; } }

        /// <summary>
        /// Clears the values but keeps the same MatchInfo and TeamInfo instances, so references
        /// taken earlier stay valid.
        /// </summary>
        public void Reset()
        {
            matchInfo.Reset();
            homeTeam.Reset();
            awayTeam.Reset();
        }

        public bool IsPlacementMatch()
        {
            return matchInfo == null ? false : matchInfo.isPlacemnetMatch;
        }

        /// <summary>
        /// Builds a full placement match against a computer team, and the order of steps matters.
        /// The rule needs versusType. SetMatch reads the rule's innings, the stadium and both
        /// teams. SetVersusMatchInfo reads the start pitchers that SetMatch builds into the match
        /// data manager. Only vsInfo.type is read, and the method returns true on every path that
        /// completes.
        /// </summary>
        public bool SetPlacementMatch(VersusInfo vsInfo)
        {
            Reset();
            matchInfo.isPlacemnetMatch = true;
            matchInfo.versusType = vsInfo.type;

            // 1.플레이 타입별(VersusType) 경기룰 설정
            SetPlayTypeSetting();

            // 2.경기장 설정
            SetStadium();

            // 3.홈/어웨이 무작위 설정( Home:1 Away:0 )
            bool isHome = UnityEngine.Random.Range(0, 100) > 50;
            // isHome is true when Range(0, 100), which yields 0 to 99, gives 51 or more, that is
            // for 49 of the 100 values. The computer always gets the other entry, so the two sides
            // never share an index.
            SetMyTeam(isHome);
            SetOpTeam(!isHome);

            // 매치 셋팅
            SetMatch();

            SetVersusMatchInfo();
            return true;
        }

        /// <summary>
        /// Chooses the inning rule from versusType, then rolls one pitch count from the rule's
        /// table row and gives that count to both teams.
        /// </summary>
        private void SetPlayTypeSetting()
        {
            // 이닝 및 기타 조건
            switch (matchInfo.versusType)
            {
                // Any other versus type keeps the rule that Reset set, PlayRuleType.Max.
                case VersusType.Action:
                    matchInfo.rule = PlayRuleType.Inning4;
                    break;
                case VersusType.Highlight:
                    matchInfo.rule = PlayRuleType.Inning9;
                    break;
            }

            // 1. 이닝 설정(4회/9회)
            PlayTypeSettingData setInningData = PlayTypeSettingTBL.GetData(matchInfo.rule);
            // When the rule has no table row, the pitch counts and innings stay at zero from
            // Reset.
            if (setInningData != null)
            {
                // 2. 투구수 설정(임의의 수로 설정)
                int pitchCount = UnityEngine.Random.Range(setInningData.minPitchCount, setInningData.maxPitchCount + 1);
                // Integer Range excludes its upper bound, hence maxPitchCount + 1: with min 80 and
                // max 100 the roll is 80 to 100 inclusive.
                homeTeam.pitchCount = pitchCount;
                awayTeam.pitchCount = pitchCount;

                matchInfo.startInning = setInningData.startInning;
                matchInfo.endInning = setInningData.endInning;
            }
        }

        /// <summary>
        /// Picks one usable stadium uniformly at random; when the table returns null, stadiumTID
        /// stays 0.
        /// </summary>
        private void SetStadium()
        {
            List<int> usableStadiums = StadiumTBL.GetUsableStadiumTIDs();
            if (usableStadiums != null)
            {
                int idx = UnityEngine.Random.Range(0, usableStadiums.Count);
                matchInfo.stadiumTID = usableStadiums[idx];
            }
           
        }

        /// <summary>
        /// Fills the player's entry from the manager's roster and the UserInfo singleton;
        /// uniformTID is the equipped uniform's uID, or 0 when none is equipped.
        /// </summary>
        private void SetMyTeam(bool isHome)
        {
            TeamInfo opTeamInfo = isHome ? teamInfo[1] : teamInfo[0];
            if (opTeamInfo != null)
            {
                // 1. 팀 정보           
                opTeamInfo.roster = myClubMgr.roster;
                opTeamInfo.accountID = Singleton<UserInfo>.Inst.accountID;
                opTeamInfo.field = isHome ? FieldType.Home : FieldType.Away;
                opTeamInfo.teamTID = myClubMgr.teamTID;
                opTeamInfo.emblemTID = Singleton<UserInfo>.Inst.emblemTID;
                opTeamInfo.uniformTID = myClubMgr.teamOption.equip.isEquipUniform ? myClubMgr.teamOption.equip.uniform.uID : 0;
                // Range(0, 5) gives a starting pitcher order from 0 to 4.
                opTeamInfo.startPitcherOrder = UnityEngine.Random.Range(0, 5);
                opTeamInfo.name = Singleton<UserInfo>.Inst.accountName;
                opTeamInfo.bPlay = true;
                opTeamInfo.isMyTeam = true;
            }
        }

        /// <summary>
        /// Fills the computer entry with a team from GetPlacementOpTeam, a roster built for that
        /// team, accountID 1 and bPlay false.
        /// </summary>
        private void SetOpTeam(bool isHome)
        {
            // 1. 팀 정보
            TeamInfo comTeamInfo = isHome ? teamInfo[1] : teamInfo[0];
            if (comTeamInfo != null)
            {
                // teamTID must be set before the next line, which builds the roster from it.
                comTeamInfo.teamTID = GetPlacementOpTeam();
                comTeamInfo.roster = RosterFactory.BuildRoster_MyClubSelectTeam(comTeamInfo.teamTID);
                comTeamInfo.accountID = 1;
                comTeamInfo.field = isHome ? FieldType.Home : FieldType.Away;
                comTeamInfo.emblemTID = 0;
                comTeamInfo.uniformTID = 0;
                comTeamInfo.startPitcherOrder = UnityEngine.Random.Range(0, 5);
                comTeamInfo.name = "COM";
                comTeamInfo.bPlay = false;
                comTeamInfo.isMyTeam = false;
            }
        }

        /// <summary>
        /// Looks up the placement team list for the next round, which is the current round for this
        /// versusType plus one, and picks one entry at random. A current round of 2 reads list 3.
        /// Returns 0 when the table has no list.
        /// </summary>
        private int GetPlacementOpTeam()
        {
            List<MyClubPlacementMatchTeamData> placementTeams = MyClubPlacementMatchTeamTBL.GetList(myClubMgr.placementMatchRec.GetCurrRound(matchInfo.versusType) + 1);
            if (placementTeams != null)
            {
                int idx = UnityEngine.Random.Range(0, placementTeams.Count);
                return placementTeams[idx].teamTID;
            }

            return 0;
        }

        /// <summary>
        /// Rebuilds the versus match data manager for this match. It clears the manager and sets
        /// MyClub versus mode with a single-play or single-highlight module. It copies the
        /// manager's existing game number, rule, level, passing-inning and DH settings into a
        /// DataLoader, next to this match's innings, stadium, weather, time and tie-break flag. It
        /// then builds both teams and applies the GameLoader before the DataLoader.
        /// </summary>
        public void SetMatch()
        {
            Match.DataManager dataMgr = myClubMgr.versus.matchDataMgr;
            dataMgr.Destroy();
            dataMgr.ApplyGameMode(Match.GameMode.MyClub, Match.GameSubMode.MyClub_Versus);
            dataMgr.SetModuleType(matchInfo.versusType == VersusType.Action ? Match.PlayModuleType.SinglePlay : Match.PlayModuleType.SingleHighlight);

            Match.DataLoader setData = new Match.DataLoader();
            Match.GameLoader setLoader = new Match.GameLoader();

            // Data매니저에 셋팅이 되어있는거 가져오고 필요한 만큼만 셋팅
            setData.gameNo = dataMgr.setInfo.gameNo;
            setData.gameRule = dataMgr.setInfo.gameRule;
            setData.gameLevel = dataMgr.setInfo.gameLevel;
            setData.startInning = matchInfo.startInning;
            setData.endInning = matchInfo.endInning;
            setData.passInning = dataMgr.setInfo.passInning;//패싱 이닝 상태에 영향을 끼침
            setData.stadiumTID = matchInfo.stadiumTID;
            setData.weatherTID = matchInfo.weatherTID;
            setData.timeTID = matchInfo.timeTID;
            setData.isWithDH = dataMgr.setInfo.isWithDH; //DH룰
            setData.isTieBreaking = matchInfo.isTieBreaking;
            setData.isPlacementMatch = true;


            //팀정보 셋
            TeamFactory.BuildPlacementMatchTeam(dataMgr, myClubMgr.placementMatch.homeTeam, false);
            TeamFactory.BuildPlacementMatchTeam(dataMgr, myClubMgr.placementMatch.awayTeam, false);

            Match.TeamInfo inData;// datamanager 팀정보
            Match.xTeamLoadData outData;//데이터 쪽으로 넘겨줄 팀정보
            
            inData = dataMgr.teamMgr.GetTeam(FieldType.Home);
            outData = setData.homeTeamData;
            setData.MakeTeamLoadData( ref inData, ref outData, FieldType.Home);

            inData = dataMgr.teamMgr.GetTeam(FieldType.Away);
            outData = setData.awayTeamData;
            setData.MakeTeamLoadData(ref inData, ref outData, FieldType.Away);

            // 예외처리 : 투구수의 홈, 어웨이가 반대임
            setLoader.awayTeamInfo.pitchCount = homeTeam.pitchCount;
            setLoader.homeTeamInfo.pitchCount = awayTeam.pitchCount;

            // Loader
            setLoader.isNetMode = false;
            setLoader.playType = (matchInfo.versusType == VersusType.Action ? Match.PlayType.Play : Match.PlayType.Highlight);
            setLoader.playTypeBegin = setLoader.playType;

            dataMgr.ApplyGameLoader(setLoader);//게임 모드 셋팅

            //매치 데이터에 적용
            setData.ApplyMatchData(dataMgr);
        }

        /// <summary>
        /// Mirrors this match into a VersusMatchInfo for the Action or Highlight versus mode. The
        /// local named matchInfo hides the property, which is why the property is reached through
        /// this. Start pitchers come from the data manager's team manager, so SetMatch must run
        /// first. For any other versus type the object is built but handed to no mode.
        /// </summary>
        public void SetVersusMatchInfo()
        {
            VersusMatchInfo matchInfo = new VersusMatchInfo(this.matchInfo.versusType);

            matchInfo.stadiumID = this.matchInfo.stadiumTID;

            VersusMatchTeam awayTeam = new VersusMatchTeam();
            awayTeam.userKey = this.awayTeam.accountID;
            awayTeam.teamTID = this.awayTeam.teamTID;
            awayTeam.emblem = this.awayTeam.emblemTID;
            awayTeam.pitcherIdx = this.awayTeam.startPitcherOrder;
            awayTeam.name = this.awayTeam.name;
            awayTeam.pitcher = myClubMgr.versus.matchDataMgr.teamMgr.awayTeam.startPitcher;
            awayTeam.rank.SetRank((byte)this.matchInfo.versusType,0,0);

            VersusMatchTeam homeTeam = new VersusMatchTeam();
            homeTeam.userKey = this.homeTeam.accountID;
            homeTeam.teamTID = this.homeTeam.teamTID;
            homeTeam.emblem = this.homeTeam.emblemTID;
            homeTeam.pitcherIdx = this.homeTeam.startPitcherOrder;
            homeTeam.name = this.homeTeam.name;
            homeTeam.pitcher = myClubMgr.versus.matchDataMgr.teamMgr.homeTeam.startPitcher;
            homeTeam.rank.SetRank((byte)this.matchInfo.versusType, 0, 0);

            matchInfo.awayTeam = awayTeam;
            matchInfo.homeTeam = homeTeam;
            matchInfo.isPlacementMatch = true;

            //경기 타입에 따라 정보 셋팅
            switch (this.matchInfo.versusType)
            {
                case VersusType.Action:
                    myClubMgr.versus.action.SetMatchInfo(matchInfo);
                    break;
                case VersusType.Highlight:
                    myClubMgr.versus.highlight.SetMatchInfo(matchInfo);
                    break;
            }
        }
    }

    /// <summary>
    /// One free-agent slot backed by a table row. It starts open when the row is active, and its
    /// recruit currency and price are set separately by RecruitFAData.OnOpen.
    /// </summary>
    public class RecruitFASlot
    {
        public RecruitFASlot(MyClubFarmPlayerSlotData tblData)
        {
            slotTBLData = tblData;
            isOpen = tblData == null ? false : tblData.isActive;
            recruitMoneyType = MoneyType.Max;
            recruitMoney = 0;
        }

        public bool isOpen { get; private set; }
        public MyClubFarmPlayerSlotData slotTBLData { get; private set; }
        public bool isBuyToday { get; private set; }
        public PlayerBase slotPlayer { get; private set; }

        /// <summary>
        /// slotNo, openMoneyType and openMoney fall back to 0 or Max when there is no table row.
        /// </summary>
        public int slotNo { get { return slotTBLData == null ? 0 : slotTBLData.slotNo; } }
        public bool isVaildPlayer { get { return slotPlayer == null ? false : true; } }
        public MoneyType openMoneyType { get { return slotTBLData == null ? MoneyType.Max : slotTBLData.moneyType; } }
        public long openMoney { get { return slotTBLData == null ? 0 : slotTBLData.moneyValue; } }

        public MoneyType recruitMoneyType;
        public long recruitMoney;

        /// <summary>
        /// Closes the slot and drops its player; isBuyToday and the recruit price keep their
        /// values.
        /// </summary>
        public void Clear()
        {
            isOpen = false;
            slotPlayer = null;
        }

        /// <summary>
        /// Builds a new card from cardTID, replacing any previous slot player.
        /// </summary>
        public void OnOpen(int cardTID, bool isBuyToday)
        {
            isOpen = true;
            this.isBuyToday = isBuyToday;
            slotPlayer = PlayerFactory.BuildNewCard(cardTID);
        }

        public void OnBuy()
        {
            isBuyToday = true;
        }
    }

    /// <summary>
    /// Holds one slot per row of the farm player slot table. Rows are looked up as index + 1, so
    /// slots[0] holds table row 1, and an index stays null when its row is missing.
    /// </summary>
    public class RecruitFAData
    {
        public RecruitFAData()
        {
            int slotCount = Singleton<MyClubFarmPlayerSlotTBL>.Inst.count;
            slots = new RecruitFASlot[slotCount];
            for (int i = 0; i < slotCount; i++)
            {
                MyClubFarmPlayerSlotData slotData = MyClubFarmPlayerSlotTBL.GetData(i + 1);
                if (slotData != null)
                {
                    slots[i] = new RecruitFASlot(slotData);
                }
            }
        }

        public RecruitFASlot[] slots;
        public ExpireTimer expireTimer = new ExpireTimer();

        public void Clear()
        {
            for (int i = 0; i < slots.Length; i++)
            {
                slots[i].Clear();
            }
        }

        /// <summary>
        /// Searches linearly by slot number, not by index, and returns null when no slot matches.
        /// </summary>
        public RecruitFASlot GetSlot(int slotNo)
        {
            for (int i = 0; i < slots.Length; i++)
            {
                if (slots[i].slotNo == slotNo)
                {
                    return slots[i];
                }
            }

            return null;
        }

        /// <summary>
        /// Does nothing for an unknown slot number; otherwise opens the slot with a new card and
        /// stores the recruit currency and price.
        /// </summary>
        public void OnOpen(int slotNo, int cardTID, MoneyType recruitMoneyType, long recruitPrice, bool isBuyToday)
        {
            RecruitFASlot slot = GetSlot(slotNo);
            if (slot == null)
            {
                return;
            }

            slot.OnOpen(cardTID, isBuyToday);
            slot.recruitMoneyType = recruitMoneyType;
            slot.recruitMoney = recruitPrice;
        }

        public void SetExpireTimer(int remainSec)
        {
            expireTimer.Active(remainSec);
        }

        public void SetBuy(int slotNo)
        {
            RecruitFASlot slot = GetSlot(slotNo);
            if (slot == null)
            {
                return;
            }

            slot.OnBuy();
        }

        /// <summary>
        /// Returns false both for an unknown slot number and for a closed slot.
        /// </summary>
        public bool IsOpenSlot(int slotNo)
        {
            RecruitFASlot slot = GetSlot(slotNo);
            return slot != null && slot.isOpen;
        }
    }

    /// <summary>
    /// 카드 트레이드 데이터
    /// </summary>
    public class RecruitTradeData
    {
        /// <summary>
        /// Collects the source cards for a trade and the result the trade returns; isTrading turns
        /// on only through SetResult with a positive card TID.
        /// </summary>
        public RecruitTradeData()
        {
            sources = new List<PlayerBase>();
            retryCount = 0;
            tradingCardTID = 0;
            isResSpecial = false;
        }

        public List<PlayerBase> sources { get; private set; }
        public int currentOption { get; private set; } // 트레이드 방식(0:조각 1:완제품)
        public int retryCount { get; private set; }
        public int tradingCardTID { get; private set; } // 교환 완료후 CardID
        public bool isTrading { get; private set; }
        public bool isResSpecial { get; private set; }

        public long optionMoney = 0;
        public MoneyType optionMoneyType = MoneyType.Max;
        
        /// <summary>
        /// Counts the sources only; IsAbleTrade also looks at the trade state.
        /// </summary>
        public bool isAbleTrade { get { return sources.Count >= 3; } }

        /// <summary>
        /// Resets everything except isResSpecial, which keeps the last result's value until
        /// SetResult runs again.
        /// </summary>
        public void Clear()
        {
            sources.Clear();
            retryCount = 0;
            tradingCardTID = 0;
            isTrading = false;
            currentOption = 0;

            optionMoneyType = MoneyType.Max;
            optionMoney = 0;
        }

        /// <summary>
        /// Null cards are ignored; there is no duplicate check, so the same card can be added more
        /// than once.
        /// </summary>
        public void AddCard(PlayerBase pBase)
        {
            if (pBase == null)
            {
                return;
            }

            sources.Add(pBase);
        }

        /// <summary>
        /// Removes source entries whose cardUID equals UID; a UID of zero or below is ignored.
        /// </summary>
        public void DelCard(int UID)
        {
            if (UID <= 0)
            {
                return;
            }

            for (int i = 0; i < sources.Count; i++)
            {
                if (sources[i].cardUID == UID)
                {
                    sources.RemoveAt(i);
                }
            }
        }

        public void SetTradeType(int selectOption)
        {
            currentOption = selectOption;
        }

        /// <summary>
        /// isTrading follows the card TID: a TID of 0 or below means no trade is in progress.
        /// </summary>
        public void SetResult(int tradingCardTID, bool isSpecial)
        {
            this.tradingCardTID = tradingCardTID;
            this.isTrading = tradingCardTID > 0 ? true : false;
            this.isResSpecial = isSpecial;
        }

        public void SetRetryCount(int retryCount)
        {
            this.retryCount = retryCount;
        }

        /// <summary>
        /// The total cost is the table's TradeValue plus the selected option's extra, so a base of
        /// 100 and an optionMoney of 20 give 120.
        /// </summary>
        public long GetPrice()
        {
            long price = MyClubCommonDefineTBL.GetData(MyClubCommonDefineData.TradeValue);
            return price + optionMoney;
        }

        /// <summary>
        /// Picks the stronger currency of the base cost and the option: Cash if either one is Cash,
        /// else Gold if either one is Gold, else the option's own type. A Gold base with an option
        /// of Max gives Gold; with no Cash or Gold on either side the result is the option's type,
        /// even when that is Max.
        /// </summary>
        public MoneyType GetMoneyType()
        {
            MoneyType moneyType = (MoneyType)MyClubCommonDefineTBL.GetData(MyClubCommonDefineData.TradeCost);
            if (optionMoneyType == MoneyType.Cash || moneyType == MoneyType.Cash)
            {
                return MoneyType.Cash;
            }
            else if(optionMoneyType == MoneyType.Gold || moneyType == MoneyType.Gold)
            {
                return MoneyType.Gold;
            }

            return optionMoneyType;
        }

        /// <summary>
        /// While no trade is running, at least three source cards are needed; while trading, a
        /// positive result card TID is needed.
        /// </summary>
        public bool IsAbleTrade()
        {
            if (isTrading == true && tradingCardTID <= 0)
            {
                return false;
            }

            if (isTrading == false && sources.Count < 3)
            {
                return false;
            }

            return true;
        }

        public bool IsIncludePlayer(int uID)
        {
            for (int i = 0; i < sources.Count; i++)
            {
                if (sources[i].cardUID == uID)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// A combine needs three or more sources that all share the first card's cardTID, plus
        /// option 0. Three copies of one TID with option 1 return false, and so do two copies with
        /// option 0.
        /// </summary>
        public bool IsCombine()
        {
            if (sources == null || sources.Count <= 2)
            {
                return false;
            }

            for (int i = 1; i < sources.Count; i++)
            {
                if (sources[0].cardTID != sources[i].cardTID)
                {
                    return false;
                }
            }

            return currentOption == 0 ? true : false;
        }
    }

    /// <summary>
    /// 경매 History
    /// </summary>
    public class AuctionHistory
    {
        /// <summary>
        /// None marks a record with no result, which is where the constructor starts.
        /// </summary>
        public enum State
        {
            None = -1,
            Fail = 0,
            Sussecc = 1,
        }

        public AuctionHistory()
        {
            cardTID = 0;
            date = 0;
            price = 0;
            state = State.None;
        }

        public int cardTID;
        public double date;
        public long price;
        public State state;
        public SellType sellType;
    }

    /// <summary>
    /// 경매장 매물
    /// </summary>
    public class AuctionGoods
    {
        /// <summary>
        /// Starts both timers at zero seconds, so until ActiveTimer sets real durations, GetState
        /// depends on how ExpireTimer treats a zero duration.
        /// </summary>
        public AuctionGoods()
        {
            bidCount = 0;
            userKey_Regist = 0;
            userKey_Buy = 0;
            tradeNo = 0;
            startPrice = 0;
            highPrice = 0;
            isRegistBid = false;
            isFavorite = false;
            sellType = SellType.None;
            pBase = null;
            waitingTime = 0;
            waitingTimer.Active(0);
            remainTime = 0;
            remainTimer.Active(0);
        }
        /// <summary>
        /// 판매 대기 시간
        /// </summary>
        public int waitingTime;

        public ExpireTimer waitingTimer = new ExpireTimer();

        /// <summary>
        /// 잔여 시간
        /// </summary>
        public int remainTime;

        /// <summary>
        /// 잔여 시간 타이머
        /// </summary>
        public ExpireTimer remainTimer = new ExpireTimer();

        /// <summary>
        /// 입찰 횟수
        /// </summary>
        public int bidCount;

        /// <summary>
        /// 판매자 UserKey
        /// </summary>
        public int userKey_Regist;

        /// <summary>
        /// 최종 입찰자 UserKey
        /// </summary>
        public int userKey_Buy;

        /// <summary>
        /// 거래번호
        /// </summary>
        public long tradeNo;

        /// <summary>
        /// 입찰가
        /// </summary>
        public long startPrice;

        /// <summary>
        /// 현재 입찰가
        /// </summary>
        public long highPrice;

        /// <summary>
        /// 즉시 경매 여부
        /// </summary>
        public bool isRegistBid;

        /// <summary>
        /// 관심경매 여부
        /// </summary>
        public bool isFavorite;

        /// <summary>
        /// True when the logged-in account registered this listing; GetState uses it to tell the
        /// seller from a bidder.
        /// </summary>
        public bool isMyGoods { get { return Singleton<UserInfo>.Inst.accountID == userKey_Regist; } }

        public bool isVaild { get { return pBase == null ? false : true; } }

        public SellState sellState { get { return GetState(); } }

        public SellType sellType;

        public PlayerBase pBase;


        /// <summary>
        /// Rebuilds the listed card from raw values. MyClubInfoInit must run before training and
        /// attributes are filled. The stat buffs are added after both, so the attribute stat comes
        /// from the finished attributes. The attribute array needs AttributeIndex.Max entries.
        /// </summary>
        public void Build(int cardTID, int exp, int trainingCount, int conditionTID, int[] training, int[] attribute)
        {
            pBase = PlayerFactory.BuildNewCard(cardTID);

            // A card that fails to build leaves pBase null, which isVaild reports as false.
            if (pBase != null)
            {
                pBase.MyClubInfoInit();

                // 1.훈련
                pBase.myClubInfo.training.Build(exp, trainingCount);

                StatUnit statUnit = StatUnit.Build();
                // Training stats are read from training[B_ContactHit] up to before Max, so the array
                // must cover those indexes.
                for (int i = (int)PlayerDetailStat.B_ContactHit; i < (int)PlayerDetailStat.Max; i++)
                {
                    statUnit.Add((PlayerDetailStat)i, training[i]);
                }

                // 2.속성
                for (int i = 0; i < (int)AttributeIndex.Max; i++)
                {
                    pBase.myClubInfo.attribute.Build(new Attribute(i, attribute[i]));
                }

                // 3.버프 스탯
                pBase.MyClubAddStat(PlayerStatus.Training, statUnit);
                pBase.MyClubAddStat(PlayerStatus.Attribute, pBase.myClubInfo.attribute.GetStat());

                // 4.장기적 컨디션 설정
                pBase.ApplyCondition(conditionTID, 0, Manage.Utility.dayOfWeek);
            }
        }

        /// <summary>
        /// Keeps the raw seconds next to each restarted timer.
        /// </summary>
        public void ActiveTimer(int waitingSec, int remainSec)
        {
            waitingTime = waitingSec;
            waitingTimer.Active(waitingTime);
            remainTime = remainSec;
            remainTimer.Active(remainTime);            
        }

        /// <summary>
        /// Checks the timers in order: while the waiting timer runs the state is Wating, then while
        /// the remaining timer runs it is Ing. After expiry the seller sees Success only if a bid
        /// raised highPrice above 0, the last bidder sees Success, and anyone else sees Fail.
        /// </summary>
        private SellState GetState()
        {
            if (waitingTimer.isExpire == false)
            {
                return SellState.Wating;
            }

            if (remainTimer.isExpire == false)
            {
                return SellState.Ing;
            }

            // 시간 만료
            if (remainTimer.isExpire == true)
            {
                if (isMyGoods == true)
                {
                    return highPrice <= 0 ? SellState.Fail : SellState.Success;
                }
                else if (userKey_Buy == Singleton<UserInfo>.Inst.accountID)
                {
                    return SellState.Success;
                }
                else
                {
                    return SellState.Fail;
                }
            }

            return SellState.None;
        }
    }

    /// <summary>
    /// Price summary for one listing; plain data with no logic.
    /// </summary>
    public class AuctionGoodsDetail
    {
        public AuctionGoodsDetail()
        {
            tradeNo = 0;
            startPrice = 0;
            lowPrice = 0;
            avgPrice = 0;
            highPrice = 0;
            sellType = SellType.None;
            pBase = null;
        }

        public long tradeNo;
        /// <summary>
        /// 시작가
        /// </summary>
        public long startPrice;

        /// <summary>
        /// 최저가
        /// </summary>
        public long lowPrice;

        /// <summary>
        /// 평균가
        /// </summary>
        public long avgPrice;

        /// <summary>
        /// 최고가
        /// </summary>
        public long highPrice;

        public SellType sellType;

        public PlayerBase pBase;
    }

    /// <summary>
    /// Search filter for the auction house, plus the card IDs found by the last successful search.
    /// </summary>
    public class AuctionSearchInfo
    {
        /// <summary>
        /// Construction sets year, team and kind to -1, while Clear sets them to 0.
        /// </summary>
        public AuctionSearchInfo()
        {
            year = -1;
            team = -1;
            kind = -1;
            name = string.Empty;
            lstPosition = new List<int>();

            lstRes = new List<int>();
            lstsellType = new List<byte>();
        }

        public int year;
        public int team;
        public int kind;
        public string name;
        public List<int> lstPosition;

        public List<int> lstRes;
        public List<byte> lstsellType;

        public void Clear()
        {
            year = 0;
            team = 0;
            kind = 0;
            name = string.Empty;
            lstPosition.Clear();

            lstRes.Clear();
            lstsellType.Clear();
        }

        /// <summary>
        /// Copies from info into this object despite the name. The position, result and sell-type
        /// lists are copied item by item.
        /// </summary>
        public void CopyTo(AuctionSearchInfo info)
        {
            year = info.year;
            team = info.team;
            kind = info.kind;
            // lstPosition is replaced by a new list, while lstRes and lstsellType are emptied and
            // refilled in place, so outside references to those two lists see the copied data.
            lstPosition = new List<int>(info.lstPosition);
            name = info.name;

            lstRes.Clear();
            for (int i = 0; i < info.lstRes.Count; i++)
            {
                lstRes.Add(info.lstRes[i]);
            }

            lstsellType.Clear();
            for (int i = 0; i < info.lstsellType.Count; i++)
            {
                lstsellType.Add(info.lstsellType[i]);
            }
        }

        /// <summary>
        /// Runs the player search with the current filter. On failure it shows message 930438 and
        /// leaves lstRes as it was; on success lstRes is replaced with at most the first 1000 IDs.
        /// </summary>
        public void OnSearch()
        {
            IEnumerable<int> ids;

            if (!PlayerSearch.Action(GetFilter(), out ids))
            {
                MessageBoxUI.Open(MsgType.Ok, 930438, 0.0f);
                return;
            }

            lstRes.Clear();

            foreach (int id in ids)
            {
                lstRes.Add(id);
                if (lstRes.Count >= 1000)
                {
                    break;
                }
            }
        }

        /// <summary>
        /// Only the name, year, team, kind and positions go into the filter; lstsellType is not
        /// part of it.
        /// </summary>
        private PlayerSearch.Filter GetFilter()
        {
            return new PlayerSearch.Filter(name, year, team, kind, lstPosition);
        }
    }
}
