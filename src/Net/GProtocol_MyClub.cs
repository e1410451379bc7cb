/*
 * Packet sending helpers and the result classes that hold decoded server replies for several game
 * features. The two send helpers write an unencrypted packet through netMgr. The mail result
 * classes read their fields straight from a PacketRead in a fixed sequence, and MailRecvData also
 * adds received items to an ItemManager and turns received cards into PlayerBase objects. Most
 * other classes are plain holders filled elsewhere, some with nested record types or a computed
 * rate.
 */
using System.Linq;
using System;
using System.Collections.Generic;
using Manage;
using Match;
using EventMode;

namespace Net
{
    public static partial class GProtocol
    {
        /// <summary>
        /// Packet layout: one byte holding the mission count, then each mission's uID in list
        /// order. The packet is sent without encryption. The method returns Result.OK whatever
        /// SendPacketEx reports.
        /// </summary>
        public static Result OnSend_N_MISSION_OUTBREAK_REWARD(List<Match.Mission> lst)
        {
            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.N_MISSION_OUTBREAK_REWARD, PACKET_ENCRYPT_TYPE.pET_NONE);
            writer.Serialize((byte)lst.Count);
            for (int i = 0; i < lst.Count; i++)
            {
                writer.Serialize(lst[i].uID);
            }
            writer.SendPacketEx(false);
            return Result.OK;
        }

        public static Result OnSend_N_COMMAND_CHEAT(string msg)
        {
            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.N_COMMAND_CHEAT, PACKET_ENCRYPT_TYPE.pET_NONE);
            writer.Serialize(msg);
            // Unlike the mission reward send, a failed send is reported here as Result.Failed.
            if (false == writer.SendPacketEx(false))
                return Result.Failed;
            return Result.OK;
        }
    }

	#region Result classes
    #region Challenge
    public class TournamentReward
    {
        public int userRoundNo;
        public int rewardItemTID;
        public int rewardCount;

        public EventMode.Championship.User winner = null;
        public EventMode.Championship.User second = null;

        /// <summary>
        /// Both records start as fresh instances, so their counts read as 0 before any data is
        /// filled in.
        /// </summary>
        public TournamentReward.Record winnerRec = new Record();
        public TournamentReward.Record secondRec = new Record();

        public class Record
        {
            public int winCount;
            public int loseCount;
            public int drawCount;
        }
    }
    #endregion

    #region League/Event
    public class LeagueEndData
    {
        public LeagueSeason.SeriesType seriesType;
        public int leagueLevel;
    }
    #endregion

    #region Mail
    public class MailListData
    {
        public int maxMailCount = 0;
        public List<MailData> mailDatas = new List<MailData>();
    }

    public class MailData
    {
        public int mailUID;
        public byte mailType;
        public int itemTID;
        public long itemCount;
        public int cardTID;
        public int extraValue;
        public int remainSec;

        /// <summary>
        /// Field order is fixed: int32 uID, byte type, int32 item TID, int64 count, int32 card TID,
        /// byte extra value, int32 remaining seconds, for 26 bytes per mail.
        /// </summary>
        public void Read(PacketRead reader)
        {
            mailUID = reader.ReadInt32();
            mailType = reader.ReadByte();
            itemTID = reader.ReadInt32();
            itemCount = reader.ReadInt64();
            cardTID = reader.ReadInt32();
            extraValue = reader.ReadByte();
            remainSec = reader.ReadInt32();
        }
    }

    public class MailRecvData
    {
        public int totalCount = 0;
        public List<int> successMails = new List<int>();
        public List<int> failedMails = new List<int>();
        public List<ItemUnitEx> items = new List<ItemUnitEx>();
        public List<PlayerBase> cards = new List<PlayerBase>();

        /// <summary>
        /// Two byte-prefixed lists of int32 mail uIDs, success first and then failed. For example,
        /// 3 successes and 1 failure give totalCount 4.
        /// </summary>
        public void ReadMails(PacketRead reader)
        {
            int successCount = reader.ReadByte();
            for (int i = 0; i < successCount; i++)
            {
                int mailUID = reader.ReadInt32();
                successMails.Add(mailUID);
            }

            int failedCount = reader.ReadByte();
            for (int i = 0; i < failedCount; i++)
            {
                int mailUID = reader.ReadInt32();
                failedMails.Add(mailUID);
            }

            totalCount = successCount + failedCount;
        }

        /// <summary>
        /// Reads six amounts in a fixed order (gold, cash, mileage, club SP, club TP, challenge
        /// points). Each amount above zero becomes its own ItemUnitEx under that currency's item
        /// TID, and zero or negative amounts add nothing.
        /// </summary>
        public void ReadMoney(PacketRead reader)
        {
            long rewardGold			= reader.ReadInt64();
            long rewardCash			= reader.ReadInt64();
            long rewardMileage		= reader.ReadInt64();
            int rewardMyclubSp		= reader.ReadInt32();
            long rewardMyclubTp		= reader.ReadInt64();						
            int rewardMyclubTeamSp	= 0;
            int rewardChallengePoint = reader.ReadInt32();

            if (0 < rewardGold)
                this.items.Add(new ItemUnitEx(ItemTBL.goldTID, rewardGold));
            if (0 < rewardCash)
                this.items.Add(new ItemUnitEx(ItemTBL.cashTID, rewardCash));
            if (0 < rewardMileage)
                this.items.Add(new ItemUnitEx(ItemTBL.mileageTID, rewardMileage));
            if (0 < rewardMyclubSp)
                this.items.Add(new ItemUnitEx(ItemTBL.myClubSPTID, rewardMyclubSp));
            if (0 < rewardMyclubTp)
                this.items.Add(new ItemUnitEx(ItemTBL.myClubTPTID, rewardMyclubTp));
            if (0 < rewardMyclubTeamSp)
                this.items.Add(new ItemUnitEx(ItemTBL.myClubTeamSPTID, rewardMyclubTeamSp));
            if (0 < rewardChallengePoint)
				this.items.Add(new ItemUnitEx(ItemTBL.challengePointTID, rewardChallengePoint));
        }

        /// <summary>
        /// A byte count, then per item five int32 values: uID, TID, count, holding period and
        /// remaining time, all in minutes. itemState is not part of the packet and is passed as 0.
        /// </summary>
        public void ReadItems(PacketRead reader, ItemManager itemMgr)
        {
            int itemCount = reader.ReadByte();
            for (int i = 0; i < itemCount; i++)
            {
                int itemUID = reader.ReadInt32();
                int itemTID = reader.ReadInt32();
                int itemCnt = reader.ReadInt32();
                byte itemState = 0;
                int holdingPeriodTimeMinute = reader.ReadInt32();
                int remainTimeMinute = reader.ReadInt32();

                itemMgr.AddItem(itemUID, itemTID, itemCnt, itemState, holdingPeriodTimeMinute, remainTimeMinute);

                // Entries with the same TID, including currencies already added by ReadMoney,
                // share one ItemUnitEx and add their counts to it instead of appearing twice.
                ItemUnitEx unit = FindItemUnit(itemTID);
                if (unit == null)
                {
                    unit = new ItemUnitEx(itemTID, 0L);
                    this.items.Add(unit);
                }
                if (unit != null)
                {
                    unit.AddCount(itemCnt);
                }
            }
        }

        /// <summary>
        /// A byte count, then per card: int32 owner account, uID and TID, a byte grow value, an
        /// int32 initial condition, 21 stat bytes and 3 int32 attributes, for 50 bytes per card. It
        /// returns true in every case.
        /// </summary>
        public bool ReadCards(PacketRead reader, Roster roster)
        {
            int addCnt = reader.ReadByte();
            for (int i = 0; i < addCnt; i++)
            {
                int ownerAccountUID = reader.ReadInt32();
                int cardUID = reader.ReadInt32();
                int cardTID = reader.ReadInt32();
                byte grow = reader.ReadByte();
                short price = 0;
                int initCondition = reader.ReadInt32();
                StatUnit stat = StatUnit.Build();
                // The loop index doubles as the PlayerDetailStat value, so stat bytes must arrive
                // in that enum's order from 0 to 20.
                for (int idx = 0; idx < 21; idx++)
                {
                    byte detpoint = reader.ReadByte();
                    stat.Add((PlayerDetailStat)idx, detpoint);
                }
                List<MyClub.Attribute> attribute = new List<MyClub.Attribute>();
				for(int ai = 0; ai < 3; ai++)
				{
					attribute.Add(new MyClub.Attribute(ai, reader.ReadInt32()));
				}

                PlayerBase pb = PlayerFactory.BuildMyClubCard(
                    ownerAccountUID
                    , cardUID
                    , cardTID
                    , grow
                    , price
                    , stat
                    , attribute
                    );
                // A card that fails to build is still added, so cards can contain null entries.
                if (pb != null)
                {
                    pb.ApplyCondition(initCondition, 0, Manage.Utility.dayOfWeek);
                }
                this.cards.Add(pb);
            }
			return true;
        }

        /// <summary>
        /// Returns the first unit with the TID, or null when none matches.
        /// </summary>
        ItemUnitEx FindItemUnit(int itemTID)
        {
            foreach (var unit in this.items)
            {
                if (unit.itemTID == itemTID)
                {
                    return unit;
                }
            }
            return null;
        }
    }

    public class MailDelData
    {
        public List<int> mails = new List<int>();

        /// <summary>
        /// Each call reads one int32 uID and appends it, so repeated calls build up the list.
        /// </summary>
        public void ReadMails(PacketRead reader)
        {
            int mailUID = reader.ReadInt32();
            mails.Add(mailUID);
        }
    }
    #endregion

    #region MyClub Mission
    public class MissionGrowReward
    {
        public int seasonTID;
        public int tID;
        public int startExp;
        public long endExp;
        public long prevExp;
        public int startLevel;
        public int endLevel;
        public ItemUnitEx reward;
    }
    #endregion

    #region Lineup
    public class LineupMoveInfo
    {
        public PlayerBase playerBase;
        public int count;
    }

    public class UserLineupInfo
    {
        public User.Account		account = null;
        public Roster			teamRoster = null;
        
        public Record			actionRec = null;
        public Record			highlightRec = null;

        public int				teamGroupTID = 0;
        public int				emblemTID = 0;

        public int              staffTID = 0;
        public int              staffGrade = 0;

        public int              uniformTID = 0;
        public int              uniformEffTID = 0;
        public int              patchTID = 0;
        public int              patchEffTID = 0;

        public class Record
        {
            public int           winPoint = 0;
            public int           winCount = 0;
            public int           loseCount = 0;
            public int           drawCount = 0;
            public int           streakCount = 0;
            public int           prevRank = 0;

            /// <summary>
            /// Draws count toward the total: 6 wins, 3 losses and 1 draw give 60. With no games or
            /// no wins the result is 0, so the division never runs with a zero total.
            /// </summary>
            public float winRate
            {
                get
                {
                    int totalCount = winCount + drawCount + loseCount;
                    if (0 < totalCount && 0 < winCount)
                        return (float)winCount / (float)totalCount * 100f;
                    else
                        return 0f;
                }
            }
        }
    }
    #endregion

    #region MyClub Card
    public class CardTrainingResult
    {
        public int cardUID = 0;
        public bool isBreak = false;
        public int trainingType = 0;
        public int prevStat = 0;
        public int currStat = 0;
        public PlayerDetailStat detailStat = PlayerDetailStat.Max;
    }

    public class CardSkillLevelUpResult
    {
        public int cardUID = 0;
        public bool isSuccess = false;
        public int slotIdx = 0;
        public int prevSkillTID = 0;
        public int nextSkillTID = 0;
        public int useSkillPoint = 0;
    }
    #endregion

    #region Club vs Club
    public class MyClubVersusMatchResult
    {
        public int prevPoint = 0;
        public int resultPoint = 0;
        public int successPoint = 0;
        public int totalPoint = 0;
        public int resultReward = 0;
        public int extraReward = 0;
        public int recordReward = 0;
        public long prevExp = 0;
    }
    #endregion

    #region Auction
    public class AuctionGoodsInfo
    {
        public long tradeNo;
        public PlayerBase playerBase;
        public long minPrice;
        public long maxPrice;
        public long startPrice;
        public long avgPrice;
        public byte sellType;
    }
    public class AuctionRegistInfo
    {
        public int cardTID;
        public int cardUID;
        public long minPrice;
        public long maxPrice;
        public long avgPrice;
        public long basePrice;
    }
    public class AuctionHotIssueInfo
    {
        public int startDate;
        public int nowDate;
        public byte isPrevExists;
        public byte isWeekDiff;
        public List<MyClubAuctionHotIssueScene.SlotData> lstPlayerDatas;
    }
    public class AuctionHotIssueItemInfo
    {
        public byte type;
        public int cardTID;
        public long value;
    }
    public class AuctionGoodsRecv
    {
        public int cardTID;
        public long tradeNo;
        public long bidPrice;
        public long commissionPrice;
        public long rewardPrice;
        public bool isBuy;
    }
    #endregion 

    #region Season Reward
    public class DetailMyClubRecord
    {
        public MyClub.VersusType gameType;
        public PitcherRecord	pitRec;
        public BatterRecord		batRec;

        public bool isPitcher = false;
        public bool isVaild = false;

        /// <summary>
        /// Both records start at zero, and the entry is marked not valid until it is filled.
        /// </summary>
        public DetailMyClubRecord()
        {
            pitRec = new PitcherRecord(0, 0, 0);
            batRec = new BatterRecord(0, 0, 0);
            isVaild = false;
        }
    }

    public class MyClubVersusSeasonReward
    {
        public MyClub.VersusType type = MyClub.VersusType.Max;

        public int seasonIdx = 0;
        public int newRankPoint = 0;
        public int newRank = 0;
        public int gradePoint = 0;
        public int rank = 0;
        public int strikeOutCount = 0;
        public int strikeOutRank = 0;
        public int homerunCount = 0;
        public int homerunRank = 0;
        public int succesiveCount = 0;
        public int succesiveRank = 0;

        public List<ItemUnit>   lstReward = new List<ItemUnit>();
    }
    #endregion

    #region View
    public class MyClubMainInfo
    {
        public int myActionRank = 0;
        public int myHighlightRank = 0;
        public int myOverall = 0;

        /// <summary>
        /// All six rankers exist from construction, so callers can read them without a null check.
        /// </summary>
        public Ranker action1stRanker = new Ranker();
        public Ranker action2ndRanker = new Ranker();
        public Ranker action3rdRanker = new Ranker();
        public Ranker highlight1stRanker = new Ranker();
        public Ranker highlight2ndRanker = new Ranker();
        public Ranker highlight3rdRanker = new Ranker();

        public class Ranker
        {
            public string accountName;
            public int emblemTID = 0;
        }
    }
    #endregion

    public class MyClubSeasonEndData
    {
        public LeagueSeason.SeriesType seriesType;
        public int leagueLevel;
    }	


	#region Notification      
	public class QuickMatchInvite
	{
		public int ID; // 매칭 ID
		public string name;
	}
	#endregion Notification
    #endregion

	#region Shop
	public class ShopBuyList
    {
        public int shopUID = 0;
        public bool isPackOpen = false;
        public long getGold = 0;
        public long getCash = 0;
        public long getMileage = 0;
        public long getMyClubTP = 0;
        public long getMyClubSP = 0;
		public long getMyClubTeamSP = 0;
        public ItemUnits getItems = new ItemUnits();
    }
    #endregion

    #region Item + Card Pack
    public class ItemUseData
    {
        public int useItemTID = 0;
        public int useItemCount = 0;
        public long getGold = 0;
        public long getCash = 0;
        public long getMileage = 0;
        public bool isOpen = false;
        public ItemUnits getItems = new ItemUnits();
    }

    public class ItemDelData
    {
        public int itemTID = 0;
        public int itemCount = 0;
		public int itemRemainCount = 0;
	}

    public class CardPackOpen
    {
        public List<PlayerBase> cardList = new List<PlayerBase>();
    }
    #endregion
}
