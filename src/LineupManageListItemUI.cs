/*
 * Groups the card, stat bar and stamina views of one lineup row and forwards Init and Clear to
 * whichever are assigned, clearing the children before the base.
 */
using UnityEngine;


public class LineupManageListItemUI : UIBase
{
    [SerializeField]
    public LineupManageCardUI cardUI = null;

    [SerializeField]
    public LineupManageGraphItemUI graphUI = null;

    [SerializeField]
    public LineupManageStaminaItemUI staminaUI = null;

    public override void Init()
    {
        base.Init();

        if (null != cardUI) cardUI.Init();
        if (null != graphUI) graphUI.Init();
        if (null != staminaUI) staminaUI.Init();
    }

    public override void Clear()
    {
        if (null != cardUI) cardUI.Clear();
        if (null != graphUI) graphUI.Clear();
        if (null != staminaUI) staminaUI.Clear();
        base.Clear();
    }
}
