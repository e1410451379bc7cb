/*
 * Detail card that, after the mini card's setup, sets overall, hand, team, player unit, card kind
 * and background, hides the lock, training and damage toggles, and shows my-club info if present
 * or else the condition.
 */
using UnityEngine;

public class PlayerCard_Detail : PlayerCard_Mini
{
    public override void SetPlayer(int cardTID)
    {
        SetPlayer(PlayerFactory.BuildNewCard(cardTID, cardTID));
    }

    public override void SetPlayer(PlayerBase pb)
    {
        base.SetPlayer(pb);

        if (null == playerBase)
            return;

        SetTendency(false);
        SetSkill(0);
        SetTraining(0, false);

        SetOverall(true);
        
        SetHand();
        SetTeamUnit();
        SetPlayerUnit();

        SetCardKind();
        SetCardBG(true);

        UIUtil.SetActive(toggle_Lock, false);
        UIUtil.SetActive(toggle_Training, false);
        UIUtil.SetActive(toggle_Damaage, false);


        // Players with my-club info show it in place of the plain condition state.
        if (null != pb.myClubInfo)
            SetMyClubInfo(pb);
        else
            SetCondition(pb.conditionState);
    }
}
