/*
 * Shows one field position on a formation board: a small player card for the starter, plus text
 * lines naming substitutes at that spot. Init creates the card once and routes its long press out
 * through onLongClick. Reset clears the starter and the substitutes and hides every substitute
 * line. Apply fills the card and the position label, and ApplySub appends one substitute name per
 * call. Substitutes pile up between Reset calls, so Reset belongs before each fresh round of Apply
 * and ApplySub.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FormationCardUI : UIBase
{
    [SerializeField]
    private Text txtPosName;
    [SerializeField]
    private GameObject goCardRoot;
    [SerializeField]
    private Text[] txtSubPlayers;

    private PlayerBase playerBase;
    private PlayerCard_Normal uiCard;

    public Action<PlayerBase> onLongClick;

    /// <summary>
    /// The count of this list picks the next substitute text slot, so it has to be cleared together
    /// with hiding those lines in Reset.
    /// </summary>
    private List<PlayerBase> subPlayerBases = new List<PlayerBase>();
    private PlayerPosition position = PlayerPosition.Max;

    public override void Init()
    {
        base.Init();

        // The null check keeps repeated Init calls from creating a second card under goCardRoot.
        if (null == uiCard)
        {
            uiCard = Instantiate(AppResc.playerCard_Small);
            uiCard.transform.SetParent(goCardRoot.transform);
            uiCard.transform.localScale = Vector3.one;
            uiCard.transform.localPosition = Vector3.zero;
            // A long press on the card reaches OnLongClick, which forwards the pressed player to
            // whoever set onLongClick.
            uiCard.onLongPress.Set(OnLongClick);
        }
    }

    public override void Clear()
    {
        base.Clear();
    }

    public void Reset()
    {
        playerBase = null;

        subPlayerBases?.Clear();
        for (int i = 0; i < txtSubPlayers.Length; ++i)
        {
            UIUtil.SetActive(txtSubPlayers[i], false);
        }
    }

    public void Apply(PlayerBase pBase, PlayerPosition position)
    {
        if (pBase == null)
        {
            return;
        }

        // Apply does nothing until Init has created the card, so a call made before Init leaves
        // the slot unchanged.
        if (null == uiCard)
        {
            return;
        }

        playerBase = pBase;
        this.position = position;

        SetPlayer();
        SetPosition(position);
    }

    public void ApplySub(PlayerBase pBase)
    {
        // The slot index is the number of substitutes added since the last Reset: the first call
        // writes txtSubPlayers[0], the second txtSubPlayers[1], and so on.
        UIUtil.SetActive(txtSubPlayers[subPlayerBases.Count], true);
        SetPlayerName(txtSubPlayers[subPlayerBases.Count], pBase);
        subPlayerBases.Add(pBase);
    }

    private void SetPlayerName(Text text, PlayerBase pBase)
    {
        if (text == null || pBase == null)
        {
            return;
        }

        // Two-digit year with a leading apostrophe, then the name; year 2023 gives "'23 Name",
        // while year 2005 gives "'5 Name" because there is no zero padding.
        string str = string.Format("'{0} {1}", (pBase.year % 100), pBase.name);
        UIUtil.SetText(text, str);
    }

    private void SetPlayer()
    {
        if (null != uiCard)
        {
            uiCard.SetPlayer(playerBase);
        }
    }

    private void SetPosition(PlayerPosition pos)
    {
        // Relies on enum order: every position declared after RF gets the fixed label, and RF or
        // earlier gets its English position name.
        if (pos > PlayerPosition.RF)
        {
            UIUtil.SetText(txtPosName, 990204);
        }
        else
        {
            UIUtil.SetText(txtPosName, Manage.Utility.GetPositionNameENG(pos)); // 포지션
        }
    }

    private void OnLongClick(PlayerBase playerBase)
    {
        onLongClick?.Invoke(playerBase);
    }
}
