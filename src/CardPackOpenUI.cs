/*
 * Pages a list of player cards across a fixed set of slot roots, one page per screen click, and
 * closes after the last page. Open activates the popup and calls Apply, which resets the page
 * counter and shows the first page. Each OnClickScreen or back action then shows the next page or
 * closes. SetResult only stores a flag that makes ClosePopup open a message box.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using Unit;
using System.Linq;

// == CardPackOpenUI
public class CardPackOpenUI : UIBase
{
    [SerializeField] UnitStringUI unitString;

    [SerializeField] GameObject[] goCardRoots;

    List<PlayerBase> cardList;
    int showCount;

    bool isRemain;

    /// <summary>
    /// Card views are created on demand, one per slot index, and reused across pages.
    /// </summary>
    PlayerCard_Large[] uiCards = new PlayerCard_Large[5];

    public static void Open(List<PlayerBase> cardList)
    {
        CardPackOpenUI ui = MainUI.ActiveUI<CardPackOpenUI>(UI.CardPackOpenUI, new UIResc("Common", "Shop", "CardPackOpenUI"), 1001, true);
        if (null != ui)
        {
            ui.Apply(cardList);
        }
    }

    public static void SetResult(bool isRemain)
    {
        CardPackOpenUI ui = MainUI.ActiveUI<CardPackOpenUI>(UI.CardPackOpenUI, new UIResc("Common", "Shop", "CardPackOpenUI"), 1001, false);
        if (null != ui)
        {
            ui.isRemain = isRemain;
        }
    }

    public static void Close()
    {
        CardPackOpenUI ui = MainUI.GetUI<CardPackOpenUI>(UI.CardPackOpenUI);
        if (null != ui)
        {
            ui.ClosePopup();
        }
    }

    /// <summary>
    /// Back acts like a screen click: it advances a page or closes.
    /// </summary>
    public override bool Shuts()
    {
        OnClickScreen();
        return true;
    }

    public void Apply(List<PlayerBase> cardList)
    {
        this.cardList = cardList;

        if (null == cardList || cardList.Count <= 0)
            return;

        // Counts the pages shown so far; ApplyNextList increments it so OnClickScreen can compute
        // the next start index.
        showCount = 0;

        ApplyString();
        ApplyNextList(0);
    }

    void ApplyString()
    {
        UnitStringUI.Set(unitString, 0, 990711);
    }

    void ApplyNextList(int startIdx)
    {
        showCount++;

        int endIdx = startIdx + goCardRoots.Length;

        for (int i = 0; i < goCardRoots.Length; ++i)
        {
            int idx = i + startIdx;
            // Slots past the end of the list get null, and ApplyCard hides them.
            PlayerBase playerBase = (null == cardList || idx >= cardList.Count) ? null : cardList[idx];
            ApplyCard(i, playerBase);
        }
    }

    void ApplyCard(int index, PlayerBase playerBase)
    {
        if (null == goCardRoots || null == goCardRoots[index] || null == uiCards)
            return;

        if (null == uiCards[index] && null != goCardRoots[index])
        {
            uiCards[index] = GameObject.Instantiate(AppResc.playerCard_Large);
            uiCards[index].rectTransform.SetParent(goCardRoots[index].transform);
            uiCards[index].rectTransform.localScale = Vector3.one;
            uiCards[index].rectTransform.anchoredPosition = Vector3.zero;
        }

        if (null == playerBase)
            UIUtil.SetActive(goCardRoots[index], false);
        else if (null != uiCards[index])
        {
            UIUtil.SetActive(goCardRoots[index], true);
            uiCards[index].SetPlayer(playerBase);
        }
    }

	void ClosePopup()
	{
        if (isRemain)
        {
            MessageBoxUI.Open(MsgType.Ok, 990714);
        }
        isRemain = false;

		SetActive(false);
	}
    
	public void OnClickScreen()
    {
        // Example with 5 slots and 12 cards: after the first page showCount is 1, so the next
        // start is 5. The start after that is 10, which shows cards 10 and 11 and hides three
        // slots. Then 15 is past the end, so the popup closes.
        int startIdx = goCardRoots.Length * showCount;

        if (null != cardList && startIdx < cardList.Count)
            ApplyNextList(startIdx);
        else
            ClosePopup();
    }
}
