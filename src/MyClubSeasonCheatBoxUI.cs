/*
 * Debug panel that mirrors and edits the static settings of MyClubSeasonAutoTool. Apply copies the
 * test flag and the testConfig values into toggles and input fields: play type, play count,
 * next-round flag and two view times. Each On... handler writes one control's new value back. The
 * handlers change testConfig directly, except the test toggle, which goes through gcAuto.SetTest.
 * Closing by Shuts or by the close button only hides the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class MyClubSeasonCheatBoxUI : UIBase {
    [SerializeField] private PopupFrameUI frameUI;
    [SerializeField] private Toggle toggle_IsTest;
    [SerializeField] private Toggle toggle_IsHighlight;
    [SerializeField] private Toggle toggle_IsQuick;
    [SerializeField] private InputField input_AutoCount;
    [SerializeField] private Toggle toggle_SkipResult;
    [SerializeField] private InputField input_RewardViewTime;
    [SerializeField] private InputField input_ExpBoxViewTime;

    public static void Open() {
    }

    public override void Init() {
        base.Init();
        if (null != frameUI) {
            frameUI.Init();
        }
    }
    public override bool Shuts() {
        SetActive(false);
        return true;
    }

    /// <summary>
    /// The Highlight and Quick toggles both derive from the single playType field, so at most one
    /// of them is on after Apply.
    /// </summary>
    public void Apply() {
        if (null != frameUI) {
            frameUI.SetTitle("시즌 치트 툴");
        }
        if (null != toggle_IsTest) {
            toggle_IsTest.isOn = MyClubSeasonAutoTool.isTest;
        }
        if (null != toggle_IsHighlight) {
            toggle_IsHighlight.isOn = (MyClubSeasonAutoTool.testConfig.playType == Match.PlayType.Highlight) ? true : false;
        }
        if (null != toggle_IsQuick) {
            toggle_IsQuick.isOn = (MyClubSeasonAutoTool.testConfig.playType == Match.PlayType.Quick) ? true : false;
        }
        if (null != input_AutoCount) {
            input_AutoCount.text = MyClubSeasonAutoTool.testConfig.maxPlayCount.ToString();
        }
        if (null != toggle_SkipResult) {
            toggle_SkipResult.isOn = MyClubSeasonAutoTool.testConfig.isNextRound;
        }
        if (null != input_RewardViewTime) {
            input_RewardViewTime.text = MyClubSeasonAutoTool.testConfig.resultViewTime.ToString();
        }
        if (null != input_ExpBoxViewTime) {
            input_ExpBoxViewTime.text = MyClubSeasonAutoTool.testConfig.expBoxViewTime.ToString();
        }
    }

    /// <summary>
    /// The test flag is set through gcAuto rather than written directly.
    /// </summary>
    public void OnChangeTest(bool isOn) {
        MyClubSeasonAutoTool.gcAuto.SetTest(isOn);
    }
    /// <summary>
    /// Turning a play-type toggle off changes nothing; only switching one on selects its type, so
    /// playType holds the last type switched on here.
    /// </summary>
    public void OnChangeHighlight(bool isOn) {
        if (isOn) {
            MyClubSeasonAutoTool.testConfig.playType = Match.PlayType.Highlight;
        }
    }
    public void OnChangeQuick(bool isOn) {
        if (isOn) {
            MyClubSeasonAutoTool.testConfig.playType = Match.PlayType.Quick;
        }
    }
    /// <summary>
    /// A parsed integer becomes the maximum play count; text that does not parse leaves it
    /// unchanged.
    /// </summary>
    public void OnChangeAutoCount(string value) {
        if (string.IsNullOrEmpty(value)) {
            MyClubSeasonAutoTool.testConfig.resultViewTime = 1;
            return;
        }
        int playCount = 0;
        if (int.TryParse(value, out playCount)) {
            MyClubSeasonAutoTool.testConfig.maxPlayCount = playCount;
        }
    }
    /// <summary>
    /// Only a switch to on is written, so unchecking the toggle leaves isNextRound as it was.
    /// </summary>
    public void OnChangeNext(bool isOn) {
        if (isOn) {
            MyClubSeasonAutoTool.testConfig.isNextRound = isOn;
        }
    }
    /// <summary>
    /// Empty input sets the time to 1; text that is not an integer keeps the old value, e.g. "12"
    /// stores 12 while "abc" changes nothing.
    /// </summary>
    public void OnChangeResultTime(string value) {
        if (string.IsNullOrEmpty(value)) {
            MyClubSeasonAutoTool.testConfig.resultViewTime = 1;
            return;
        }
        int resultTime = 0;
        if (int.TryParse(value, out resultTime)) {
            MyClubSeasonAutoTool.testConfig.resultViewTime = resultTime;
        }
    }
    /// <summary>
    /// Same rules as OnChangeResultTime: empty input gives 1, and unparsable text keeps the old
    /// expBoxViewTime.
    /// </summary>
    public void OnChangeExpBoxTime(string value) {
        if (string.IsNullOrEmpty(value)) {
            MyClubSeasonAutoTool.testConfig.expBoxViewTime = 1;
            return;
        }
        int resultTime = 0;
        if (int.TryParse(value, out resultTime)) {
            MyClubSeasonAutoTool.testConfig.expBoxViewTime = resultTime;
        }
    }
    public void OnClickClose() {
        SetActive(false);
    }
}
