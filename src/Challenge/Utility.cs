/*
 * Static helpers for the challenge modes: they read challenge rows from the static data tables
 * (content, attribute, achievement, rank, UI setting) and turn them into runtime objects, strings
 * and sprites. They also derive squad averages and tie-break match records from a finished match,
 * and set up and launch a tie-break extra-inning match. Table lookups that find nothing fall back
 * to 0, an empty string or a default value instead of throwing. The match helpers read and write
 * the shared Match.DataManager held by the challenge manager, so OnTieBreakMatchStart must fill it
 * before the game scene loads.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Challenge
{
    public class Utility
    {
        /// <summary>
        /// The mode enum is cast to int because the tables are keyed by the numeric mode value.
        /// </summary>
        public static List<ChallengeContentData> GetContentList(Mode modeType)
        {
            return ChallengeContentListTBL.GetDatas((int)modeType);
        }

        public static List<ChallengeAttributeData> GetContentAttributeList(Mode modeType)
        {
            return ChallengeContentAttributeTBL.GetDatas((int)modeType);
        }

        /// <summary>
        /// Joins a content row with its attribute row, looked up by the row's mode and
        /// AttributeTID, into one Content; identity, name and UI setting come from the content row
        /// and the rest from the attribute.
        /// </summary>
        public static Content GetContentData(ChallengeContentData challengeContentData)
        {
            var attribute = ChallengeContentAttributeTBL.GetData(challengeContentData.modeType, challengeContentData.AttributeTID);

            if (attribute != null)
            {
                return new Content(challengeContentData.tID, (Mode)challengeContentData.modeType, challengeContentData.nameStringTID, attribute.contentkind,
                    attribute.basePlayCount, attribute.playCountBuyType, attribute.playCountBuyPrice, attribute.allTimeOpenState, attribute.openState,
                    attribute.displayPriority, attribute.stageTID, challengeContentData.uiSettingTID);
            }

            // Without a matching attribute row no Content can be built, so callers get the default
            // value of Content.
            return default(Content);
        }
        
        public static string GetContentName(Mode modeType, int tID)
        {
            var contentData = ChallengeContentListTBL.GetData((int)modeType, tID);
            // A missing content row passes string ID 0 to the string lookup instead of failing.
            return Manage.Utility.GetString(contentData == null ? 0 : contentData.nameStringTID);
        }

        /// <summary>
        /// The timer is returned already running, so it expires sec seconds after this call.
        /// </summary>
        public static ExpireTimer GetExpireTimer(int sec)
        {
            ExpireTimer timer = new ExpireTimer();
            timer.Active(sec);
            return timer;
        }

        public static int GetAchievementKind(int scheduleID, Achievement achievementType = Achievement.AllUser)
        {
            var achievementData = ChallengeAchievementRewardTBL.GetDatas(scheduleID, (int)achievementType);

            // A null or empty result yields kind 0; otherwise the first row's kind stands for the
            // whole schedule.
            if (achievementData != null && 0 < achievementData.Count)
            {
                return achievementData[0].achievementKind;
            }

            return 0;
        }

        public static string GetAchievementName(int achievementKind)
        {
            var stringTID = ChallengeAchievementStringTBL.GetAchievementStringTID(achievementKind);

            return Manage.Utility.GetString(stringTID);
        }

        public static List<ChallengeAchievementRewardData> GetAchievementRewardList(Achievement achievementType, int scheduleTID)
        {
            return ChallengeAchievementRewardTBL.GetDatas(scheduleTID, (int)achievementType);
        }

        public static List<ChallengeRankData> GetRankRewardList(int scheduleTID)
        {
            return ChallengeRankRewardTBL.GetDatas(scheduleTID);
        }

        public static Sprite GetWeeklyLobbyImage(int tID)
        {
            var uiData = ChallengeUISettingTBL.GetData(tID);
            // With no UI row the asset loader is still called, with an empty file name.
            string fileName = (uiData == null) ? string.Empty : uiData.textureFileName;

            return Singleton<AssetManager>.Inst.LoadAssetRes<Sprite>(
                RESOURCE_TYPE.Texture, "Challenge", "Common", fileName);
        }

        public static string GetWeeklyLobbyExplainString(int tID)
        {
            var uiData = ChallengeUISettingTBL.GetData(tID);

            return (uiData == null) ? string.Empty : Manage.Utility.GetString(uiData.explainStringTID);
        }

        public static int GetAchievementMaxCount(int scheduleID, Achievement achievementType = Achievement.AllUser)
        {
            var achievementData = ChallengeAchievementRewardTBL.GetDatas(scheduleID, (int)achievementType);

            if (achievementData != null && 0 < achievementData.Count)
            {
                // Reads the last row's achievementCount as the maximum, so it relies on the table
                // returning rows in ascending order; no rows gives 0.
                return achievementData[achievementData.Count - 1].achievementCount;
            }

            return 0;
        }

        /// <summary>
        /// 선수 AVG 공격력
        /// </summary>
        public static int GetAVGAttack(List<PlayerBase> lst)
        {
            int score = 0;

            score = Manage.Utility.GetAVGOverall(lst, PlayerStat.B_Contact) +
                    Manage.Utility.GetAVGOverall(lst, PlayerStat.B_Power) +
                    Manage.Utility.GetAVGOverall(lst, PlayerStat.B_BattingEye);

            // The sum is divided as an int before rounding, so the fraction is already cut off:
            // averages 70, 71 and 71 sum to 212, and 212 / 3 gives 70.
            return Manage.Utility.RoundToInt(score /= 3);
        }

        /// <summary>
        /// 선수 AVG 투구력
        /// </summary>
        public static int GetAVGThorw(List<PlayerBase> lst)
        {
            int score = 0;

            score = Manage.Utility.GetAVGOverall(lst, PlayerStat.P_Control) +
                    Manage.Utility.GetAVGOverall(lst, PlayerStat.P_BallPower) +
                    Manage.Utility.GetAVGOverall(lst, PlayerStat.P_Mental);

            // Same integer division as the attack average: the three pitching averages are summed
            // and divided by 3 before rounding.
            return Manage.Utility.RoundToInt(score /= 3);
        }

        /// <summary>
        /// 선수 AVG 방어력
        /// </summary>
        public static int GetAVGDiffense(List<PlayerBase> lst)
        {
            int score = 0;

            score = Manage.Utility.GetAVGOverall(lst, PlayerStat.D_Defense) +
                    Manage.Utility.GetAVGOverall(lst, PlayerStat.D_Throw);

            // Only two defensive stats are averaged here, so the divisor is 2.
            return Manage.Utility.RoundToInt(score /= 2);
        }

        public static Record GetMatchResult(Match.DataManager dataMgr)
        {
            // Equal scores are a draw whichever side is the user's, so the >= tests below can only
            // be reached with one side strictly ahead.
            if (dataMgr.gameResult.homeScore == dataMgr.gameResult.awayScore)
            {
                return Record.Draw;
            }

            // The user's side is found from the away team flag; if the user isn't away they are
            // taken to be home.
            if (dataMgr.teamMgr.awayTeam.isUserTeam)
            {
                return (dataMgr.gameResult.awayScore >= dataMgr.gameResult.homeScore) ? Record.Win : Record.Lose;
            }
            else
            {
                return (dataMgr.gameResult.awayScore >= dataMgr.gameResult.homeScore) ? Record.Lose : Record.Win;
            }
        }

        public static List<TieBreak.MatchRecord> GetMatchRecords(Match.DataManager dataMgr)
        {
            // The first record is always the match result with value 1, followed by strikeouts and
            // then the batting counts in enum order; only positive counts are added.
            var result = new List<TieBreak.MatchRecord>(10);

            result.Add(new TieBreak.MatchRecord(GetMatchResult(dataMgr), 1, 0));

            TeamRecord record = (false == dataMgr.teamMgr.awayTeam.isUserTeam) ?
                dataMgr.gameResult.homeTeamRecord : dataMgr.gameResult.awayTeamRecord;

            // A missing team, pitcher or batter record returns null and throws away the partial
            // list, so callers must handle null as well as an empty list.
            if (null == record)
            {
                return null;
            }

            PitcherRecord pitcherRecord = record.GetTeamPitcherRecord();
            if (null == pitcherRecord)
            {
                return null;
            }

            int strikeOut = pitcherRecord.GetRecord(PitcherRecord.Type.PStrikeOut);
            if (0 < strikeOut)
            {
                result.Add(new TieBreak.MatchRecord(Record.PStrikeOut, strikeOut, 0));
            }

            BatterRecord batterRecord = record.GetTeamBatterRecord();
            if (null == batterRecord)
            {
                return null;
            }

            // Assumes RBI, Run and Hit lie in the Record enum between Homerun and Steal; the array
            // holds one slot per enum value in that range, indexed by offset from Homerun.
            int[] records = new int[(int)Record.Steal - (int)Record.Homerun + 1];
            records[(int)Record.Homerun - (int)Record.Homerun] = batterRecord.GetRecord(BatterRecord.Type.Homerun);
            records[(int)Record.RBI - (int)Record.Homerun] = batterRecord.GetRecord(BatterRecord.Type.RBI);
            records[(int)Record.Run - (int)Record.Homerun] = batterRecord.GetRecord(BatterRecord.Type.Runs);
            records[(int)Record.Hit - (int)Record.Homerun] = batterRecord.HIT;
            records[(int)Record.Steal - (int)Record.Homerun] = batterRecord.GetRecord(BatterRecord.Type.StealSuccess);

            for (int i = 0; i < records.Length; i++)
            {
                if (0 < records[i])
                {
                    // The slot index is turned back into a Record by adding Homerun's value, so
                    // the list order follows the enum order.
                    result.Add(new TieBreak.MatchRecord((Record)(i + (int)Record.Homerun), records[i], 0));
                }
            }

            return result;
        }

        public static string GetTieBreakMatchRecordString(Record type, int value)
        {
            switch (type)
            {
                // The three result types reuse their enum values as achievement kinds and show
                // only the name.
                case Record.Win:
                case Record.Lose:
                case Record.Draw:
                    return GetAchievementName((int)type);

                case Record.Homerun:
                case Record.RBI:
                case Record.Run:
                case Record.Hit:
                case Record.Steal:
                case Record.PStrikeOut:
                    // Count types format string 960520 with the achievement name and the count;
                    // any other type gives an empty string.
                    return Manage.Utility.GetStringFormat(960520, GetAchievementName((int)type), value);
            }

            return string.Empty;
        }

        public static void OnTieBreakMatchStart(Mode mode, TieBreak.TeamType teamType, int accountID, int emblemTID, string accountName, List<PlayerBase> myPlayers, int myTeamTID, List<PlayerBase> opponentPlayers, int opponentTeamTID)
        {
            Debug.LogWarning("=========== OnStartMatch ===========");
            // The challenge manager's shared data manager is cleared, then given the challenge
            // mode and the Daily or Weekly extra-inning sub mode, before any team is built into
            // it.
            Match.DataManager dataManager = Singleton<ChallengeManager>.Inst.exInningMgr.matchDataMgr;
            Match.GameSubMode gameSubMode = (mode == Mode.Daily) ? Match.GameSubMode.Challenge_Daily_ExInning : Match.GameSubMode.Challenge_Weekly_ExInning;

            dataManager.Destroy();
            dataManager.ApplyGameMode(Match.GameMode.Challenge, gameSubMode);
            dataManager.SetModuleType(Match.PlayModuleType.SingleDailyExInning);

            //홈팀, 어웨이팀 정보 저장
            Match.DataLoader dataLoader = new Match.DataLoader();
            Match.GameLoader gameLoader = new Match.GameLoader();

            //게임 정보 셋팅
            PlayTypeSettingData rule = PlayTypeSettingTBL.GetData(PlayRuleType.TieBreaking);
            // Random.Range with ints excludes the upper bound, so stadiumTID is one of 200001 to
            // 200008.
            int stadiumTID = UnityEngine.Random.Range(200001, 200009);

            dataLoader.gameNo = 1;
            dataLoader.gameRule = Match.BallCountRule.Normal;
            dataLoader.startInning = rule.startInning;
            dataLoader.endInning = rule.endInning;
            dataLoader.playStyle = Match.PlayStyle.Attack;
            dataLoader.stadiumTID = stadiumTID;
            dataLoader.timeTID = 1;
            dataLoader.weatherTID = 1;
            dataLoader.isWithDH = true;
            dataLoader.isTieBreaking = true;

            // The int overload gives an index from 0 to 3.
            int timeAMIndex = UnityEngine.Random.Range(0, 4);  // Time:  03:30 - 06:30 - 09:30 - 18:30   
            int field = UnityEngine.Random.Range(0, (int)FieldType.Max);
            // The user's side is picked at random and the opponent always takes the other side.
            FieldType userTeamFieldType = (FieldType)field;
            FieldType opponentFieldType = (userTeamFieldType == FieldType.Away) ? FieldType.Home : FieldType.Away;

            //내가속한  홈, 어웨이팀 정보 셋팅
            if (teamType == TieBreak.TeamType.MyClub)
            {
                // The user's team is built through a club path or a plain path depending on
                // teamType; the opponent is always built as the computer side named "COM".
                TeamFactory.BuildChallengeMyClubMatchTeam(dataManager, myPlayers, accountID, userTeamFieldType, myTeamTID, emblemTID, accountName, timeAMIndex, true);
            }
            else
            {
                // user vs COM
                TeamFactory.BuildChallengeMatchTeam(dataManager, myPlayers, accountID, userTeamFieldType, myTeamTID, emblemTID, accountName, timeAMIndex, true);
            }
            TeamFactory.BuildChallengeMatchTeam(dataManager, opponentPlayers, opponentTeamTID, opponentFieldType, opponentTeamTID, 0, "COM", 0, false);

            Match.TeamInfo away = dataManager.teamMgr.GetTeam(FieldType.Away);
            TeamListData awayLD = TeamListTBL.GetData(away.teamTID);
            if (awayLD != null)
            {
                UniformListData awayUL = UniformListTBL.GetData(awayLD.teamUniform);

                // A missing uniform row ends the method here, before the match data is applied or
                // the scene is loaded, so no match starts.
                if (awayUL == null)
                    return;

                away.myTeam = userTeamFieldType == FieldType.Away ? true : false;

                away.teamUniformTID = awayUL.TID;
                away.awayUniformTID = awayUL.awayTID;
                away.homeUniformTID = awayUL.homeTID;
            }
            // Away team load data is made before the home team is read; the same uniform steps are
            // repeated for home.
            dataLoader.MakeTeamLoadData(ref away, ref dataLoader.awayTeamData, FieldType.Away);

            Match.TeamInfo home = dataManager.teamMgr.GetTeam(FieldType.Home);
            TeamListData homeLD = TeamListTBL.GetData(home.teamTID);
            if (homeLD != null)
            {
                UniformListData homeUL = UniformListTBL.GetData(homeLD.teamUniform);

                if (homeUL == null)
                    return;

                home.myTeam = userTeamFieldType == FieldType.Home ? true : false;

                home.teamUniformTID = homeUL.TID;
                home.awayUniformTID = homeUL.awayTID;
                home.homeUniformTID = homeUL.homeTID;
            }

            dataLoader.MakeTeamLoadData(ref home, ref dataLoader.homeTeamData, FieldType.Home);

            // The +1 makes maxPitchCount reachable; both teams get the same pitch count.
            int pitchCount = UnityEngine.Random.Range(rule.minPitchCount, rule.maxPitchCount + 1);
            gameLoader.awayTeamInfo.pitchCount = pitchCount;
            gameLoader.homeTeamInfo.pitchCount = pitchCount;

            gameLoader.isNetMode = false;
            gameLoader.playType = Match.PlayType.Play;
            gameLoader.playTypeBegin = gameLoader.playType;

            // The game loader is applied to the data manager before the match data.
            dataManager.ApplyGameLoader(gameLoader);
            if (dataLoader.ApplyMatchData(dataManager))
            {
            }

            //Start Game
            GameData.OnMatchMode(Match.GameMode.Challenge, gameSubMode);

            MainTopUI.Hide();
            GameLoadingPageUI.Open();

            //Start Scene
            AppScene.Load(SceneType.GamePlayScene);
        }

        /// <summary>
        /// Despite the name, nothing is bought: returns true only when the weekly content exists
        /// and still has a remaining play count.
        /// </summary>
        public static bool TryBuyWeeklyPlayCount(int contentID)
        {
            WeeklyBase week = null;

            if (Singleton<ChallengeManager>.Inst.weeklyList.GetData(contentID, out week) == false)
                return false;

            if (0 < week.playCount.remainPlayCount)
                return true;

            return false;
        }

        public static void OpenBuyWeeklyPlayCountPopup(System.Action onOK)
        {
            // Runs when the player answers the box; it rechecks the active content and compares
            // the player's money of the content's buy type with the price.
            dgMsgInvoke onResult = (msg) =>
            {
                if (msg == MsgID.Ok && Singleton<ChallengeManager>.Inst.weeklyList.isVaild)
                {
                    long iHave = Singleton<global::UserInfo>.Inst.GetMoney((MoneyType)Singleton<ChallengeManager>.Inst.weeklyList.activeContent.attribute.playCountBuyType);
                    long iNeed = Singleton<ChallengeManager>.Inst.weeklyList.activeContent.attribute.playCountBuyPrice;

                    // onOK runs only when the money is enough; otherwise, including when onOK is
                    // null, message 960012 is shown.
                    if (iNeed <= iHave && onOK != null)
                    {
                        onOK();
                        return;
                    }

                    MessageBoxUI.Open(MsgType.Ok, 960012);
                }
            };

            // With no active weekly content nothing is shown and onOK is never called.
            if (Singleton<ChallengeManager>.Inst.weeklyList.isVaild)
            {
                string moneyName = Manage.Utility.GetMoneyString((MoneyType)Singleton<ChallengeManager>.Inst.weeklyList.activeContent.attribute.playCountBuyType);
                string iUnit = Manage.Utility.GetMoneyText(Singleton<ChallengeManager>.Inst.weeklyList.activeContent.attribute.playCountBuyPrice);
                string message = Manage.Utility.GetStringFormat(960011, iUnit, moneyName);

                MessageBoxUI.Open(MsgType.OkCancel, onResult, message);
            }
        }
    }
}
