/*
 * Spreads a roster's lineup across FormationCardUI slots indexed by PlayerPosition values. Init
 * wires every slot's long press to onPlayerPreview. Apply resets all slots, then places pitchers,
 * then batters. A starter goes through Apply and an extra player through ApplySub on the same
 * slot, so list order decides the order of the substitute lines.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class FormationListUI : UIBase
{
    [SerializeField]
    private FormationCardUI[] formationUIs;

    public Action<PlayerBase> onPlayerPreview;

    public override void Init()
    {
        base.Init();

        if (formationUIs != null)
        {
            for (int i = 0; i < formationUIs.Length; ++i)
            {
                formationUIs[i].Init();
                formationUIs[i].onLongClick = OnPlayerPreview;
            }
        }
    }

    public override void Clear()
    {
        base.Clear();
    }

    public void Apply(Roster roster)
    {
        if (formationUIs == null)
            return;

        for (int i = 0; i < formationUIs.Length; ++i)
        {
            // Resetting first drops the substitute lists left from an earlier roster, so ApplySub
            // slot counting starts again at zero.
            formationUIs[i].Reset();
        }

        SetPitchers(roster.GetPitchers(RosterType.Lineup));
        SetBatters(roster.GetBatters(RosterType.Lineup));
    }

    private void SetPitchers(List<PlayerBase> lst)
    {
        if (lst == null)
        {
            return;
        }

        foreach (PlayerBase pBase in lst)
        {
            // 투수 제일 위 위치(selectIndex 1만 전용이라 인덱스 강제)
            if (pBase.position == PlayerPosition.SP)
            {
                // Only the SP with slotIndex 0 becomes the card at the P slot; for example, SPs
                // with slotIndex 0, 1 and 2 give one card and two substitute lines.
                if (pBase.slotIndex == 0)
                {
                    formationUIs[(int)PlayerPosition.P].Apply(pBase, PlayerPosition.P);
                }
                else
                {
                    formationUIs[(int)PlayerPosition.P].ApplySub(pBase);
                }
            }

            // 불펜(RP, CL) 전용 index는 10
            else if (pBase.position == PlayerPosition.CP)
            {
                // Slot 10 takes the CP as its card, and every other non-SP pitcher becomes a
                // substitute line under it.
                formationUIs[10].Apply(pBase, pBase.position);
            }
            else
            {
                formationUIs[10].ApplySub(pBase);
            }
        }
    }

    private void SetBatters(List<PlayerBase> lst)
    {
        if (lst == null)
        {
            return;
        }

        foreach (PlayerBase pBase in lst)
        {
            // Max marks a lineup batter without a field spot, so the batter is listed as a
            // substitute under the slot of their mainPosition.
            if (pBase.position == PlayerPosition.Max)
            {
                formationUIs[(int)pBase.mainPosition].ApplySub(pBase);
            }
            else
            {
                formationUIs[(int)pBase.position].Apply(pBase, pBase.position);
            }
        }
    }

    private void OnPlayerPreview(PlayerBase pBase)
    {
        onPlayerPreview?.Invoke(pBase);
    }
}
