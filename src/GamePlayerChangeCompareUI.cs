/*
 * Shows the two sides of a player substitution next to each other: a card for the outgoing (src)
 * and incoming (dst) player, one stat comparison panel, and detail panels that open while pressed.
 * Apply stores the shared ChangeCache, hides every detail panel and calls Refresh, which runs
 * ApplyCards, ApplyCompare and ApplyState in that order. All three read the cache without a null
 * check, so Refresh and the press handlers need Apply to have been given a non-null cache first.
 * The compare panel that gets filled depends on whether my team is batting and whether the src is
 * a pitcher; with no valid src, the pitcher case is taken.
 */
using UnityEngine;
using UnityEngine.UI;
using Unit;

/// <summary>
/// 선수교체 - 선수 비교.
/// </summary>
public class GamePlayerChangeCompareUI : UIBase 
{
    /// <summary>
    /// Only one of the three compare panels is filled per Refresh: batter when my team is on
    /// offense, pitcher when defending with a pitcher or no src, defender otherwise. The other two
    /// are left as they were.
    /// </summary>
    [SerializeField]
    UnitStatCompareUI       unit_BatterCompare;
    [SerializeField]
    UnitStatCompareUI       unit_PitcherCompare;
    [SerializeField]
    UnitStatCompareUI       unit_DefenderCompare;
    /// <summary>
    /// These objects are shown when batting or when the src is a pitcher or missing, and are hidden
    /// only for a non-pitcher fielder on defense. ApplyState indexes the array without a null
    /// check, so it must be assigned.
    /// </summary>
    [SerializeField]
    GameObject[]            go_DefenderHideGroup;

    [SerializeField]
    GameObject              go_SrcStatGroup;
    [SerializeField]
    GameObject              go_DstStatGroup;

    [SerializeField]
    CardGroup               ui_SrcCard;
    [SerializeField]
    CardGroup               ui_DstCard;

    /// <summary>
    /// Detail panels are indexed by the value passed to OnPressedDetail and OnReleasedDetail. Apply
    /// hides them all, so a panel left open by an earlier press does not carry over to a new
    /// substitution.
    /// </summary>
    [SerializeField]
    GameObject[]            go_DetailStatGroup;

    [SerializeField]
    GameObject              Eff_CardAdd;

    //---------------------------------------------------------------

    Match.UI.ChangeCache    cache;

    //---------------------------------------------------------------

    public void Apply(Match.UI.ChangeCache cache)
    {
        // The cache is stored even when it is null, and the early return then skips hiding the
        // panels and refreshing.
        this.cache = cache;
        if (cache == null)
            return;

        if( go_DetailStatGroup != null )
        {
            for( int i = 0; i < go_DetailStatGroup.Length; i++ )
            {
                UIUtil.SetActive( go_DetailStatGroup[i], false );
            }
        }

        Refresh();
    }

    public void Refresh()
    {
        ApplyCards();
        ApplyCompare();
        ApplyState();
    }

    void ApplyCards()
    {
        // An invalid side, meaning null data or a null player, is passed on as null so that its
        // card group shows the empty placeholder.
        Match.Player srcPlayer = cache.isSrcValid ? cache.srcData.player : null;
        Match.Player dstPlayer = cache.isDstValid ? cache.dstData.player : null;

        // Card
        if (ui_SrcCard != null)
            ui_SrcCard.Apply(srcPlayer);
        if (ui_DstCard != null)
            ui_DstCard.Apply(dstPlayer);
    }

    void ApplyState()
    {
        bool bSrcValid = cache.isSrcValid;
        bool bDstValid = cache.isDstValid;
        bool bOffense = cache.isOffense;
        // This is also true when there is no valid src. It reads the player's isPitcher flag,
        // while ApplyCompare tests the lineup position instead.
        bool bPitcher = (!bSrcValid || cache.srcData.player.isPitcher);

        UIUtil.SetActive( go_SrcStatGroup, bSrcValid );
        UIUtil.SetActive( go_DstStatGroup, bDstValid );

        for( int i=0; i<go_DefenderHideGroup.Length; ++i )
        {
            // For example, on defense with a shortstop as src, false || false hides the objects.
            // On defense with an empty src, bPitcher is true, so they stay shown.
            UIUtil.SetActive( go_DefenderHideGroup[i], bOffense || bPitcher );
        }
    }

    void ApplyCompare()
    {
        Match.PlayerChangeData srcData = cache.isSrcValid ? cache.srcData : null;
        Match.PlayerChangeData dstData = cache.isDstValid ? cache.dstData : null;

        bool bOffense = cache.isOffense;
        // srcData is null whenever the src is invalid, and the || short-circuits before lineupData
        // is touched.
        bool bPitcher = srcData == null || srcData.lineupData.IsPitcherPosition();

        // Pitcher
        if( bOffense )
        {
            if( null != unit_BatterCompare )
            {
                unit_BatterCompare.Apply(srcData, dstData, UnitEnum.Length.Full);
            }
        }
        else if( bPitcher )
        {
            if( null != unit_PitcherCompare )
            {
                unit_PitcherCompare.Apply(srcData, dstData, UnitEnum.Length.Full);
            }
        }
        else
        {
            if( null != unit_DefenderCompare )
            {
                unit_DefenderCompare.Apply(srcData, dstData, UnitEnum.Length.Full);
            }
        }
    }

    /////////////////////////////////////////////////////////////////
    // 이벤트 처리
    /////////////////////////////////////////////////////////////////
    public void OnPressedDetail(int index)
    {
        // Indices past the end of the array, and unassigned slots, are ignored.
        if (go_DetailStatGroup == null || go_DetailStatGroup.Length <= index || go_DetailStatGroup[index] == null)
            return;
        // For a non-pitcher fielder on defense, panels at index 2 and above are not opened. For
        // example, index 1 opens its panel, while index 2 returns here.
        if (cache.isOffense == false && cache.isSrcValid == true && cache.srcData.lineupData.IsPitcherPosition() == false && 2 <= index)
            return;

        UIUtil.SetActive(go_DetailStatGroup[index], true);
    }

    public void OnReleasedDetail(int index)
    {
        if (go_DetailStatGroup == null || go_DetailStatGroup.Length <= index || go_DetailStatGroup[index] == null)
            return;

        // Release hides the panel without the fielder check, because hiding a panel that is
        // already hidden has no effect.
        UIUtil.SetActive(go_DetailStatGroup[index], false);
    }

    public void ActiveSrcCardEffect(bool active)
    {
        if(active)
        {
            // Deactivating the effect before activating it makes SetActive(true) re-enable an
            // object that was already active, so Unity runs its OnEnable again.
            Eff_CardAdd.SetActive(false);
        }
        Eff_CardAdd.SetActive(active);
    }

    /////////////////////////////////////////////////////////////////
    // Data & Type
    /////////////////////////////////////////////////////////////////
    [System.Serializable]
    public class CardGroup
    {
        public GameObject go_Empty;
        public GameObject go_CardGroup;
        PlayerCard_Large  uiCard;

        /// <summary>
        /// A null player shows go_Empty and hides go_CardGroup; any other player does the reverse
        /// and then fills the card.
        /// </summary>
        public void Apply(Match.Player player)
        {
            bool bEmpty = (player == null);
            SetEmpty(bEmpty);
            if (bEmpty) return;
            SetCard(player);
        }

        void SetEmpty(bool bEmpty)
        {
            UIUtil.SetActive( go_Empty, bEmpty );
            UIUtil.SetActive( go_CardGroup, !bEmpty );
        }

        void SetCard(Match.Player player)
        {
            // The detail card is built lazily the first time a player is shown and is reused
            // afterwards. With no go_CardGroup, no card is ever built and SetCard does nothing.
            if (uiCard == null && go_CardGroup != null)
            {
                uiCard = Card.Utility.CreatePlayerCard_Detail(player.playerBase);
                uiCard.transform.SetParent(go_CardGroup.transform);
                // Scale and position are reset after reparenting, so the card sits at the group's
                // origin at unit scale.
                uiCard.transform.localScale = Vector3.one;
                uiCard.rectTransform.anchoredPosition = Vector3.zero;
            }
            
            if(uiCard != null)
            {
                // The reused card is given the new player's data on every Apply.
                uiCard.SetPlayer(player.playerBase);
            }
        }
    }

}
