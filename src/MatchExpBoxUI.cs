/*
 * Shows the experience players gained in a match, in a popup with two tabs. Each tab is a ResultUI
 * holding a pitcher list and a batter list of MatchExpListItemUI rows. Open fetches or activates
 * the popup, stores the caller's training callback, runs Init and then Apply. Apply splits
 * reward.addExpList by roster number and position, then selects the main tab. A click on a row's
 * training button passes up through ListUI and ResultUI to OnClickDetailBox and on to the callback
 * given to Open. The static helpers act on the instance MainUI already holds and do nothing when
 * none exists.
 */
using System;
using System.Collections.Generic;
using Unit;
using UnityEngine;
using UnityEngine.UI;

public class MatchExpBoxUI : UIBase
{
    #region [Field]
    [SerializeField] private PopupFrameUI uiFrame;
    [SerializeField] private ResultUI uiMainResult;
    [SerializeField] private ResultUI uiSubResult;
    [SerializeField] private Toggle toggle_Main;
    [SerializeField] private Toggle toggle_Sub;
    [SerializeField] private Button button_Ok;
    [SerializeField] private Text text_GetEXP;
    #endregion

    /// <summary>
    /// Set by Open before Init. It is invoked with the row's player when a training button in
    /// either tab is clicked; while it is null, clicks are ignored.
    /// </summary>
    public Action<PlayerBase> onClickTraining;
    
    #region [Method (public)]
    /// <summary>
    /// The callback is assigned before Init and Apply so it is in place by the time rows exist. If
    /// MainUI returns null, nothing is set up and null is returned.
    /// </summary>
    public static MatchExpBoxUI Open(Match.GameReward reward, Action<PlayerBase> onClickTraining)
    {
        MatchExpBoxUI matchExpBox = MainUI.ActiveUI<MatchExpBoxUI>(
            UI.MatchExpBoxUI
            , new UIResc("Match", "MatchExpBoxUI")
            , depth: 920
            , _active: true
        );

        if (null != matchExpBox)
        {
            matchExpBox.onClickTraining = onClickTraining;
            matchExpBox.Init();
            matchExpBox.Apply(reward);
        }

        return matchExpBox;
    }
    /// <summary>
    /// Forwards pBase to both tabs; each ResultUI then picks its pitcher or batter list from
    /// pBase.isPitcher.
    /// </summary>
    public static MatchExpBoxUI Refresh_Training(PlayerBase pBase)
    {
        MatchExpBoxUI matchExpBox = MainUI.GetUI<MatchExpBoxUI>(UI.MatchExpBoxUI);
        if (null != matchExpBox)
        {
            matchExpBox.Refresh(pBase);
        }

        return matchExpBox;
    }
    /// <summary>
    /// Replaces the placeholder text set by Init with a string looked up by id. It has no effect
    /// when no popup instance is registered.
    /// </summary>
    public static MatchExpBoxUI SetSeasonRewardText()
    {
        MatchExpBoxUI matchExpBox = MainUI.GetUI<MatchExpBoxUI>(UI.MatchExpBoxUI);
        if (null != matchExpBox)
        {
            matchExpBox.SetGetEXPDesc(Manage.Utility.GetString(991203));
        }

        return matchExpBox;
    }
    public static bool IsActive()
    {
        MatchExpBoxUI matchExpBox = MainUI.GetUI<MatchExpBoxUI>(UI.MatchExpBoxUI);
        // False both when no instance is registered and when one exists but is inactive.
        return null != matchExpBox && matchExpBox.isActive;
    }
    public static void Close()
    {
        MatchExpBoxUI matchExpBox = MainUI.GetUI<MatchExpBoxUI>(UI.MatchExpBoxUI);
        if (null != matchExpBox)
        {
            matchExpBox.Closed();
        }
    }
    #endregion

    #region [Method (private)]
    /// <summary>
    /// Wires both tabs' training callbacks to OnClickDetailBox and resets the EXP text to a single
    /// space, so text from an earlier opening is not shown. Must run before Apply, because
    /// ListUI.Init creates the item list that AddItem fills.
    /// </summary>
    public override void Init()
    {
        base.Init();

        if (null != uiMainResult)
        {
            uiMainResult.Init();
            uiMainResult.onClickTraining = OnClickDetailBox;
        }
        
        if (null != uiSubResult)
        {
            uiSubResult.Init();
            uiSubResult.onClickTraining = OnClickDetailBox;
        }
        
        SetFrame();
        SetStaticUIs();
        SetGetEXPDesc(" ");
    }
    public override void Clear()
    {
        base.Clear();
    }
    /// <summary>
    /// Closing through Shuts clears both tabs the same way the buttons do. Returning true reports
    /// that the request was handled.
    /// </summary>
    public override bool Shuts()
    {
        Closed();
        return true;
    }
    private void SetStaticUIs()
    {
        UIUtil.SetToggleName(toggle_Main, 920157);
        UIUtil.SetToggleName(toggle_Sub, 920158);
        UIUtil.SetButtonName(button_Ok, 930472);
    }
    #endregion
    #region [Method (apply)]
    /// <summary>
    /// Roster number 1 fills the main tab and 2 fills the sub tab, each split into pitchers and
    /// batters by GetPlayers. Ends by selecting the main tab, which also plays the menu select
    /// sound.
    /// </summary>
    public void Apply(Match.GameReward reward)
    {
        SetResult(uiMainResult
            , GetPlayers(true, 1, reward.addExpList)
            , GetPlayers(false, 1, reward.addExpList));
        SetResult(uiSubResult
            , GetPlayers(true, 2, reward.addExpList)
            , GetPlayers(false, 2, reward.addExpList));
        OnClickMain();
    }
    public void Refresh(PlayerBase pBase)
    {
        uiMainResult.Refresh(pBase);
        uiSubResult.Refresh(pBase);
    }
    public void SetGetEXPDesc(string desc)
    {
        UIUtil.SetText(text_GetEXP, desc);
    }
    void SetFrame()
    {
        if (null != uiFrame)
        {
            uiFrame.Init();
            uiFrame.SetTitle(930474);
        }
    }
    private void SetResult(ResultUI ui, List<Match.GameReward.EXP> lstPitcher, List<Match.GameReward.EXP> lstBatter)
    {
        if (null != ui)
        {
            ui.Apply(lstPitcher, lstBatter);
        }
    }
    #endregion
    #region [Method (onClick)]
    public void OnClickMain()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);
        SetActiveMain(true);
    }
    public void OnClickSub()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);
        SetActiveMain(false);
    }
    /// <summary>
    /// Keeps exactly one tab visible and gives the chosen tab's toggle the Custom0 color state and
    /// the other Custom1. For example, false hides the main panel, shows the sub panel and swaps
    /// the two toggle colors.
    /// </summary>
    void SetActiveMain(bool isMain)
    {
        if (null != uiMainResult)
        {
            uiMainResult.SetActive(isMain);
        }
            
        if (null != uiSubResult)
        {
            uiSubResult.SetActive(!isMain);
        }

        if (null != toggle_Main)
        {
            ColorSetterUtil.SetColorSetter(toggle_Main, isMain ? ColorSetter.State.Custom0 : ColorSetter.State.Custom1);
        }

        if (null != toggle_Sub)
        {
            ColorSetterUtil.SetColorSetter(toggle_Sub, !isMain ? ColorSetter.State.Custom0 : ColorSetter.State.Custom1);
        }
    }

    /// <summary>
    /// Target of both ResultUI callbacks; hands the clicked player to the callback supplied to
    /// Open.
    /// </summary>
    void OnClickDetailBox(PlayerBase pBase)
    {
        if (null != onClickTraining)
        {
            onClickTraining(pBase);    
        }
    }

    public void OnClickClose()
    {
        AppSound.PlayUISound(UIEffectSound.Cancel);
        Closed();
    }
    public void OnClickOk()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
        Closed();
    }
    
    /// <summary>
    /// Clears both tabs' scroll lists before hiding, so the next Apply starts from empty lists.
    /// </summary>
    public void Closed()
    {
        if (null != uiMainResult)
        {
            uiMainResult.Clear();
        }
        
        if (null != uiSubResult)
        {
            uiSubResult.Clear();
        }

        SetActive(false);
    }
    #endregion

    #region [Get]
    /// <summary>
    /// A null list returns null, which later leaves the matching ListUI empty. An entry is kept
    /// only when pBase.rosterNO equals rosterType. If rosterType casts to RosterType.Lineup, the
    /// side is judged by position; if to RosterType.Storage, by mainPosition; any other value adds
    /// nothing. For example, with isPitcher true, a lineup player whose position counts as pitcher
    /// is kept and a batter is skipped. Input order is preserved.
    /// </summary>
    public List<Match.GameReward.EXP> GetPlayers(bool isPitcher, int rosterType, List<Match.GameReward.EXP> lstExp)
    {
        if (null == lstExp)
        {
            return null;
        }

        List<Match.GameReward.EXP> lst = new List<Match.GameReward.EXP>();
        foreach (var _expInfo in lstExp)
        {
            if (rosterType != _expInfo.pBase.rosterNO)
            {
                continue;
            }
            
            switch ((RosterType)rosterType)
            {
                case RosterType.Lineup:
                    if (isPitcher == Manage.Utility.IsPitcherPosition(_expInfo.pBase.position))
                    {
                        lst.Add(_expInfo);
                    }
                    break;
                case RosterType.Storage:
                    if (isPitcher == Manage.Utility.IsPitcherPosition(_expInfo.pBase.mainPosition))
                    {
                        lst.Add(_expInfo);
                    }
                    break;
            }
        }

        return lst;
    } 
    #endregion
    #region [Sub Class]

    /// <summary>
    /// One scrolling list of reward rows with its header strings. The rows it creates are kept in
    /// lstItem so Refresh can reach them.
    /// </summary>
    [Serializable]
    public class ListUI
    {
        public UnitStringUI stringUIs;
        public UnitScrollRectUI uiScrollRect;
        private List<MatchExpListItemUI> lstItem;
        /// <summary>
        /// Set by ResultUI.Init. Rows call ListUI's own handler rather than this field directly, so
        /// a later change to this field still takes effect.
        /// </summary>
        public Action<PlayerBase> onClickTraining;

        public void Init()
        {
            if (null != uiScrollRect)
            {
                uiScrollRect.Init();
            }

            if (null == lstItem)
            {
                lstItem = new List<MatchExpListItemUI>();
            }
        }
        /// <summary>
        /// Checks lstItem for null, so it can run before Init has created the list.
        /// </summary>
        public void Clear()
        {
            if (null != uiScrollRect)
            {
                uiScrollRect.RemoveAll();
            }

            if (null != lstItem)
            {
                lstItem.Clear();
            }
        }
        /// <summary>
        /// Clearing first keeps a repeated Apply from stacking rows on earlier ones. A null list
        /// leaves the list empty but still sets the header strings; isPitcher only picks one of
        /// those strings.
        /// </summary>
        public void Apply(bool isPitcher, List<Match.GameReward.EXP> lst)
        {
            Clear();
            SetList(lst);
            SetStaticUIs(isPitcher);
        }

        public void Refresh(PlayerBase pBase)
        {
            for (int i = 0; i < lstItem.Count; ++i)
            {
                lstItem[i].Refresh(pBase);
            }
        }

        void SetList(List<Match.GameReward.EXP> lst)
        {
            if (null == lst)
            {
                return;
            }
            
            // The row's position is passed on so rows alternate background colors.
            for (int i = 0; i < lst.Count; ++i)
            {
                AddItem(i, lst[i]);
            }
        }
        /// <summary>
        /// Needs Init to have run, since lstItem is created there. A null item from the scroll rect
        /// is skipped and not tracked.
        /// </summary>
        void AddItem(int idx, Match.GameReward.EXP data)
        {
            MatchExpListItemUI item = uiScrollRect.AddItem<MatchExpListItemUI>();
            if (null != item)
            {
                item.onClickTraining = OnClickTraining;
                item.Apply(idx, data);
                lstItem.Add(item);
            }
        }
        void SetStaticUIs(bool isPitcher)
        {
            UnitStringUI.Set(stringUIs, (int)UnitStringUI.Customs.Custom0, 930605);
            UnitStringUI.Set(stringUIs, (int)UnitStringUI.Customs.Custom1, isPitcher ? 930475 : 930476);
            UnitStringUI.Set(stringUIs, (int)UnitStringUI.Customs.Custom2, 930470);
            UnitStringUI.Set(stringUIs, (int)UnitStringUI.Customs.Custom3, 930176);
            UnitStringUI.Set(stringUIs, (int)UnitStringUI.Customs.Custom4, 930174);
        }
        

        void OnClickTraining(PlayerBase pBase)
        {
            if (null != onClickTraining)
            {
                onClickTraining(pBase);
            }
        }
    }
    
    /// <summary>
    /// One tab: a pitcher list and a batter list under go_This, which SetActive shows or hides as a
    /// whole.
    /// </summary>
    [Serializable]
    public class ResultUI
    {
        public ListUI uiPitcherList;
        public ListUI uiBatterList;
        public GameObject go_This;
        public Action<PlayerBase> onClickTraining;
        
        public void Init()
        {
            if (null != uiPitcherList)
            {
                uiPitcherList.onClickTraining = OnClickTraining;
                uiPitcherList.Init();
            }
            
            if (null != uiBatterList)
            {
                uiBatterList.onClickTraining = OnClickTraining;
                uiBatterList.Init();
            }
        }
        public void Clear()
        {
            if (null != uiPitcherList)
            {
                uiPitcherList.Clear();
            }
            
            if (null != uiBatterList)
            {
                uiBatterList.Clear();
            }
        }
        public void Apply(List<Match.GameReward.EXP> lstPitcher, List<Match.GameReward.EXP> lstBatter)
        {
            if (null != uiPitcherList)
            {
                uiPitcherList.Apply(true, lstPitcher);
            }

            if (null != uiBatterList)
            {
                uiBatterList.Apply(false, lstBatter);
            }
        }
        /// <summary>
        /// Routes by pBase.isPitcher, so only one of the two lists is refreshed.
        /// </summary>
        public void Refresh(PlayerBase pBase)
        {
            if (pBase.isPitcher)
            {
                uiPitcherList.Refresh(pBase);
            }
            else
            {
                uiBatterList.Refresh(pBase);
            }
        }
        public void SetActive(bool isActive)
        {
            UIUtil.SetActive(go_This, isActive);
        }

        void OnClickTraining(PlayerBase pBase)
        {
            if (null != onClickTraining)
            {
                onClickTraining(pBase);
            }
        }
    }

    #endregion
}
