/*
 * Builds a custom championship room option picker made of scrolling lists. Init creates one scroll
 * UI per entry of the serialized scrollOrder array and gives each a set info that is built from an
 * option table sorted by align. Each set info's onChanged callback stores the chosen item's value,
 * which is the option TID, in one of four public properties. searchInfo then copies those four
 * values into a new RoomSearchInfo. Init must run before Reset, because Reset walks the scrollUIs
 * array that Init allocates.
 */
using UnityEngine;
using System.Collections.Generic;
using Unit;
using EventMode.Championship;
using EventMode.Championship.CustomRoomCreation;
using Manage;
using System.Linq;

public class EventModeChampionshipRoomTypeSelectorUI : UIBase 
{
  #region 변수 및 프로퍼티 (Variables & Fields)

  #region scrollOrder
  /// <summary>
  /// 스크롤 순서 (셋 정보 참조 순서)
  /// </summary>
  [SerializeField] ScrollKind[] scrollOrder;

  /// <summary>
  /// Each member maps to one set info property and one onChanged handler in GetScrollSetInfo.
  /// </summary>
  enum ScrollKind
  {
    PlayerType,   // 인원 유형
    Inning,       // 이닝 옵션
    Entry,        // 참가 제한
    Cost,         // 차감
  }


  #endregion

  #region refs
  /// <summary>
  /// 스크롤 UI 프리팹
  /// </summary>
  [SerializeField] UnitFluidScrollUI fluidScrollUIPrefab;     // 프리팹 레퍼런스

  /// <summary>
  /// 스크롤 UI (인스턴스)
  /// </summary>
  UnitFluidScrollUI[] scrollUIs;

  /// <summary>
  /// 챔피언십 방 설정 정보
  /// </summary>
  SetInfo setInfo;
  #endregion

  #region setInfos
  /// <summary>
  /// 인원 유형 셋 정보
  /// </summary>
  UnitFluidScrollUI.SetInfo playerTypeSetInfo
  {
    // Each read builds a new SetInfo, so GetScrollSetInfo can set onChanged on it without
    // affecting another read; OrderBy is stable, so rows with equal align keep their table order.
    get
    {
      var info = new UnitFluidScrollUI.SetInfo();
      info.lstDetailItem = new List<UnitFluidScrollUI.DetailItem>();
      info.headTitle = Utility.GetStringFormat(950505);


      var lst = ChampionshipPlayerTypeOptionTBL.Inst.lst;
      var orderedList = lst.OrderBy(item => item.align);
      lst = orderedList.ToList();

      foreach (var playerType in lst)
      {
        var args = new UnitFluidScrollUI.DetailItem(
          Utility.GetString(playerType.playerTypeStringID),     // 내용
          playerType.TID,                                       // 마지막 인자 (값)
          UnitFluidScrollItemUI.ItemType.Default);              // 스크롤 아이템의 종류

        // TAG player type rows are still listed but flagged as disabled.
        args.isDisable = playerType.playerType == (int)EventMode.Championship.PlayersType.TAG;
        info.lstDetailItem.Add(args);
      }
      
      // The default is taken from the CUSTOM championship row, so defaultIndex holds that row's
      // player option TID.
      info.defaultIndex = ChampionshipDefaultOptionTBL.GetDataByChampionshipType((int)EventMode.Championship.Type.CUSTOM).playerOptionTID;
      return info;
    }
  }

  /// <summary>
  /// 이닝 유형 셋 정보
  /// </summary>
  UnitFluidScrollUI.SetInfo matchInningSetInfo
  {
    get
    {
      var info = new UnitFluidScrollUI.SetInfo();
      info.lstDetailItem = new List<UnitFluidScrollUI.DetailItem>();
      info.headTitle = Utility.GetStringFormat(950506);


      // Inning rows come from GetInningList rather than the table's lst, and like the other lists
      // they are sorted by align before display.
      var lst = ChampionshipInningOptionTBL.GetInningList();
      var orderedList = lst.OrderBy(item => item.align);
      lst = orderedList.ToList();

      foreach (var cost in lst)
      {
        var args = new UnitFluidScrollUI.DetailItem(
          Utility.GetStringFormat(cost.inningStringID),               // 내용
          cost.TID,                                                   // 마지막 인자 (값)
          UnitFluidScrollItemUI.ItemType.Default);                    // 스크롤 아이템의 종류

        info.lstDetailItem.Add(args);
      }

      info.defaultIndex = ChampionshipDefaultOptionTBL.GetDataByChampionshipType((int)EventMode.Championship.Type.CUSTOM).inningOptionTID;
      return info;
    }
  }

  /// <summary>
  /// 참가 제한 셋 정보
  /// </summary>
  UnitFluidScrollUI.SetInfo entrySetInfo
  {
    get
    {
      var info = new UnitFluidScrollUI.SetInfo();
      info.headTitle = Utility.GetStringFormat(950507);
      info.defaultIndex = ChampionshipDefaultOptionTBL.GetDataByChampionshipType((int)EventMode.Championship.Type.CUSTOM).entryOptionTID;

      info.lstDetailItem = new List<UnitFluidScrollUI.DetailItem>();
      var lst = ChampionshipEntryOptionTBL.Inst.lst;
      var orderedList = lst.OrderBy(item => item.align);
      lst = orderedList.ToList();


      foreach (var entryType in lst)
      {
        // Null rows are skipped, so the list can be shorter than the table.
        if (entryType != null)
        {
          // The label is formatted with the row's entryMax value.
          info.lstDetailItem.Add(new UnitFluidScrollUI.DetailItem(
          Utility.GetStringFormat(950533 ,entryType.entryMax),      // 내용
          entryType.TID,                                            // 마지막 인자 (값)
          UnitFluidScrollItemUI.ItemType.Default));                 // 스크롤 아이템의 종류
        }
      }

      return info;
    }
  }

  /// <summary>
  /// 차감 셋 정보
  /// </summary>
  UnitFluidScrollUI.SetInfo costSetInfo
  {
    get
    {
      var info = new UnitFluidScrollUI.SetInfo();
      // The whole set is marked as Cost, but zero-cost rows below are still added as Default
      // items.
      info.itemType = UnitFluidScrollItemUI.ItemType.Cost;
      info.headTitle = Utility.GetStringFormat(950508);
      info.defaultIndex = ChampionshipDefaultOptionTBL.GetDataByChampionshipType((int)EventMode.Championship.Type.CUSTOM).costOptionTID;

      info.lstDetailItem = new List<UnitFluidScrollUI.DetailItem>();
      var lst = ChampionshipCostOptionTBL.Inst.lst;
      var orderedList = lst.OrderBy(item => item.align);
      lst = orderedList.ToList();

      foreach (var guestCost in lst)
      {
        if (guestCost != null)
        {
          // A free row gets a plain Default label with no money type; any nonzero cost becomes a
          // Cost item carrying guestCostType cast to MoneyType.
          if (guestCost.guestCost == 0)
          {
            info.lstDetailItem.Add(new UnitFluidScrollUI.DetailItem(
            Utility.GetString(950114, guestCost.guestCost),  // 내용
            guestCost.TID,                                   // 마지막 인자 (값)
            UnitFluidScrollItemUI.ItemType.Default));        // 스크롤 아이템의 종류
          }
          else
          {
            info.lstDetailItem.Add(new UnitFluidScrollUI.DetailItem(
            Utility.GetStringFormat(900717, guestCost.guestCost),   // 내용
            guestCost.TID,                                          // 마지막 인자 (값)
            UnitFluidScrollItemUI.ItemType.Cost,
            (MoneyType)guestCost.guestCostType));                   // 스크롤 아이템의 종류
          }
        }
      }

      return info;
    }
  }


  #endregion

  #region public결과
  /// <summary>
  /// These values stay 0 until the matching onChanged handler stores the value of a selected item.
  /// </summary>
  public int playerTypeTID { get; private set; }
  public int inningOptionTID { get; private set; }
  public int entryOptionTID { get; private set; }
  public int costOptionTID { get; private set; }

  //검색 정보 추출
  public RoomSearchInfo searchInfo
  {
    // Each read returns a new RoomSearchInfo holding the four TIDs as they are at that moment.
    get {

      var tmpInfo = new RoomSearchInfo();

      tmpInfo.costTID = costOptionTID;
      tmpInfo.playerTypeTID = playerTypeTID;
      tmpInfo.inningTID = inningOptionTID;
      tmpInfo.entryTID = entryOptionTID;

      return tmpInfo; 
    } 
  }

  #endregion

  #endregion

  #region 메소드 (Methods)

  #region LifeCycle
  public override void Init()
  {
    base.Init();
    // scrollUIs has one slot per scrollOrder entry, and cntPage indexes both arrays.
    scrollUIs = new UnitFluidScrollUI[scrollOrder.Length];
    for (int cntPage = 0; cntPage < scrollOrder.Length; cntPage++)
    {
      var scrollkind = scrollOrder[cntPage];
      scrollUIs[cntPage] = MakeUI<UnitFluidScrollUI>(
        gameObject, 
        new UIResc("Common", string.Empty, "FluidScrollUI", fluidScrollUIPrefab), 
        true, 
        false);

      // 프리팹에서 생성 불가능
      if (null == scrollUIs[cntPage])
        continue;

      // Only the PlayerType scroll is created with isScrollBlock set to true.
      var info = GetScrollSetInfo(scrollkind, scrollkind == ScrollKind.PlayerType);
      scrollUIs[cntPage].Apply(info);
    }
  }
  #endregion

  public void Reset()
  {
    // Slots whose UI could not be created stay null and are skipped.
    foreach (var scrollUI in scrollUIs)
    {
      if (null == scrollUI)
        continue;

      scrollUI.Reset();
    }
  }

  #region 스크롤 셋 정보 및 콜백
  /// <summary>
  /// (UnitFluidScrollUI일 경우) 신세트정보 리턴
  /// <para>값 선택/변경시 연동 콜백은 여기서 셋팅</para>
  /// </summary>
  UnitFluidScrollUI.SetInfo GetScrollSetInfo(ScrollKind scrollKind, bool isScrollBlock)
  {
    UnitFluidScrollUI.SetInfo info = null;

    // A kind with no case leaves info null, and the isScrollBlock step below is then skipped.
    switch (scrollKind)
    {
      case ScrollKind.PlayerType:
        info = playerTypeSetInfo;
        info.onChanged = OnChangedPlayerType;
        break;
      case ScrollKind.Inning:
        info = matchInningSetInfo;
        info.onChanged = OnChangedInningType;
        break;
      case ScrollKind.Entry:
        info = entrySetInfo;
        info.onChanged = OnChangedEntryType;
        break;
      case ScrollKind.Cost:
        info = costSetInfo;
        info.onChanged = OnChangedCost;
        break;
    }

    if (info != null)
    {
      info.isScrollBlock = isScrollBlock;
    }

    return info;
  }


  void OnChangedPlayerType(UnitFluidScrollItemUI scrollItem)
  {
    // 스크롤 아이템이 없을 경우 리턴
    if (null == scrollItem)
      return;

    // The value read here is the TID that was passed to the DetailItem when the set info was
    // built.
    this.playerTypeTID = scrollItem.value; // TID => 인스턴스 변수에 값 저장
  }

  void OnChangedInningType(UnitFluidScrollItemUI scrollItem)
  {
    // 스크롤 아이템이 없을 경우 리턴
    if (null == scrollItem)
      return;

    this.inningOptionTID = scrollItem.value; // TID => 인스턴스 변수에 값 저장
  }

  void OnChangedEntryType(UnitFluidScrollItemUI scrollItem)
  {
    // 스크롤 아이템이 없을 경우 리턴
    if (null == scrollItem)
      return;

    this.entryOptionTID = scrollItem.value; // TID = 인스턴스 변수에 값 저장
  }

  void OnChangedCost(UnitFluidScrollItemUI scrollItem)
  {
    // 스크롤 아이템이 없을 경우 리턴
    if (null == scrollItem)
      return;

    this.costOptionTID = scrollItem.value; // TID = 인스턴스 변수에 값 저장
  }
  #endregion

  #endregion
  
}
