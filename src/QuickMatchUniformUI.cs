/*
 * Builds a pop-up that lists the uniforms of the player's quick-match team and lets the player
 * pick one. SetUniformList reads the team's table row and adds one entry per uniform, marking as
 * equipped the entry whose item effect value matches the team's current uniformTID. Selecting an
 * entry stores that effect value in uniformTID and previews it. OnClickApply then writes the value
 * back to the team and notifies the owner. Cancel and Shuts close the pop-up, and the shop button
 * closes it before opening the shop.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using System;

public class QuickMatchUniformUI : UIBase
{
    [SerializeField]
    private PopupFrameUI            uiFrame;
    [SerializeField]
    private Unit.UnitStringUI       stringUIs;
    [SerializeField]
    private ToggleGroup             toggleGroup;
    [SerializeField]
    private ScrollRect              scroll_Unifom;
    [SerializeField]
    private Unit.UnitScrollRectUI   uiScrollRect;
	[SerializeField]
	private QuickMatchUniformDisplayUI	displayUI;
    
	public int 					uniformTID;
    public Action               onClickApply;

	private QuickMatchManager quickMatchMgr { get { return Singleton<QuickMatchManager>.Inst; } }

    public override void Init()
    {
        base.Init();

        if (uiFrame != null)
        {
			uiFrame.Init ();
        }

        if (null != uiScrollRect)
        {
            uiScrollRect.Init();
        }

        SetUniformList();

		Unit.UnitStringUI.Set(stringUIs, 0, 930529);
		Unit.UnitStringUI.Set(stringUIs, 1, 910216);
        Unit.UnitStringUI.Set(stringUIs, 2, 920070);
	}

    public override void Clear()
    {
        base.Clear();
    }	

    public override bool Shuts()
    {
        OnClickCancel();
        return true;
    }

    public override void SetActive(bool value)
    {
        base.SetActive(value);
        if (value)
        {
            // Pooled entries are cleared, then the list is rebuilt on every show, so the equipped
            // mark follows the team's current uniform.
            ClearPool();
            SetUniformList();
        }
    }

    void ClearPool()
    {
        if (null != uiScrollRect)
        {
            uiScrollRect.RemoveAll();
        }
    }

    public void SetUniformList()
    {
        UIUtil.DestroyChildren(scroll_Unifom.content);
        scroll_Unifom.horizontalNormalizedPosition = 0f;

        var teamData = QuickMatchTeamUniformListTBL.GetData(quickMatchMgr.MyTeamTID);
        if (teamData == null)
        {
            return;
        }

        // uniformCount bounds the loop, so uniformItemTID must hold at least that many ids.
        for (int i = 0; i < teamData.uniformCount; ++i)
        {
            AddItem(teamData.teamTID, teamData.uniformItemTID[i]);
        }
    }

    void AddItem(int teamTID, int itemTID)
    {
        QuickMatchUniformItemUI quickMatch = uiScrollRect.AddItem<QuickMatchUniformItemUI>();
        if (null != quickMatch)
        {
            // Set before Apply, so the entry that Apply switches on reports itself at once and
            // seeds uniformTID and the preview.
            quickMatch.onActionSelctUniform = OnActionSelectUniform;

            bool isEquip = false;
            ItemData itemData = ItemTBL.GetData(itemTID);
            // Compares the team's uniformTID with the item's effect value, not its item id: an
            // item with effect value 3 counts as equipped when myTeam.uniformTID is 3.
            if (itemData != null && quickMatchMgr.myTeam.uniformTID == itemData.itemEffectValue)
            {
				isEquip = true;
            }

            quickMatch.Apply(teamTID, itemTID, toggleGroup, isEquip);
        }
    }
		
    public void OnActionSelectUniform(int teamTID, int itemTID)
    {
        if (null != displayUI)
        {
			ItemData itemData = ItemTBL.GetData(itemTID);
			if(itemData != null)
			{
				// Only the preview changes here; the team keeps its uniform until OnClickApply
				// copies this value over.
				uniformTID = itemData.itemEffectValue;
				displayUI.Apply(teamTID, itemTID);
			}
        }
    }

    public void OnToggleUniform()
    {
        Toggle toggle = toggleGroup.ActiveToggles().FirstOrDefault();
        if (toggle == null)
            return;
    }

    public void OnClickApply()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
        quickMatchMgr.myTeam.uniformTID = uniformTID;
        if(onClickApply != null)
        {
            onClickApply();
        }
    }

    public void OnClickCancel()
    {
        AppSound.PlayUISound(UIEffectSound.Cancel);
        SetActive(false);
    }

    public void OnClickShop()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
        SetActive(false);

        ShopBox.SetInfo info = ShopBoxUI.GetSetInfo();
        if (info != null)
        {
            ShopIntroData intro = ShopIntroTBL.GetData(ShopIntro.Quick_Uniform);
            // Without an intro row, kind and category both fall back to 0.
            int kind = intro == null ? 0 : intro.shopKind;
            int category = intro == null ? 0 : intro.shopCategory;
            info.Set(kind, category);
        }
        ShopBoxUI.Open(info);
    }
}
