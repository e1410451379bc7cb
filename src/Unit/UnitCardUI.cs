/*
 * Wraps one PlayerCard_Detail. Apply shows a player on it and routes the card's click to
 * OnClickCard, which passes the player on to onClickCard when anything is subscribed. Without an
 * assigned card, Apply does nothing.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Unit
{
    /// <summary>선수 카드(PlayerCard_Detail) 하나를 보이고, 눌리면 onClickCard로 그 선수를 알린다.</summary>
    public class UnitCardUI : UIBase
    {
        [SerializeField] PlayerCard_Detail card_Detail = null;

        public PlayerCard_Detail detailCard { get { return card_Detail; } }
        public Action<PlayerBase> onClickCard;

        public void Apply(PlayerBase playerBase)
        {
            if (null == card_Detail) return;
            card_Detail.SetPlayer(playerBase);
            card_Detail.onClickCard.Set(OnClickCard);
        }

        /// <summary>false면 카드가 터치를 받지 않는다.</summary>
        public void SetRaycastTarget(bool bTarget)
        {
            // Includes inactive children, so graphics that are shown later also get the setting.
            foreach (Graphic graphic in GetComponentsInChildren<Graphic>(true))
                graphic.raycastTarget = bTarget;
        }

        void OnClickCard(PlayerBase playerBase)
        {
            if (null != onClickCard) onClickCard(playerBase);
        }
    }
}
