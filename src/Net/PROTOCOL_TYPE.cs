namespace Net
{
    /// <summary>
    /// 프로토콜 타입
    /// </summary>
    public enum PROTOCOL_TYPE
    {
        /// <summary>
        /// Every member has an explicit value. These numbers are the identifiers client and server
        /// exchange, so renaming or reordering members changes nothing on the wire, but changing a
        /// value breaks agreement with the other side. C# compiles two members with the same value
        /// without complaint, and ToString would then return either name for that number. Keep each
        /// value unique.
        /// </summary>
        PROTOCOL_BEGIN = 1000,
        R_USER_CONNECT = 1001,
        A_USER_CONNECT = 1002,

        /// <summary>
        /// Prefixes follow the per-line comments. R_ is a request (요청) and A_ is its response (응답),
        /// and each A_ value is its R_ value plus one, as in 7001 and 7002 or 7858 and 7859. E_ and
        /// N_ members have no A_ partner. A new R_/A_ pair should take two consecutive unused
        /// numbers inside its feature's block.
        /// </summary>
        PROTOCOL_GAMESERVER_BEGIN = 7000,
        R_ACCOUNT_LOGIN = 7001,           //유저계정연동 요청
        A_ACCOUNT_LOGIN = 7002,           //유저계정연동 응답
        /// <summary>
        /// Stand-alone E_ and N_ members shift the parity of the pairs that follow them. Here
        /// R_ACCOUNT_LOGIN is odd (7001), R_ACCOUNT_NAMECHECK is even (7004), and after 7008 and
        /// 7009 the playboard requests are even again. Whether a value is a request or a response
        /// cannot be told from odd or even.
        /// </summary>
        E_ACCOUNT_LOGOUT = 7003,
        R_ACCOUNT_NAMECHECK = 7004,           // 닉네임 중복검사 요청
        A_ACCOUNT_NAMECHECK = 7005,           // 닉네임 중복검사 응답
        R_ACCOUNT_CREATE = 7006,           // 유저계정생성 요청
        A_ACCOUNT_CREATE = 7007,           // 유저계정생성 응답
        E_LOAD_GAMEINFO = 7008,
        E_LOAD_ITEMINFO = 7009,
        R_ACCOUNT_PLAYBOARD_MYCLUB = 7010,	//마이클럽 플레이보드 요청
        A_ACCOUNT_PLAYBOARD_MYCLUB = 7011,	//마이클럽 플레이보드 응답
        R_ACCOUNT_PLAYBOARD_QUICKMATCH = 7012,	//퀵매치 플레이보드 요청
        A_ACCOUNT_PLAYBOARD_QUICKMATCH = 7013,	//퀵매치 플레이보드 응답
        R_ACCOUNT_PLAYBOARD_LEAGUE = 7014,	//리그 플레이보드 요청
        A_ACCOUNT_PLAYBOARD_LEAGUE = 7015,	//리그 플레이보드 응답
        R_ACCOUNT_PLAYPATTERN_MYCLUB = 7016,	//마이클럽 플레이패턴 요청
        A_ACCOUNT_PLAYPATTERN_MYCLUB = 7017,	//마이클럽 플레이패턴 응답
        R_ACCOUNT_PLAYPATTERN_QUICKMATCH = 7018,	//퀵매치 플레이패턴 요청
        A_ACCOUNT_PLAYPATTERN_QUICKMATCH = 7019,	//퀵매치 플레이패턴 응답
        R_ACCOUNT_PLAYPATTERN_LEAGUE = 7020,	//리그 플레이패턴 요청
        A_ACCOUNT_PLAYPATTERN_LEAGUE = 7021,	//리그 플레이패턴 응답
        R_ACCOUNT_PLAYBOARD_MASTERY = 7022,	//마스터리 플레이보드 요청
        A_ACCOUNT_PLAYBOARD_MASTERY = 7023,	//마스터리 플레이보드 응답
        R_ACCOUNT_GAMEINFO = 7024,	//게임인포 요청
        A_ACCOUNT_GAMEINFO = 7025,	//게임인포 응답
        E_BROADCAST_MESSAGE = 7026,	// 전체 알림 메시지
        E_BROADCAST_NOTICE = 7027,	// 공지
        /// <summary>
        /// Going by their comments, 7028 is the update request and 7029 the update reply. So this
        /// pair is N_ then E_ rather than R_ then A_.
        /// </summary>
        N_GAMENOTI_UPDATE = 7028,	//게임알림 업데이트 요청
        E_GAMENOTI_UPDATE = 7029,	//게임알림 업데이트 응답
        R_ACCOUNT_CHANGE_NAME = 7030,	// 닉네임 변경 요청
        A_ACCOUNT_CHANGE_NAME = 7031,	// 닉네임 변경 응답
        R_ACCOUNT_EQUIP_SKIN = 7032,	// 장착 스킨 변경 요청
        A_ACCOUNT_EQUIP_SKIN = 7033,	// 장착 스킨 변경 응답
        R_ACCOUNT_EQUIP_EMBLEM = 7034,	// 장착 엠블럼 변경 요청
        A_ACCOUNT_EQUIP_EMBLEM = 7035,	// 장착 엠블럼 변경 응답
        N_ACCOUNT_ENTER_EMBLEM = 7036,  //엠블럼 입장
        N_ACCOUNT_ENTER_SKIN = 7037,    //스킨 입장
        /// <summary>
        /// This is the last account value. 7039 to 7199 are unused.
        /// </summary>
        N_ACCOUNT_INGAME_QUIT = 7038,    //인게임 종료

        R_QUICKMATCH_INFO = 7200,	// 퀵매치-정보 요청
        A_QUICKMATCH_INFO = 7201,	// 퀵매치-정보 응답
        R_QUICKMATCH_MAININFO = 7202,	// 퀵매치-메인정보 요청
        A_QUICKMATCH_MAININFO = 7203,	// 퀵매치-메인정보 응답
        R_QUICKMATCH_FAVORITTEAM_ADD = 7204,	// 퀵매치-즐겨찾기팀 등록 요청
        A_QUICKMATCH_FAVORITTEAM_ADD = 7205,	// 퀵매치-즐겨찾기팀 등록 응답
        R_QUICKMATCH_FAVORITTEAM_REMOVE = 7206,	// 퀵매치-즐겨찾기팀 삭제 요청
        A_QUICKMATCH_FAVORITTEAM_REMOVE = 7207,	// 퀵매치-즐겨찾기팀 삭제 응답
        R_QUICKMATCH_RANDOM_Q_JOIN = 7208,	// 퀵매치-랜덤매치 요청
        A_QUICKMATCH_RANDOM_Q_JOIN = 7209,	// 퀵매치-랜덤매치 응답
        R_QUICKMATCH_RANDOM_Q_CANCEL = 7210,	// 퀵매치-랜덤매치 취소 요청
        A_QUICKMATCH_RANDOM_Q_CANCEL = 7211,	// 퀵매치-랜덤매치 취소 응답
        /// <summary>
        /// This member is spelled RAMDOM, unlike the request and answer at 7208 to 7211. References
        /// must use this exact spelling.
        /// </summary>
        E_QUICKMATCH_RAMDOM_Q_CANCEL = 7212,	// 퀵매치-랜덤매치 취소
        /// <summary>
        /// E_MATCH_MATCHING has no QUICKMATCH prefix, but its value lies in the 7200 quick-match
        /// block.
        /// </summary>
        E_MATCH_MATCHING = 7213,
        /// <summary>
        /// Each step of the exercise invite uses three consecutive numbers in the order R_, A_, E_.
        /// The invite (7214 to 7216), the deny (7217 to 7219) and the accept (7220 to 7222) all
        /// follow this order.
        /// </summary>
        R_QUICKMATCH_EXERCISE_INVITE = 7214,	// 퀵매치-평가전 초대
        A_QUICKMATCH_EXERCISE_INVITE = 7215,	// 퀵매치-평가전 초대 응답
        E_QUICKMATCH_EXERCISE_INVITE = 7216,	// 퀵매치-평가전 초대 Event
        R_QUICKMATCH_EXERCISE_INVITE_DENY = 7217,	// 퀵매치-평가전 초대 거부
        A_QUICKMATCH_EXERCISE_INVITE_DENY = 7218,	// 퀵매치-평가전 초대 거부 응답
        E_QUICKMATCH_EXERCISE_INVITE_DENY = 7219,	// 퀵매치-평가전 초대 여부 전송
        R_QUICKMATCH_EXERCISE_ANSWER = 7220,	// 퀵매치-평가전 초대 수락
        A_QUICKMATCH_EXERCISE_ANSWER = 7221,	// 퀵매치-평가전 초대 수락 응답
        E_QUICKMATCH_EXERCISE_ANSWER = 7222,	// 퀵매치-평가전 초대 Answer Event
        R_QUICKMATCH_RECORD = 7223,	// 퀵매치-기록 요청
        A_QUICKMATCH_RECORD = 7224,	// 퀵매치-기록 응답
        R_QUICKMATCH_RECORD_PLAYER = 7225,	// 퀵매치-기록 플레이어 요청
        A_QUICKMATCH_RECORD_PLAYER = 7226,  // 퀵매치-기록 플레이어 응답
        /// <summary>
        /// The AI match start is a notification with no reply. The match is closed by the R_/A_
        /// pair at 7228 and 7229.
        /// </summary>
        N_QUICKMATCH_AI_MATCH_START = 7227,	// 퀵매치-랜덤매치 AI전 시작
        R_QUICKMATCH_AI_MATCH_END = 7228,	// 퀵매치-랜덤매치 AI전 종료 요청
        A_QUICKMATCH_AI_MATCH_END = 7229,	// 퀵매치-랜덤매치 AI전 종료 응답
        R_QUICKMATCH_STATISTICS = 7230,	// 퀵매치-통계 요청
        A_QUICKMATCH_STATISTICS = 7231,	// 퀵매치-통계 응답

        R_MAILITEM_LIST = 7300, //일반메일목록요청	
        A_MAILITEM_LIST = 7301,             //일반메일목록응답
        R_MAILITEM_RECV = 7302,                     //일반메일수령요청
        A_MAILITEM_RECV = 7303,                     //일반메일수령응답
        R_MAILITEM_DELETE = 7304,                //일반메일삭제요청
        A_MAILITEM_DELETE = 7305,                //일반메일삭제응답

        R_MYCLUB_INFO = 7400, // 마이클럽-정보 요청
        A_MYCLUB_INFO = 7401, // 마이클럽-정보 응답
        R_MYCLUB_MAININFO = 7402, // 마이클럽-메인정보 요청
        A_MYCLUB_MAININFO = 7403, // 마이클럽-메인정보 응답
        N_MYCLUB_ENTER = 7404, // 마이클럽-입장 알림
        N_MYCLUB_RECRUIT_ENTER = 7405, // 마이클럽-영입 입장 알림
        N_MYCLUB_MANAGEMENT_ENTER = 7406, // 마이클럽-선수 관리 입장 알림
        N_MYCLUB_MANAGEMENT_STAFF_ENTER = 7407, // 마이클럽-선수 관리-스태프 입장 알림
        N_MYCLUB_MANAGEMENT_HEADCOACH_ENTER = 7408, // 마이클럽-선수 관리-감독 입장 알림
        R_MYCLUB_CREATE = 7409, // 마이클럽-생성 요청
        A_MYCLUB_CREATE = 7410, // 마이클럽-생성 응답
        R_MYCLUB_INVENTORY_EXTEND = 7411, // 인벤토리-확장 요청
        A_MYCLUB_INVENTORY_EXTEND = 7412, // 인벤토리-확장 응답
        R_MYCLUB_LINEUP_SWAP = 7413, // 마이클럽-라인업-스왑 요청
        A_MYCLUB_LINEUP_SWAP = 7414, // 마이클럽-라인업-스왑 응답
        R_MYCLUB_LINEUP_REGIST_FROM_INVEN = 7415, // 마이클럽-라인업-인벤에서 등록 요청
        A_MYCLUB_LINEUP_REGIST_FROM_INVEN = 7416, // 마이클럽-라인업-인벤에서 등록 응답
        R_MYCLUB_LINEUP_REGIST_FROM_FARM = 7417, // 마이클럽-라인업-육성에서 등록 요청
        A_MYCLUB_LINEUP_REGIST_FROM_FARM = 7418, // 마이클럽-라인업-육성에서 등록 응답
        R_MYCLUB_POSITION_SWAP = 7419, // 마이클럽-포지션-스왑 요청
        A_MYCLUB_POSITION_SWAP = 7420, // 마이클럽-포지션-스왑 응답
        R_MYCLUB_LINEUP_AUTOSETTING = 7421, // 마이클럽-라인업-자동세팅 요청
        A_MYCLUB_LINEUP_AUTOSETTING = 7422, // 마이클럽-라인업-자동세팅 응답
        R_MYCLUB_FARM_EXTEND = 7423, // 마이클럽-육성-확장 요청
        A_MYCLUB_FARM_EXTEND = 7424, // 마이클럽-육성-확장 응답
        R_MYCLUB_FARM_REGIST = 7425, // 마이클럽-육성-등록 요청
        A_MYCLUB_FARM_REGIST = 7426, // 마이클럽-육성-등록 응답
        R_MYCLUB_FARM_REGIST_CANCEL = 7427, // 마이클럽-육성-등록 취소 요청
        A_MYCLUB_FARM_REGIST_CANCEL = 7428, // 마이클럽-육성-등록 취소 응답
        R_MYCLUB_FARM_CHANGE = 7429, // 마이클럽-육성-변경 요청
        A_MYCLUB_FARM_CHANGE = 7430, // 마이클럽-육성-변경 응답
        R_MYCLUB_HEADCOACH_RECRUIT = 7431, // 마이클럽-감독-영입 요청
        A_MYCLUB_HEADCOACH_RECRUIT = 7432, // 마이클럽-감독-영입 응답
        R_MYCLUB_STAFF_RECRUIT = 7433, // 마이클럽-스태프-영입 요청
        A_MYCLUB_STAFF_RECRUIT = 7434, // 마이클럽-스태프-영입 응답
        R_MYCLUB_PATCH_EQUIP = 7435, // 마이클럽-패치-착용 요청
        A_MYCLUB_PATCH_EQUIP = 7436, // 마이클럽-패치-착용 응답
        R_MYCLUB_PATCH_UNEQUIP = 7437, // 마이클럽-패치-해제 요청
        A_MYCLUB_PATCH_UNEQUIP = 7438, // 마이클럽-패치-해제 응답
        R_MYCLUB_UNIFORM_EQUIP = 7439, // 마이클럽-유니폼-착용 요청
        A_MYCLUB_UNIFORM_EQUIP = 7440, // 마이클럽-유니폼-착용 응답
        R_MYCLUB_UNIFORM_UNEQUIP = 7441, // 마이클럽-유니폼-해제 요청
        A_MYCLUB_UNIFORM_UNEQUIP = 7442, // 마이클럽-유니폼-해제 응답
        R_MYCLUB_CARD_EXPUP = 7443, // 마이클럽-선수카드-경험치 증가 요청
        A_MYCLUB_CARD_EXPUP = 7444, // 마이클럽-선수카드-경험치 증가 응답
        R_MYCLUB_CARD_TRAINING = 7445, // 마이클럽-선수카드-훈련 요청
        A_MYCLUB_CARD_TRAINING = 7446, // 마이클럽-선수카드-훈련 응답
        R_MYCLUB_CARD_UPGRADE = 7447, // 마이클럽-선수카드-강화 요청
        A_MYCLUB_CARD_UPGRADE = 7448, // 마이클럽-선수카드-강화 응답
        R_MYCLUB_CARD_CHANGE_TRAINING = 7449, // 마이클럽-선수카드-훈련변경 요청
        A_MYCLUB_CARD_CHANGE_TRAINING = 7450, // 마이클럽-선수카드-훈련변경 응답
        R_MYCLUB_CARD_CHANGE_SKILLPOINT = 7451, // 마이클럽-선수카드-스킬포인트변경 요청
        A_MYCLUB_CARD_CHANGE_SKILLPOINT = 7452, // 마이클럽-선수카드-스킬포인트변경 응답
        R_MYCLUB_CARD_SKILL_LEVELUP = 7453, // 마이클럽-선수카드-스킬레벨업 요청
        A_MYCLUB_CARD_SKILL_LEVELUP = 7454, // 마이클럽-선수카드-스킬레벨업 응답
        R_MYCLUB_CARD_LOCK = 7455, // 마이클럽-선수카드-잠금/해제 요청
        A_MYCLUB_CARD_LOCK = 7456, // 마이클럽-선수카드-잠금/해제 응답
        R_MYCLUB_CARD_CONDITION_RECOVERY = 7457, // 마이클럽-선수카드-체력회복 요청
        A_MYCLUB_CARD_CONDITION_RECOVERY = 7458, // 마이클럽-선수카드-체력회복 응답
        /// <summary>
        /// This ends the 7400 block. 7460 to 7499 are unused.
        /// </summary>
        N_MYCLUB_OVERALL_SYNC = 7459, // 마이클럽-Overall 동기화 알림

        /// <summary>
        /// The 7500 block is shared. Combinate uses 7500 to 7507, scout uses 7508 to 7513, and
        /// auction continues without a gap from 7514 to 7555.
        /// </summary>
        R_MYCLUB_COMBINATE_INFO = 7500, // 마이클럽-강화-정보요청
        A_MYCLUB_COMBINATE_INFO = 7501, // 마이클럽-강화-정보응답
        R_MYCLUB_COMBINATE = 7502, // 마이클럽-강화-강화요청
        A_MYCLUB_COMBINATE = 7503, // 마이클럽-강화-강화응답
        R_MYCLUB_COMBINATE_RETRY = 7504, // 마이클럽-강화-강화 다시하기 요청
        A_MYCLUB_COMBINATE_RETRY = 7505, // 마이클럽-강화-강화 다시하기 응답
        R_MYCLUB_COMBINATE_RECRUIT = 7506, // 마이클럽-강화-영입 요청
        A_MYCLUB_COMBINATE_RECRUIT = 7507, // 마이클럽-강화-영입 응답

        R_MYCLUB_SCOUT_INFO = 7508, // 마이클럽-스카우트-정보 요청
        A_MYCLUB_SCOUT_INFO = 7509, // 마이클럽-스카우트-정보 응답
        R_MYCLUB_SCOUT_SLOTEXTEND = 7510, // 마이클럽-스카우트-슬롯확장 요청
        A_MYCLUB_SCOUT_SLOTEXTEND = 7511, // 마이클럽-스카우트-슬롯확장 응답
        R_MYCLUB_SCOUT_RECRUIT = 7512, // 마이클럽-스카우트-영입 요청
        A_MYCLUB_SCOUT_RECRUIT = 7513, // 마이클럽-스카우트-영입 응답
        /// <summary>
        /// Auction members begin partway through the 7500 block rather than at a hundred of their
        /// own.
        /// </summary>
        R_AUCTION_REGIST_COUNT = 7514,	// 거래소-등록카운트 조회 요청
        A_AUCTION_REGIST_COUNT = 7515,	// 거래소-등록카운트 조회 요청 응답
        R_AUCTION_SEARCH = 7516, // 거래소-상세검색 요청
        A_AUCTION_SEARCH = 7517, // 거래소-상세검색 응답
        R_AUCTION_FAVORITE_SEARCH = 7518,	// 거래소-즐겨찾기 조회 요청
        A_AUCTION_FAVORITE_SEARCH = 7519,	// 거래소-즐겨찾기 조회 요청 응답
        R_AUCTION_DEFAULT_LIST = 7520, // 거래소-기본목록 요청
        A_AUCTION_DEFAULT_LIST = 7521, // 거래소-기본목록 응답
        R_AUCTION_RECV_HOT_ISSUE_PLAYER = 7522,	// 거래소-핫이슈 가져오기 요청
        A_AUCTION_RECV_HOT_ISSUE_PLAYER = 7523,	// 거래소-핫이슈 가져오기 요청 응답
        R_AUCTION_FAVORITE_PLAYER_ADD = 7524,	// 거래소-즐겨찾기 아이템 등록 요청
        A_AUCTION_FAVORITE_PLAYER_ADD = 7525,	// 거래소-즐겨찾기 아이템 등록 요청 응답
        R_AUCTION_FAVORITE_PLAYER_REMOVE = 7526,	// 거래소-즐겨찾기 아이템 해제 요청
        A_AUCTION_FAVORITE_PLAYER_REMOVE = 7527,	// 거래소-즐겨찾기 아이템 해제 요청 응답
        R_AUCTION_REGIST_INFO = 7528, // 거래소-등록정보 요청
        A_AUCTION_REGIST_INFO = 7529, // 거래소-등록정보 응답
        R_AUCTION_REGIST = 7530, // 거래소-등록 요청
        A_AUCTION_REGIST = 7531, // 거래소-등록 응답
        R_AUCTION_REGIST_CANCEL = 7532, // 거래소-등록취소 요청
        A_AUCTION_REGIST_CANCEL = 7533, // 거래소-등록취소 응답
        R_AUCTION_GOODS_INFO = 7534, // 거래소-물품정보
        A_AUCTION_GOODS_INFO = 7535, // 거래소-물품정보 응답
        R_AUCTION_BID = 7536, // 거래소-입찰 요청
        A_AUCTION_BID = 7537, // 거래소-입찰 응답
        R_AUCTION_BUYOUT = 7538, // 거래소-즉시구매 요청
        A_AUCTION_BUYOUT = 7539, // 거래소-즉시구매 응답
        R_AUCTION_REGIST_LIST = 7540, // 거래소-등록물품 요청
        A_AUCTION_REGIST_LIST = 7541, // 거래소-등록물품 응답
        R_AUCTION_BID_LIST = 7542, // 거래소-입찰물품 요청
        A_AUCTION_BID_LIST = 7543, // 거래소-입찰물품 응답
        R_AUCTION_RECV_SELLER = 7544, // 거래소-판매수령 요청
        A_AUCTION_RECV_SELLER = 7545, // 거래소-판매수령 응답
        R_AUCTION_RECV_BIDDER = 7546, // 거래소-구매수령 요청
        A_AUCTION_RECV_BIDDER = 7547, // 거래소-구매수령 응답
        R_AUCTION_HISTORY_BUY = 7548, // 거래소-구매이력 요청
        A_AUCTION_HISTORY_BUY = 7549, // 거래소-구매이력 응답
        R_AUCTION_HISTORY_REGIST = 7550, // 거래소-판매이력 요청
        A_AUCTION_HISTORY_REGIST = 7551, // 거래소-판매이력 응답
        /// <summary>
        /// The four auction outcome events from 7552 to 7555 have no request. Sold and bid each
        /// have a success and a fail member.
        /// </summary>
        E_AUCTION_SOLD_SUCCESSFUL = 7552, // 거래소-판매완료
        E_AUCTION_BID_SUCCESSFUL = 7553, // 거래소-구매완료
        E_AUCTION_SOLD_FAIL = 7554, // 거래소-판매실패
        E_AUCTION_BID_FAIL = 7555, // 거래소-구매실패

        /// <summary>
        /// The shop block also carries inventory item use and delete (7606 to 7609) and the
        /// pack-open result events (7610 to 7612).
        /// </summary>
        R_SHOP_LIST = 7600,	// 상점-상품목록 요청
        A_SHOP_LIST = 7601, // 상점-상품목록 응답
        R_SHOP_ELEMENT = 7602,	//상점-상품 상세정보 요청 
        A_SHOP_ELEMENT = 7603,	// 상점-상품 상세정보 응답
        R_SHOP_BUY = 7604,                     //상품구매요청
        A_SHOP_BUY = 7605,                     // 상품구매응답
        R_INVENTORY_ITEM_USE = 7606,                // 인벤토리-아이템 사용 요청
        A_INVENTORY_ITEM_USE = 7607,                // 인벤토리-아이템 사용 응답
        R_INVENTORY_ITEM_DELETE = 7608,                     // 인벤토리-아이템 삭제 요청
        A_INVENTORY_ITEM_DELETE = 7609,                     // 인벤토리-아이템 삭제 응답
        E_CARDPACK_OPEN = 7610,  //카드팩오픈결과
        E_PACKAGE_OPEN = 7611,  //선수팩오픈결과
        E_RANDOMPACK_OPEN = 7612,  //랜덤팩오픈결과

        R_VERSUS_LOBBY_INFO = 7700, //대전로비정보요청
        A_VERSUS_LOBBY_INFO = 7701, //대전로비정보응답
        /// <summary>
        /// A season reward event sits between the lobby pair and the record pairs, so the record
        /// requests that follow start on odd numbers.
        /// </summary>
        E_VERSUS_SEASON_REWARD = 7702, //시즌랭킹보상이벤트
        R_VERSUS_RECORD_MATCH_HISTORY = 7703, //기록대전전적히스토리요청
        A_VERSUS_RECORD_MATCH_HISTORY = 7704, //기록대전전적히스토리응답
        R_VERSUS_RECORD_TEAM = 7705, //기록대전팀요청
        A_VERSUS_RECORD_TEAM = 7706, //기록대전팀응답
        R_VERSUS_RECORD_PLAYER = 7707, //기록대전선수요청
        A_VERSUS_RECORD_PLAYER = 7708, //기록대전선수응답
        R_VERSUS_RECORD_TOTAL = 7709, //기록대전통합요청
        A_VERSUS_RECORD_TOTAL = 7710, //기록대전통합응답
        R_VERSUS_Q_CANCEL = 7711, // 대전매치취소 요청
        A_VERSUS_Q_CANCEL = 7712, // 대전매치취소 응답

        /// <summary>
        /// Action and highlight matches each follow the same order: join, time extend, continue.
        /// Highlight adds its in-game members and the match end after that.
        /// </summary>
        R_VERSUS_ACTION_Q_JOIN = 7713, //대전매치액션시작요청
        A_VERSUS_ACTION_Q_JOIN = 7714, //대전매치액션시작응답	
        R_VERSUS_ACTION_Q_EXTEND = 7715, //대전매치액션시간연장요청
        A_VERSUS_ACTION_Q_EXTEND = 7716, //대전매치액션시간연장응답
        R_VERSUS_ACTION_Q_MATCH_CONTINUE = 7717, //대전매치액션이어하기요청
        A_VERSUS_ACTION_Q_MATCH_CONTINUE = 7718, //대전매치액션이어하기응답
        R_VERSUS_HIGHLIGHT_Q_JOIN = 7719, //대전매치하이라이트매치시작요청
        A_VERSUS_HIGHLIGHT_Q_JOIN = 7720, //대전매치하이라이트매치시작응답
        R_VERSUS_HIGHLIGHT_Q_EXTEND = 7721, //대전매치하이라이틀 시간연장요청
        A_VERSUS_HIGHLIGHT_Q_EXTEND = 7722, //대전매치하이라이트 시간연장응답
        R_VERSUS_HIGHLIGHT_MATCH_CONTINUE = 7723, //대전매치하이라이트 이어하기요청
        A_VERSUS_HIGHLIGHT_MATCH_CONTINUE = 7724, //대전매치하이라이트 이어하기응답
        R_VERSUS_HIGHLIGHT_INGAME_PLAYER_CHANGE = 7725, //대전매치하이라이트매치플레이어변경요청
        A_VERSUS_HIGHLIGHT_INGAME_PLAYER_CHANGE = 7726, //대전매치하이라이트매치플레이어변경응답
        N_VERSUS_HIGHLIGHT_INGAME_SKIPPED = 7727, //대전매치하이라이트매치스킵알림
        N_VERSUS_HIGHLIGHT_INGAME_TURNEND = 7728, //대전매치하이라이트매치공격턴종료알림
        N_VERSUS_HIGHLIGHT_INGAME_HOLDCONDITION = 7729, //대전매치하이라이트매치유지체력알림
        R_VERSUS_HIGHLIGHT_MATCH_END = 7730,	// 대전매치 경기종료 요청
        A_VERSUS_HIGHLIGHT_MATCH_END = 7731,	// 대전매치 경기종료 응답
        R_VERSUS_USER_LINEUP = 7732,         // 대전-라인업
        A_VERSUS_USER_LINEUP = 7733,         // 대전-라인업
        R_VERSUS_USER_TOP_RANK = 7734,	//대전-상위랭커명단 요청
        A_VERSUS_USER_TOP_RANK = 7735,	//대전-상위랭커명단 응답
        R_VERSUS_PLAYER_PITCHER_TOP_RANK = 7736,	// 대전-투수선수랭크 요청
        A_VERSUS_PLAYER_PITCHER_TOP_RANK = 7737,	// 대전-투수선수랭크 응답
        R_VERSUS_PLAYER_BATTER_TOP_RANK = 7738,	//대전-타자선수랭크 요청
        A_VERSUS_PLAYER_BATTER_TOP_RANK = 7739,	//대전-타자선수랭크 응답
        /// <summary>
        /// This pair has a MYCLUB prefix, but its value lies in the 7700 versus block next to the
        /// versus rank requests.
        /// </summary>
        R_MYCLUB_CARD_RECORD_VERSUS = 7740, // 대전기록 선수기록
        A_MYCLUB_CARD_RECORD_VERSUS = 7741, // 대전기록 선수기록

        /// <summary>
        /// The placement-match members from 7742 to 7751 follow the highlight order from 7725 to
        /// 7731: player change, skipped, turn end, hold condition, match end. They add a start pair
        /// in front and a result event at the end.
        /// </summary>
        R_VERSUS_PLACEMENT_MATCH_START = 7742, //대전매치배치고사시작요청	
        A_VERSUS_PLACEMENT_MATCH_START = 7743, //대전매치배치고사시작응답		
        R_VERSUS_PLACEMENT_PLAYER_CHANGE = 7744, //대전매치배치고사플레이어변경요청		
        A_VERSUS_PLACEMENT_PLAYER_CHANGE = 7745, //대전매치배치고사플레이어변경응답		
        N_VERSUS_PLACEMENT_SKIPPED = 7746,	//대전매치배치고사매치스킵알림		
        N_VERSUS_PLACEMENT_TURNEND = 7747,	//대전매치배치고사매치공격턴종료알림		
        N_VERSUS_PLACEMENT_HOLDCONDITION = 7748, //대전매치배치고사매치유지체력알림		
        R_VERSUS_PLACEMENT_MATCH_END = 7749,	//대전매치배치고사경기종료요청		
        A_VERSUS_PLACEMENT_MATCH_END = 7750,	//대전매치배치고사경기종료응답		
        E_VERSUS_PLACEMENT_RESULT = 7751,	//배치대전결과

        /// <summary>
        /// The league block opens with a notification, so the league request/answer pairs start on
        /// odd numbers.
        /// </summary>
        N_LEAGUE_ENTER = 7800,	// 리그-입장 알림
        R_LEAGUE_INFO = 7801,	// 리그-정보요청
        A_LEAGUE_INFO = 7802,	// 리그-정보응답
        R_LEAGUE_INFO_TEAM = 7803,	// 리그-팀정보 요청
        A_LEAGUE_INFO_TEAM = 7804,	// 리그-팀정보 응답
        R_LEAGUE_INFO_RECORD = 7805,	// 리그-기록정보 요청
        A_LEAGUE_INFO_RECORD = 7806,	// 리그-기록정보 응답
        R_LEAGUE_START = 7807,	// 리그-시작요청	
        A_LEAGUE_START = 7808,	// 리그-시작응답	
        R_LEAGUE_DESTROY = 7809,	// 리그-폐기요청	
        A_LEAGUE_DESTROY = 7810,	// 리그-폐기응답	
        R_LEAGUE_LINEUP_SWAP = 7811,	// 리그-라인업 배치변경(클럽) 요청
        A_LEAGUE_LINEUP_SWAP = 7812,	// 리그-라인업 배치변경(클럽) 응답
        R_LEAGUE_LINEUP_SWAP_FROM_FARM = 7813,	// 리그-라인업 배치변경(육성포함) 요청
        A_LEAGUE_LINEUP_SWAP_FROM_FARM = 7814,	// 리그-라인업 배치변경(육성포함) 응답
        R_LEAGUE_POSITION_SWAP = 7815,	// 리그-포지션변경(클럽) 요청
        A_LEAGUE_POSITION_SWAP = 7816,	// 리그-포지션변경(클럽) 응답
        R_LEAGUE_HISTORY = 7817,	// 리그-경기히스토리 요청
        A_LEAGUE_HISTORY = 7818,	// 리그-경기히스토리 응답
        R_LEAGUE_MATCH_BREAK_TIME = 7819,	// 리그-브레이크타임 요청
        A_LEAGUE_MATCH_BREAK_TIME = 7820,	// 리그-브레이크타임 응답			
        R_LEAGUE_MATCH_START = 7821,	// 리그-본경기시작 요청
        A_LEAGUE_MATCH_START = 7822,	// 리그-본경기시작 응답
        R_LEAGUE_MATCH_CONTINUE = 7823,	// 리그-본경기이어하기 요청
        A_LEAGUE_MATCH_CONTINUE = 7824,	// 리그-본경기이어하기 응답
        R_LEAGUE_INGAME_PLAYER_CHANGE = 7825,	// 리그-인게임 격려
        A_LEAGUE_INGAME_PLAYER_CHANGE = 7826,	// 리그-인게임 격려
        N_LEAGUE_INGAME_TURNEND = 7827,	// 리그-인게임 턴종료
        R_LEAGUE_INGAME_INNING_CHANGE = 7828,	// 리그-인게임 이닝변경
        A_LEAGUE_INGAME_INNING_CHANGE = 7829,	// 리그-인게임 이닝변경
        N_LEAGUE_HIGHLIGHT_INGAME_SKIPPED = 7830,	// 리그-하이라이트 인게임 스킵
        N_LEAGUE_INGAME_HOLDCONDITION = 7831,	// 리그-본경기인게임 체력유지 알림
        N_LEAGUE_INGAME_PLAYTYPE_CHANGE = 7832,	//리그-본경기인게임 공수변경 알림
        R_LEAGUE_MATCH_END = 7833,	// 리그-경기종료 요청
        A_LEAGUE_MATCH_END = 7834,	// 리그-경기종료 응답
        N_LEAGUE_MATCH_END = 7835,	// 리그-경기종료 알림
        R_LEAGUE_REWARD = 7836,	// 리그-일일보상요청
        A_LEAGUE_REWARD = 7837,	// 리그-일일보상응답
        /// <summary>
        /// The all-star home run derby uses 7838 to 7853, and the all-star game uses 7854 to 7859.
        /// HRDERBY is the name as it stands.
        /// </summary>
        R_LEAGUE_HRDERBY_START = 7838,	// 리그-올스타 홈런더비 시작 요청
        A_LEAGUE_HRDERBY_START = 7839,	// 리그-올스타 홈런더비 시작 응답
        R_LEAGUE_HRDERBY_INFO = 7840,	// 리그-올스타 홈런더비 정보 요청
        A_LEAGUE_HRDERBY_INFO = 7841,	// 리그-올스타 홈런더비 정보 응답
        R_LEAGUE_HRDERBY_MATCH_START = 7842,	// 리그-올스타 홈런더비 하이라이트 매치 시작 요청
        A_LEAGUE_HRDERBY_MATCH_START = 7843,	// 리그-올스타 홈런더비 하이라이트 매치 시작 응답
        R_LEAGUE_HRDERBY_MATCH_CONTINUE = 7844, // 리그-올스타 홈런더비 하이라이트 매치 이어하기 요청
        A_LEAGUE_HRDERBY_MATCH_CONTINUE = 7845, // 리그-올스타 홈런더비 하이라이트 매치 이어하기 응답
        R_LEAGUE_HRDERBY_INGAME_THROW = 7846, // 리그-올스타 홈런더비 인게임 타자 투구 요청
        A_LEAGUE_HRDERBY_INGAME_THROW = 7847, // 리그-올스타 홈런더비 인게임 타자 투구 응답
        R_LEAGUE_HRDERBY_INGAME_HITRESULT = 7848, // 리그-올스타 홈런더비 인게임 타자 타격 결과 요청
        A_LEAGUE_HRDERBY_INGAME_HITRESULT = 7849, // 리그-올스타 홈런더비 인게임 타자 타격 결과 응답
        R_LEAGUE_HRDERBY_MATCH_END = 7850, // 리그-올스타 홈런더비 경기 종료 요청
        A_LEAGUE_HRDERBY_MATCH_END = 7851, // 리그-올스타 홈런더비 경기 종료 응답
        R_LEAGUE_HRDERBY_END = 7852,		// 리그-홈런더비 종료 요청
        A_LEAGUE_HRDERBY_END = 7853,		// 리그-홈런더비 종료 응답
        R_LEAGUE_ALLSTAR_START = 7854, // 리그-올스타게임 시작 요청
        A_LEAGUE_ALLSTAR_START = 7855, // 리그-올스타게임 시작 응답
        R_LEAGUE_ALLSTAR_END = 7856, // 리그-올스타게임 종료 요청
        A_LEAGUE_ALLSTAR_END = 7857, // 리그-올스타게임 종료 응답
        /// <summary>
        /// The skip pair is a separate way to end the all-star game, next to the end pair at 7856
        /// and 7857.
        /// </summary>
        R_LEAGUE_ALLSTAR_SKIP = 7858, // 리그-올스타게임 종료 요청 (스킵)
        A_LEAGUE_ALLSTAR_SKIP = 7859, // 리그-올스타게임 종료 응답 (스킵)
        R_LEAGUE_POSTSEASON_INFO = 7860,	// 리그-포스트시즌 정보
        A_LEAGUE_POSTSEASON_INFO = 7861,	// 리그-포스트시즌 정보응답
        R_LEAGUE_POSTSEASON_SIMULATION = 7862,	//리그-포스트시즌 시뮬레이션 요청
        A_LEAGUE_POSTSEASON_SIMULATION = 7863,	//리그-포스트시즌 시뮬레이션 응답
        R_LEAGUE_POSTSEASON_MATCH_START = 7864,	// 리그-포스트시즌 매치시작 요청
        A_LEAGUE_POSTSEASON_MATCH_START = 7865,	// 리그-포스트시즌 매치시작 응답
        R_LEAGUE_POSTSEASON_MATCH_END = 7866,	// 리그-포스트시즌 매치종료 요청
        A_LEAGUE_POSTSEASON_MATCH_END = 7867,	// 리그-포스트시즌 매치종료 응답
        R_LEAGUE_POSTSEASON_REWARD = 7868,	// 리그-포스트시즌 러스트시즌 보상요청
        A_LEAGUE_POSTSEASON_REWARD = 7869,	// 리그-포스트시즌 러스트시즌 보상응답
        R_LEAGUE_END = 7870,	// 리그-종료	
        A_LEAGUE_END = 7871,	// 리그-종료	
        /// <summary>
        /// This ends the league block. 7873 to 7899 are unused.
        /// </summary>
        N_LEAGUE_OVERALL_SYNC = 7872, // 리그-오버롤 동기화 알림

        /// <summary>
        /// The season block repeats the league match sequence from START through END. It leaves out
        /// lineup and position swaps, history, break time, derby and all-star, and it adds
        /// PLAY_INFO and INFO_ROUND. The offset between matching members is not fixed: MATCH_START
        /// differs by 93 and END by 71. A season value cannot be computed from its league
        /// counterpart.
        /// </summary>
        R_SEASON_PLAY_INFO = 7900,	// 시즌-플레이 정보
        A_SEASON_PLAY_INFO = 7901,	// 시즌-플레이 정보응답
        R_SEASON_INFO = 7902,	// 시즌-정보요청
        A_SEASON_INFO = 7903,	// 시즌-정보응답
        R_SEASON_INFO_TEAM = 7904,	// 시즌-팀정보 요청
        A_SEASON_INFO_TEAM = 7905,	// 시즌-팀정보 응답
        R_SEASON_INFO_RECORD = 7906,	// 시즌-기록정보 요청
        A_SEASON_INFO_RECORD = 7907,	// 시즌-기록정보 응답
        R_SEASON_INFO_ROUND = 7908,	// 시즌-라운드정보 요청
        A_SEASON_INFO_ROUND = 7909,	// 시즌-라운드정보 응답
        R_SEASON_START = 7910,	// 시즌-시작요청	
        A_SEASON_START = 7911,	// 시즌-시작응답	
        R_SEASON_DESTROY = 7912,	// 시즌-폐기요청	
        A_SEASON_DESTROY = 7913,	// 시즌-폐기응답	
        R_SEASON_MATCH_START = 7914,   // 시즌-본경기시작 요청
        A_SEASON_MATCH_START = 7915,   // 시즌-본경기시작 응답
        R_SEASON_MATCH_CONTINUE = 7916,   // 시즌-본경기이어하기 요청
        A_SEASON_MATCH_CONTINUE = 7917,   // 시즌-본경기이어하기 응답
        R_SEASON_INGAME_PLAYER_CHANGE = 7918,	// 시즌-인게임 격려
        A_SEASON_INGAME_PLAYER_CHANGE = 7919,	// 시즌-인게임 격려
        N_SEASON_INGAME_TURNEND = 7920,	// 시즌-인게임 턴종료
        R_SEASON_INGAME_INNING_CHANGE = 7921,   // 시즌-인게임 이닝변경
        A_SEASON_INGAME_INNING_CHANGE = 7922,   // 시즌-인게임 이닝변경
        N_SEASON_HIGHLIGHT_INGAME_SKIPPED = 7923,   // 시즌-하이라이트 인게임 스킵
        N_SEASON_INGAME_HOLDCONDITION = 7924, // 시즌-본경기인게임 체력유지 알림	
        N_SEASON_INGAME_PLAYTYPE_CHANGE = 7925, //시즌-본경기인게임 공수변경 알림
        R_SEASON_MATCH_END = 7926, // 시즌-경기종료 요청
        A_SEASON_MATCH_END = 7927, // 시즌-경기종료 응답
        N_SEASON_MATCH_END = 7928, // 시즌-경기종료 알림
        R_SEASON_REWARD = 7929,	// 시즌-일일보상요청
        A_SEASON_REWARD = 7930,	// 시즌-일일보상응답
        R_SEASON_POSTSEASON_INFO = 7931,	// 시즌-포스트시즌 정보
        A_SEASON_POSTSEASON_INFO = 7932,	// 시즌-포스트시즌 정보응답
        R_SEASON_POSTSEASON_SIMULATION = 7933,	//시즌-포스트시즌 시뮬레이션 요청
        A_SEASON_POSTSEASON_SIMULATION = 7934,	//시즌-포스트시즌 시뮬레이션 응답
        R_SEASON_POSTSEASON_MATCH_START = 7935,	// 시즌-포스트시즌 매치시작 요청
        A_SEASON_POSTSEASON_MATCH_START = 7936,	// 시즌-포스트시즌 매치시작 응답
        R_SEASON_POSTSEASON_MATCH_END = 7937,	// 시즌-포스트시즌 매치종료 요청
        A_SEASON_POSTSEASON_MATCH_END = 7938,	// 시즌-포스트시즌 매치종료 응답
        R_SEASON_POSTSEASON_REWARD = 7939,	// 시즌-포스트시즌 러스트시즌 보상요청
        A_SEASON_POSTSEASON_REWARD = 7940,	// 시즌-포스트시즌 러스트시즌 보상응답
        R_SEASON_END = 7941,	// 시즌-종료	
        A_SEASON_END = 7942,	// 시즌-종료	
        /// <summary>
        /// PROTOCOL_END is 7943, one past A_SEASON_END. The mission, friend, championship, mastery,
        /// challenge and 9000-range members below all carry larger values, so any range bounded by
        /// PROTOCOL_END covers only 7000 to 7942 and leaves out every member from 8000 up.
        /// </summary>
        PROTOCOL_END = 7943,

        /// <summary>
        /// Mission rewards are claimed through R_/A_ pairs. Clears and grow-mission loading and
        /// progress arrive as E_ members from 8006 to 8009, placed among the pairs.
        /// </summary>
        R_MISSION_DAILY_INFO = 8000, //데일리미션정보요청
        A_MISSION_DAILY_INFO = 8001, //데일리미션정보응답
        R_MISSION_DAILY_RECV_REWARD = 8002,  // 미션보상수령 요청
        A_MISSION_DAILY_RECV_REWARD = 8003,  // 미션보상수령 응답
        R_MISSION_DAILY_RECV_RESET = 8004,  // 미션초기화 요청
        A_MISSION_DAILY_RECV_RESET = 8005,  // 미션초기화 응답
        E_MISSION_DAILY_CLEAR = 8006,		// 공용 이벤트 옵저버
        E_MISSION_ACHIEVEMENT_CLEAR = 8007,  // 업적미션 클리어 이벤트
        E_LOAD_MISSION_GROW = 8008, //성장미션로드 이벤트
        E_PROGRESS_MISSION_GROW = 8009, //성장미션진행도 이벤트
        R_MISSION_GROW_REWARD = 8010, //성장미션보상수령요청
        A_MISSION_GROW_REWARD = 8011, //성장미션보상수령응답
        R_MISSION_ACHIEVEMENT_INFO = 8012, // 업적미션 정보 요청
        A_MISSION_ACHIEVEMENT_INFO = 8013, // 업적미션 정보 응답
        R_MISSION_ACHIEVEMENT_REWARD = 8014, // 업적미션 보상 요청
        A_MISSION_ACHIEVEMENT_REWARD = 8015, // 업적미션 보상 응답

        /// <summary>
        /// Every friend member from 8100 to 8123 is an R_/A_ pair.
        /// </summary>
        R_FRIEND_INFO = 8100, // 친구-정보 요청
        A_FRIEND_INFO = 8101, // 친구-정보 응답
        R_FRIEND_LIST = 8102, // 친구-목록 요청
        A_FRIEND_LIST = 8103, // 친구-목록 응답
        R_FRIEND_SEARCH = 8104, // 친구-검색 요청
        A_FRIEND_SEARCH = 8105, // 친구-검색 응답
        R_FRIEND_REQUEST_RECV_LIST = 8106, // 친구-신청(받음) 목록 요청
        A_FRIEND_REQUEST_RECV_LIST = 8107, // 친구-신청(받음) 목록 응답
        R_FRIEND_REQUEST_RECV_CONFIRM = 8108, // 친구-신청(받음) 수락 요청
        A_FRIEND_REQUEST_RECV_CONFIRM = 8109, // 친구-신청(받음) 수락 응답
        R_FRIEND_REQUEST_RECV_DENY = 8110, // 친구-신청(받음) 거부 요청
        A_FRIEND_REQUEST_RECV_DENY = 8111, // 친구-신청(받음) 거부 응답
        R_FRIEND_REQUEST_SEND_LIST = 8112, // 친구-신청(보냄) 목록 요청
        A_FRIEND_REQUEST_SEND_LIST = 8113, // 친구-신청(보냄) 목록 응답
        R_FRIEND_REQUEST_SEND = 8114, // 친구-신청(보냄) 요청
        A_FRIEND_REQUEST_SEND = 8115, // 친구-신청(보냄) 응답
        R_FRIEND_REQUEST_SEND_CANCEL = 8116, // 친구-신청(보냄) 취소 요청
        A_FRIEND_REQUEST_SEND_CANCEL = 8117, // 친구-신청(보냄) 취소 응답
        R_FRIEND_GIFT_SEND = 8118, // 친구-선물(보냄) 요청
        A_FRIEND_GIFT_SEND = 8119, // 친구-선물(보냄) 응답
        R_FRIEND_GIFT_RECV_REWARD = 8120, // 친구-선물(받음) 수령 요청
        A_FRIEND_GIFT_RECV_REWARD = 8121, // 친구-선물(받음) 수령 응답
        R_FRIEND_REMOVE = 8122, // 친구-해제 요청
        A_FRIEND_REMOVE = 8123, // 친구-해제 응답

        R_CHAMP_LOBBY_INFO = 8200, // 챔피언십-로비 정보 요청			
        A_CHAMP_LOBBY_INFO = 8201, // 챔피언십-로비 정보 응답			
        R_CHAMP_USER_MYCLUB_INFO = 8202, // 챔피언십-유저 마이클럽 정보 요청		
        A_CHAMP_USER_MYCLUB_INFO = 8203, // 챔피언십-유저 마이클럽 정보 응답		
        R_CHAMP_JOININFO = 8204, // 챔피언십-참가정보 요청			
        A_CHAMP_JOININFO = 8205, // 챔피언십-참가정보 응답			
        R_CHAMP_JOININFO_MEMBER = 8206, // 챔피언십-참가정보-멤버정보 요청	
        A_CHAMP_JOININFO_MEMBER = 8207, // 챔피언십-참가정보-멤버정보 응답	
        R_CHAMP_SERVER_CONFIG = 8208, // 챔피언십-서버 설정 요청		
        A_CHAMP_SERVER_CONFIG = 8209, // 챔피언십-서버 설정 응답		
        R_CHAMP_DEFAULT_LIST = 8210, // 챔피언십-기본목록 요청			
        A_CHAMP_DEFAULT_LIST = 8211, // 챔피언십-기본목록 응답			
        R_CHAMP_SEARCH = 8212, // 챔피언십-상세검색 요청			
        A_CHAMP_SEARCH = 8213, // 챔피언십-상세검색 응답			
        R_CHAMP_CREATE = 8214, // 챔피언십-방 생성 요청			
        A_CHAMP_CREATE = 8215, // 챔피언십-방 생성 응답			
        R_CHAMP_JOIN = 8216, // 챔피언십-방 참가 요청			
        A_CHAMP_JOIN = 8217, // 챔피언십-방 참가 응답			
        R_CHAMP_SECRET_CHECK = 8218, // 챔피언십-비밀번호 체크 요청		
        A_CHAMP_SECRET_CHECK = 8219, // 챔피언십-비밀번호 체크 응답		
        /// <summary>
        /// The championship invite ends as an E_ event followed by an N_ deny. Neither has an A_
        /// reply.
        /// </summary>
        E_CHAMP_INVITE = 8220, // 챔피언십-초대 이벤트			
        N_CHAMP_INVITE_DENY = 8221, // 챔피언십-초대 거부 알림			

        /// <summary>
        /// The level-up pair uses an ACCOUNT prefix and the page reset pair uses MASTERY, but both
        /// are in the 8300 block.
        /// </summary>
        R_ACCOUNT_MASTERY_LEVELUP = 8300, // 마스터리-레벨업 요청	
        A_ACCOUNT_MASTERY_LEVELUP = 8301, // 마스터리-레벨업 응답	
        R_MASTERY_PAGE_RESET = 8302, // 마스터리-페이지 리셋 요청
        A_MASTERY_PAGE_RESET = 8303, // 마스터리-페이지 리셋 응답

        R_CHALLENGE_MAIN_ENTER = 8400, // 챌린지-메인 입장 요청
        A_CHALLENGE_MAIN_ENTER = 8401, // 챌린지-메인 입장 응답
        R_CHALLENGE_LOBBY_ENTER = 8402, // 챌린지-로비 입장 요청
        A_CHALLENGE_LOBBY_ENTER = 8403, // 챌린지-로비 입장 응답
        /// <summary>
        /// Home run race and tie break have the same shape. Each has daily and weekly lobby enter,
        /// in-game start and in-game end pairs, followed by one turn-end notification. Home run
        /// race uses 8404 to 8416 and tie break uses 8417 to 8429.
        /// </summary>
        R_CHALLENGE_HOMERUN_RACE_DAILY_LOBBY_ENTER = 8404, // 챌린지-HR레이스-일간-로비 입장 요청
        A_CHALLENGE_HOMERUN_RACE_DAILY_LOBBY_ENTER = 8405, // 챌린지-HR레이스-일간-로비 입장 응답
        R_CHALLENGE_HOMERUN_RACE_DAILY_INGAME_START = 8406, // 챌린지-HR레이스-일간-인게임 시작 요청
        A_CHALLENGE_HOMERUN_RACE_DAILY_INGAME_START = 8407, // 챌린지-HR레이스-일간-인게임 시작 응답
        R_CHALLENGE_HOMERUN_RACE_DAILY_INGAME_END = 8408, // 챌린지-HR레이스-일간-인게임 종료 요청
        A_CHALLENGE_HOMERUN_RACE_DAILY_INGAME_END = 8409, // 챌린지-HR레이스-일간-인게임 종료 응답
        R_CHALLENGE_HOMERUN_RACE_WEEKLY_LOBBY_ENTER = 8410, // 챌린지-HR레이스-주간-로비 입장 요청
        A_CHALLENGE_HOMERUN_RACE_WEEKLY_LOBBY_ENTER = 8411, // 챌린지-HR레이스-주간-로비 입장 응답
        R_CHALLENGE_HOMERUN_RACE_WEEKLY_INGAME_START = 8412, // 챌린지-HR레이스-주간-인게임 시작 요청
        A_CHALLENGE_HOMERUN_RACE_WEEKLY_INGAME_START = 8413, // 챌린지-HR레이스-주간-인게임 시작 응답
        R_CHALLENGE_HOMERUN_RACE_WEEKLY_INGAME_END = 8414, // 챌린지-HR레이스-주간-인게임 종료 요청
        A_CHALLENGE_HOMERUN_RACE_WEEKLY_INGAME_END = 8415, // 챌린지-HR레이스-주간-인게임 종료 응답
        N_CHALLENGE_HOMERUN_RACE_TURNEND = 8416, // 챌린지-HR레이스-인게임 턴종료 알림
        R_CHALLENGE_TIE_BREAK_DAILY_LOBBY_ENTER = 8417, // 챌린지-타이브레이크-일간-로비 입장 요청
        A_CHALLENGE_TIE_BREAK_DAILY_LOBBY_ENTER = 8418, // 챌린지-타이브레이크-일간-로비 입장 응답
        R_CHALLENGE_TIE_BREAK_DAILY_INGAME_START = 8419, // 챌린지-타이브레이크-일간-인게임 시작 요청
        A_CHALLENGE_TIE_BREAK_DAILY_INGAME_START = 8420, // 챌린지-타이브레이크-일간-인게임 시작 응답
        R_CHALLENGE_TIE_BREAK_DAILY_INGAME_END = 8421, // 챌린지-타이브레이크-일간-인게임 종료 요청
        A_CHALLENGE_TIE_BREAK_DAILY_INGAME_END = 8422, // 챌린지-타이브레이크-일간-인게임 종료 응답
        R_CHALLENGE_TIE_BREAK_WEEKLY_LOBBY_ENTER = 8423, // 챌린지-타이브레이크-주간-로비 입장 요청
        A_CHALLENGE_TIE_BREAK_WEEKLY_LOBBY_ENTER = 8424, // 챌린지-타이브레이크-주간-로비 입장 응답
        R_CHALLENGE_TIE_BREAK_WEEKLY_INGAME_START = 8425, // 챌린지-타이브레이크-주간-인게임 시작 요청
        A_CHALLENGE_TIE_BREAK_WEEKLY_INGAME_START = 8426, // 챌린지-타이브레이크-주간-인게임 시작 응답
        R_CHALLENGE_TIE_BREAK_WEEKLY_INGAME_END = 8427, // 챌린지-타이브레이크-주간-인게임 종료 요청
        A_CHALLENGE_TIE_BREAK_WEEKLY_INGAME_END = 8428, // 챌린지-타이브레이크-주간-인게임 종료 응답
        N_CHALLENGE_TIE_BREAK_TURNEND = 8429, // 챌린지-타이브레이크-인게임 턴종료 알림
        /// <summary>
        /// N_CHALLENGE_FORCE_QIUT is the name as it stands. References must use this spelling.
        /// </summary>
        N_CHALLENGE_FORCE_QIUT = 8430, // 챌린지-강제 종료

        /// <summary>
        /// Numbering continues directly after 8430 despite the blank line. The weekly purchase,
        /// cumulative achievement, rank and hall of fame pairs run from 8431 to 8438.
        /// </summary>
        R_CHALLENGE_WEEKLY_BUY_PLAY_COUNT = 8431, // 챌린지 주간 도전 횟수 구매 요청
        A_CHALLENGE_WEEKLY_BUY_PLAY_COUNT = 8432, // 챌린지 주간 도전 횟수 구매 응답
        R_CHALLENGE_CUMULATE_ACHIEVEMENT_STATUS = 8433, // 챌린지 주간 누적 업적 달성 상황 요청
        A_CHALLENGE_CUMULATE_ACHIEVEMENT_STATUS = 8434, // 챌린지 주간 누적 업적 달성 상황 응답
        R_CHALLENGE_WEEKLY_USER_RANK = 8435, // 챌린지 주간 사용자 랭크 요청
        A_CHALLENGE_WEEKLY_USER_RANK = 8436, // 챌린지 주간 사용자 랭크 응답
        R_CHALLENGE_HALL_OF_FAME = 8437, // 챌린지 명예의 전당 정보 요청
        A_CHALLENGE_HALL_OF_FAME = 8438, // 챌린지 명예의 전당 정보 응답

        /// <summary>
        /// The 9000 range holds stand-alone notifications only.
        /// </summary>
        N_MISSION_OUTBREAK_REWARD = 9000, // 특수대회 보상 미션 알림
        /// <summary>
        /// The last member has no trailing comma. A member added after it needs one here.
        /// </summary>
        N_COMMAND_CHEAT = 9001    // 치트 커맨드
    }
}
