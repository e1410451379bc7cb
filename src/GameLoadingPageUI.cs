/*
 * Loading screen whose open instance is kept in the static main field. Open creates it through
 * MainUI only when none exists, then resets the bar to 0 and shows a random tip. Doing passes
 * progress to the slider. Close clears main and removes the UI, after which Doing has no effect
 * until Open runs again.
 */
using UnityEngine;
using UnityEngine.UI;

using Manage;
using Unit;

public class GameLoadingPageUI : UIBase
{
    [SerializeField] UnitLoopScrollUI unitLoopScroll;
    [SerializeField] Text txtTip;                       // tip 말풍선
    [SerializeField] Slider sldLoadingBar;              // 로딩 바

    public static GameLoadingPageUI main;
    public override void Init()
    {
        base.Init();

        if (unitLoopScroll != null) unitLoopScroll.Init();
    }    
    public override void Clear()
    {
        base.Clear();
    }

    public void ApplyTip( bool bView = true)
    {        
        // Without a tip text the early return also skips filling the tutorial slides.
        if ( txtTip == null) return;

        UIUtil.SetText(txtTip, Utility.GetRandomStringTip());
        if (unitLoopScroll != null) unitLoopScroll.Apply(8); // 튜토리얼 슬라이드수
    }
    public void ApplyLoadingBar(float value)
    {
        if (sldLoadingBar == null) return;

        sldLoadingBar.value = value;
    }

    public static void Open()
    {
        if( main == null)
            main = MainUI.ActiveUI<GameLoadingPageUI>(UI.GameLoadingPage, new UIResc("In_Common", "GameLoadingPageUI"), 920, true, true);

        if (main != null)
        {
            main.ApplyLoadingBar(0);
            main.ApplyTip();
        }
    }

    public static void Doing(float progress)
    {
        if (main != null)
        {
            main.ApplyLoadingBar(progress);
        }
    }

    public static void Close()
    {
        if (main != null)
        {
            main = null;
            MainUI.RemoveUI(UI.GameLoadingPage);
        }
    }
}
