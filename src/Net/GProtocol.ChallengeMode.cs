/*
 * Encodes requests to the game server and decodes its replies for mastery, challenge mode and
 * championship features. Decoded values are copied into shared state such as
 * ChallengeManager.Inst, the user's money and champMgr. Most request senders take a per-protocol
 * lock through Packet.Lock, show WaitingUI, serialize their arguments through netMgr.PacketEx and
 * send. The matching reply handlers release the same lock, hide WaitingUI, build a Result from the
 * reader and read the payload only when it is OK. Every read must follow the server's field order
 * exactly, so fields that are not kept are still read to keep the stream aligned.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

namespace Net {
  public static partial class GProtocol {
    #region callbacks

    #region PROTOCOL
    /// <summary>
    /// Parses the mastery info reply into a new InfoCacheData, leaving infoCacheData null when the
    /// Result is not OK. The payload has two parts. First comes a byte count of int32 pairs, and
    /// the second value of each pair fills arr_masteryPoint at the same index. Then comes a byte
    /// count of custom-key entries, each made of three int32 values.
    /// </summary>
    public static Result OnSend_A_ACCOUNT_PLAYBOARD_MASTERY(PacketRead reader, out Mastery.InfoCacheData infoCacheData) {
      Packet.Unlock(PROTOCOL_TYPE.R_ACCOUNT_PLAYBOARD_MASTERY);
      WaitingUI.Active(false);
      infoCacheData = null;
      Result rs = new Result(reader);
      if (rs.isOK) {
        User.MasteryManager masteryMgr = Singleton<UserInfo>.Inst.masteryMgr;
        infoCacheData = new Mastery.InfoCacheData();

        byte cnt = reader.ReadByte();
        infoCacheData.arr_masteryPoint = new int[cnt];
        for(int i = 0; i < cnt; i++) {
          // The level value is not stored, but it must be read so that the next ReadInt32 lands on
          // the point value. The array is indexed by position only.
          int level = reader.ReadInt32();
          infoCacheData.arr_masteryPoint[i] = reader.ReadInt32();
        }
        infoCacheData.lstSkillCustomKey = new List<UserMasterySkillCustomKey>();
        cnt = reader.ReadByte();
        for(int i = 0; i < cnt; i++) {
          var customKey = new UserMasterySkillCustomKey();
          // gameIndex is discarded for the same reason: skipping this read would shift listTID and
          // level by four bytes.
          int gameIndex = reader.ReadInt32();
          customKey.listTID = reader.ReadInt32();
          customKey.level = reader.ReadInt32();
          infoCacheData.lstSkillCustomKey.Add(customKey);
        }
      }
      return rs;
    }

    /// <summary>
    /// Sends three int32 values in the order gameIndex, skill TID, level, which must match the
    /// order the server reads. Returns Locked without sending when a request of this type is
    /// already waiting for its reply.
    /// </summary>
    public static Result OnSend_R_ACCOUNT_MASTERY_LEVELUP(int gameIndex, int masterySkillTID, int level) {
      if (Packet.Lock(PROTOCOL_TYPE.R_ACCOUNT_MASTERY_LEVELUP) == false)
        return Result.Locked;

      WaitingUI.Active(true);

      var writer = netMgr.PacketEx(PROTOCOL_TYPE.R_ACCOUNT_MASTERY_LEVELUP, PACKET_ENCRYPT_TYPE.pET_NONE);
      writer.Serialize(gameIndex);
      writer.Serialize(masterySkillTID);
      writer.Serialize(level);

      if (false == writer.SendPacketEx())
        return Result.Failed;

      return Result.OK;
    }

    /// <summary>
    /// Decodes the level-up reply. When the Result is not OK, levelUpCacheData stays null, so
    /// callers must check the Result before using it.
    /// </summary>
    public static Result OnSend_A_ACCOUNT_MASTERY_LEVELUP(PacketRead reader, out Mastery.LevelupCacheData levelUpCacheData) {
      Packet.Unlock(PROTOCOL_TYPE.R_ACCOUNT_MASTERY_LEVELUP);
      WaitingUI.Active(false);
      levelUpCacheData = null;
      Result rs = new Result(reader);
      if (rs.isOK) {
        levelUpCacheData = new Mastery.LevelupCacheData();

        // The first field is read only to advance the reader; it is not kept in the cache data.
        int dbKey = reader.ReadInt32();                               //gameIndex
        levelUpCacheData.masteryTID = reader.ReadInt32();             //masterySkillTID
        levelUpCacheData.nextMasteryLevel = reader.ReadInt32();       //newLevel
        // Uses the same pair layout as the mastery info reply. With a count of 2, the reader
        // consumes 1 byte plus 4 int32 values and stores the second and fourth.
        int cnt = reader.ReadByte();
        levelUpCacheData.arr_masteryPoint = new int[cnt];
        for(int i = 0; i < cnt; i++) {
          int level = reader.ReadInt32();
          levelUpCacheData.arr_masteryPoint[i] = reader.ReadInt32();
        }
      }
      return rs;
    }

    /// <summary>
    /// Uses R_MASTERY_PAGE_RESET both for the lock and for the packet header, so the reply handler
    /// below must unlock that same type.
    /// </summary>
    public static Result OnSend_R_ACCOUNT_MASTERY_PAGE_RESET(int masteryPage) {
      if (Packet.Lock(PROTOCOL_TYPE.R_MASTERY_PAGE_RESET) == false)
        return Result.Locked;

      WaitingUI.Active(true);

      var writer = netMgr.PacketEx(PROTOCOL_TYPE.R_MASTERY_PAGE_RESET, PACKET_ENCRYPT_TYPE.pET_NONE);
      writer.Serialize(masteryPage);

      if (false == writer.SendPacketEx())
        return Result.Failed;

      return Result.OK;
    }

    /// <summary>
    /// Unlike the other mastery handlers, the out value is created first. On a failed Result the
    /// caller therefore still gets a ResetCacheData with default field values rather than null.
    /// </summary>
    public static Result OnSend_R_ACCOUNT_MASTERY_PAGE_RESET(PacketRead reader, out Mastery.ResetCacheData resetCacheData) {
      resetCacheData = new Mastery.ResetCacheData();
      Packet.Unlock(PROTOCOL_TYPE.R_MASTERY_PAGE_RESET);
      WaitingUI.Active(false);
      Result rs = new Result(reader);
      if (rs.isOK) {
        // The cost type arrives as an int32 and is cast straight to MoneyType with no range check.
        resetCacheData.costType = (MoneyType)reader.ReadInt32();
        resetCacheData.costValue = reader.ReadInt32();
        resetCacheData.point = reader.ReadInt32();
        resetCacheData.page = reader.ReadInt32();
      }
      return rs;
    }
    #endregion

    #region ChallengeMode
    /// <summary>
    /// The request has no body; only the protocol header is sent.
    /// </summary>
    public static Result OnSend_R_CHALLENGE_MAIN_ENTER() {
      if (Packet.Lock(PROTOCOL_TYPE.R_CHALLENGE_MAIN_ENTER) == false)
        return Result.Locked;

      WaitingUI.Active(true);

      var writer = netMgr.PacketEx(PROTOCOL_TYPE.R_CHALLENGE_MAIN_ENTER, PACKET_ENCRYPT_TYPE.pET_NONE);

      if (false == writer.SendPacketEx())
        return Result.Failed;

      return Result.OK;
    }

    /// <summary>
    /// Applies the challenge main-screen reply to ChallengeManager.Inst. It sets the weekly
    /// content, the rank, the player's achievement state and the schedule state, then rebuilds the
    /// ranker list.
    /// </summary>
    public static Result OnRecv_A_CHALLENGE_MAIN_ENTER(PacketRead reader) {
      Packet.Unlock(PROTOCOL_TYPE.R_CHALLENGE_MAIN_ENTER);
      WaitingUI.Active(false);

      Result rs = new Result(reader);
      if(rs.isOK) {
        int userScheduleTID = reader.ReadInt32();
        int weeklyContentTID = reader.ReadInt32();
        int rank = reader.ReadInt32();
        int earnedPoint = reader.ReadInt32();

        // The schedule kind and the achievement maximum both come from table lookups in
        // Challenge.Utility keyed by the schedule TID, not from the packet.
        var userSchedule = Challenge.Utility.GetAchievementKind(userScheduleTID, Challenge.Achievement.AllUser);
        var maxVitory = Challenge.Utility.GetAchievementMaxCount(userScheduleTID, Challenge.Achievement.My);
        // A default ExpireTimer is used here, whereas the lobby reply builds one from a seconds
        // value with GetExpireTimer.
        ExpireTimer expireTimer = new ExpireTimer();

        ChallengeManager.Inst.weeklyList.SetWeeklyContent(weeklyContentTID);
        ChallengeManager.Inst.userInfo.weeklyRank = rank;
        ChallengeManager.Inst.weeklyList.Set(new Challenge.AchievementState(Challenge.Achievement.My, earnedPoint, maxVitory));
        ChallengeManager.Inst.weeklyList.Set(new Challenge.WeeklyScheduleState(userScheduleTID, userSchedule, expireTimer));

        MainMenu.RankerEx rankers = ChallengeManager.Inst.rankers;
        // Clearing first keeps rankers from an earlier reply from piling up.
        rankers.Clear();

        byte rankCount = reader.ReadByte();
        for(int i = 0; i < rankCount; i++) {
          MainMenu.Ranker ranker = new MainMenu.Ranker();
          ranker.accountID = reader.ReadInt32();
          ranker.ranking = reader.ReadInt32();
          ranker.accountName = reader.ReadString();
          rankers.Add(0, ranker);
        }
        
        // Pads the list to five entries with empty rankers ranked after the real ones. With
        // rankCount 3, two placeholders are added with ranking 4 and 5. With 5 or more, the loop
        // body never runs.
        for(int i = 0; i < 5 - rankCount; i++)
        {
          MainMenu.Ranker ranker = new MainMenu.Ranker();
          ranker.accountID = 0;
          ranker.accountName = null;
          ranker.ranking = rankCount + 1 + i;
          rankers.Add(0, ranker);
        }

        // Sorting after padding places the placeholders according to their ranking values.
        rankers.Sort();
      }

      return rs;
    }

    public static Result OnSend_R_CHALLENGE_LOBBY_ENTER() {
      if (Packet.Lock(PROTOCOL_TYPE.R_CHALLENGE_LOBBY_ENTER) == false)
        return Result.Locked;

      WaitingUI.Active(true);

      var writer = netMgr.PacketEx(PROTOCOL_TYPE.R_CHALLENGE_LOBBY_ENTER, PACKET_ENCRYPT_TYPE.pET_NONE);

      if (false == writer.SendPacketEx())
        return Result.Failed;

      return Result.OK;
    }

    /// <summary>
    /// Applies the lobby reply to the user's money and to ChallengeManager.Inst, then fills the
    /// daily content list and builds the weekly reward list. rewardList is replaced with a new list
    /// only on an OK Result; otherwise the caller's list is left as passed in.
    /// </summary>
    public static Result OnRecv_A_CHALLENGE_LOBBY_ENTER(PacketRead reader, ref List<Challenge.WeeklyAchievementReward> rewardList) {
      Packet.Unlock(PROTOCOL_TYPE.R_CHALLENGE_LOBBY_ENTER);
      WaitingUI.Active(false);

      Result rs = new Result(reader);
      if (rs.isOK)
      {
        int userScheduleTID = reader.ReadInt32();
        int challengePoint = reader.ReadInt32();
        int weeklyContentTID = reader.ReadInt32();
        int expireSec = reader.ReadInt32();
        int earnedPoint = reader.ReadInt32();
        int maxVitory = reader.ReadInt32();
        int playCount = reader.ReadInt32();
        int maxPlayCount = reader.ReadInt32();

        var userSchedule = Challenge.Utility.GetAchievementKind(userScheduleTID, Challenge.Achievement.AllUser);
        var minVictory = Challenge.Utility.GetAchievementMaxCount(userScheduleTID, Challenge.Achievement.AllUser);
        var maxVictory = Challenge.Utility.GetAchievementMaxCount(userScheduleTID, Challenge.Achievement.My);

        // The challenge point balance is overwritten with the server's value, not added to.
        userInfo.SetMoney(MoneyType.ChallengePoint, challengePoint);
        ChallengeManager.Inst.weeklyList.SetWeeklyContent(weeklyContentTID);
        ChallengeManager.Inst.weeklyList.Set(new Challenge.WeeklyScheduleState(userScheduleTID, userSchedule, Challenge.Utility.GetExpireTimer(expireSec)));
        // For the AllUser state, the packet value maxVitory is passed as the current value and the
        // AllUser table maximum as the limit. The My state pairs earnedPoint with the table
        // maximum for My.
        ChallengeManager.Inst.weeklyList.Set(new Challenge.AchievementState(Challenge.Achievement.AllUser, maxVitory, minVictory));
        ChallengeManager.Inst.weeklyList.Set(new Challenge.AchievementState(Challenge.Achievement.My, earnedPoint, maxVictory));
        ChallengeManager.Inst.weeklyList.Set(new Challenge.PlayCountState(playCount, maxPlayCount));

        // Each daily entry is an int32 TID followed by one byte. Only the byte value 1 counts as
        // cleared, so any other value, including 2, is treated as not cleared.
        byte contentCount = reader.ReadByte();
        for(int i = 0; i < contentCount; i++) {
          int tid = reader.ReadInt32();
          byte isCleared = reader.ReadByte();
          ChallengeManager.Inst.dailyList.Set(new Challenge.DailyContentInfo(tid, isCleared == 1));
        }

        rewardList = new List<Challenge.WeeklyAchievementReward>();
        // Each reward entry is an int32 team point followed by an int32 item TID, added in the
        // order received.
        byte rewardCount = reader.ReadByte();
        for(int i = 0; i < rewardCount; i++) {
          int teamPoint = reader.ReadInt32();
          int itemTID = reader.ReadInt32();

          Challenge.WeeklyAchievementReward reward = new Challenge.WeeklyAchievementReward(teamPoint, itemTID);
          rewardList.Add(reward);
        }
      }

      return rs;
    }
    public static Result OnSend_R_CHALLENGE_WEEKLY_MY_RANK_INFO() { return Result.OK; }

    public static Result OnRecv_A_CHALLENGE_WEEKLY_MY_RANK_INFO(PacketRead reader) { return Result.OK; }

    public static Result OnSend_R_CHALLENGE_WEEKLY_USER_RANK() { return Result.OK; }

    public static Result OnRecv_A_CHALLENGE_WEEKLY_USER_RANK(PacketRead reader) { return Result.OK; }

    public static Result OnSend_R_CHALLENGE_HALL_OF_FAME() { return Result.OK; }

    public static Result OnRecv_A_CHALLENGE_HALL_OF_FAME(PacketRead reader) { return Result.OK; }

    /// <summary>
    /// Unlike the lobby requests, this one does not show WaitingUI, and its reply handler does not
    /// hide it.
    /// </summary>
    public static Result OnSend_R_CHALLENGE_WEEKLY_BUY_PLAY_COUNT(int contentTID) {

      if(Packet.Lock(PROTOCOL_TYPE.R_CHALLENGE_WEEKLY_BUY_PLAY_COUNT) == false)
        return Result.Locked;

      var writer = netMgr.PacketEx(PROTOCOL_TYPE.R_CHALLENGE_WEEKLY_BUY_PLAY_COUNT, PACKET_ENCRYPT_TYPE.pET_NONE);
      writer.Serialize(contentTID);

      if(false == writer.SendPacketEx())
        return Result.Failed;

      return Result.OK;
    }

    public static Result OnRecv_A_CHALLENGE_WEEKLY_BUY_PLAY_COUNT(PacketRead reader) {
      Packet.Unlock(PROTOCOL_TYPE.R_CHALLENGE_WEEKLY_BUY_PLAY_COUNT);

      Result rs = new Result(reader);
      if(rs.isOK) {
        int playCount = reader.ReadInt32();
        int moneyType = reader.ReadInt32();
        long leftMoney = reader.ReadInt64();

        // The maximum comes from the currently active weekly content rather than from the packet.
        // The active content's play count must therefore be known before this reply is handled.
        int maxCount = ChallengeManager.Inst.weeklyList.activeContent.playCount.max;
        ChallengeManager.Inst.weeklyList.Set(new Challenge.PlayCountState(playCount, maxCount));

        // The remaining balance is an int64 and replaces the stored amount for the money type the
        // server names.
        userInfo.SetMoney((MoneyType)moneyType, leftMoney);
      }

      return rs;
    }

    public static Result OnSend_R_CHALLENGE_WEEKLY_LOBBY_ENTER() { return Result.OK; }

    public static Result OnRecv_A_CHALLENGE_WEEKLY_LOBBY_ENTER(PacketRead reader) { return Result.OK; }

    public static Result OnSend_R_CHALLENGE_DAILY_LOBBY_ENTER() { return Result.OK; }

    public static Result OnRecv_A_CHALLENGE_DAILY_LOBBY_ENTER(PacketRead reader) { return Result.OK; }

    public static Result OnSend_R_CHALLENGE_TIE_BREAK_DAILY_LOBBY_ENTER(int contentTID) {
      if(Packet.Lock(PROTOCOL_TYPE.R_CHALLENGE_TIE_BREAK_DAILY_LOBBY_ENTER) == false)
        return Result.Locked;

      var writer = netMgr.PacketEx(PROTOCOL_TYPE.R_CHALLENGE_TIE_BREAK_DAILY_LOBBY_ENTER, PACKET_ENCRYPT_TYPE.pET_NONE);
      writer.Serialize(contentTID);

      if(false == writer.SendPacketEx())
        return Result.Failed;

      return Result.OK;
    }

    public static Result OnRecv_A_CHALLENGE_TIE_BREAK_DAILY_LOBBY_ENTER(PacketRead reader) {
      Packet.Unlock(PROTOCOL_TYPE.R_CHALLENGE_TIE_BREAK_DAILY_LOBBY_ENTER);

      Result rs = new Result(reader);
      if (rs.isOK)
      {
      }

      return rs;
    }

    public static Result OnSend_R_CHALLENGE_TIE_BREAK_DAILY_INGAME_START(int contentTID) {
      if(Packet.Lock(PROTOCOL_TYPE.R_CHALLENGE_TIE_BREAK_DAILY_INGAME_START) == false)
        return Result.Locked;

      var writer = netMgr.PacketEx(PROTOCOL_TYPE.R_CHALLENGE_TIE_BREAK_DAILY_INGAME_START, PACKET_ENCRYPT_TYPE.pET_NONE);
      writer.Serialize(contentTID);

      if(false == writer.SendPacketEx())
        return Result.Failed;

      return Result.OK;
    }

    public static Result OnRecv_A_CHALLENGE_TIE_BREAK_DAILY_INGAME_START(PacketRead reader) {
      Packet.Unlock(PROTOCOL_TYPE.R_CHALLENGE_TIE_BREAK_DAILY_INGAME_START);

      Result rs = new Result(reader);
      if (rs.isOK)
      {

      }
      return rs;
    }

    /// <summary>
    /// Serializes the content TID, a byte count, then an int32 record type and an int32 value for
    /// each entry. Because the count is a single byte, the list is expected to hold no more than
    /// 255 records.
    /// </summary>
    public static Result OnSend_R_CHALLENGE_TIE_BREAK_DAILY_INGAME_END(int contentTID, List<Challenge.TieBreak.MatchRecord> lst) {
      if(Packet.Lock(PROTOCOL_TYPE.R_CHALLENGE_TIE_BREAK_DAILY_INGAME_END) == false)
        return Result.Locked;

      var writer = netMgr.PacketEx(PROTOCOL_TYPE.R_CHALLENGE_TIE_BREAK_DAILY_INGAME_END, PACKET_ENCRYPT_TYPE.pET_NONE);
      writer.Serialize(contentTID);
      writer.Serialize((byte)lst.Count);
      for (int i = 0; i < lst.Count; ++i)
      {
        // The record enum is sent as its int32 underlying value.
        int record = (int)lst[i].record;
        int value = lst[i].value;
        writer.Serialize(record);
        writer.Serialize(value);
      }

      if(false == writer.SendPacketEx())
        return Result.Failed;

      return Result.OK;
    }

    /// <summary>
    /// Builds a MatchReward from the daily result, marks the daily content as cleared or not, and
    /// stores the reward on exInningMgr.daily.
    /// </summary>
    public static Result OnRecv_A_CHALLENGE_TIE_BREAK_DAILY_INGAME_END(PacketRead reader) {
      Packet.Unlock(PROTOCOL_TYPE.R_CHALLENGE_TIE_BREAK_DAILY_INGAME_END);

      Result rs = new Result(reader);
      if(rs.isOK) {
        var reward = new Challenge.TieBreak.MatchReward();
        int contentTID = reader.ReadInt32();
        // The reward flag is one byte widened to int. Only 1 means the reward was received, and
        // the same test decides the cleared state passed to dailyList.
        int isRecvReward = reader.ReadByte();
        int rewardType = reader.ReadInt32();
        int rewardValue = reader.ReadInt32();
        reward.reward = new ItemUnitEx(rewardType, rewardValue);
        reward.isRecvReward = (isRecvReward == 1 ? true : false);
        byte cnt = reader.ReadByte();
        reward.records = new Challenge.TieBreak.MatchRecord[cnt];

        ChallengeManager.Inst.dailyList.Set(new Challenge.DailyContentInfo(contentTID, isRecvReward == 1 ? true : false));

        reward.totalPoint = 0;
        // Every earned point is added to totalPoint, but only records with a positive value get an
        // array entry; the others stay null. For example, with values 5, 0, 2 and points 10, 0, 4,
        // totalPoint is 14 and records[1] is null.
        for (int i = 0; i < cnt; ++i) {
          int recordType = reader.ReadInt32();
          int recordValue = reader.ReadInt32();
          int earnedPoint = reader.ReadInt32();
          reward.totalPoint += earnedPoint;
          if(0 < recordValue) {
            reward.records[i] = new Challenge.TieBreak.MatchRecord((Challenge.Record)recordType, recordValue, earnedPoint);
          }
        }

        ChallengeManager.Inst.exInningMgr.daily.matchReward = reward;
      }

      return rs;
    }

    public static Result OnSend_R_CHALLENGE_TIE_BREAK_WEEKLY_LOBBY_ENTER(int contentTID) {
      if(Packet.Lock(PROTOCOL_TYPE.R_CHALLENGE_TIE_BREAK_WEEKLY_LOBBY_ENTER) == false)
        return Result.Locked;

      var writer = netMgr.PacketEx(PROTOCOL_TYPE.R_CHALLENGE_TIE_BREAK_WEEKLY_LOBBY_ENTER, PACKET_ENCRYPT_TYPE.pET_NONE);
      writer.Serialize(contentTID);

      if(false == writer.SendPacketEx())
        return Result.Failed;

      return Result.OK;
    }

    /// <summary>
    /// Stores the weekly rank, and sets both the current and the maximum difficulty to the single
    /// difficulty value the server returns.
    /// </summary>
    public static Result OnRecv_A_CHALLENGE_TIE_BREAK_WEEKLY_LOBBY_ENTER(PacketRead reader) {
      Packet.Unlock(PROTOCOL_TYPE.R_CHALLENGE_TIE_BREAK_WEEKLY_LOBBY_ENTER);

      Result rs = new Result(reader);
      if(rs.isOK) {
        int rank = reader.ReadInt32();
        int difficult = reader.ReadInt32();

        ChallengeManager.Inst.userInfo.weeklyRank = rank;
        ChallengeManager.Inst.exInningMgr.weekly.curDifficult = difficult;
        ChallengeManager.Inst.exInningMgr.weekly.maxDifficult = difficult;
      }

      return rs;
    }

    /// <summary>
    /// Sends the content TID, the chosen difficulty and the opponent line-up TID as three int32
    /// values, in that order.
    /// </summary>
    public static Result OnSend_R_CHALLENGE_TIE_BREAK_WEEKLY_INGAME_START(int contentTID, int curDifficult, int OpponentLineUpTID) {
      if(Packet.Lock(PROTOCOL_TYPE.R_CHALLENGE_TIE_BREAK_WEEKLY_INGAME_START) == false)
        return Result.Locked;

      var writer = netMgr.PacketEx(PROTOCOL_TYPE.R_CHALLENGE_TIE_BREAK_WEEKLY_INGAME_START, PACKET_ENCRYPT_TYPE.pET_NONE);
      writer.Serialize(contentTID);
      writer.Serialize(curDifficult);
      writer.Serialize(OpponentLineUpTID);

      if(false == writer.SendPacketEx())
        return Result.Failed;

      return Result.OK;
    }

    public static Result OnRecv_A_CHALLENGE_TIE_BREAK_WEEKLY_INGAME_START(PacketRead reader) {
      Packet.Unlock(PROTOCOL_TYPE.R_CHALLENGE_TIE_BREAK_WEEKLY_INGAME_START);

      Result rs = new Result(reader);
      if (rs.isOK)
      {
        int maxCount = reader.ReadInt32();
        int playCount = reader.ReadInt32();
        ChallengeManager.Inst.weeklyList.Set(new Challenge.PlayCountState(maxCount, playCount));
      }
      return rs;
    }

    /// <summary>
    /// Uses the same record layout as the daily end request, with the same one-byte count limit of
    /// 255 entries.
    /// </summary>
    public static Result OnSend_R_CHALLENGE_TIE_BREAK_WEEKLY_INGAME_END(int contentTID, List<Challenge.TieBreak.MatchRecord> lst) {
      if(Packet.Lock(PROTOCOL_TYPE.R_CHALLENGE_TIE_BREAK_WEEKLY_INGAME_END) == false)
        return Result.Locked;

      var writer = netMgr.PacketEx(PROTOCOL_TYPE.R_CHALLENGE_TIE_BREAK_WEEKLY_INGAME_END, PACKET_ENCRYPT_TYPE.pET_NONE);
      writer.Serialize(contentTID);
      writer.Serialize((byte)lst.Count);
      for (int i = 0; i < lst.Count; ++i)
      {
        int record = (int)lst[i].record;
        int value = lst[i].value;
        writer.Serialize(record);
        writer.Serialize(value);
      }

      if(false == writer.SendPacketEx())
        return Result.Failed;

      return Result.OK;
    }

    /// <summary>
    /// Parses the weekly result in this order: the difficulty reached, the content TID, an
    /// achievement type and value, a reward item, then per-record points.
    /// </summary>
    public static Result OnRecv_A_CHALLENGE_TIE_BREAK_WEEKLY_INGAME_END(PacketRead reader) {
      Packet.Unlock(PROTOCOL_TYPE.R_CHALLENGE_TIE_BREAK_WEEKLY_INGAME_END);

      Result rs = new Result(reader);
      if(rs.isOK) {
        var reward = new Challenge.TieBreak.MatchReward();

        int winningDifficult = reader.ReadInt32();
        int contentTID = reader.ReadInt32();
        int achieveType = reader.ReadInt32();
        int achieveValue = reader.ReadInt32();
        int rewardItemTID = reader.ReadInt32();
        int rewardItemCount = reader.ReadInt32();
        // The reward item is built from an item TID and a count, whereas the daily end reply
        // builds its ItemUnitEx from a reward type and value.
        reward.reward = new ItemUnitEx(rewardItemTID, rewardItemCount);
        reward.totalPoint = 0;
        reward.achieveType = (Challenge.Record)achieveType;
        reward.achieveValue = achieveValue;

        byte cnt = reader.ReadByte();
        reward.records = new Challenge.TieBreak.MatchRecord[cnt];
        // Same rule as the daily result: all points add to totalPoint, but records with a value of
        // zero or less stay null.
        for (int i = 0; i < cnt; ++i) {
          int recordType = reader.ReadInt32();
          int recordValue = reader.ReadInt32();
          int earnedPoint = reader.ReadInt32();
          reward.totalPoint += earnedPoint;
          if(0 < recordValue) {
            reward.records[i] = new Challenge.TieBreak.MatchRecord((Challenge.Record)recordType, recordValue, earnedPoint);
          }
        }

        ChallengeManager.Inst.exInningMgr.weekly.matchReward = reward;
        // Current and maximum difficulty are both set from the difficulty in the reply,
        // overwriting what the lobby reply set.
        ChallengeManager.Inst.exInningMgr.weekly.curDifficult = winningDifficult;
        ChallengeManager.Inst.exInningMgr.weekly.maxDifficult = winningDifficult;
      }

      return rs;
    }
    /// <summary>
    /// Notification messages take no lock and show no WaitingUI. They can be sent while other
    /// requests are pending, and several can be sent in a row.
    /// </summary>
    public static Result OnSend_N_CHALLENGE_TIE_BREAK_TURNEND(int recordType, int recordValue) {
      var writer = netMgr.PacketEx(PROTOCOL_TYPE.N_CHALLENGE_TIE_BREAK_TURNEND, 
        PACKET_ENCRYPT_TYPE.pET_NONE);
      writer.Serialize(recordType);
      writer.Serialize(recordValue);

      if(false == writer.SendPacketEx())
        return Result.Failed;

      return Result.OK;
    }

    /// <summary>
    /// Sends a header-only notification with no lock, like the turn-end notification.
    /// </summary>
    public static Result OnSend_N_CHALLENGE_FORCE_QIUT() {
      var writer = netMgr.PacketEx(PROTOCOL_TYPE.N_CHALLENGE_FORCE_QIUT,
        PACKET_ENCRYPT_TYPE.pET_NONE);
      
      if(false == writer.SendPacketEx())
        return Result.Failed;

      return Result.OK;
    }
    #endregion

    #region Championship
    /// <summary>
    /// Fills the passed roomInfo from one room block in the reader and always returns true. Clear
    /// runs first, so fields from a previous use are dropped before the new values are applied.
    /// </summary>
    public static bool OnRead_CHAMP_ROOMINFO(PacketRead reader, EventMode.Championship.RoomInfo roomInfo) {
      if(roomInfo == null)
        roomInfo = new EventMode.Championship.RoomInfo();
      roomInfo.Clear();

      int roomID = reader.ReadInt32();
      // The event type arrives as one byte and is later cast to ChampMode.
      int eventTypeTID = (int)reader.ReadByte();
      var champState = (EventMode.Championship.ChampState)reader.ReadByte();
      string strRoomName = reader.ReadString();
      // Any nonzero byte marks the room as secret.
      bool isSecret = reader.ReadByte() > 0 ? true : false;
      int pwd = reader.ReadInt32();
      int roundNo = reader.ReadInt32();
      int memberCount = reader.ReadInt32();
      int managerID = reader.ReadInt32();
      byte managerDivision = reader.ReadByte();
      string managerName = reader.ReadString();
      int imblemTID = reader.ReadInt32();
      int skinTID = reader.ReadInt32();
      long accountExp = reader.ReadInt64();

      // These five int32 option fields come after the manager block, and their order must match
      // the room block the server writes.
      int inningOption = reader.ReadInt32();
      int entryOption = reader.ReadInt32();
      int costOption = reader.ReadInt32();
      int participantType = reader.ReadInt32();
      int remainSec = reader.ReadInt32();

      var setInfo = new EventMode.Championship.RoomSetInfo();
      setInfo.roomName = strRoomName;
      setInfo.password = 0;
      setInfo.playerTypeTID = participantType;
      setInfo.inningOptionTID = inningOption;
      setInfo.entryOptionTID = entryOption;
      setInfo.costOptionTID = costOption;

      setInfo.password = pwd;
      // The name, password and option values go through ApplyRoomInfo before the remaining fields
      // are assigned directly.
      roomInfo.ApplyRoomInfo(setInfo);

      roomInfo.roomID = roomID;
      roomInfo.champType = (EventMode.Championship.ChampMode)eventTypeTID;
      roomInfo.champState = champState;
      roomInfo.isSecret = isSecret;
      roomInfo.roundNo = roundNo;
      roomInfo.memberCount = memberCount;
      roomInfo.roundRemainSec = remainSec;

      roomInfo.managerInfo.accountID = managerID;
      roomInfo.managerInfo.accountDivision = managerDivision;
      roomInfo.managerInfo.accountName = managerName;
      roomInfo.managerInfo.emblemTID = imblemTID;
      roomInfo.managerInfo.skinTID = skinTID;
      roomInfo.managerInfo.accountExp = accountExp;

      // Only rooms in the Wait state get a join block time: the table value is multiplied by 60
      // and subtracted from the remaining seconds. With remainSec 900 and a table value of 10,
      // joinBlockSec is 900 - 600 = 300. The result is negative when remainSec is smaller than the
      // product.
      if(roomInfo.champState == EventMode.Championship.ChampState.Wait) {
        roomInfo.joinBlockSec = remainSec - ChampionshipDefineTBL.GetData(ChampionshipDefineData.RoomStartEnterWaitTime) * 60;
      }

      return true;
    }

    /// <summary>
    /// Reads one member block into a new User after Reset and returns true once every field is
    /// read. The fields arrive as int32, byte, string, two int32, int64, byte, int32 and a double.
    /// </summary>
    public static bool OnRead_CHAMP_MEMBERINFO(PacketRead reader, out EventMode.Championship.User userInfo) {
      userInfo = new EventMode.Championship.User();
      userInfo.Reset();

      userInfo.accountID = reader.ReadInt32();
      userInfo.accountDivision = reader.ReadByte();
      userInfo.accountName = reader.ReadString();
      userInfo.emblemTID = reader.ReadInt32();
      userInfo.skinTID = reader.ReadInt32();
      userInfo.accountExp = reader.ReadInt64();
      userInfo.connectState = reader.ReadByte();
      userInfo.loginSec = reader.ReadInt32();
      userInfo.joinDate = reader.ReadDouble();

      return true;
    }

    /// <summary>
    /// Reads one match block in this order: round and match numbers, state and draw type as bytes,
    /// seed numbers as int32, scores and records as int16, then the winning seed.
    /// </summary>
    static bool OnRead_CHAMP_MATCHINFO(PacketRead reader, out EventMode.Championship.RoundMatch match) {
      match = new EventMode.Championship.RoundMatch();

      match.roundNo = reader.ReadInt32();
      match.matchNo = reader.ReadInt32();
      match.matchState = (EventMode.Championship.MatchState)reader.ReadByte();
      match.drawType = (EventMode.Championship.DrawRecType)reader.ReadByte();

      match.topSeedNo = reader.ReadInt32();
      match.botSeedNo = reader.ReadInt32();
      match.topScore = reader.ReadInt16();
      match.botScore = reader.ReadInt16();
      match.topRecord = reader.ReadInt16();
      match.botRecord = reader.ReadInt16();

      match.winSeedNo = reader.ReadInt32();

      return match != null ? true : false;
    }

    /// <summary>
    /// Runs when a connection attempt finishes. Only on success does it request to join the room
    /// held in champMgr.roomID.
    /// </summary>
    static void OnCHXConnectResult_Champ(NetworkResult result) {
      if(result.bResult) {
        OnSend_R_USER_JOIN_CHAMP(champMgr.roomID);
      }
    }
    /// <summary>
    /// On success, switches the game data to the championship sub-mode of event matching before
    /// sending the join request. The join request carries this server's device ID and champMgr's
    /// match ID, so the mode is already set when the request goes out.
    /// </summary>
    static void OnAConnectResult_Champ(NetworkResult result) {
      if(result.bResult) {
        GameData.OnMatchMode(Match.GameMode.EventMatch, Match.GameSubMode.EventMatch_Champ);

        OnSend_R_USER_JOIN(
          GetDeviceID(SERVER_TYPE.ASERVER),
          (int)champMgr.matchID);
      }
    }
    #endregion

    #region Championship
    /// <summary>
    /// The result of Packet.Lock is not checked here, so this method never returns Locked. It
    /// returns Failed only when sending fails.
    /// </summary>
    public static Result OnSend_R_CHAMP_LOBBY_INFO() {
      Packet.Lock(PROTOCOL_TYPE.R_CHAMP_LOBBY_INFO);

      WaitingUI.Active(true);

      var writer = netMgr.PacketEx(PROTOCOL_TYPE.R_CHAMP_LOBBY_INFO, PACKET_ENCRYPT_TYPE.pET_NONE);

      if(false == writer.SendPacketEx()) {
        return Result.Failed;
      }

      return Result.OK;
    }

    public static Result OnRecv_A_CHAMP_LOBBY_INFO(PacketRead reader) {
      Packet.Unlock(PROTOCOL_TYPE.R_CHAMP_LOBBY_INFO);

      WaitingUI.Active(false);

      Result rs = new Result(reader);
      if(rs.isOK) {
      }

      return rs;
    }

    /// <summary>
    /// A start index of 0 is sent as 1, so 0 and 1 request the same page. Other values, including
    /// negatives, are sent unchanged, and count is sent as given.
    /// </summary>
    public static Result OnSend_R_CHAMP_DEFAULT_LIST(int startIdx, int count) {
      Packet.Lock(PROTOCOL_TYPE.R_CHAMP_DEFAULT_LIST);

      WaitingUI.Active(true);

      var writer = netMgr.PacketEx(PROTOCOL_TYPE.R_CHAMP_DEFAULT_LIST, PACKET_ENCRYPT_TYPE.pET_NONE);

      if(startIdx == 0)
        startIdx = 1;

      writer.Serialize(startIdx);
      writer.Serialize(count);

      if(false == writer.SendPacketEx()) {
        return Result.Failed;
      }

      return Result.OK;
    }

    /// <summary>
    /// On an OK Result the room list is cleared and refilled from the reply. startIndex and
    /// maxCount stay 0 when the Result is not OK.
    /// </summary>
    public static Result OnRecv_A_CHAMP_DEFAULT_LIST(PacketRead reader, out int startIndex, out int maxCount) {
      Packet.Unlock(PROTOCOL_TYPE.R_CHAMP_DEFAULT_LIST);

      WaitingUI.Active(false);

      startIndex = 0;
      maxCount = 0;

      Result rs = new Result(reader);
      if(rs.isOK) {
        champMgr.roomList.Clear();

        startIndex = reader.ReadInt32();
        // leftCount is read only to keep the reader aligned for the fields after it.
        int leftCount = reader.ReadInt32();
        maxCount = reader.ReadInt32();
        // The room count is a single byte, so one reply lists at most 255 rooms. Each room is
        // parsed by OnRead_CHAMP_ROOMINFO into a new RoomInfo.
        byte roomCount = reader.ReadByte();

        for(int i = 0; i < roomCount; ++i) {
          EventMode.Championship.RoomInfo roomInfo = new EventMode.Championship.RoomInfo();
          if(OnRead_CHAMP_ROOMINFO(reader, roomInfo))
            champMgr.roomList.Add(roomInfo);
        }
      }

      return rs;
    }

    /// <summary>
    /// Sends the room name, a secret flag byte, the password and four option TIDs. The flag is 1
    /// only when the password is positive. Password 1234 sends 1 then 1234, while 0 or a negative
    /// password sends 0 followed by that value.
    /// </summary>
    public static Result OnSend_R_CHAMP_CREATE(EventMode.Championship.RoomSetInfo roomSetInfo) {
      Packet.Lock(PROTOCOL_TYPE.R_CHAMP_CREATE);

      WaitingUI.Active(true);

      var writer = netMgr.PacketEx(PROTOCOL_TYPE.R_CHAMP_CREATE, PACKET_ENCRYPT_TYPE.pET_NONE);
      writer.Serialize(roomSetInfo.roomName);
      writer.Serialize((byte)(roomSetInfo.password > 0 ? 1 : 0));
      writer.Serialize(roomSetInfo.password);

      writer.Serialize(roomSetInfo.inningOptionTID);
      writer.Serialize(roomSetInfo.entryOptionTID);
      writer.Serialize(roomSetInfo.costOptionTID);
      writer.Serialize(roomSetInfo.playerTypeTID);
      
      if(false == writer.SendPacketEx()) {
        return Result.Failed;
      }

      return Result.OK;
    }

    /// <summary>
    /// On success, the current room info is cleared and the room with the returned index is joined.
    /// The gold and cash balances are then replaced with the server's remaining amounts.
    /// </summary>
    public static Result OnRecv_A_CHAMP_CREATE(PacketRead reader) {
      Packet.Unlock(PROTOCOL_TYPE.R_CHAMP_CREATE);

      WaitingUI.Active(false);

      Result rs = new Result(reader);
      if(rs.isOK) {
        champMgr.roomInfo.Clear();
        int champIndex = reader.ReadInt32();
        champMgr.JoinRoom(champIndex);

        // The two cost values are read only to reach the balances; gold comes before cash in the
        // stream.
        int costCash = reader.ReadInt32();
        int costGold = reader.ReadInt32();
        long leftGold = reader.ReadInt64();
        long leftCash = reader.ReadInt64();

        Singleton<UserInfo>.Inst.SetMoney(MoneyType.Gold, leftGold);
        Singleton<UserInfo>.Inst.SetMoney(MoneyType.Cash, leftCash);
      }

      return rs;
    }

    /// <summary>
    /// Sends the room index and the password as int32 values. Unlike the championship requests
    /// above it, this one returns Locked when a request of this type is pending.
    /// </summary>
    public static Result OnSend_R_CHAMP_JOININFO(int champIndex, int password) {
      if(Packet.Lock(PROTOCOL_TYPE.R_CHAMP_JOININFO) == false) {
        return Result.Locked;
      }

      WaitingUI.Active(true);

      var writer = netMgr.PacketEx(PROTOCOL_TYPE.R_CHAMP_JOININFO, PACKET_ENCRYPT_TYPE.pET_NONE);
      writer.Serialize(champIndex);
      writer.Serialize(password);

      if(false == writer.SendPacketEx()) {
        return Result.Failed;
      }

      return Result.OK;
    }
    #endregion

    #endregion
  }
}
