/*
 * Shows one player card slot in a lineup. Apply stores the player and view flag, clears all three
 * selection highlights, and shows or hides the card root by whether a player was given. Subclasses
 * build the card lazily with SetNormalCard or SetDetailCard, which parent it under goCardRoot, and
 * later push data into it with RefreshCard. A card object is created only while cardUI is null, so
 * a slot keeps the first card type it built.
 */
using System;
using Card;
using UnityEngine;
using UnityEngine.UI;

public class BaseLineupCardUI : UIBase
{
    [SerializeField] protected GameObject goCardRoot;
    [SerializeField] protected GameObject goMainSelect;
    [SerializeField] protected GameObject goSubSelect;
    [SerializeField] protected GameObject goNormalSelect;
    [SerializeField] protected LongPressEventTrigger lpTrigger;

    public PlayerBase playerBase { get; protected set; }
    public PlayerCard_Base cardUI { get; protected set; }
    public bool isViewMode { get; protected set; }
    public bool isSelected { get; protected set; }

    /// <summary>
    /// A missing player reads as UID 0.
    /// </summary>
    public int cardUID { get { return playerBase == null ? 0 : playerBase.cardUID; } }

    /// <summary>
    /// The as-cast yields null when cardUI is not of that card type.
    /// </summary>
    public PlayerCard_Normal normalCardUI { get { return (null == cardUI) ? null : cardUI as PlayerCard_Normal; } }
    public PlayerCard_Detail detailCardUI { get { return (null == cardUI) ? null : cardUI as PlayerCard_Detail; } }

    public System.Action<PlayerBase> onSelectPlayer { get; set; }

    public virtual void Apply(PlayerBase pb, bool bViewMode)
    {
        playerBase = pb;
        isViewMode = bViewMode;

        // Clearing each kind in turn hides every highlight and leaves isSelected false, whatever
        // was selected before.
        SetSelect(false, Lineup.CardSelect.Main);
        SetSelect(false, Lineup.CardSelect.Sub);
        SetSelect(false, Lineup.CardSelect.Normal);

        if (playerBase == null)
        {
            SetEmpty(true);
            return;
        }

        SetEmpty(false);
    }

    /// <summary>
    /// isSelected is one flag shared by all three highlight kinds, so it reflects only the last
    /// call. A value outside the three cases still updates the flag but changes no highlight.
    /// </summary>
    public void SetSelect(bool bValue, Lineup.CardSelect selectType)
    {
        isSelected = bValue;

        switch (selectType)
        {
            case Lineup.CardSelect.Main:      UIUtil.SetActive(goMainSelect, isSelected); break;
            case Lineup.CardSelect.Sub:       UIUtil.SetActive(goSubSelect, isSelected); break;
            case Lineup.CardSelect.Normal:    UIUtil.SetActive(goNormalSelect, isSelected); break;
        }
    }

    protected void SetEmpty(bool bEmpty)
    {
        if (goCardRoot == null)
        {
            return;
        }

        UIUtil.SetActive(goCardRoot, false == bEmpty);
    }

    protected void RefreshCard()
    {
        // Does nothing until a card has been built and a player applied.
        if (cardUI == null || playerBase == null)
            return;

        cardUI.SetPlayer(playerBase);
    }

    protected void SetNormalCard()
    {
        // The cardUI check makes creation one-shot: a later call, even for another player, keeps
        // the existing card, which RefreshCard then updates.
        if (playerBase == null || cardUI != null || goCardRoot == null)
        {
            return;
        }

        cardUI = Card.Utility.CreatePlayerCard_Normal(playerBase);
        // Parenting, unit scale and a zero anchored position seat the new card in the root's
        // layout.
        cardUI.transform.SetParent(goCardRoot.transform);
        cardUI.transform.localScale = Vector3.one;
        cardUI.rectTransform.anchoredPosition = Vector3.zero;
    }

    protected void SetDetailCard()
    {
        if (playerBase == null ||
            cardUI != null || goCardRoot == null)
        {
            return;
        }

        cardUI = Card.Utility.CreatePlayerCard_Detail(playerBase);
        cardUI.transform.SetParent(goCardRoot.transform);
        cardUI.transform.localScale = Vector3.one;
        cardUI.rectTransform.anchoredPosition = Vector3.zero;
    }
}
