/*
 * Draws one row in a substitution list: the player's info, team, a small card and src and dst
 * selection markers, and reports clicks upward through onSelectPlayer. Apply hides the whole row
 * when the data or its player is null; otherwise it fills each part and clears both markers. The
 * owning list later calls SetSelect to mark the current choice. Clicking either the row or the
 * card passes the stored PlayerChangeData to the callback.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Match;
using Unit;

/// <summary>
/// 선수교체 - 교체 선수 단일 아이템.
/// </summary>
public class GamePlayerChangeItem : UIBase 
{
    [SerializeField]
    UnitPlayerUI    unit_Player;
    [SerializeField]
    UnitTeamUI      unit_Team;

    [SerializeField]
    GameObject      go_CardRoot;

    [SerializeField]
    GameObject      go_SrcSelect;
    [SerializeField]
    GameObject      go_DstSelect;

    //---------------------------------------------------------------

    PlayerChangeData    changeData;

    PlayerCard_Normal   uiCard;

    //---------------------------------------------------------------

    public bool isValid { get { return !( changeData == null || changeData.player == null ); } }
    /// <summary>
    /// 0 means no player. The lists compare this value against the cache's src and dst card IDs.
    /// </summary>
    public int cardTID { get { return isValid ? changeData.player.cardTID : 0; } }

    public Action<PlayerChangeData> onSelectPlayer { get; set; }

    //---------------------------------------------------------------

    public void Apply(PlayerChangeData changeData, int teamTID)
    {
        this.changeData = changeData;
        if (changeData == null || changeData.player == null)
        {
            // An empty row is hidden rather than shown blank. changeData is still stored, so
            // isValid reports false.
            SetActive(false);
            return;
        }


        SetActive(true);
        ApplyUnitPlayer();
        ApplyUnitTeam(teamTID);
        ApplyCard();

        // Every fresh Apply starts with no marker shown, until the list calls SetSelect for it.
        SetSelect(false, false);
    }

    void ApplyUnitPlayer()
    {
        if (null == unit_Player)
        {
            return;
        }
        unit_Player.Apply(changeData.player.playerBase);
        unit_Player.SetPlayerLineupPosition(changeData.position, changeData.slotIndex, true, false, true);
    }

    void ApplyUnitTeam(int teamTID)
    {
        if (null == unit_Team)
        {
            return;
        }
        unit_Team.Apply(teamTID);
    }

    void ApplyCard()
    {
        // build card if not exist
        if (uiCard == null && go_CardRoot != null)
        {
            uiCard = Card.Utility.CreatePlayerCard_Normal(changeData.player.playerBase);
            uiCard.transform.SetParent(go_CardRoot.transform);
            uiCard.transform.localScale = Vector3.one;
            uiCard.rectTransform.anchoredPosition = Vector3.zero;
            // The click handler is attached only when the card is first built. The card is reused
            // by later Apply calls, so the handler stays in place and forwards whatever changeData
            // is current.
            uiCard.onClickCard.Set(OnClickCard);
        }
        
        if(uiCard != null)
        {
            uiCard.SetPlayer(changeData.player.playerBase);
        }
    }

    public void Refresh()
    {

    }

    /// <summary>
    /// bSrc chooses which marker receives bSelect, and the other marker is always cleared, so
    /// SetSelect(false, x) clears both.
    /// </summary>
    public void SetSelect(bool bSelect, bool bSrc)
    {
        if (bSrc)
        {
            UIUtil.SetActive(go_SrcSelect, bSelect);
            UIUtil.SetActive(go_DstSelect, false);
        }            
        else
        {
            UIUtil.SetActive(go_SrcSelect, false);
            UIUtil.SetActive(go_DstSelect, bSelect);
        }
    }

    public void OnClickItem()
    {
        if (onSelectPlayer != null)
            onSelectPlayer(changeData);
    }

    private void OnClickCard(PlayerBase PlayerBase)
    {
        if (onSelectPlayer != null)
            onSelectPlayer(changeData);
    }
}
