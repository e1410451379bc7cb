/*
 * Large card holding two detail cards; each gets the same player, and only the one whose index
 * equals the card-kind type stays active.
 */
using UnityEngine;
using UnityEngine.Events;

public class PlayerCard_Large : PlayerCard_Mini
{
    [SerializeField]
    PlayerCard_Detail[] cards = new PlayerCard_Detail[2];

    public override void SetPlayer(int cardTID)
    {
        SetPlayer(PlayerFactory.BuildNewCard(cardTID, cardTID));
    }

    public override void SetPlayer(PlayerBase pb)
    {
        base.SetPlayer(pb);

        // Nothing is done for a null player or a card kind with no resource row.
        if (null == pb)
            return;

        var cardRes = PlayerCardResouceTBL.GetData(pb.cardKindTID);
        if (null == cardRes)
            return;

        for (int i = 0; i < 2; i++)
        {
            if (null != cards[i])
            {
                cards[i].SetPlayer(pb);
                // cardKindType 0 shows the first child and 1 shows the second; any other value
                // hides both.
                UIUtil.SetActive(cards[i], i == (int)cardRes.cardKindType);
            }
        }
    }

    public void SetClickCard(UnityAction<PlayerBase> onClickAction)
    {
        if (null == onClickAction)
            return;

        // Adds the click action to both children without clearing earlier listeners, so repeated
        // calls stack actions.
        for (int i = 0; i < cards.Length; i++)
        {
            cards[i].onClickCard.AddListener(onClickAction);
        }
    }
}
