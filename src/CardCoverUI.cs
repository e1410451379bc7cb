/*
 * Holds a card slot's type, index, position and card, and on a click hands them to whichever
 * listener is set: OnClick passes the type and index pair, and OnClickCard passes the stored card.
 * Either handler does nothing when no listener is attached, and the selection image is shown or
 * hidden only through SetSelect.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class CardCoverUI : UIManager
{
    /// <summary>
    /// Type, index and position start at -1 until a SetIndex or SetPosition call assigns them.
    /// </summary>
    int type = -1;
    int index = -1;

    int position = -1;

    [SerializeField] Image iamge_selection = null;
    PlayerCard_Base playerCard;

    public dgOnUIEventArg2 onClick;
    public Action<PlayerCard_Base> onClickCard;

    public int Type
    {
        get { return type; }
        set { type = value; }
    }

    public int Index
    {
        get { return index; }
        set { index = value; }
    }

    public int Position
    {
        get { return position; }
        set { position = value; }
    }

    public PlayerCard_Base PlayerCard
    {
        get { return playerCard; }
        set { playerCard = value; }
    }

    public void SetIndex(int index)
    {
        this.Index = index;
    }

    public void SetIndex(int type, int index)
    {
        this.Type = type;
        this.Index = index;
    }

    public void SetPosition(int position)
    {
        this.Position = position;
    }

    public void SetSelect(bool active)
    {
        iamge_selection.enabled = active;
    }

    public void OnClick()
    {
        if (onClick != null)
        {
            onClick(Type, Index);
        }
    }

    public void OnClickCard()
    {
        if (onClickCard != null)
        {
            onClickCard(playerCard);
        }
    }
}
