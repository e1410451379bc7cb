/*
 * Shows a progress popup for an automatic play run. The static Active call opens the popup through
 * MainUI, and Apply fills a count text and a slider from an AutoPlayInfo's current and maximum
 * counts. The info object stays on the instance, so GetSetInfo returns the info the open popup
 * holds, or a fresh empty one when no popup or info exists. The break button plays a cancel sound
 * and runs the info's onBreakAction. Close only hides the popup.
 */
using UnityEngine;
using UnityEngine.UI;

namespace MyClub {
    /// <summary>
    /// Carries the counts the popup shows and the callback its break button runs.
    /// </summary>
    public class AutoPlayInfo {
        public int curPlayCount;
        public int maxPlayCount;
        public System.Action onBreakAction;
    }
}

public class MyClubSeasonAutoPlayUI : UIBase {
    [SerializeField] private Text text_Count;
    [SerializeField] private Text text_Desc;
    [SerializeField] private Slider slider_Count;

    private MyClub.AutoPlayInfo autoInfo;

    public static MyClub.AutoPlayInfo GetSetInfo() {
        MyClub.AutoPlayInfo retValue = null;
        MyClubSeasonAutoPlayUI autoUI = MainUI.GetUI<MyClubSeasonAutoPlayUI>(UI.MyClubSeasonAutoPlayUI);
        if (null != autoUI) {
            retValue = autoUI.autoInfo;
        }
        // Callers never get null here, even when the popup was never opened.
        return retValue == null ? new MyClub.AutoPlayInfo() : retValue;
    }
    public static MyClubSeasonAutoPlayUI Active(MyClub.AutoPlayInfo _info) {
        // A null info opens nothing and returns null.
        if (_info == null) {
            return null;
        }
        MyClubSeasonAutoPlayUI retValue = MainUI.ActiveUI<MyClubSeasonAutoPlayUI>(UI.MyClubSeasonAutoPlayUI, new UIResc("MyClub", "Contents/MyClubSeason/SeasonMatch", "MyClubSeasonAutoPlayUI"), 950, true);
        if (null != retValue) {
            retValue.Apply(_info);
        }
        return retValue;
    }
    public static void Close() {
        MyClubSeasonAutoPlayUI autoUI = MainUI.GetUI<MyClubSeasonAutoPlayUI>(UI.MyClubSeasonAutoPlayUI);
        if (null != autoUI) {
            autoUI.OnClose();
        }
    }

    public override bool Shuts() {
        return true;
    }

    private void Apply(MyClub.AutoPlayInfo _info) {
        if (_info == null) { return; }
        // The info is kept so that GetSetInfo and OnClickBreak can read it later.
        this.autoInfo = _info;
        UIUtil.SetText(text_Desc, 932113);
        UIUtil.SetText(text_Count, 932114, _info.curPlayCount, _info.maxPlayCount);
        UIUtil.SetSlider(slider_Count, _info.curPlayCount, 0, _info.maxPlayCount);
    }
    private void OnClose() {
        SetActive(false);
    }

    /// <summary>
    /// The button itself does not hide the popup; only the stored callback acts.
    /// </summary>
    public void OnClickBreak() {
        AppSound.PlayUISound(UIEffectSound.Cancel);
        if (autoInfo.onBreakAction != null) {
            autoInfo.onBreakAction();
        }
    }
}
