/*
 * Shows a club's main-roster players in two tabbed lists, pitchers and batters, beside one large
 * player card. Each ListUI owns a scroll of row items and forwards a row's selection to the outer
 * class, which puts that player on the card. Apply rebuilds both lists and then selects the
 * pitcher tab. That shows the pitcher list, hides the other, turns the pitcher toggle on and
 * selects its first row, so the card shows the first pitcher. Init must run before Apply, because
 * Init creates the card and each list's item list.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Unit;
using System.Collections.Generic;

public class MyClubCreatePlayerListUI : UIBase
{
	[Serializable]
	public class ListUI
	{
		public UnitStringUI stringUIs = null;
		public UnitScrollRectUI uiScrollRect = null;
		public ToggleGroup toggleGroup = null;
		public GameObject go_This = null;
		public Action<PlayerBase> onClickSlot = null;

        List<MyClubCreatePlayerListItemUI> lstItem = null;

		public void Init()
		{
			if (null != uiScrollRect)
				uiScrollRect.Init();

			// The item list is made only once, so calling Init again keeps the existing rows until
			// the next Apply clears them.
			if(null == lstItem)
                lstItem = new List<MyClubCreatePlayerListItemUI>();

			SetStaticUIs();
		}

		void SetStaticUIs()
		{
			UnitStringUI.Set(stringUIs, 0, 930468);
			UnitStringUI.Set(stringUIs, 1, 930469);
			UnitStringUI.Set(stringUIs, 2, 930470);
			UnitStringUI.Set(stringUIs, 3, 930471);
		}

		void ClearList()
        {
			if (null != uiScrollRect)
				uiScrollRect.RemoveAll();

            lstItem.Clear();
		}

        public void Apply(List<PlayerBase> lst)
        {
			ClearList();
			SetList(lst);
		}

		void SetList(List<PlayerBase> lst)
        {
			if(null != lst)
            {
				for (int i = 0; i < lst.Count; ++i)
					AddItem(i, lst[i]);
			}
		}

		void AddItem(int idx, PlayerBase pBase)
        {
			// The callback is wired before Apply because row 0 is selected right away, and that
			// selection has to reach onClickSlot.
			var item = uiScrollRect.AddItem<MyClubCreatePlayerListItemUI>();
            if(null != item)
            {
				item.onClickSlot = OnClickSlot;
				item.Apply(idx, pBase, toggleGroup);

                // Selecting the first row automatically means building a list already puts its
                // first player on the card.
                if (0 == idx)
                    item.OnClickSlot(true);
            
                lstItem.Add(item);
            }
        }

        public void OnFirstSlot()
        {
            if(0 < lstItem.Count)
                lstItem[0].OnClickSlot(true);
        }

        void OnClickSlot(PlayerBase pBase)
        {
            if (null != onClickSlot)
                onClickSlot(pBase);
        }

        public void SetActive(Boolean isActive)
        {
            UIUtil.SetActive(go_This, isActive);
		}
	}

	[SerializeField]
	GameObject goRoot_Card = null;
    PlayerCard_Large uiCard;

	[SerializeField]
	ListUI uiPicher = null;
    [SerializeField]
    ListUI uiBatter = null;

    [SerializeField]
	Toggle toggle_Pitcher = null;
	[SerializeField]
	Toggle toggle_Batter = null;

    public override void Init()
    {
		base.Init();

		// The card is instantiated only on the first Init, placed under goRoot_Card, and reset to
		// unit scale and zero position.
		if (null == uiCard)
		{
			uiCard = GameObject.Instantiate<PlayerCard_Large>(AppResc.playerCard_Large);
			uiCard.transform.SetParent(goRoot_Card.transform);
			uiCard.transform.localScale = Vector3.one;
			uiCard.transform.localPosition = Vector3.zero;
			uiCard.rectTransform.anchoredPosition = Vector3.zero;
		}

		if (null != uiPicher)
        {
            uiPicher.Init();
            uiPicher.onClickSlot = OnClickSlot;
        }

        if (null != uiBatter)
        {
			uiBatter.Init();
            uiBatter.onClickSlot = OnClickSlot;
        }

        UIUtil.SetToggleName(toggle_Pitcher, 900038);
		UIUtil.SetToggleName(toggle_Batter, 900063);

		SetColor(toggle_Pitcher);
		SetColor(toggle_Batter);
	}

    public override void Clear()
    {
		base.Clear();
	}

    public void Apply(Roster roster)
    {
		SetPlayer(null);

		// Batters are built before pitchers, and each build selects its own first row.
		// OnClickPicher then selects the first pitcher again, so the card ends on that player.
		SetList(uiBatter, roster.GetMainRosterBatters());
		SetList(uiPicher, roster.GetMainRosterPitchers());

        OnClickPicher(true);
	}

	void SetPlayer(PlayerBase pBase)
	{
		if (pBase == null)
			return;

		UIUtil.SetActive(uiCard, true);
		if (null != uiCard)
			uiCard.SetPlayer(pBase);
	}

	void SetList(ListUI ui, List<PlayerBase> lst)
    {
		if (null != ui)
			ui.Apply(lst);
    }

	void SetColor(Toggle toggle)
	{
		if (null != toggle)
		{
            // A toggle that is on takes the Disable color; one that is off takes Normal.
            ColorSetterUtil.SetColorSetter(toggle, toggle.isOn ? ColorSetter.State.Disable : ColorSetter.State.Normal);
		}
	}

	void OnClickSlot(PlayerBase pBase)
	{
		SetPlayer(pBase);
	}

	public void OnClickPicher(bool isOn)
	{
		if(isOn)
        {
			OnClickTab(true);
		}
	}

	public void OnClickBatter(bool isOn)
    {
		if(isOn)
        {
			OnClickTab(false);
        }
	}

	void SetActivePitcher(bool isPicher)
    {
		uiPicher.SetActive(isPicher);
        uiBatter.SetActive(!isPicher);
	}

	void OnClickTab(bool isPitcher)
    {
		SetActivePitcher(isPitcher);
		SetToggleOn(isPitcher ? toggle_Pitcher : toggle_Batter, true);
        OnFirstSlot(isPitcher ? uiPicher : uiBatter);
        
		// Both toggles are recolored after the switch so their colors match the new on-state.
		SetColor(toggle_Pitcher);
		SetColor(toggle_Batter);
	}

	void SetToggleOn(Toggle toggle, bool isOn)
	{
		if(null != toggle)
			toggle.isOn = isOn;
	}
    
  	void OnFirstSlot(ListUI ui)
	{
		if (null != ui)
			ui.OnFirstSlot();
	}
}
