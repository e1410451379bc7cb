/// <summary>
/// 마이클럽 관련 공통 상수리스트
/// Resource/Data/BalanceConstants/TBL_MyClubCommonDefineData.txt 참조
/// </summary>
public enum MyClubCommonDefineData
{
    /// <summary>
    /// Keys take implicit values from 0 in declaration order, as the trailing comments record, so
    /// inserting, removing or reordering a member changes the value of every key after it; new keys
    /// keep earlier values only when added just before Max.
    /// </summary>
    TeamSkillLevelMax,                          //= 0
    TradeRegisterCount,                         //= 1
    TradeResultCount,                           //= 2
    TradeCost,                                  //= 3
    TradeValue,                                 //= 4
    ReTradeResultCount,                         //= 5
    ReTradeCost,                                //= 6
    ReTradeValue,                               //= 7
    PatchEquipDeleteOnOff,                       //= 8
    UniformEquipDeleteOnOff,                     //= 9
    TrainingPointMax,                           //= 10
    VersusGradePointMin,                        //= 11
    VersusGradePointMax,                        //= 12
    AuctionSearchResultMax,                     //= 13
    AuctionFavoriteMax,                         //= 14
    AuctionRegistMax,                           //= 15
    AuctionBidMax,                              //= 16
    HighlightContinueTime,                      //= 17
    WinStreakRewardStandard,                    //= 18
    AuctionImmediatelyRecruitOnOff,             //= 19
    AuctionPossibleCipherMax,                   //= 20
    AuctionRegistrationWaitTime,                //= 21   
    AuictionSalesCommissionRate,                //= 22   
    AuctionImmediatelyRecruitCost,              //= 23
    AuctionImmediatelyRecruitValue,             //= 24    
    AuctionHotIssueOnOff,                       //= 25
    AuctionRefreshTime,                         //= 26 
    AuctionListDisplayCondition,                //= 27
    AuctionNameSearchMaxText,                   //= 28
    /// <summary>
    /// The last three keys use upper-case names, but their values still follow on without a gap, 29
    /// through 31.
    /// </summary>
    VERSUS_MATCH_SEARCH_MAX_SECTION,            //= 29
    VERSUS_MATCH_SEARCH_MAX_TIME,               //= 30    
    VERSUS_PLACEMENT_MATCH_MAX_COUNT,           //= 31

    /// <summary>
    /// Max is 32, the number of keys, usable as an array length.
    /// </summary>
    Max,
}

/// <summary>
/// 마이클럽 핫이슈 표시 슬롯
/// </summary>
public enum MyClubHotIssueDisplaySlot
{
    /// <summary>
    /// Display_1 to Display_3 take values 0 to 2, and Display_Ex takes 3.
    /// </summary>
    Display_1,                                  //= 0
    Display_2,                                  //= 1
    Display_3,                                  //= 2
    Display_Ex,                                 //= 3

    /// <summary>
    /// Total is 4, counting every slot including Display_Ex.
    /// </summary>
    Total,
}
