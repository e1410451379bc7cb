/*
 * Sets up a normal card at small size: after the base assigns playerBase, it clears the tendency,
 * skill and training, fills the static info and hides all three toggles, then applies club info
 * and the condition icon.
 */
using UnityEngine;
using UnityEngine.UI;
using Manage;
using UnityEngine.U2D;
using DG.Tweening;
using Unit;

public class PlayerCard_Normal : PlayerCard_Mini
{
    #region SetPlayer
    public override void SetPlayer(int cardTID)
    {
        // Builds a new card from the TID, passing it as both arguments, and reuses the PlayerBase
        // path.
        SetPlayer(PlayerFactory.BuildNewCard(cardTID, cardTID));
    }
    public override void SetPlayer(PlayerBase pb)
    {
        base.SetPlayer(pb);

        if (null == playerBase)
        {
            return;
        }

        SetTendency(false);
        SetSkill(0);
        SetTraining(0);
        SetOverall(false);
        SetHand();
        SetTeamUnit();
        SetPlayerUnit();

        SetCardBG(false);

        UIUtil.SetActive(toggle_Lock, false);
        UIUtil.SetActive(toggle_Training, false);
        UIUtil.SetActive(toggle_Damaage, false);

        SetMyClubInfo(pb);
        // This runs after SetMyClubInfo, so its icon replaces the one set from conditionState; a
        // null condition shows Normal.
        SetCondition(pb.condition == null ? ConditionState.Normal: pb.condition.state);
    }
    #endregion
}
