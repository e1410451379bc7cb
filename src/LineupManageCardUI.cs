/*
 * Shows one player card in the lineup management list. Apply copies the team, ownership and tab
 * flags from the screen's SetInfo, then fills the position and batting-order labels and shows the
 * team emblem. It also wires the card's click and long-press handlers and marks the starting
 * pitcher. A click goes out through onSelectPlayer unless it ended a long press. A long press
 * opens the player detail box on its stat page, which refreshes the card when it closes, and then
 * raises onLongClick.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class LineupManageCardUI : BaseLineupCardUI
{
    [SerializeField]
    private Unit.UnitPlayerUI unitPlayer = null;

    [SerializeField]
    private Unit.UnitTeamUI unitTeam = null;

    [SerializeField]
    private GameObject goStarter = null;
    [SerializeField]
    private Text txtStarter = null;

    private int teamTID = 0;
    private bool isMyPlayer = false;
    private bool isUseTab = false;

    public System.Action<PlayerBase> onLongClick = null;

    /// <summary>
    /// With a null player the card hides its player unit and card root and returns before the
    /// handlers and starter marker are set.
    /// </summary>
    public void Apply(LineupManageUI.SetInfo setInfo, PlayerBase pb)
    {
        base.Apply(pb, setInfo.isViewMode);

        this.teamTID = setInfo.teamTID;
        this.isMyPlayer = setInfo.isMyPlayer;
        this.isUseTab = setInfo.isDetailBoxTab;

        if (pb == null)
        {
            if (unitPlayer != null)
            {
                unitPlayer.SetActive(false);
            }

            if (goCardRoot != null)
            {
                goCardRoot.SetActive(false);
            }

            return;
        }

        // 포지션 텍스트
        if (unitPlayer != null)
        {
            unitPlayer.SetActive(true);
            // Non-pitchers and pitchers in slots 0 to 4 use the short overload; pitchers from slot
            // 5 on also pass their slot index.
            if (pb.isPitcher == false || pb.slotIndex < 5)
            {
                unitPlayer.SetPlayerLineupPosition(pb.position, !pb.isPitcher);
            }
            else
            {
                unitPlayer.SetPlayerLineupPosition(pb.position, pb.slotIndex, !pb.isPitcher, pb.isPitcher, false);
            }
            // Starting pitchers (SP) and fielders with a real position get a one-based number,
            // e.g. slotIndex 0 shows 1; every other card passes -1.
            if ((pb.isPitcher && pb.position == PlayerPosition.SP) ||
                (pb.isPitcher == false && pb.position != PlayerPosition.Max))
            {
                unitPlayer.SetPlayerLineupBattingNo(pb.slotIndex + 1);
            }
            else
            {
                unitPlayer.SetPlayerLineupBattingNo(-1);
            }
        }

        if (unitTeam != null && 0 < teamTID)
        {
            unitTeam.Apply(teamTID);
        }

        SetNormalCard();
        normalCardUI.onClickCard.Set(OnClickEvent);
        normalCardUI.onLongPress.Set(OnLongPressEvent);
        RefreshCard();
        ApplyStarter(setInfo.starterPitcher);
    }

    public void SetSelect(bool bValue)
    {
        isSelected = bValue;
        UIUtil.SetActive(goMainSelect, bValue);
    }

    /// <summary>
    /// The marker shows only for a pitcher whose slot equals starterNo, e.g. starterNo 2 with
    /// slotIndex 2; the SetInfo default of -1 never matches.
    /// </summary>
    private void ApplyStarter(int starterNo)
    {
        UIUtil.SetActive(goStarter, playerBase.isPitcher && -1 < starterNo && playerBase.slotIndex == starterNo);
        UIUtil.SetText(txtStarter, 990128);
    }

    private void OnLongPressEvent(PlayerBase playerBase)
    {
        if (playerBase == null)
        {
            return;
        }

        PlayerDetailBoxUI.SetInfo setInfo = PlayerDetailBoxUI.setInfo;
        setInfo.isMyPlayer = this.isMyPlayer;
        setInfo.isUseTab = isUseTab;
        setInfo.pBase = playerBase;
        setInfo.teamTID = teamTID;
        setInfo.currType = PlayerDetailBoxUI.UIType.Stat;
        setInfo.onClose = RefreshCard;

        PlayerDetailBoxUI.Open(setInfo);

        if (onLongClick != null)
        {
            onLongClick(playerBase);
        }

    }

    private void OnClickEvent(PlayerBase playerBase)
    {
        if (playerBase == null)
        {
            return;
        }

        // A press the long-press trigger already handled is not also treated as a selection.
        if (null != lpTrigger && lpTrigger.isLongPress)
        {
            return;
        }

        if (onSelectPlayer != null)
        {
            onSelectPlayer(playerBase);
        }
    }
}
