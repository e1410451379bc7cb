/*
 * Hosts the my-club, quick-match and league record panels and drives them together. Init, Clear
 * and Apply each fan out to all three children, and showing the board selects the first mode tab
 * before refreshing. Apply does nothing while the board is inactive.
 */
using UnityEngine;

public class UserInfoPlayBoardUI : UIBase
{
    [SerializeField]	Unit.UnitStringUI	uiString;
    [SerializeField]	ToggleEx[]			tgModeTab;				// 모드 탭

    [SerializeField]	UserInfoPlayBoardMyClubUI		myClubUI;
    [SerializeField]	UserInfoPlayBoardQuickMatchUI	quickMatchUI;
    [SerializeField]	UserInfoPlayBoardLeagueUI		leagueUI;

    public override void Init()
    {
        base.Init();

        myClubUI.Init();
        quickMatchUI.Init();
        leagueUI.Init();

        InitString();
    }

    public override void Clear()
    {
        // Children are cleared before base.Clear, the reverse of Init's order.
        myClubUI.Clear();
        quickMatchUI.Clear();
        leagueUI.Clear();

        base.Clear();
    }
    
    private void InitString()
    {
        Unit.UnitStringUI.Set(uiString, 0, 929157);
        Unit.UnitStringUI.Set(uiString, 1, 929158);
        Unit.UnitStringUI.Set(uiString, 2, 929159);
        Unit.UnitStringUI.Set(uiString, 3, 929145);
    }

    public override void SetActive(bool value)
    {
        base.SetActive(value);

        if (true == value)
        {
            // Checking Length keeps an empty tab array from throwing on index 0.
            if (0 < tgModeTab.Length)
            {
                tgModeTab[0].isOn = true;
            }

            Apply();
        }
    }

    public void Apply()
    {
        if (!isActive)
        {
            return;
        }
        
        myClubUI.Apply();
        quickMatchUI.Apply();
        leagueUI.Apply();
    }
}
