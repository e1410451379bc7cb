/*
 * Client-side packet handling for the auction screens. Each OnSend_R method takes a per-protocol
 * lock with Packet.Lock, shows the waiting overlay, writes its arguments and sends, returning
 * Locked, OK or Failed. The matching OnRecv_A method releases that same lock, hides the overlay
 * and builds a Result. Only when that result is OK does it read the payload in the exact order the
 * fields were written. It then stores the data in the shared myClubMgr.auctionMgr lists (interest,
 * regist, bid, recruit), the roster, userInfo money or out parameters. Every field must be read
 * even when it is not kept, because the reader is sequential and a skipped or reordered read
 * shifts every later value. The player card block shared by the goods lists is parsed by
 * OnRead_A_PLAYER_TRAINING_ATTRIBUTE.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using Manage;
using MyClub;

namespace Net
{
    public static partial class GProtocol
    {
        #region [Auction]
        /// <summary> 관심선수 조회 </summary>
        public static Result OnRecv_A_AUCTION_FAVORITE_SEARCH(PacketRead reader)
        {
            // The unlock uses the R_ request type that OnSend locked, not an A_ type. It runs
            // before the result is checked, so a new search can be sent even after an error reply;
            // the overlay is hidden for the same reason.
            Packet.Unlock(PROTOCOL_TYPE.R_AUCTION_FAVORITE_SEARCH);
            WaitingUI.Active(false);
            // The Result is built from the reader before any payload read, so the status sits
            // ahead of the payload, and every read below assumes it has already been consumed.
            Result result = new Result(reader);
            if (result.isOK)
            {
                // Clearing first keeps goods from the previous page from mixing with this one; a
                // failed result skips this block and leaves the old page in place.
                myClubMgr.auctionMgr.interest.ClearPage();
                // refreshCount has to be read so that the page numbers after it come from the
                // right offset.
                int refreshCount       = reader.ReadInt32();
                myClubMgr.auctionMgr.interest.maxPage  = reader.ReadInt32();
                myClubMgr.auctionMgr.interest.currPage = reader.ReadInt32();

                // The remaining and maximum bid counts arrive as single bytes, so each falls in
                // 0–255.
                myClubMgr.auctionMgr.recruit.remainBicCount = reader.ReadByte();
                myClubMgr.auctionMgr.recruit.maxBidCount    = reader.ReadByte();

                // rlst holds the trade numbers of this user's bids. It must be filled before the
                // goods loop because the bid records come before the goods in the payload and are
                // needed to flag each goods entry.
                List<long> rlst = new List<long>();
                byte byRInfoCount = reader.ReadByte();
                for (int i = 0; i < byRInfoCount; i++)
                {
                    rlst.Add(reader.ReadInt64());   // 입찰 TradeNo
                    // The price is read so the next record's trade number starts at the right
                    // offset; each bid record takes 16 bytes, two Int64 values.
                    long highPrice = reader.ReadInt64();   // 입찰 가격
                }

                // The goods count is one byte, so a page holds at most 255 entries; a count of
                // zero leaves the page empty after the ClearPage above.
                byte size = reader.ReadByte();
                for (int i = 0; i < size; i++)
                {
                    AuctionGoods ag = new AuctionGoods();

                    ag.tradeNo        = reader.ReadInt64();
                    ag.sellType       = (SellType)reader.ReadByte();
                    ag.userKey_Regist = reader.ReadInt32();
                    ag.startPrice     = reader.ReadInt64();
                    ag.bidCount       = reader.ReadInt32();
                    ag.highPrice      = reader.ReadInt64();
                    // The lookup is linear. With 3 bid records and 20 goods it makes at most 60
                    // comparisons, and an entry is flagged only if its trade number was listed in
                    // the bid records.
                    ag.isRegistBid    = rlst.Contains(ag.tradeNo);

                    // These four card fields come in the same order in every goods record of the
                    // interest, registration and bid lists, which is why the shared reader is
                    // called right after them.
                    int cardTID = reader.ReadInt32();
                    int cardUID = reader.ReadInt32();
                    byte attr = reader.ReadByte();
                    int posIdx = reader.ReadInt32();

                    int[] play, attri;
                    int expireSec, waitSec;
                    // Reads 21 training bytes, 3 attribute ints and two timer ints; expireSec
                    // comes back already raised by 5.
                    OnRead_A_PLAYER_TRAINING_ATTRIBUTE(reader, out play, out attri, out expireSec, out waitSec);
                    ag.Build(cardTID, cardUID, attr, posIdx, play, attri);
                    // The wait time is passed first and the expiry second, in the order
                    // ActiveTimer takes them.
                    ag.ActiveTimer(waitSec, expireSec);
                    
                    myClubMgr.auctionMgr.interest.AddGoods(ag);
                }
            }
            return result;
        }
        /// <summary> 관심선수 등록 </summary>
        public static Result OnSend_R_AUCTION_FAVORITE_PLAYER_ADD(int CardTID)
        {
            // Packet.Lock fails while a request of this type is pending, so a repeat tap returns
            // Locked without sending. The lock is released in
            // OnRecv_A_AUCTION_FAVORITE_PLAYER_ADD.
            if (Packet.Lock(PROTOCOL_TYPE.R_AUCTION_FAVORITE_PLAYER_ADD) == false)
            {
                return Result.Locked;
            }

            // The overlay is turned on only after the lock succeeds, so a Locked return never puts
            // it on screen.
            WaitingUI.Active(true);
            // The braces below only group the payload writes; the card template ID is the single
            // field of this request.
            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_AUCTION_FAVORITE_PLAYER_ADD);
            {
                writer.Serialize(CardTID);
            }
            // SendPacketEx's boolean maps straight to OK or Failed.
            return writer.SendPacketEx() ? Result.OK : Result.Failed;
        }
        /// <summary> 관심선수 등록 </summary>
        public static Result OnRecv_A_AUCTION_FAVORITE_PLAYER_ADD(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_AUCTION_FAVORITE_PLAYER_ADD);
            WaitingUI.Active(false);
            Result result = new Result(reader);
            if (result.isOK)
            {
                // The server sends the card ID back, and that returned value, not the argument
                // that was sent, is the one added to the interest list.
                int CardTID = reader.ReadInt32();
                myClubMgr.auctionMgr.interest.AddInterest(CardTID);
            }
            return result;
        }
        /// <summary> 관심선수 삭제 </summary>
        public static Result OnSend_R_AUCTION_FAVORITE_PLAYER_REMOVE(int CardTID)
        {
            // Same lock-and-send pattern as the add request, with its own protocol type, so an add
            // and a remove can be pending at the same time.
            if (Packet.Lock(PROTOCOL_TYPE.R_AUCTION_FAVORITE_PLAYER_REMOVE) == false)
            {
                return Result.Locked;
            }

            WaitingUI.Active(true);
            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_AUCTION_FAVORITE_PLAYER_REMOVE);
            {
                writer.Serialize(CardTID);
            }
            return writer.SendPacketEx() ? Result.OK : Result.Failed;
        }
        /// <summary> 관심선수 삭제 </summary>
        public static Result OnRecv_A_AUCTION_FAVORITE_PLAYER_REMOVE(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_AUCTION_FAVORITE_PLAYER_REMOVE);
            WaitingUI.Active(false);
            Result result = new Result(reader);
            if (result.isOK)
            {
                int CardTID = reader.ReadInt32();
                // Removal is keyed on the card ID the server returns, matching how the add reply
                // inserts it.
                myClubMgr.auctionMgr.interest.RemoveInterest(CardTID);
            }
            return result;
        }
        /// <summary> 등록 목록 정보 </summary>
        public static Result OnSend_R_AUCTION_REGIST_LIST()
        {
            if (Packet.Lock(PROTOCOL_TYPE.R_AUCTION_REGIST_LIST) == false)
            {
                return Result.Locked;
            }

            WaitingUI.Active(true);
            // This request has no payload; the empty block keeps the layout the same as the other
            // sends.
            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_AUCTION_REGIST_LIST);
            {
            }
            return writer.SendPacketEx() ? Result.OK : Result.Failed;
        }
        /// <summary> 등록 목록 정보 </summary>
        public static Result OnRecv_A_AUCTION_REGIST_LIST(PacketRead reader)
        {
            // The lock released here is the one taken by OnSend_R_AUCTION_REGIST_LIST.
            Packet.Unlock(PROTOCOL_TYPE.R_AUCTION_REGIST_LIST);
            WaitingUI.Active(false);
            Result result = new Result(reader);
            if (result.isOK)
            {
                // The whole registration list is rebuilt from this reply; a failed result leaves
                // the previous list untouched.
                myClubMgr.auctionMgr.regist.ClearGoods();
                byte byCount = reader.ReadByte();
                for (int i = 0; i < byCount; i++)
                {
                    AuctionGoods goods = new AuctionGoods();

                    goods.tradeNo        = reader.ReadInt64();
                    goods.sellType       = (SellType)reader.ReadByte();
                    goods.userKey_Regist = reader.ReadInt32();
                    goods.startPrice     = reader.ReadInt64();
                    goods.bidCount       = reader.ReadInt32();
                    // Unlike the interest search record, this layout has a buyer key between the
                    // bid count and the high price; reading it anywhere else would shift every
                    // later field.
                    goods.userKey_Buy    = reader.ReadInt32();
                    goods.highPrice      = reader.ReadInt64();

                    int cardTID = reader.ReadInt32();
                    int cardUID = reader.ReadInt32();
                    byte attr = reader.ReadByte();
                    int posIdx = reader.ReadInt32();

                    int[] play, attri;
                    int bidExpireTime, waitTime;
                    // bidExpireTime and waitTime hold what the other readers call expireSec and
                    // waitSec, with the expiry already raised by 5.
                    OnRead_A_PLAYER_TRAINING_ATTRIBUTE(reader, out play, out attri, out bidExpireTime, out waitTime);

                    goods.Build(cardTID, cardUID, attr, posIdx, play, attri);

                    // 낙찰 후 대기
                    if (0 < goods.userKey_Buy && 0 < goods.highPrice)
                    {
                        // Both conditions must hold. userKey_Buy 12 with highPrice 500 sets both
                        // timers to zero, while userKey_Buy 12 with highPrice 0 falls to the else
                        // branch and uses the server's times.
                        goods.ActiveTimer(0, 0);
                    }
                    // 입찬
                    else
                    {
                        // Entries that do not meet both conditions get a live countdown from the
                        // wait and expiry values read above.
                        goods.ActiveTimer(waitTime, bidExpireTime);
                    }

                    myClubMgr.auctionMgr.regist.AddGoods(goods);
                }
                // Sorting runs once after all entries are added, not on each insert, and only on a
                // successful reply.
                myClubMgr.auctionMgr.regist.SortByRemain();
            }
            return result;
        }
        /// <summary> 등록 정보(예상 가격) </summary>
        public static Result OnSend_R_AUCTION_REGIST_INFO(int cardTID, int cardUID)
        {
            if (Packet.Lock(PROTOCOL_TYPE.R_AUCTION_REGIST_INFO) == false)
            {
                return Result.Locked;
            }

            WaitingUI.Active(true);
            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_AUCTION_REGIST_INFO);
            {
                // The template ID and the unique card ID are both sent, in that order, and the
                // reply returns them in the same order.
                writer.Serialize(cardTID);
                writer.Serialize(cardUID);
            }
            return writer.SendPacketEx() ? Result.OK : Result.Failed;
        }
        /// <summary> 등록 정보(예상 가격) </summary>
        public static Result OnRecv_A_AUCTION_REGIST_INFO(PacketRead reader, out AuctionRegistInfo registInfo)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_AUCTION_REGIST_INFO);
            WaitingUI.Active(false);
            // registInfo is null on any failed result, so callers must check the Result, or null,
            // before using it.
            registInfo = null;
            Result result = new Result(reader);
            if (result.isOK)
            {
                registInfo          = new AuctionRegistInfo();
                registInfo.cardTID  = reader.ReadInt32();   // 카드ID
                registInfo.cardUID  = reader.ReadInt32();   // 카드UID
                registInfo.basePrice= reader.ReadInt64();   // 최초 시작가
                registInfo.minPrice = reader.ReadInt64();   // 예상 최저 시작가
                registInfo.maxPrice = reader.ReadInt64();   // 예상 최대 시작가
                registInfo.avgPrice = reader.ReadInt64();   // 예상 평균 시작가
            }
            return result;
        }
        /// <summary> 등록 </summary>
        public static Result OnSend_R_AUCTION_REGIST(int cardUID, long price, int timeTID, int sellType)
        {
            if (Packet.Lock(PROTOCOL_TYPE.R_AUCTION_REGIST) == false)
            {
                return Result.Locked;
            }

            WaitingUI.Active(true);
            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_AUCTION_REGIST);
            {
                writer.Serialize(cardUID);
                writer.Serialize(price);
                // timeTID and sellType go out as single bytes, so only their low 8 bits are sent;
                // a value of 300 would arrive as 44.
                writer.Serialize((byte)timeTID);
                writer.Serialize((byte)sellType);
            }
            return writer.SendPacketEx() ? Result.OK : Result.Failed;
        }
        /// <summary> 등록 </summary>
        public static Result OnRecv_A_AUCTION_REGIST(PacketRead reader, out int cardTID)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_AUCTION_REGIST);
            WaitingUI.Active(false);
            // cardTID stays 0 when the result fails or when the card is not found in the roster.
            cardTID = 0;
            Result result = new Result(reader);
            if (result.isOK)
            {
                // tradeNo and commission are read because cardUID and gold come after them in the
                // payload.
                long tradeNo    = reader.ReadInt64();
                int cardUID     = reader.ReadInt32();
                long commission = reader.ReadInt64();   // 수수료
                long gold       = reader.ReadInt64();   // 현재 돈

                // The lookup must come before RemoveCard, because the template ID can no longer be
                // read from the roster once the card is removed.
                PlayerBase player = myClubMgr.roster.FindCard(cardUID);
                if (player != null)
                {
                    cardTID = player.cardTID;
                }
                // RemoveCard runs even when FindCard returned null, and it targets the Inven
                // roster type.
                myClubMgr.roster.RemoveCard(cardUID, RosterType.Inven);
                // Gold is set to the absolute balance from the reply, not adjusted by a delta, so
                // the client value matches the server no matter what it held before.
                userInfo.SetMoney(MoneyType.Gold, gold);
            }
            return result;
        }
        /// <summary> 등록 취소 </summary>
        public static Result OnSend_R_AUCTION_REGIST_CANCEL(long tradeNo)
        {
            if (Packet.Lock(PROTOCOL_TYPE.R_AUCTION_REGIST_CANCEL) == false)
            {
                return Result.Locked;
            }

            WaitingUI.Active(true);
            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_AUCTION_REGIST_CANCEL);
            {
                writer.Serialize(tradeNo);
            }
            return writer.SendPacketEx() ? Result.OK : Result.Failed;
        }
        /// <summary> 등록 취소 </summary>
        public static Result OnRecv_A_AUCTION_REGIST_CANCEL(PacketRead reader)
        {
            // Cancelling releases the R_AUCTION_REGIST_CANCEL lock, not the registration lock.
            Packet.Unlock(PROTOCOL_TYPE.R_AUCTION_REGIST_CANCEL);
            WaitingUI.Active(false);
            Result result = new Result(reader);
            if (result.isOK)
            {
                long tradeNo    = reader.ReadInt64();
                int cardUID     = reader.ReadInt32();
                // The goods entry is dropped by trade number alone; cardUID is read, but the
                // roster is not changed here.
                myClubMgr.auctionMgr.regist.RemoveGoods(tradeNo);
            }
            return result;
        }
        /// <summary> 물품 정보</summary>
        public static Result OnSend_R_AUCTION_GOODS_INFO(long tradeNo)
        {
            if (Packet.Lock(PROTOCOL_TYPE.R_AUCTION_GOODS_INFO) == false)
            {
                return Result.Locked;
            }

            WaitingUI.Active(true);
            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_AUCTION_GOODS_INFO);
            {
                writer.Serialize(tradeNo);
            }
            return writer.SendPacketEx() ? Result.OK : Result.Failed;
        }
        /// <summary> 물품 정보</summary>
        public static Result OnRecv_A_AUCTION_GOODS_INFO(PacketRead reader, out AuctionGoodsInfo goodsInfo)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_AUCTION_GOODS_INFO);
            WaitingUI.Active(false);
            // goodsInfo is created before the result is checked, so callers always get an object,
            // but on failure its fields keep their defaults.
            goodsInfo = new AuctionGoodsInfo();
            Result result = new Result(reader);
            if (result.isOK)
            {
                goodsInfo.minPrice  = reader.ReadInt64();
                goodsInfo.maxPrice  = reader.ReadInt64();
                goodsInfo.avgPrice  = reader.ReadInt64();

                goodsInfo.tradeNo       = reader.ReadInt64();
                goodsInfo.sellType      = reader.ReadByte();
                // The seller key, bid count, buyer key and current price must be read in this
                // order so the card fields that follow line up.
                int userKey = reader.ReadInt32();
                goodsInfo.startPrice    = reader.ReadInt64();       // 시작가
                int bidCount            = reader.ReadInt32();       // 입찰 수
                int userKeyBuy          = reader.ReadInt32();

                long curPrice           = reader.ReadInt64();       // 현재가

                int cardTID             = reader.ReadInt32();
                int cardUID             = reader.ReadInt32();
                byte attr               = reader.ReadByte();
                int posIdx              = reader.ReadInt32();

                // The null check below handles the case where no card is built. The stat and
                // attribute reads run either way, so the reader still reaches the timer fields at
                // the end.
                goodsInfo.playerBase    = PlayerFactory.BuildNewCard(cardTID);
                StatUnit play           = StatUnit.Build();
                // Each of the 21 bytes is stored under the PlayerDetailStat whose value equals its
                // index, so byte 0 goes to stat 0 and byte 20 to stat 20.
                for (int i = 0; i < 21; i++)
                {
                    byte value = reader.ReadByte();
                    play.Add((PlayerDetailStat)i, value);
                }

                List<MyClub.Attribute> attriList = new List<MyClub.Attribute>();
                for (int i = 0; i < 3; i++)
                {
                    int value = reader.ReadInt32();
                    // The loop index is also the attribute slot, so the three values become slots
                    // 0, 1 and 2 in arrival order.
                    MyClub.Attribute attribute = new MyClub.Attribute(i, value);
                    attriList.Add(attribute);
                }

                if (goodsInfo.playerBase != null)
                {
                    // MyClubInfoInit must run first, because the training, attribute and stat
                    // calls below all write into myClubInfo.
                    goodsInfo.playerBase.MyClubInfoInit();
                    goodsInfo.playerBase.MyClubAddStat(MyClub.PlayerStatus.Training, play);
                    goodsInfo.playerBase.myClubInfo.training.Build(cardUID, attr);

                    // All three attributes are built before GetStat is called in the next
                    // statement, so the attribute stat added there counts every slot.
                    for (int i = 0; i < attriList.Count; i++)
                    {
                        goodsInfo.playerBase.myClubInfo.attribute.Build(attriList[i]);
                    }
                    // 속성 스텟
                    goodsInfo.playerBase.MyClubAddStat(PlayerStatus.Attribute, goodsInfo.playerBase.myClubInfo.attribute.GetStat());

                    // Condition is applied last, after the training and attribute stats are in,
                    // using the listed position index, 0, and the current day of week from
                    // Manage.Utility.
                    goodsInfo.playerBase.ApplyCondition(posIdx, 0, Manage.Utility.dayOfWeek);
                }

                // Same +5 adjustment as in OnRead_A_PLAYER_TRAINING_ATTRIBUTE: a received 60
                // becomes 65. These three values end the payload.
                int expireSec   = reader.ReadInt32() + 5;         // 입찰종료시간(초)
                int waitSec     = reader.ReadInt32();   // 입찰후 대기(초)
                long recommendPrice = reader.ReadInt64();   // 추천가
            }
            return result;
        }
        /// <summary> 입찰 목록</summary>
        public static Result OnSend_R_AUCTION_BID_LIST()
        {
            if (Packet.Lock(PROTOCOL_TYPE.R_AUCTION_BID_LIST) == false)
            {
                return Result.Locked;
            }

            WaitingUI.Active(true);
            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_AUCTION_BID_LIST);
            {
            }
            return writer.SendPacketEx() ? Result.OK : Result.Failed;
        }
        /// <summary> 입찰 목록</summary>
        public static Result OnRecv_A_AUCTION_BID_LIST(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_AUCTION_BID_LIST);
            WaitingUI.Active(false);
            Result result = new Result(reader);
            if (result.isOK)
            {
                // The bid list is rebuilt from scratch; on failure the old list stays.
                myClubMgr.auctionMgr.bid.ClearGoods();

                myClubMgr.auctionMgr.recruit.remainBicCount = reader.ReadByte();
                myClubMgr.auctionMgr.recruit.maxBidCount    = reader.ReadByte();

                byte size = reader.ReadByte();
                for (int i = 0; i < size; i++)
                {
                    AuctionGoods ag = new AuctionGoods();

                    ag.tradeNo          = reader.ReadInt64();
                    ag.sellType         = (SellType)reader.ReadByte();
                    ag.userKey_Regist   = reader.ReadInt32();
                    ag.startPrice       = reader.ReadInt64();
                    ag.bidCount         = reader.ReadInt32();
                    ag.userKey_Buy      = reader.ReadInt32();
                    ag.highPrice        = reader.ReadInt64();
                    // Every entry in this list is one the user bid on, so the flag is set directly
                    // instead of being looked up by trade number as in the interest search.
                    ag.isRegistBid      = true;

                    int cardTID         = reader.ReadInt32();
                    int cardUID         = reader.ReadInt32();
                    byte attr           = reader.ReadByte();
                    int posIdx          = reader.ReadInt32();

                    int[] play, attri;
                    int expireSec, waitSec;
                    OnRead_A_PLAYER_TRAINING_ATTRIBUTE(reader, out play, out attri, out expireSec, out waitSec);
                    ag.Build(cardTID, cardUID, attr, posIdx, play, attri);
                    ag.ActiveTimer(waitSec, expireSec);

                    myClubMgr.auctionMgr.bid.AddGoods(ag);
                }
            }
            return result;
        }
        /// <summary> 입찰하기</summary>
        public static Result OnSend_R_AUCTION_BID(long TradeNo, long BidPrice)
        {
            if (Packet.Lock(PROTOCOL_TYPE.R_AUCTION_BID) == false)
            {
                return Result.Locked;
            }

            WaitingUI.Active(true);
            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_AUCTION_BID);
            {
                writer.Serialize(TradeNo);
                writer.Serialize(BidPrice);
            }
            return writer.SendPacketEx() ? Result.OK : Result.Failed;
        }
        /// <summary> 입찰하기</summary>
        public static Result OnRecv_A_AUCTION_BID(PacketRead reader, out int cardTID)
        {
            // The cardTID out value is reset before parsing, so it reads 0 on any non-OK result.
            Packet.Unlock(PROTOCOL_TYPE.R_AUCTION_BID);
            WaitingUI.Active(false);
            cardTID = 0;
            Result result = new Result(reader);
            if (result.isOK)
            {
                long TradeNo            = reader.ReadInt64();
                // The returned trade number and top price come before the bid counters and must be
                // read to reach them.
                long MaxPrice           = reader.ReadInt64();
                myClubMgr.auctionMgr.recruit.remainBicCount = reader.ReadByte();
                myClubMgr.auctionMgr.recruit.maxBidCount    = reader.ReadByte();
                // This template ID is handed back to the caller through the out parameter.
                cardTID                 = reader.ReadInt32();
                long gold               = reader.ReadInt64();      // 현재 돈
                // The gold balance is replaced with the server's value, as in the registration
                // reply.
                userInfo.SetMoney(MoneyType.Gold, gold);
            }
            return result;
        }
        /// <summary> 즉시 구매하기</summary>
        public static Result OnSend_R_AUCTION_BUYOUT(long tradeNo, long price)
        {
            if (Packet.Lock(PROTOCOL_TYPE.R_AUCTION_BUYOUT) == false)
            {
                return Result.Locked;
            }

            WaitingUI.Active(true);
            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_AUCTION_BUYOUT);
            {
                writer.Serialize(tradeNo);
                writer.Serialize(price);
            }
            return writer.SendPacketEx() ? Result.OK : Result.Failed;
        }
        /// <summary> 즉시 구매하기</summary>
        public static Result OnRecv_A_AUCTION_BUYOUT(PacketRead reader, out int cardTID)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_AUCTION_BUYOUT);
            WaitingUI.Active(false);
            cardTID = 0;
            Result result = new Result(reader);
            if (result.isOK)
            {
                long tradeNo    = reader.ReadInt64();
                cardTID         = reader.ReadInt32();
                // UID is read as 8 bytes, while value, attr and pos are 4-byte ints widened to
                // long; these widths must match the payload or the money fields that follow are
                // misread.
                long UID        = reader.ReadInt64();
                long value      = reader.ReadInt32();
                long attr       = reader.ReadInt32();
                long pos        = reader.ReadInt32();
                long gold       = reader.ReadInt64();      // 현재 돈
                long gem        = reader.ReadInt64();      // 현재 유료캐시
                long mileage    = reader.ReadInt64();      // 현재 마일리지

                // All three balances are replaced with the server's totals in one step, each set
                // to an absolute value.
                userInfo.SetMoney(MoneyType.Gold, gold);
                userInfo.SetMoney(MoneyType.Cash, gem);
                userInfo.SetMoney(MoneyType.Mileage, mileage);
            }
            return result;
        }
        /// <summary> 거래 현황 : 판매자</summary>
        public static Result OnSend_R_AUCTION_RECV_SELLER(long tradeNo)
        {
            if (Packet.Lock(PROTOCOL_TYPE.R_AUCTION_RECV_SELLER) == false)
            {
                return Result.Locked;
            }

            WaitingUI.Active(true);
            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_AUCTION_RECV_SELLER);
            {
                writer.Serialize(tradeNo);
            }
            return writer.SendPacketEx() ? Result.OK : Result.Failed;
        }
        /// <summary> 거래 현황 : 판매자</summary>
        public static Result OnRecv_A_AUCTION_RECV_SELLER(PacketRead reader, out AuctionGoodsRecv goodsRecv)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_AUCTION_RECV_SELLER);
            WaitingUI.Active(false);
            // goodsRecv is never null, even on failure; only its fields stay at their defaults.
            goodsRecv = new AuctionGoodsRecv();
            Result result = new Result(reader);
            if (result.isOK)
            {
                goodsRecv.tradeNo               = reader.ReadInt64();
                goodsRecv.bidPrice              = reader.ReadInt64();
                goodsRecv.commissionPrice       = reader.ReadInt64();
                goodsRecv.rewardPrice           = reader.ReadInt64();
                goodsRecv.cardTID               = reader.ReadInt32();

                // The card's UID, attribute, position, 21 stat bytes and 3 attribute ints close
                // the record; they are read so the reader ends past this reply.
                int cardUID = reader.ReadInt32();
                byte attr   = reader.ReadByte();
                int posIdx  = reader.ReadInt32();
                for (int i = 0; i < 21; i++)
                {
                    reader.ReadByte();
                }
                for (int i = 0; i < 3; i++)
                {
                    reader.ReadInt32();
                }
            }
            return result;
        }
        /// <summary> 거래 현황 : 입찰자</summary>
        public static Result OnSend_R_AUCTION_RECV_BIDDER(long tradeNo)
        {
            if (Packet.Lock(PROTOCOL_TYPE.R_AUCTION_RECV_BIDDER) == false)
            {
                return Result.Locked;
            }

            WaitingUI.Active(true);
            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_AUCTION_RECV_BIDDER);
            {
                writer.Serialize(tradeNo);
            }
            return writer.SendPacketEx() ? Result.OK : Result.Failed;
        }
        /// <summary> 거래 현황 : 입찰자</summary>
        public static Result OnRecv_A_AUCTION_RECV_BIDDER(PacketRead reader, out AuctionGoodsRecv goodsRecv)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_AUCTION_RECV_BIDDER);
            WaitingUI.Active(false);
            goodsRecv = new AuctionGoodsRecv();
            Result result = new Result(reader);
            if (result.isOK)
            {
                goodsRecv.tradeNo               = reader.ReadInt64();
                // isBuy is true only for a byte of exactly 1; 0 or any other value gives false.
                goodsRecv.isBuy                 = 1 == reader.ReadByte();
                goodsRecv.bidPrice              = reader.ReadInt64();
                goodsRecv.cardTID               = reader.ReadInt32();

                int cardUID     = reader.ReadInt32();
                byte attr       = reader.ReadByte();
                int posIdx      = reader.ReadInt32();
                // 스탯
                StatUnit play = StatUnit.Build();
                // The 21 stat bytes and 3 attribute ints are read and dropped, the same tail as
                // the seller reply.
                for (int i = 0; i < 21; i++)
                {
                    reader.ReadByte();
                }
                for (int i = 0; i < 3; i++)
                {
                    reader.ReadInt32();
                }
            }
            return result;
        }
        /// <summary> 핫 이슈 데이터 조회</summary>
        public static Result OnSend_R_AUCTION_HOT_ISSUE_PLAYER(byte weekAgo)
        {
            // The lock and packet use the R_AUCTION_RECV_HOT_ISSUE_PLAYER type even though the
            // method name has no RECV; the receive handler unlocks that same type.
            if (Packet.Lock(PROTOCOL_TYPE.R_AUCTION_RECV_HOT_ISSUE_PLAYER)==false)
            {
                return Result.Locked;
            }

            WaitingUI.Active(true);
            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_AUCTION_RECV_HOT_ISSUE_PLAYER);
            {
                // weekAgo is sent as a single byte.
                writer.Serialize(weekAgo);
            }
            return writer.SendPacketEx() ? Result.OK : Result.Failed;
        }
        /// <summary> 핫 이슈 데이터 조회</summary> 
        public static Result OnRecv_A_AUCTION_HOT_ISSUE_PLAYER(PacketRead reader, out AuctionHotIssueInfo auctionHotIssueInfo, out List<AuctionHotIssueItemInfo> lstHotIssueInfos)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_AUCTION_RECV_HOT_ISSUE_PLAYER);
            WaitingUI.Active(false);
            // Both outputs exist before the result is checked, so a failed reply gives a default
            // info object and an empty list.
            auctionHotIssueInfo = new AuctionHotIssueInfo();
            lstHotIssueInfos = new List<AuctionHotIssueItemInfo>();
            Result result = new Result(reader);
            if (result.isOK)
            {
                auctionHotIssueInfo.startDate    = reader.ReadInt32();           // 요청일과 다를경우 snapshot 갱신
                auctionHotIssueInfo.nowDate      = reader.ReadInt32();           // 요청 날짜(snapshot 날짜와 비교해서 request날짜가 다른데 반환 날짜와 같으면 갱신 하지 않음)
                auctionHotIssueInfo.isWeekDiff   = reader.ReadByte();           // 주간 비교 체크 0 이면 데이터 갱신X 1이면 최신 정보

                // Only a value of exactly 1 is followed by a list in the payload; for 0 or any
                // other value lstHotIssueInfos stays empty.
                if (auctionHotIssueInfo.isWeekDiff == 1)
                {
                     // The entry count is one byte, so at most 255 hot-issue entries are read.
                     byte size = reader.ReadByte();
                    for (int i = 0; i < size; i++)
                    {
                        AuctionHotIssueItemInfo hotIssueInfo    = new AuctionHotIssueItemInfo();
                        hotIssueInfo.type                       = reader.ReadByte();          // 타입(1:평균몸값 상승, 2:평균몸값 하락,3:평균몸값 TOP, 4: 조회 TOP, 5:입찰 TOP)
                        hotIssueInfo.cardTID                    = reader.ReadInt32();
                        hotIssueInfo.value                      = reader.ReadInt64();
                        lstHotIssueInfos.Add(hotIssueInfo);
                    }
                }
            }
            return result;
        }
        /// <summary> 구매 이력 </summary>
        public static Result OnSend_R_AUCTION_HISTORY_BUY()
        {
            if (Packet.Lock(PROTOCOL_TYPE.R_AUCTION_HISTORY_BUY) == false)
            {
                return Result.Locked;
            }

            WaitingUI.Active(true);
            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_AUCTION_HISTORY_BUY);
            {
            }
            return writer.SendPacketEx() ? Result.OK : Result.Failed;
        }
        /// <summary> 구매 이력 </summary>
        public static Result OnRecv_A_AUCTION_HISTORY_BUY(PacketRead reader, out List<MyClub.AuctionHistory> lst)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_AUCTION_HISTORY_BUY);
            WaitingUI.Active(false);
            // lst is always non-null; it is simply empty when the result fails or the count is
            // zero.
            lst = new List<MyClub.AuctionHistory>();
            Result result = new Result(reader);
            if (result.isOK)
            {
                byte size = reader.ReadByte();
                for (int i = 0; i < size; i++)
                {
                    AuctionHistory data = new AuctionHistory();
                    data.sellType = (SellType)reader.ReadByte();
                    data.cardTID = reader.ReadInt32();
                    data.price = reader.ReadInt64();
                    // State and sell type arrive as bytes and are cast to their enums without a
                    // range check, so an unknown byte becomes an unnamed enum value.
                    data.state = (AuctionHistory.State)reader.ReadByte();
                    // The date is an 8-byte double on the wire and is stored as it is read.
                    data.date = reader.ReadDouble();
                    lst.Add(data);
                }
            }
            return result;
        }
        /// <summary> 판매 이력 </summary>
        public static Result OnSend_R_AUCTION_HISTORY_REGIST()
        {
            if (Packet.Lock(PROTOCOL_TYPE.R_AUCTION_HISTORY_REGIST) == false)
            {
                return Result.Locked;
            }

            WaitingUI.Active(true);
            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_AUCTION_HISTORY_REGIST);
            {
            }
            return writer.SendPacketEx() ? Result.OK : Result.Failed;
        }
        /// <summary> 판매 이력 </summary>
        public static Result OnRecv_A_AUCTION_HISTORY_REGIST(PacketRead reader, out List<MyClub.AuctionHistory> lst)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_AUCTION_HISTORY_REGIST);
            WaitingUI.Active(false);
            lst = new List<MyClub.AuctionHistory>();
            Result result = new Result(reader);
            if (result.isOK)
            {
                byte size = reader.ReadByte();
                for (int i = 0; i < size; i++)
                {
                    AuctionHistory data = new AuctionHistory();
                    // Same record layout as the purchase history: sell type, card ID, price, state
                    // byte and date.
                    data.sellType = (SellType)reader.ReadByte();
                    data.cardTID = reader.ReadInt32();
                    data.price = reader.ReadInt64();
                    byte state = reader.ReadByte();
                    data.state = (AuctionHistory.State)state;
                    data.date = reader.ReadDouble();
                    lst.Add(data);
                }
            }
            return result;
        }
        #endregion
        #region [E_AUCTION]
        /// <summary> [E] 입찰 유찰 </summary>
        public static Result OnRecv_E_AUCTION_SOLD_FAIL(PacketRead reader)
        {
            // The [E] handlers only build the Result; they neither unlock a protocol nor hide the
            // overlay, because none of the sends in this file locks their types.
            Result result = new Result(reader);
            if (result.isOK)
            {
            }
            return result;
        }
        /// <summary> [E] 입찰 성공 </summary>
        public static Result OnRecv_E_AUCTION_BID_SUCCESSFUL(PacketRead reader)
        {
            Result result = new Result(reader);
            if (result.isOK)
            {
            }
            return result;
        }
        /// <summary> [E] 입찰 실패 </summary>
        public static Result OnRecv_E_AUCTION_BID_FAIL(PacketRead reader)
        {
            Result result = new Result(reader);
            if (result.isOK)
            {
            }
            return result;
        }
        #endregion
        /// <summary> A_PLAYER_TRAINING_ATTRIBUTE 데이터 읽기 </summary>
        private static void OnRead_A_PLAYER_TRAINING_ATTRIBUTE(PacketRead reader, out int[] training, out int[] attribute, out int expireSec, out int waitSec)
        {
            // Used by the interest, registration and bid list readers; the caller must already
            // have read the four card fields so the reader sits at the training bytes.
            training = new int[21];
            for (int i = 0; i < training.Length; i++)
            {
                // Each training value is one byte widened to int, so it always falls in 0–255.
                training[i] = reader.ReadByte();
            }

            attribute = new int[3];
            for (int i = 0; i < attribute.Length; i++)
            {
                attribute[i] = reader.ReadInt32();
            }

            // The server's end time gets 5 added before use, so 120 from the wire becomes 125; the
            // wait time is taken unchanged.
            expireSec   = reader.ReadInt32() + 5;  // 입찰종료시간
            waitSec     = reader.ReadInt32();    // 입찰후 대기(초) 
        }
        /// <summary> 버서스 리스트 조회 S </summary> 
        public static Result OnSend_R_VERSUS_LOBBY_INFO(byte btType)
        {
            // Same lock-then-send pattern as the auction requests, and the single payload byte is
            // btType.
            if (Packet.Lock(PROTOCOL_TYPE.R_VERSUS_LOBBY_INFO) == false)
            {
                return Result.Locked;
            }
            WaitingUI.Active(true);
            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_VERSUS_LOBBY_INFO);
            {
                writer.Serialize(btType);
            }
            return writer.SendPacketEx() ? Result.OK : Result.Failed;
        }
    }
}
