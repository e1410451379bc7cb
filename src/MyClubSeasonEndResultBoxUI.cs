/*
 * Shows an end-of-season summary popup with the difficulty level, the pennant race record, the
 * postseason outcome and one combined reward item, then passes the player's choice on to restart
 * or skip a new season. Callers get a SetInfo from GetSetInfo, set its two callbacks and pass it
 * to Open. Open activates the popup through MainUI and calls Apply, which reads the schedule
 * manager's level data and fills each section in a fixed order. Shuts and OnClickClose both end up
 * like the no-start button: they hide the popup and invoke onNoStartSeason when it is set.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.U2D;
using LeagueSeason;
using Utility = Manage.Utility;
using Manage;
using Unit;

public class MyClubSeasonEndResultBoxUI : UIBase
{
    [SerializeField] private PopupFrameUI frameUI;
    [SerializeField] private UnitStringUI unit_Strings;
    [SerializeField] private UnitItemUI unit_Item;

    // 시즌 난이도 등급에 따른 UI
    [SerializeField] private Image image_LevelIcon;
    [SerializeField] private Text text_LevelName;

    // 시즌 결과 UI
    [SerializeField] private Text text_RoundName;
    [SerializeField] private Text text_PennantResult;
    [SerializeField] private Text text_PostResult;
    [SerializeField] private Text text_TotalReward;


    // My Data
    private SetInfo mSetInfo = null;

    public class SetInfo
    {
        // callback
        public Action onRestartSeason = null;
        public Action onNoStartSeason = null;
    }


    /// <summary>
    /// Returns the live popup's SetInfo when the popup exists and has one, so callbacks assigned
    /// earlier are reused; otherwise it returns a new empty SetInfo, so the result is never null.
    /// </summary>
    public static SetInfo GetSetInfo()
    {
        MyClubSeasonEndResultBoxUI ui = MainUI.GetUI<MyClubSeasonEndResultBoxUI>(UI.MyClubSeasonEndResultBoxUI);
        if (null != ui)
        {
            SetInfo setInfo = ui.mSetInfo;
            return setInfo == null ? new SetInfo() : setInfo;
        }
        return new SetInfo();
    }
    public static void Open(SetInfo setInfo)
    {
        MyClubSeasonEndResultBoxUI ui = MainUI.ActiveUI<MyClubSeasonEndResultBoxUI>(UI.MyClubSeasonEndResultBoxUI,
            new UIResc("MyClub", "Contents/MyClubSeason/SeasonResult", "MyClubSeasonEndResultBoxUI"), 920, true, false); // 최상단을 피해서 800번대만 아니면 될 것 같다.
        if (null != ui)
            ui.Apply(setInfo);
    }
    public static void Close()
    {
        MyClubSeasonEndResultBoxUI ui = MainUI.GetUI<MyClubSeasonEndResultBoxUI>(UI.MyClubSeasonEndResultBoxUI);
        if (null != ui)
            ui.ClosePopup();
    }

    private MyClub.Season seasonMgr { get { return Singleton<MyClubManager>.Inst.season; } }
    private ScheduleManager scheduleMgr { get { return seasonMgr.scheduleMgr; } }

    public override void Init()
    {
        base.Init();

        if (null != frameUI)
            frameUI.Init();

        InitString();
    }

    /// <summary>
    /// A system close counts as declining a new season: the popup hides first, then onNoStartSeason
    /// runs.
    /// </summary>
    public override bool Shuts()
    {
        ClosePopup();

        if (mSetInfo.onNoStartSeason != null)
            mSetInfo.onNoStartSeason();

        return true;
    }

    /// <summary>
    /// Each index selects a fixed label slot in unit_Strings and fills it from the string table ID.
    /// </summary>
    private void InitString()
    {
        UnitStringUI.Set(unit_Strings, 0, 932045); // 격외 : 
        UnitStringUI.Set(unit_Strings, 1, 932043); // 연맹 : 
        UnitStringUI.Set(unit_Strings, 2, 932089); // 연승 : 
        UnitStringUI.Set(unit_Strings, 3, 932090); // 무 : 
        UnitStringUI.Set(unit_Strings, 4, 932098); // 옵셋이 결정되지 않았습니다.
        UnitStringUI.Set(unit_Strings, 5, 932101); // 플레이오프 진행 없이
        UnitStringUI.Set(unit_Strings, 6, 900502); // Cancel
        UnitStringUI.Set(unit_Strings, 7, 900501); // OK
    }

    /// <summary>
    /// setInfo is stored before the checks, so the click callbacks still work when the level data
    /// is missing; in that case, or when setInfo is null, the sections keep their previous
    /// contents. The level's isHasPostSeason flag controls both the postseason text and whether a
    /// postseason reward is merged.
    /// </summary>
    public void Apply(SetInfo setInfo)
    {
        mSetInfo = setInfo;
        if (mSetInfo == null)
            return;


        // Season 정보는 시작시 결정된다.(seasonMgr.seasonId != 0 체크로 이미 확인된 상태이다.)
        SeasonSettingDifficult levelData = SeasonSettingDifficultTBL.GetData(scheduleMgr.level);
        if (levelData == null)
            return;

        ApplyFrame();
        ApplySeasonInfo(levelData);
        ApplyPennantRace();
        ApplyPostSeason(levelData.isHasPostSeason);
        ApplyTotalReward(levelData.isHasPostSeason);
        
    }

    private void ApplyFrame()
    {
        if (null == frameUI)
            return;

        frameUI.Apply(932100); // 시즌 종료
    }

    private void ApplySeasonInfo(SeasonSettingDifficult levelData)
    {
        if (levelData == null)
            return;

        UIUtil.SetText(text_LevelName, levelData.levelName);
        // String 932047 is formatted with the level's gameCount.
        UIUtil.SetText(text_RoundName, 932047, levelData.gameCount);
        if (null != image_LevelIcon)
        {
            // The SeasonLevelIcon atlas is loaded on each apply, and the sprite is picked by the
            // level's iconRescName.
            SpriteAtlas atlas = Singleton<AssetManager>.Inst.LoadAssetRes<SpriteAtlas>(RESOURCE_TYPE.UI, "UIAtlas", string.Empty, "SeasonLevelIcon");
            UIUtil.SetImageWithAtlas(image_LevelIcon, atlas, levelData.iconRescName);
        }
    }

    private void ApplyPennantRace()
    {// 932099 [start_click][002e8b]최종 순위 : {0}위[-][end_click]{n} 전적 [ [start_click][002e8b]{1}승 [-][end_click] ][ [start_click][002e8b]{2}무 [-][end_click] ][ [start_click][002e8b]{3}패 [-][end_click] ]
        // The user team's rank, wins, draws and losses fill placeholders {0} to {3} of string
        // 932099, in that order.
        var rankInfo = scheduleMgr.userTeam.rankInfo;
        int ranking = rankInfo.ranking;
        int winCount = rankInfo.winCount;
        int drawCount = rankInfo.drawCount;
        int loseCount = rankInfo.loseCount;
        UIUtil.SetText(text_PennantResult, 932099, ranking, winCount, drawCount, loseCount);
    }

    private void ApplyPostSeason(bool isHasPostSeason)
    {
        if (!isHasPostSeason)
            UIUtil.SetText(text_PostResult, 932097); // 옵셋 없음
        else
        {
            int seriesRank = scheduleMgr.scheduleInfo.seriesRank;
            string result = null;
            // seriesRank is read as a SeriesType; the four postseason ranks and SeriesResult each
            // have their own string, and any other value falls back to 932096.
            switch ((SeriesType)seriesRank)
            {
                case SeriesType.PostSeason_C: result = Utility.GetStringFormat(932095); break;
                case SeriesType.PostSeason_B: result = Utility.GetStringFormat(932094); break;
                case SeriesType.PostSeason_A: result = Utility.GetStringFormat(932093); break;
                case SeriesType.PostSeason_S: result = Utility.GetStringFormat(932092); break;
                case SeriesType.SeriesResult: result = Utility.GetStringFormat(932091); break;
                default: result = Utility.GetStringFormat(932096); break;
            }
            UIUtil.SetText(text_PostResult, result);
        }
    }

    /// <summary>
    /// Builds one reward item in three stages: player award rewards, then the pennant race reward,
    /// then the postseason reward. A stage only adds its count when its item TID matches the item
    /// collected so far. For example, 100 of item X from awards plus 50 of X from the pennant gives
    /// 150 of X, and a postseason reward of item Y is then dropped.
    /// </summary>
    private void ApplyTotalReward(bool isHasPostSeason)
    {
        if (null == unit_Item)
            return;

        // 팀 or 선수 보상
        int seasonTeamTID = seasonMgr.userTeamTID;
        List<PlayerAwardInfo> awardPlayers = null;
        scheduleMgr.playerAwardMgr.GatherAwardPlayersOfTeam(seasonTeamTID, out awardPlayers, 1);

        ItemUnit reward = GetPlayerRewardItem(ref awardPlayers);

        // 격외 or 연맹 우승
        {
            // The pennant reward is looked up by level and pennant race rank; if there is none,
            // the method returns before the item icon and total text are updated.
            SeasonPennantRaceRewardData data = SeasonPennantRaceRewardTBL.GetData(scheduleMgr.level, scheduleMgr.scheduleInfo.pennatRaceRank);
            if (data == null)
                return;

            // With no player award reward, the pennant reward's clone becomes the base item; a
            // different TID from the award reward is ignored.
            if (reward == null)
                reward = data.rewardItem.Clone();
            else if (reward.itemTID == data.rewardItem.itemTID)
                reward.AddCount(data.rewardItem.itemCount);
        }


        // 포스트시즌 진행함
        if (isHasPostSeason)
        {
            int seriesRank = scheduleMgr.scheduleInfo.seriesRank;
            // The postseason reward table is indexed through a helper that converts seriesRank.
            // The postseason reward can only add to an existing item of the same TID and never
            // becomes the base item.
            int postRewardIndex = MyClub.Utility.CheckPostSeasonResultTBLIndex(seriesRank);
            SeasonPostSeasonRewardData data = SeasonPostSeasonRewardTBL.GetData(scheduleMgr.level, postRewardIndex);
            if (null != data)
            {
                if (reward != null && reward.itemTID == data.rewardItem.itemTID)
                    reward.AddCount(data.rewardItem.itemCount);
            }
        }


        // The merged item appears both as an item icon with its count and as its name-with-count
        // text.
        unit_Item.Apply(reward.itemTID, reward.itemCount, UnitItemUI.NameType.COUNT);
        UIUtil.SetText(text_TotalReward, Items.Utility.GetItemNameWithCount(reward.itemTID, reward.itemCount));
    }
    /// <summary>
    /// Folds the reward of every award player into one ItemUnit and returns null when no player
    /// yields a valid reward.
    /// </summary>
    private ItemUnit GetPlayerRewardItem(ref List<PlayerAwardInfo> awardPlayers)
    {
        ItemUnit rewardItem = null;

        for (int i = 0; i < awardPlayers.Count; i++)
            GetPlayerRewardItem(awardPlayers[i], ref rewardItem);

        return rewardItem;
    }

    /// <summary>
    /// The reward is looked up by level, award type and 1. Invalid reward items are skipped. The
    /// first valid item becomes the base, and later ones add only when their TID matches. The
    /// return value says whether anything has been collected so far, not whether this player added
    /// to it.
    /// </summary>
    private bool GetPlayerRewardItem(PlayerAwardInfo awardPlayer, ref ItemUnit rewardItem)
    {
        if (awardPlayer == null)
            return false;

        int level = scheduleMgr.level;

        SeasonPlayerRewardData data = SeasonPlayerRewardTBL.GetData(level, awardPlayer.type, 1);
        if (data == null)
            return false;

        if (data.rewardItem.isValid)
        {
            if (rewardItem == null)
                rewardItem = data.rewardItem.Clone();
            else if (rewardItem.itemTID == data.rewardItem.itemTID)
                rewardItem.AddCount(data.rewardItem.itemCount);
        }

        return rewardItem != null ? true : false;
    }

    private void ClosePopup()
    {
        // Only deactivates the popup; callers invoke callbacks themselves after this.
        SetActive(false);
    }

    /// <summary>
    /// Does nothing when no restart callback is set; otherwise it hides the popup before running
    /// the callback.
    /// </summary>
    public void OnClickRestart()
    {
        if (mSetInfo == null || mSetInfo.onRestartSeason == null)
            return;

        ClosePopup();
        mSetInfo.onRestartSeason();
    }

    public void OnClickNoStart()
    {
        if (mSetInfo == null || mSetInfo.onNoStartSeason == null)
            return;

        ClosePopup();
        mSetInfo.onNoStartSeason();
    }

    /// <summary>
    /// Unlike OnClickNoStart, this hides the popup even when no callback is set.
    /// </summary>
    public void OnClickClose()
    {
        ClosePopup();

        if (mSetInfo.onNoStartSeason != null)
            mSetInfo.onNoStartSeason();
    }

    public void OnSoundOK() { AppSound.PlayUISound(UIEffectSound.Ok); }
    public void OnSoundCancel() { AppSound.PlayUISound(UIEffectSound.Cancel); }

}
