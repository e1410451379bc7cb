/*
 * Fills the season start menu with the remaining game count and the user team's standing. Init
 * sets five fixed label strings and the tooltip. Each Apply reads the season and its schedule
 * manager fresh from the MyClubManager singleton through the seasonMgr and scheduleMgr properties.
 * The season-info and record buttons only invoke the owner's onSeasonInfo and onRecord callbacks,
 * doing nothing when these are unset.
 */
using UnityEngine;
using UnityEngine.UI;

public class MyClubSeasonMatchStartMenuUI : UIBase {
    [SerializeField] private Unit.UnitStringUI unit_Strings;
    [SerializeField] private Slider slider_GameCount;
    [SerializeField] private Text text_GameCount;
    [SerializeField] private Text text_LevelName;
    [SerializeField] private Text text_Rank;
    [SerializeField] private Text text_Record;
    [SerializeField] private ToolTipUI tooltip_GameCount;

    private MyClub.Season seasonMgr { get { return Singleton<MyClubManager>.Inst.season; } }
    private LeagueSeason.ScheduleManager scheduleMgr { get { return seasonMgr.scheduleMgr; } }

    public System.Action onSeasonInfo { get; set; }
    public System.Action onRecord { get; set; }
    public override void Init() {
        base.Init();
        InitString();
        if (null != tooltip_GameCount) {
            tooltip_GameCount.Init();
        }        
    }
    public override void Clear() {
        base.Clear();
    }
    private void InitString() {
        Unit.UnitStringUI.Set(unit_Strings, 0, 932023);
        Unit.UnitStringUI.Set(unit_Strings, 1, 932073);
        Unit.UnitStringUI.Set(unit_Strings, 2, 932071);
        Unit.UnitStringUI.Set(unit_Strings, 3, 932024);
        Unit.UnitStringUI.Set(unit_Strings, 4, 932025);
    }

    public void Apply() {
        ApplyGameInfo();
        ApplySeasonInfo();
    }
    private void ApplyGameInfo() {
        int maxCount = seasonMgr.maxGameCount;
        // The played count is clamped into 0..max, so the remaining count stays in range. With max
        // 144, gameCount 150 shows 0/144 and gameCount 10 shows 134/144.
        int curCount = Mathf.Clamp(seasonMgr.gameCount, 0, maxCount);
        UIUtil.SetText(text_GameCount, "{0}/{1}", maxCount - curCount, maxCount);
        
        if (null != slider_GameCount) {
            // The slider fills with remaining games, matching the text.
            slider_GameCount.minValue = 0;
            slider_GameCount.maxValue = maxCount;
            slider_GameCount.value = maxCount - curCount;
        }
        if (null != tooltip_GameCount) {
            tooltip_GameCount.SetString(932128);
        }
    }
    private void ApplySeasonInfo() {
        // The level name is left unchanged when no difficulty row exists for the level.
        SeasonSettingDifficult difficultData = SeasonSettingDifficultTBL.GetData(scheduleMgr.level);
        if (difficultData != null) {
            UIUtil.SetText(text_LevelName, difficultData.levelName);
        }
        var team = scheduleMgr.userTeam;
        if (team != null) {
            // A missing rankInfo counts as rank 0 with no wins, losses or draws.
            int ranking = team.rankInfo != null ? team.rankInfo.ranking : 0;
            int winCount = team.rankInfo != null ? team.rankInfo.winCount : 0;
            int rosCount = team.rankInfo != null ? team.rankInfo.loseCount : 0;
            int drawCount = team.rankInfo != null ? team.rankInfo.drawCount : 0;
            // A rank of 0 or less shows a dash instead of a formatted rank.
            UIUtil.SetText(text_Rank, 0 >= ranking ? "-" : Manage.Utility.GetStringFormat(932072, ranking));
            // Arguments are passed as wins, draws, losses; rosCount holds the lose count.
            UIUtil.SetText(text_Record, 932018, winCount, drawCount, rosCount);
        }
    }

    public void OnClickSeasonInfo() {
        if (null == onSeasonInfo) { return; }
        onSeasonInfo();
    }
    public void OnClickRecord() {
        if (null == onRecord) { return; }
        onRecord();
    }
}
