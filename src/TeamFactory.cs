/*
 * Builds Match.TeamInfo objects for each game mode and registers them with the match's team
 * manager. Each public builder turns its source (lineup tables, the user's roster, all-star or
 * placement info) into a list of PlayerBase cards. It passes that list to BuildTeam or
 * _BuildMyClubMatchTeam, stamps owner, side, name and emblem on the result, and calls AddTeam.
 * BuildTeam reads the team tables, works on clones of the cards and fills a 25-slot player array
 * with pitchers first and batters after. Builders return false when dataMgr, a required table
 * entry or the built team is missing.
 */
using System.Collections.Generic;
using UnityEngine;
using MyClub;

public static class TeamFactory
{
    #region MyClub_Season
    /// <summary>
    /// Builds a season team from SeasonLineupTBL for the given level and team, gives each lineup
    /// entry a fresh card with condition, club info, attribute slots and training values, and
    /// registers the result with dataMgr.
    /// </summary>
    public static bool BuildMyClubSeasonMatchTeam(Match.DataManager dataMgr, FieldType fieldType, int seasonLevel, int teamTID,
                                       int starter = 0, bool bPlay = false)
    {
        if (null == dataMgr)
        {
            Debug.LogError("[TEAM] MyClub Season MatchTeam build error!");
            return false;
        }

        // A missing lineup returns false without logging, unlike the other failure paths.
        var lineups = SeasonLineupTBL.GetLineupList(seasonLevel, teamTID);
        if (null == lineups)
            return false;

        List<PlayerBase> listLineupData = new List<PlayerBase>();
        foreach (var elem in lineups)
        {
            // Each entry becomes a new card from its cardTID with the table's position and lineup
            // index; a card that fails to build is left out.
            PlayerBase playerBase = PlayerFactory.BuildNewCard(elem.cardTID, elem.position, elem.lineupIndex);

            // Condition
            if (null != playerBase)
            {
                Manage.Utility.SetPlayerBaseCondition(ref playerBase, elem.conditionTID);
                playerBase.MyClubInfoInit();

                // ▣ MyClub => 선수육성 훈련단계, 능력치범위, 추가능력치 초기값 셋팅
                for (int i = 0; i < elem.attributeTIDs.Length; ++i)
                {
                    // Attribute slot i takes the i-th TID from the lineup entry, so the length of
                    // the entry's array sets how many slots are built.
                    playerBase.myClubInfo.attribute.Build(i, elem.attributeTIDs[i]);
                }

                // Training data is keyed by season level and by whether the card is a pitcher;
                // when none exists, no training count or training stats are set.
                var trainingData = SeasonPlayerTrainingTBL.GetTraining(seasonLevel, playerBase.isPitcher);
                if (null != trainingData)
                {
                    playerBase.myClubInfo.training.SetCount(trainingData.trainingCount);
                    // The index is cast to PlayerDetailStat, so the first 21 stat values are
                    // written in enum order and addStats must hold at least 21 entries.
                    for (int i = 0; i < 21; ++i)
                    {
                        playerBase.myClubTrainingStatus.Set((PlayerDetailStat)i, trainingData.addStats[i]);
                    }
                }
            }
            // The entry is added only when the card was built.
            if (null != playerBase)
                listLineupData.Add(playerBase);
        }

        // No pitch count is passed, so the starter's CalcStamina call sets useStamina to 0 and
        // adds no fatigue.
        var myTeam = BuildTeam(teamTID, starter, listLineupData);
        if (null == myTeam)
        {
            Debug.LogErrorFormat("[TEAM] MyClub Season MatchTeam build error! : {0}, {1}, {2}",
                                 dataMgr.gameMode, fieldType, teamTID);
            return false;
        }
        myTeam.myTeam = bPlay;
        // With bPlay the team is tied to the user's account and emblem; an AI team uses its
        // teamTID as user code and the emblem from UserEmblemListTBL.GetAITID.
        myTeam.userCode = bPlay ? Singleton<UserInfo>.Inst.accountID : teamTID;
        myTeam.fieldType = fieldType;
        myTeam.userEmblemTID = bPlay ? Singleton<UserInfo>.Inst.emblemTID : UserEmblemListTBL.GetAITID();

        dataMgr.teamMgr.AddTeam(myTeam);

        Debug.LogFormat("[TEAM] MyClub Season MatchTeam build success! : {0}, {1}, {2}",
                        dataMgr.gameMode, myTeam.fieldType, myTeam.teamTID);
        return true;
    }

    /// <summary>
    /// Builds an all-star team from the given entries, taking positive cardUIDs from the user's
    /// roster and building the rest from their cardTID, then registers it with starter order 0.
    /// </summary>
    public static bool BuildMyClubSeasonAllStarTeam(Match.DataManager dataMgr, FieldType fieldType, Roster userRoster,
                                         LeagueSeason.AllStarTeam team, int level, bool bPlay = false)
    {
        if (dataMgr == null)
        {
            Debug.LogError("[TEAM] AllStar Team build error!");
            return false;
        }

        List<PlayerBase> lst = new List<PlayerBase>();
        foreach (var asPlayer in team.players)
        {
            PlayerBase pb = null;
            // A positive cardUID refers to a card the user owns; if the roster has no such card,
            // pb stays null and the error branch below runs.
            if (0 < asPlayer.cardUID)
            {
                PlayerBase userCard = userRoster.FindCard(asPlayer.cardUID);
                if (userCard != null)
                {
                    // The roster card is cloned so that lineup and condition changes for this
                    // match never touch the user's own card; a clone shares its card's condition,
                    // so it is given one of its own.
                    pb = userCard.Clone();
                    pb.condition = new Condition();
                }
            }
            else
            {
                // Entries that reach this branch have a cardUID of zero or less and are built from
                // cardTID.
                pb = PlayerFactory.BuildNewCard(asPlayer.cardUID, asPlayer.cardTID);
            }

            // 포지션에 따른 설정
            if (null != pb)
            {
                // Every all-star plays in Normal condition, whatever the source card's condition
                // was.
                pb.SetCondition(ConditionState.Normal);
                // A pitcher takes the entry's lineup as pitcherIndex and is kept out of the
                // batting order with Max and -1; a fielder gets the reverse. BuildTeam keeps these
                // indices but sets the position fields from each card's own position.
                if (Manage.Utility.IsPitcherPosition(asPlayer.position))
                {
                    pb.pitcherPosition = asPlayer.position;
                    pb.batterPosition = PlayerPosition.Max;
                    pb.pitcherIndex = asPlayer.lineup;
                    pb.batterIndex = -1;
                }
                else
                {
                    pb.pitcherPosition = PlayerPosition.Max;
                    pb.batterPosition = asPlayer.position;
                    pb.pitcherIndex = -1;
                    pb.batterIndex = asPlayer.lineup;
                }

                lst.Add(pb);
            }
            else
            {
                // A card that cannot be built is logged, Debug.Break pauses the editor, and the
                // entry is dropped while the build goes on.
                Debug.LogError("!!!--ERROR--!!!");
                Debug.Break();
            }
        }

        // AllStarTeam.teamID serves both as the team table key and as the AI user code.
        var myTeam = BuildTeam(team.teamID, 0, lst);
        if (null == myTeam)
        {
            Debug.LogErrorFormat("[TEAM] AllStar Team build error! : {0}, {1}, {2}",
                                 dataMgr.gameMode, fieldType, team.teamID);
            return false;
        }
        myTeam.myTeam = bPlay;
        myTeam.userCode = bPlay ? Singleton<UserInfo>.Inst.accountID : team.teamID;
        myTeam.fieldType = fieldType;

        dataMgr.teamMgr.AddTeam(myTeam);

        Debug.LogFormat("[TEAM] AllStar Team build success! : {0}, {1}, {2}",
                        dataMgr.gameMode, myTeam.fieldType, myTeam.teamTID);
        return true;
    }

    /// <summary>
    /// Builds a home-run-derby side from the user's lineup on the teamTID's team data, then swaps
    /// in the derby pitcher and the derby hitter. Each swap clones the incoming card and copies the
    /// replaced player's batting and pitching slots onto it through CloneLineupInfo.
    /// </summary>
    public static bool BuildMyClubSeasonHRDerby(Match.DataManager dataMgr, FieldType fieldType, int teamTID, Roster userRoster,
                                               PlayerBase player, bool bPlay, int pitcherID, int uniformSpecID)
    {
        if (null == dataMgr)
        {
            Debug.LogError("[TEAM] HRDerby build error!");
            return false;
        }

        if (null == player)
        {
            Debug.LogErrorFormat("[TEAM] HRDerby build error! : {0}", dataMgr.gameMode);
            return false;
        }

        // 선발투수를 미리 선발로 셋팅하고 제자리로 돌림..
        var aiTeam = BuildTeam(teamTID, 0, userRoster.GetPlayers(RosterType.Lineup));
        // The lineup is built with starter order 0, which is the pitcherIndex the first loop below
        // looks for.
        if (null == aiTeam)
        {
            Debug.LogErrorFormat("[TEAM] AITeam build error! : {0}, {1}, {2}, {3}",
                                 dataMgr.gameMode, fieldType, teamTID, player.cardTID);
            return false;
        }
        aiTeam.myTeam = bPlay;
        // The user code is fixed by field side: the away side gets 101 and any other side gets 102.
        aiTeam.userCode = fieldType == FieldType.Away ? 101 : 102;
        aiTeam.fieldType = fieldType;

        // 팀에 필요한 선발 투수
        var spPlayerData = PlayerFactory.BuildNewCard(int.MaxValue, pitcherID);
        // The first player with pitcherIndex 0 is replaced by a clone of the pitcherID card that
        // carries the same lineup slots; the break leaves any later match alone.
        for (int i = 0; i < aiTeam.players.Length; ++i)
        {
            if (null != aiTeam.players[i])
            {
                if (0 == aiTeam.players[i].pitcherIndex)
                {
                    aiTeam.players[i] = CloneLineupInfo(spPlayerData, aiTeam.players[i]);
                    break;
                }
            }
        }

        // The derby hitter replaces the first lineup player with the same playerTID and keeps that
        // player's slots.
        var isChanged = false;
        for (int i = 0; i < aiTeam.players.Length; ++i)
        {
            if (null != aiTeam.players[i])
            {
                if (aiTeam.players[i].playerTID == player.playerTID)
                {
                    aiTeam.players[i] = CloneLineupInfo(player, aiTeam.players[i]);
                    isChanged = true;
                    break;
                }
            }
        }
        // When the hitter is not in the lineup, every player with batterIndex 0 is replaced
        // instead; this loop has no break, so each such player gets its own clone.
        if (false == isChanged)
        {
            for (int i = 0; i < aiTeam.players.Length; ++i)
            {
                if (null != aiTeam.players[i])
                {
                    if (0 == aiTeam.players[i].batterIndex)
                    {
                        aiTeam.players[i] = CloneLineupInfo(player, aiTeam.players[i]);
                    }
                }
            }
        }

        dataMgr.teamMgr.AddTeam(aiTeam);

        Debug.LogFormat("[TEAM] MyTeam build success! : {0}, {1}, {2}, {3}",
                        dataMgr.gameMode, aiTeam.fieldType, aiTeam.teamTID, player.cardTID);
        return true;
    }

    /// <summary>
    /// Unpacks a HRDerbyPlayerEx: its player's teamID and card go to BuildMyClubSeasonHRDerby, and
    /// isUserCtrl becomes bPlay.
    /// </summary>
    public static bool BuildMyClubSeasonHRDerbyEx(Match.DataManager dataMgr, FieldType fieldType, Match.HRDerbyPlayerEx hrPlayer,
                                                Roster userRoster, int pitcherID, int uniformSpecID)
    {
        return BuildMyClubSeasonHRDerby(dataMgr, fieldType, hrPlayer.player.teamID, userRoster, hrPlayer.player.player,
                                       hrPlayer.isUserCtrl, pitcherID, uniformSpecID);
    }
    #endregion

    #region Utility
    /// <summary>
    /// Maps a pitching-order index to a role: 0 to 4 give SP, 5 to 9 give RP, and 10 or more give
    /// CP; a negative index also gives SP. For example, index 7 returns RP.
    /// </summary>
    private static PlayerPosition GetPitcherPositionByLineup(int index)
    {
        if (index < 5)
        {
            return PlayerPosition.SP;
        }
        else if (5 <= index && index < 10)
        {
            return PlayerPosition.RP;
        }
        return PlayerPosition.CP;
    }

    /// <summary>
    /// Charges a pitcher for pitchCount pitches: each pitch costs the table rate for his main
    /// position or the other-position rate, and stamina spent beyond P_PitchLimit adds fatigue. For
    /// example, 30 pitches at a rate of 2 give useStamina 60; with a limit of 50, the 10 over is
    /// multiplied by the fatigue rate and added, and the total is capped at PitchingFatigueLimit.
    /// </summary>
    private static void CalcStamina(PlayerBase playerBase, int pitchCount)
    {
        if (null == playerBase)
            return;

        var nDefaultStamina = playerBase.GetStat(PlayerDetailStat.P_PitchLimit);
        var nUsedStamina = 0;

        if (playerBase.mainPosition == playerBase.position)
        {
            nUsedStamina = pitchCount * (int)DefaultPitcherTBL.GetData(DefaultPitcherData.PitchingDecreaseStamina);
        }
        else
        {
            nUsedStamina = pitchCount * (int)DefaultPitcherTBL.GetData(DefaultPitcherData.PitchingDecreaseStaminaOther);
        }
        // useStamina is overwritten rather than added to, so it reflects only the latest
        // pitchCount, whereas fatigue accumulates across calls.
        playerBase.useStamina = nUsedStamina;

        // 소모한 스테미너에서 투수 최대 스태미너를 빼면 스태미너 초과
        var nOverStamina = nUsedStamina - nDefaultStamina;
        // Usage at or below the limit adds no fatigue.
        if (0 < nOverStamina)
        {
            // 포지션에 따라 피로 증가량이 다르다.
            if (playerBase.mainPosition == playerBase.position)
                playerBase.fatigue = playerBase.fatigue + (nOverStamina * (int)DefaultPitcherTBL.GetData(DefaultPitcherData.PitchingFatigueOwn));
            else
                playerBase.fatigue = playerBase.fatigue + (nOverStamina * (int)DefaultPitcherTBL.GetData(DefaultPitcherData.PitchingFatigueOther));
            playerBase.fatigue = Mathf.Min(playerBase.fatigue, (int)DefaultPitcherTBL.GetData(DefaultPitcherData.PitchingFatigueLimit));
        }
    }

    /// <summary>
    /// Fills the table-driven fields shared by every build path: the name from the group's string
    /// number, the group, the clamped starter, an empty 25-slot player array and the uniforms.
    /// </summary>
    private static void SetTeamInfo(ref Match.TeamInfo teamInfo, int teamTID, int starter, TeamGroupData teamGroupData, TeamListData teamListData, int uniformTID=0)
    {
        teamInfo.teamName = Manage.Utility.GetString(teamGroupData.teamNameFullNo);
        teamInfo.teamTID = teamTID;

        teamInfo.teamGroupTID = teamListData.teamGroupTID;
        // The starter order is clamped to 0 through 11, so 15 becomes 11 and -1 becomes 0.
        teamInfo.starter = Mathf.Clamp(starter, 0, 11);

        // 배터 전부 셋팅..
        teamInfo.players = new PlayerBase[25];

        // TeamUniform
        teamInfo.teamUniformTID = (uniformTID != 0) ? uniformTID : teamListData.teamUniform;
        // A uniformTID of 0 falls back to the team's default uniform; the away and home uniform
        // TIDs are set only when UniformListTBL has that uniform, and otherwise keep the TeamInfo
        // defaults.
        var teamUniformData = UniformListTBL.GetData(teamInfo.teamUniformTID);
        if (null != teamUniformData)
        {
            teamInfo.awayUniformTID = teamUniformData.awayTID;
            teamInfo.homeUniformTID = teamUniformData.homeTID;
        }
    }

    /// <summary>
    /// Returns null when the team list entry, its group entry or the lineup list is missing.
    /// Otherwise a first pass adds pitchers and a second adds batters, so all accepted pitchers
    /// come before any batter, each group in list order.
    /// </summary>
    private static Match.TeamInfo BuildTeam(int teamTID, int starter, List<PlayerBase> listLineupData, int uniformTID=0, int pitchCount=0)
    {
        var teamListData = TeamListTBL.GetData(teamTID);
        if (null == teamListData)
            return null;

        var teamGroupData = TeamGroupTBL.GetData(teamListData.teamGroupTID);
        if (null == teamGroupData)
            return null;

        if (null == listLineupData)
            return null;

        // TeamInfo
        Match.TeamInfo teamInfo = new Match.TeamInfo();
        SetTeamInfo(ref teamInfo, teamTID, starter, teamGroupData, teamListData, uniformTID);

        // addCount is the next free slot across both passes; slots after the last accepted card
        // stay null.
        int addCount = 0;

        // 투수..
        for (int i = 0; i < listLineupData.Count; i++)
        {
            int cardTID = listLineupData[i].cardTID;
            int lineupPos = (int)listLineupData[i].position;

            // Position IDs that the table marks as batters are left for the second pass.
            if (PlayerDefinePositionIdTBL.IsBatter(lineupPos))
                continue;

            // A cardTID of zero or less, or one missing from PlayerTBL, is skipped. The entry's
            // card is cloned, so its training, attributes and club data play, with slot, position
            // and condition set from the entry.
            var playerData = (cardTID > 0) ? PlayerTBL.GetData(cardTID) : null;
            if (null != playerData)
            {
                PlayerBase playerBase = listLineupData[i].Clone();
                if (null != playerBase)
                {
                    playerBase.pitcherIndex = listLineupData[i].pitcherIndex;
                    playerBase.pitcherPosition = (PlayerPosition)lineupPos;
                    playerBase.SetCondition(listLineupData[i].conditionState);

                    // Only the pitcher whose pitcherIndex equals starter is charged with
                    // pitchCount through CalcStamina; with the default pitchCount of 0, that sets
                    // useStamina to 0.
                    if (playerBase.pitcherIndex == starter)
                        CalcStamina(playerBase, pitchCount);
                    teamInfo.players[addCount++] = playerBase;
                }
            }
        }

        // 타자..
        for (int i = 0; i < listLineupData.Count; i++)
        {
            int cardTID = listLineupData[i].cardTID;
            int lineupPos = (int)listLineupData[i].position;

            if (PlayerDefinePositionIdTBL.IsBatter(lineupPos) == false)
                continue;

            // 카드TID로 선수의 정보를 꺼내와서 PlayerData를 작성..
            var playerData = (cardTID > 0) ? PlayerTBL.GetData(cardTID) : null;
            // A batter entry whose card is missing from PlayerTBL is dropped, except at position
            // 0, which is handled below.
            if (null != playerData)
            {
                PlayerBase playerFactory = listLineupData[i].Clone();
                if (null != playerFactory)
                {
                    playerFactory.batterIndex = listLineupData[i].batterIndex;
                    playerFactory.batterPosition = (PlayerPosition)lineupPos;
                    playerFactory.SetCondition(listLineupData[i].conditionState);
                    teamInfo.players[addCount++] = playerFactory;
                }
            }
            else
            {
                // A position-0 batter entry without a card hands its batting slot to the starting
                // pitcher. The first pitcher whose pitcherIndex equals teamInfo.starter takes that
                // batterIndex, position 0 and condition, and appears once in the array as both
                // pitcher and batter.
                if (lineupPos == 0)
                {
                    foreach (var elem in teamInfo.players)
                    {
                        if (null != elem && elem.pitcherIndex == teamInfo.starter)
                        {                            
                            elem.batterIndex = listLineupData[i].batterIndex;
                            elem.batterPosition = (PlayerPosition)lineupPos;
                            elem.SetCondition(listLineupData[i].conditionState);
                            break;
                        }
                    }
                }
            }
        }
        return teamInfo;
    }

    /// <summary>
    /// Builds a challenge team from the club roster rather than from lineup tables; each lineup
    /// entry only supplies a cardUID to _BuildMyClubMatchTeam. teamName is assigned as given, even
    /// when null, and uniqueCode and emblemTID are stored as they are.
    /// </summary>
    public static bool BuildChallengeMyClubMatchTeam(Match.DataManager dataMgr, List<PlayerBase> lineups, int uniqueCode, FieldType fieldType, int teamTID,
                                                 int emblemTID, string teamName, int starter = 0, bool bPlay = false)
    {
        if (null == dataMgr)
        {
            Debug.LogError("[TEAM] ChallengeTeam build error!");
            return false;
        }

        var challengeTeam = _BuildMyClubMatchTeam(teamTID, starter, lineups);
        if (null == challengeTeam)
        {
            Debug.LogErrorFormat("[TEAM] ChallengeTeam build error! : {0}, {1}, {2}",
                                 dataMgr.gameMode, fieldType, teamTID);
            return false;
        }
        challengeTeam.myTeam = bPlay;
        challengeTeam.userCode = uniqueCode;
        challengeTeam.fieldType = fieldType;
        challengeTeam.teamName = teamName;

        challengeTeam.userEmblemTID = emblemTID;

        dataMgr.teamMgr.AddTeam(challengeTeam);

        Debug.LogFormat("[TEAM] ChallengeTeam build success! : {0}, {1}, {2}",
                        dataMgr.gameMode, challengeTeam.fieldType, challengeTeam.teamTID);
        return true;
    }

    /// <summary>
    /// Works like the club version but builds through BuildTeam, so the passed cards are cloned and
    /// sorted into pitchers then batters. A null teamName keeps the name from the team tables.
    /// </summary>
    public static bool BuildChallengeMatchTeam(Match.DataManager dataMgr, List<PlayerBase> lineups, int uniqueCode, FieldType fieldType, int teamTID,
                                               int emblemTID, string teamName, int starter=0, bool bPlay = false)
    {
        if (null == dataMgr)
        {
            Debug.LogError("[TEAM] ChallengeTeam build error!");
            return false;
        }

        var challengeTeam = BuildTeam(teamTID, starter, lineups);
        if (null == challengeTeam)
        {
            Debug.LogErrorFormat("[TEAM] ChallengeTeam build error! : {0}, {1}, {2}",
                                 dataMgr.gameMode, fieldType, teamTID);
            return false;
        }
        challengeTeam.myTeam = bPlay;
        challengeTeam.userCode = uniqueCode;
        challengeTeam.fieldType = fieldType;
        challengeTeam.userEmblemTID = emblemTID;
        if(null != teamName)
            challengeTeam.teamName = teamName;

        dataMgr.teamMgr.AddTeam(challengeTeam);

        Debug.LogFormat("[TEAM] QuickMatchTeam build success! : {0}, {1}, {2}",
                        dataMgr.gameMode, challengeTeam.fieldType, challengeTeam.teamTID);
        return true;
    }

    /// <summary>
    /// Returns a clone of orgPlayer that takes over srcPlayer's batting and pitching order and
    /// positions, so a new card can occupy an existing lineup slot; the method writes only to the
    /// clone.
    /// </summary>
    private static PlayerBase CloneLineupInfo(PlayerBase orgPlayer, PlayerBase srcPlayer)
    {
        var result = orgPlayer.Clone();

        result.batterIndex = srcPlayer.batterIndex;
        result.batterPosition = srcPlayer.batterPosition;
        result.pitcherIndex = srcPlayer.pitcherIndex;
        result.pitcherPosition = srcPlayer.pitcherPosition;

        return result;
    }
    #endregion

    #region League_Separated
    /// <summary>
    /// Builds a league team from LeagueLineupTBL: each entry becomes a fresh card with the
    /// condition that LeaguePlayerinfoTBL gives for its cardTID. Unlike the season build, no club
    /// info, attributes or training are set, and cards that fail to build are skipped.
    /// </summary>
    public static bool BuildLeagueTeam(Match.DataManager dataMgr, FieldType fieldType, int teamTID, int starter = 0, bool bPlay = false)
    {
        if (null == dataMgr)
        {
            Debug.LogError("[TEAM] LeagueMatchTeam build error!");
            return false;
        }

        var lineups = LeagueLineupTBL.GetData(teamTID);
        if (null == lineups)
            return false;

        List<PlayerBase> listLineupData = new List<PlayerBase>();
        foreach (var elem in lineups)
        {
            PlayerBase playerBase = PlayerFactory.BuildNewCard(elem.cardTID, elem.position, elem.lineupIndex);

            // Condition
            if (null != playerBase)
            {
                Manage.Utility.SetPlayerBaseCondition(ref playerBase, LeaguePlayerinfoTBL.GetConditionTID(playerBase.cardTID));
                listLineupData.Add(playerBase);
            }
        }

        var myTeam = BuildTeam(teamTID, starter, listLineupData);
        if (null == myTeam)
        {
            Debug.LogErrorFormat("[TEAM] LeagueMatchTeam build error! : {0}, {1}, {2}",
                                 dataMgr.gameMode, fieldType, teamTID);
            return false;
        }
        myTeam.myTeam = bPlay;
        // The user's account ID is used when the team is played; otherwise the teamTID is the user
        // code.
        myTeam.userCode = (!bPlay) ? teamTID : Singleton<UserInfo>.Inst.accountID;
        myTeam.fieldType = fieldType;

        dataMgr.teamMgr.AddTeam(myTeam);

        Debug.LogFormat("[TEAM] LeagueMatchTeam build success! : {0}, {1}, {2}",
                        dataMgr.gameMode, myTeam.fieldType, myTeam.teamTID);
        return true;
    }

    /// <summary>
    /// Follows the same steps as BuildMyClubSeasonAllStarTeam: roster clones with a new Condition
    /// for positive cardUIDs, fresh cards otherwise, Normal condition, and lineup slots split by
    /// pitcher or batter position.
    /// </summary>
    public static bool BuildLeagueAllStarTeam(Match.DataManager dataMgr, FieldType fieldType, Roster userRoster,
                                              LeagueSeason.AllStarTeam team, int level, bool bPlay=false)
    {
        if (dataMgr == null)
        {
            Debug.LogError("[TEAM] AllStar Team build error!");
            return false;
        }

        List<PlayerBase> lst = new List<PlayerBase>();
        foreach (var asPlayer in team.players)
        {
            PlayerBase pb = null;
            if (0 < asPlayer.cardUID)
            {
                PlayerBase userCard = userRoster.FindCard(asPlayer.cardUID);
                if (userCard != null)
                {
                    pb = userCard.Clone();
                    pb.condition = new Condition();
                }
            }
            else
            {
                pb = PlayerFactory.BuildNewCard(asPlayer.cardUID, asPlayer.cardTID);
            }

            // 포지션에 따른 설정
            if (null != pb)
            {
                pb.SetCondition(ConditionState.Normal);

                if (Manage.Utility.IsPitcherPosition(asPlayer.position))
                {
                    pb.pitcherPosition = asPlayer.position;
                    pb.batterPosition = PlayerPosition.Max;
                    pb.pitcherIndex = asPlayer.lineup;
                    pb.batterIndex = -1;
                }
                else
                {
                    pb.pitcherPosition = PlayerPosition.Max;
                    pb.batterPosition = asPlayer.position;
                    pb.pitcherIndex = -1;
                    pb.batterIndex = asPlayer.lineup;
                }

                lst.Add(pb);
            }
            else
            {
                // The missing card is logged, the editor is paused, and the entry is dropped.
                Debug.LogError("!!!--ERROR--!!!");
                Debug.Break();
            }
        }

        var myTeam = BuildTeam(team.teamID, 0, lst);
        if (null == myTeam)
        {
            Debug.LogErrorFormat("[TEAM] AllStar Team build error! : {0}, {1}, {2}",
                                 dataMgr.gameMode, fieldType, team.teamID);
            return false;
        }
        myTeam.myTeam = bPlay;
        myTeam.userCode = bPlay ? Singleton<UserInfo>.Inst.accountID : team.teamID;
        myTeam.fieldType = fieldType;

        dataMgr.teamMgr.AddTeam(myTeam);

        Debug.LogFormat("[TEAM] AllStar Team build success! : {0}, {1}, {2}",
                        dataMgr.gameMode, myTeam.fieldType, myTeam.teamTID);
        return true;
    }

    /// <summary>
    /// Follows the same steps as BuildMyClubSeasonHRDerby: a team from the user's lineup, the
    /// pitcherID card in starter slot 0, and the derby hitter swapped in by playerTID or, failing
    /// that, into every batterIndex-0 slot.
    /// </summary>
    public static bool BuildLeagueHRDerby(Match.DataManager dataMgr, FieldType fieldType, int teamTID, Roster userRoster,
                                          PlayerBase player, bool bPlay, int pitcherID, int uniformSpecID)
    {
        if (null == dataMgr)
        {
            Debug.LogError("[TEAM] HRDerby build error!");
            return false;
        }

        if (null == player)
        {
            Debug.LogErrorFormat("[TEAM] HRDerby build error! : {0}", dataMgr.gameMode);
            return false;
        }

        // 선발투수를 미리 선발로 셋팅하고 제자리로 돌림..
        var aiTeam = BuildTeam(teamTID, 0, userRoster.GetPlayers(RosterType.Lineup));
        if (null == aiTeam)
        {
            Debug.LogErrorFormat("[TEAM] AITeam build error! : {0}, {1}, {2}, {3}",
                                 dataMgr.gameMode, fieldType, teamTID, player.cardTID);
            return false;
        }
        aiTeam.myTeam = bPlay;
        // The away side gets user code 101 and any other side gets 102.
        aiTeam.userCode = fieldType == FieldType.Away ? 101 : 102;
        aiTeam.fieldType = fieldType;

        // 팀에 필요한 선발 투수
        var spPlayerData = PlayerFactory.BuildNewCard(int.MaxValue, pitcherID);
        // As in the season derby, the break limits the pitcher swap to the first player with
        // pitcherIndex 0.
        for (int i = 0; i < aiTeam.players.Length; ++i)
        {
            if (null != aiTeam.players[i])
            {
                if (0 == aiTeam.players[i].pitcherIndex)
                {
                    aiTeam.players[i] = CloneLineupInfo(spPlayerData, aiTeam.players[i]);
                    break;
                }
            }
        }

        var isChanged = false;
        for (int i = 0; i < aiTeam.players.Length; ++i)
        {
            if (null != aiTeam.players[i])
            {
                if (aiTeam.players[i].playerTID == player.playerTID)
                {
                    aiTeam.players[i] = CloneLineupInfo(player, aiTeam.players[i]);
                    isChanged = true;
                    break;
                }
            }
        }
        // Without a playerTID match, the hitter fills each batterIndex-0 slot.
        if (false == isChanged)
        {
            for (int i = 0; i < aiTeam.players.Length; ++i)
            {
                if (null != aiTeam.players[i])
                {
                    if (0 == aiTeam.players[i].batterIndex)
                    {
                        aiTeam.players[i] = CloneLineupInfo(player, aiTeam.players[i]);
                    }
                }
            }
        }

        dataMgr.teamMgr.AddTeam(aiTeam);

        Debug.LogFormat("[TEAM] MyTeam build success! : {0}, {1}, {2}, {3}",
                        dataMgr.gameMode, aiTeam.fieldType, aiTeam.teamTID, player.cardTID);
        return true;
    }

    /// <summary>
    /// Forwards a HRDerbyPlayerEx to BuildLeagueHRDerby, with isUserCtrl as bPlay.
    /// </summary>
    public static bool BuildLeagueHRDerbyEx(Match.DataManager dataMgr, FieldType fieldType, Match.HRDerbyPlayerEx hrPlayer,
                                            Roster userRoster, int pitcherID, int uniformSpecID)
    {
        return BuildLeagueHRDerby(dataMgr, fieldType, hrPlayer.player.teamID, userRoster, hrPlayer.player.player,
                                  hrPlayer.isUserCtrl, pitcherID, uniformSpecID);
    }
    #endregion

    #region MyClub_Separated
    /// <summary>
    /// Checks the same tables as BuildTeam, then fills the array in lineup order with clones of the
    /// cards that MyClubManager's roster holds under each entry's cardUID. Unlike BuildTeam, there
    /// is no pitcher and batter split, no PlayerTBL check and no condition or stamina step. No
    /// lineup fields are set here, and starter only reaches SetTeamInfo.
    /// </summary>
    private static Match.TeamInfo _BuildMyClubMatchTeam(int teamTID, int starter, List<PlayerBase> listLineupData)
    {
        var teamListData = TeamListTBL.GetData(teamTID);
        if (null == teamListData)
            return null;

        var teamGroupData = TeamGroupTBL.GetData(teamListData.teamGroupTID);
        if (null == teamGroupData)
            return null;

        if (null == listLineupData)
            return null;

        // TeamInfo
        Match.TeamInfo teamInfo = new Match.TeamInfo();
        SetTeamInfo(ref teamInfo, teamTID, starter, teamGroupData, teamListData);

        // 마이구단 리스트
        int addCount = 0;
        for (int i = 0; i < listLineupData.Count; i++)
        {
            // Only cardUID is read from each entry; its other fields are ignored.
            var cardUID = listLineupData[i].cardUID;

            PlayerBase myCard = Singleton<MyClubManager>.Inst.roster.FindCard(cardUID);
            teamInfo.players[addCount++] = myCard.Clone();
        }
        return teamInfo;
    }


    /// <summary>
    /// Builds a club team from roster cards through _BuildMyClubMatchTeam and registers it with the
    /// given unique code, side and name; no emblem is set here.
    /// </summary>
    public static bool BuildMyClubMatchTeam(Match.DataManager dataMgr, List<PlayerBase> lineups, int uniqueCode, FieldType fieldType, int teamTID,
                                            string teamName, int starter = 0, bool bPlay = false)
    {
        if (null == dataMgr)
        {
            Debug.LogError("[TEAM] MyClubTeam build error!");
            return false;
        }

        var myTeam = _BuildMyClubMatchTeam(teamTID, starter, lineups);
        if (null == myTeam)
        {
            Debug.LogErrorFormat("[TEAM] MyClubTeam build error! : {0}, {1}, {2}",
                                 dataMgr.gameMode, fieldType, teamTID);
            return false;
        }
        myTeam.myTeam = bPlay;
        myTeam.userCode = uniqueCode;
        myTeam.fieldType = fieldType;
        myTeam.teamName = teamName;

        dataMgr.teamMgr.AddTeam(myTeam);

        Debug.LogFormat("[TEAM] MyClubTeam build success! : {0}, {1}, {2}",
                        dataMgr.gameMode, myTeam.fieldType, myTeam.teamTID);
        return true;
    }

    /// <summary>
    /// Builds a placement match team from ready-made cards through BuildTeam. The uniform and pitch
    /// count are passed along, so a nonzero uniformTID overrides the team default and the starter
    /// is charged through CalcStamina. accountName replaces the table name only when it is given.
    /// </summary>
    public static bool BuildPlacementMatchTeam(Match.DataManager dataMgr, List<PlayerBase> lineups, int uniqueCode, FieldType fieldType, 
                                             int teamTID, int emblemTID, int uniformTID, int starter = 0,
                                             int pitchCount =0, string accountName = null, bool bPlay = false)
    {
        if (null == dataMgr)
        {
            Debug.LogError("[TEAM] MyClub::PlacementMatch TGeam build error!");
            return false;
        }

        var myTeam = BuildTeam(teamTID, starter, lineups, uniformTID, pitchCount);
        if (null == myTeam)
        {
            Debug.LogErrorFormat("[TEAM] MyClub::PlacementMatch Team build error! : {0}, {1}, {2}", 
                                 dataMgr.gameMode, fieldType, teamTID);
            return false;
        }
        myTeam.myTeam = bPlay;
        myTeam.userCode = uniqueCode;
        myTeam.fieldType = fieldType;
        myTeam.userEmblemTID = emblemTID;
        if (null != accountName)
            myTeam.teamName = accountName;

        dataMgr.teamMgr.AddTeam(myTeam);

        Debug.LogFormat("[TEAM] MyClub::PlacementMatch Team build success! : {0}, {1}, {2}", 
                         dataMgr.gameMode, myTeam.fieldType, myTeam.teamTID);
        return true;
    }

    /// <summary>
    /// Unpacks PlacementMatchInfo.TeamInfo: the main-roster players, accountID as unique code, the
    /// start pitcher order as starter, and the info's own bPlay flag.
    /// </summary>
    public static bool BuildPlacementMatchTeam(Match.DataManager dataMgr, PlacementMatchInfo.TeamInfo teamInfo, bool bPlay = false)
    {
        return BuildPlacementMatchTeam(dataMgr, teamInfo.roster.GetMainRosterPlayers(), teamInfo.accountID,
                                       teamInfo.field, teamInfo.teamTID, teamInfo.emblemTID, teamInfo.uniformTID,
                                       teamInfo.startPitcherOrder, teamInfo.pitchCount, teamInfo.name, teamInfo.bPlay);
    }

    /// <summary>
    /// Builds an AI quick-match team from QuickMatchTeamLineupTBL, gives each card its condition
    /// from QuickMatchPlayerinfoTBL, then hands the cards to the list overload.
    /// </summary>
    public static bool BuildQuickMatchTeam(Match.DataManager dataMgr, int uniqueCode, FieldType fieldType, int teamTID,
                                           int emblemTID, string accountName=null, int starter = 0,
                                           int pitchCount = 0, bool bPlay = false)
    {
        var lineups = QuickMatchTeamLineupTBL.GetData(teamTID);
        if (null == lineups)
            return false;

        List<PlayerBase> listLineupData = new List<PlayerBase>();
        foreach (var elem in lineups)
        {
            PlayerBase playerBase = PlayerFactory.BuildNewCard(elem.cardTID, elem.position, elem.lineupIndex);

            // Condition
            if (null != playerBase)
            {
                Manage.Utility.SetPlayerBaseCondition(ref playerBase, QuickMatchPlayerinfoTBL.GetConditionTID(playerBase.cardTID));
                listLineupData.Add(playerBase);
            }
        }

        // teamTID doubles as the unique code, and a uniformTID of 0 keeps the team's default
        // uniform.
        return BuildQuickMatchTeam(dataMgr, listLineupData, teamTID, fieldType, teamTID, emblemTID, 0, 
                                   starter, pitchCount, accountName, bPlay);
    }

    /// <summary>
    /// Registers a quick-match team that BuildTeam builds from the given cards; uniform, pitch
    /// count and name work as in BuildPlacementMatchTeam.
    /// </summary>
    public static bool BuildQuickMatchTeam(Match.DataManager dataMgr, List<PlayerBase> lineups, int uniqueCode, FieldType fieldType,
                                           int teamTID, int emblemTID, int uniformTID, int starter = 0, int pitchCount = 0, 
                                           string accountName = null, bool bPlay = false)
    {
        if (null == dataMgr)
        {
            Debug.LogError("[TEAM] QuickMatchTeam build error!");
            return false;
        }

        var myTeam = BuildTeam(teamTID, starter, lineups, uniformTID, pitchCount);
        if (null == myTeam)
        {
            Debug.LogErrorFormat("[TEAM] QuickMatchTeam build error! : {0}, {1}, {2}",
                                 dataMgr.gameMode, fieldType, teamTID);
            return false;
        }
        myTeam.myTeam = bPlay;
        myTeam.userCode = uniqueCode;
        myTeam.fieldType = fieldType;
        myTeam.userEmblemTID = emblemTID;
        if (null != accountName)
            myTeam.teamName = accountName;

        dataMgr.teamMgr.AddTeam(myTeam);

        Debug.LogFormat("[TEAM] QuickMatchTeam build success! : {0}, {1}, {2}",
                        dataMgr.gameMode, myTeam.fieldType, myTeam.teamTID);
        return true;
    }
    #endregion
}
