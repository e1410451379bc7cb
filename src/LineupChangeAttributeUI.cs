/*
 * Shows a player's trait panel: a title by roster type, the first tendency in the trait slot, and
 * one attribute per item slot.
 */
using UnityEngine;
using UnityEngine.UI;

public class LineupChangeAttributeUI : UIBase
{
    [SerializeField] private LineupChangeAttributeItem uiCharacteric;
    [SerializeField] private LineupChangeAttributeItem[] uiItems;
    [SerializeField] private Text text_Title;

    public void Apply(PlayerBase playerBase)
    {
        ApplyTitle((RosterType)playerBase.rosterNO);
        ApplyCharacteric(playerBase);
        ApplyAttibutes(playerBase);
    }

    private void ApplyTitle(RosterType rosterType)
    {
        switch (rosterType)
        {
            case RosterType.Inven:    UIUtil.SetText(text_Title, 990131); break;
            case RosterType.Lineup:   UIUtil.SetText(text_Title, 990129); break;
            case RosterType.Storage:  UIUtil.SetText(text_Title, 990130); break;
        }
    }

    private void ApplyCharacteric(PlayerBase playerBase)
    {
        for (int i = 0; i < 3; ++i)
        {
            // A null player gives 0, which the item shows as an empty slot.
            int TID = (playerBase != null) ? playerBase.playerData.tendency[i] : 0;

            if (uiCharacteric != null)
                uiCharacteric.Apply(TID, false);

            // 성격은 하나밖에 없으니 바로 break;
            break;
        }
    }

    private void ApplyAttibutes(PlayerBase playerBase)
    {
        if (uiItems == null) return;

        for (int i = 0; i < uiItems.Length; ++i)
        {
            // Slots past the attribute's maxCount get 0 and show as empty; for example, three
            // slots with a maxCount of 2 leave the third empty.
            int TID = (playerBase.myClubInfo != null && playerBase.myClubInfo.attribute != null && playerBase.myClubInfo.attribute.maxCount > i) ?
                playerBase.myClubInfo.attribute[i].tID : 0;

            if (uiItems[i] != null) 
                uiItems[i].Apply(TID);
        }
    }
}
