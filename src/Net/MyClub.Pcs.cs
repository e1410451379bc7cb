/*
 * Client-side senders and reply handlers for the club-management messages exchanged with the game
 * server: the main-menu ranking summary, club creation, farm and inventory expansion, moving cards
 * between lineup, inventory and storage (farm), recruiting coaches and staff, and card training
 * and conversion. Each OnSend method takes a per-protocol lock, shows the waiting overlay,
 * serializes its arguments and sends; the matching OnRecv method releases that lock, hides the
 * overlay and builds a Result from the reader. Only when that Result is OK does the handler read
 * the payload, in exactly the order the server wrote it, and apply it to the shared myClubMgr
 * roster and buff state or to userInfo money. Roster changes are wrapped in ResetBuffs before and
 * ReSettingBuffs after, so that team buffs are recomputed from the new arrangement.
 */
namespace Net
{
    using System.Collections.Generic;
    using UnityEngine;

    public static partial class GProtocol
    {
        #region R_MYCLUB_MAININFO
        /// <summary>
        /// Parses the main-menu summary: the player's own grade level and ranks, then two lists
        /// (Rank and Growth), each padded to five entries. The lock is released before the Result
        /// is built, so a failed reply still frees R_MYCLUB_MAININFO. This handler has no matching
        /// sender here and does not touch the waiting overlay.
        /// </summary>
        public static Result OnRecv_A_MYCLUB_MAININFO(PacketRead reader)
        {
            {
                // Ž†ąžĚīŽłĒŽ∂ÄŪĄį ŽĻľŽĄ§Žč§.
                Packet.Unlock(PROTOCOL_TYPE.R_MYCLUB_MAININFO);
            }
            // Result construction reads the status fields from the front of the packet, so the
            // payload reads below start right after them.
            Result ret = new Result(reader);

            // On a non-OK result nothing else is read and the stored ranker data is left as it
            // was.
            if (ret.isOK)
            {
                // ŪĆÄžě•žĚė Ž†ąŽ≤®, ŽāėžĚė ŪėĄžě¨ žąúžúĄ, ŽāėžĚė žĶúŽĆÄ žąúžúĄ
                int teamGradeLv = reader.ReadByte();
                // The wire order is grade byte, current rank, highest rank, but SetMyInfo takes
                // them as (rank, highest, grade).
                int myRank = reader.ReadInt32();
                int myHighestRank = reader.ReadInt32();

                // The rankers collection is cleared after this, so each reply fully replaces both
                // lists rather than merging into them.
                myClubMgr.mainMenuInfo.SetMyInfo(
                    myRank, myHighestRank, teamGradeLv);

                // žąúžúĄ ŪĆÄŽď§žĚė ž†ēŽ≥ī(Ží°žä§ŪĄį ŪŹ¨Ūē®) 5ŽĒĪ
                myClubMgr.mainMenuInfo.rankers.Clear();

                // 1. RANK
                int cntHigherRank = (int)reader.ReadByte();
                // Each real entry on the wire is an Int32 account ID, a string name and an Int32
                // ranking, read in that order by the initializer.
                for (int i = 0; i < cntHigherRank; ++i)
                {
                    // Object initializer members are evaluated in textual order, so the three
                    // reads below consume accountID, then accountName, then ranking.
                    var ranker = new MainMenu.Ranker
                    {
                        accountID = reader.ReadInt32(),
                        accountName = reader.ReadString(),
                        ranking = reader.ReadInt32()
                    };
                    // Rank entries and Growth entries share one collection and are told apart only
                    // by the MyClubType key.
                    myClubMgr.mainMenuInfo.rankers.Add(MainMenu.MyClubType.Rank, ranker);
                }

                // 1-2. LessRank Dummy
                for (int i = 0; i < 5 - cntHigherRank; ++i)
                {
                    // Placeholder rows fill the list up to five slots. With 3 real entries the
                    // filler loop runs twice and adds rankings 4 and 5 (3 + 1 + 0 and 3 + 1 + 1).
                    // With 5 or more real entries the bound 5 - count is zero or negative, so no
                    // filler is added.
                    var ranker = new MainMenu.Ranker
                    {
                        accountID = 0,
                        accountName = null,
                        ranking = cntHigherRank + 1 + i
                    };
                    // Filler rows carry account ID 0 and a null name, which lets later display
                    // code tell them apart from real players.
                    myClubMgr.mainMenuInfo.rankers.Add(MainMenu.MyClubType.Rank, ranker);
                }

                // 2. GROWTH
                cntHigherRank = (int)reader.ReadByte();
                // The same count variable is reused for the Growth list: a fresh count byte, then
                // that many account ID, name and ranking triples.
                for (int i = 0; i < cntHigherRank; ++i)
                {
                    // Same initializer layout as the Rank list, so the field order on the wire is
                    // identical for both lists.
                    var ranker = new MainMenu.Ranker
                    {
                        accountID = reader.ReadInt32(),
                        accountName = reader.ReadString(),
                        ranking = reader.ReadInt32()
                    };
                    myClubMgr.mainMenuInfo.rankers.Add(MainMenu.MyClubType.Growth, ranker);
                }

                // 2-2. LessRank Dummy
                for (int i = 0; i < 5 - cntHigherRank; ++i)
                {
                    // Growth filler rankings continue from the Growth count, independent of how
                    // many Rank entries there were. For example, 2 Growth entries produce fillers
                    // ranked 3, 4 and 5.
                    var ranker = new MainMenu.Ranker
                    {
                        accountID = 0,
                        accountName = null,
                        ranking = cntHigherRank + 1 + i
                    };
                    myClubMgr.mainMenuInfo.rankers.Add(MainMenu.MyClubType.Growth, ranker);
                }

                // Sorting runs once, after both lists and their filler rows have been added.
                myClubMgr.mainMenuInfo.rankers.Sort();
            }

            // The caller receives the server Result whether or not the payload was applied.
            return ret;
        }
        #endregion

        #region R_MYCLUB_CREATE
        /// <summary>
        /// Requests club creation for the given team group. If the lock for this protocol is
        /// already held, the method returns Result.Locked without showing the overlay or sending
        /// anything.
        /// </summary>
        public static Result OnSend_R_MYCLUB_CREATE(byte TeamGroupUID)
        {
            // ž†ąžĚīŽłĒžóź ŽĻĄŪäłždĒdŽč§.
            if (false == Packet.Lock(PROTOCOL_TYPE.R_MYCLUB_CREATE))
            {
                // Ž¨łž†úÍįÄ žěąžĚĆ. žĚīŽĮł ŽĻĄŪäł Ž™Ľ ŽĻĄŪäł Ž™Ľ.
                return Result.Locked;
            }

            // The overlay is hidden again only in OnRecv_A_MYCLUB_CREATE, together with the lock
            // release.
            WaitingUI.Active(true);

            PacketWriter writer
                = netMgr.PacketEx(PROTOCOL_TYPE.R_MYCLUB_CREATE);

            // The team-group UID is written as a single byte, matching the byte the reply handler
            // reads back.
            writer.Serialize(TeamGroupUID);

            // Result.OK only means the packet was handed to the sender. The lock stays held until
            // the reply handler unlocks it.
            return (true == writer.SendPacketEx(false))
                ? Result.OK : Result.Failed;
        }

        /// <summary>
        /// Reply to club creation. The unlock and overlay hide happen before the Result is read, so
        /// they also run on a server error.
        /// </summary>
        public static Result OnRecv_A_MYCLUB_CREATE(PacketRead reader)
        {
            // Ž¨īž°įÍĪī ŽĻľŽĄ§Žč§.
            Packet.Unlock(PROTOCOL_TYPE.R_MYCLUB_CREATE);
            WaitingUI.Active(false);
            Result ret = new Result(reader);

            if (ret.isOK == true)
            {
                // The team group the server echoes back arrives as a byte and is widened to int
                // for the manager.
                myClubMgr.SetTeamGroupTID(
                    (int)reader.ReadByte());

                // The creation state is set only after the team group is stored, and only on an OK
                // reply.
                myClubMgr.SetCreate(
                    MyClub.CreateState.NowCreate);
            }

            return ret;
        }
        #endregion

        #region R_MYCLUB_FARM_EXTEND
        /// <summary>
        /// Requests a farm (storage) expansion. The current size is sent as a 16-bit value so the
        /// server can check it against its own record.
        /// </summary>
        public static Result OnSend_R_MYCLUB_FARM_EXTEND(short currentStorageSize)
        {
            // ž†ąžĚīŽłĒžóź ŽĻĄŪäłždĒdŽč§.
            if (false == Packet.Lock(PROTOCOL_TYPE.R_MYCLUB_FARM_EXTEND))
            {
                // Ž¨łž†úÍįÄ žěąžĚĆ. žĚīŽĮł ŽĻĄŪäł Ž™Ľ ŽĻĄŪäł Ž™Ľ.
                return Result.Locked;
            }

            WaitingUI.Active(true);

            PacketWriter writer
                = netMgr.PacketEx(PROTOCOL_TYPE.R_MYCLUB_FARM_EXTEND);

            // A short is written here, and the reply carries the new size as Int16.
            writer.Serialize(currentStorageSize);

            return (true == writer.SendPacketEx(false))
                ? Result.OK : Result.Failed;
        }

        /// <summary>
        /// Reply to the farm expansion: updates gold and cash, then the roster's storage capacity.
        /// </summary>
        public static Result OnRecv_A_MYCLUB_FARM_EXTEND(PacketRead reader)
        {
            // Ž¨īž°įÍĪī ŽĻľŽĄ§Žč§.
            Packet.Unlock(PROTOCOL_TYPE.R_MYCLUB_FARM_EXTEND);
            WaitingUI.Active(false);
            Result ret = new Result(reader);

            if (ret.isOK == true)
            {
                // The log and old-size fields are read only to move the reader past them, so that
                // the money and new-size fields that follow line up.
                int log = reader.ReadInt32();
                int oldStorageSize = reader.ReadInt32();
                long gold = reader.ReadInt64();
                long cash = reader.ReadInt64();

                // Balances are replaced with the server's absolute values rather than having a
                // cost subtracted on the client.
                userInfo.SetMoney(MoneyType.Gold, gold);
                userInfo.SetMoney(MoneyType.Cash, cash);

                // The new capacity comes after the two money fields. Reading it earlier would
                // shift every later field.
                short newStorageSize = reader.ReadInt16();
                myClubMgr.roster.ResetStorageMaxCount(newStorageSize);
            }

            return ret;
        }
        #endregion

        #region R_MYCLUB_INVENTORY_EXTEND
        /// <summary>
        /// Requests an inventory expansion. It follows the same lock, overlay and send pattern as
        /// the farm expansion, with the current inventory size written as a short.
        /// </summary>
        public static Result OnSend_R_MYCLUB_INVENTORY_EXTEND(short currentInvenSize)
        {
            // ž†ąžĚīŽłĒžóź ŽĻĄŪäłždĒdŽč§.
            if (false == Packet.Lock(PROTOCOL_TYPE.R_MYCLUB_INVENTORY_EXTEND))
            {
                // Ž¨łž†úÍįÄ žěąžĚĆ. žĚīŽĮł ŽĻĄŪäł Ž™Ľ ŽĻĄŪäł Ž™Ľ.
                return Result.Locked;
            }

            WaitingUI.Active(true);

            PacketWriter writer
                = netMgr.PacketEx(PROTOCOL_TYPE.R_MYCLUB_INVENTORY_EXTEND);

            writer.Serialize(currentInvenSize);

            return (true == writer.SendPacketEx(false))
                ? Result.OK : Result.Failed;
        }

        /// <summary>
        /// Reply to the inventory expansion. The field layout is the same as the farm reply: log,
        /// old size, gold, cash, then the new size as Int16.
        /// </summary>
        public static Result OnRecv_A_MYCLUB_INVENTORY_EXTEND(PacketRead reader)
        {
            // Ž¨īž°įÍĪī ŽĻľŽĄ§Žč§.
            Packet.Unlock(PROTOCOL_TYPE.R_MYCLUB_INVENTORY_EXTEND);
            WaitingUI.Active(false);
            Result ret = new Result(reader);

            if (ret.isOK == true)
            {
                // These two Int32 fields are consumed only to reach the money fields behind them.
                int log = reader.ReadInt32();
                int oldInvenSize = reader.ReadInt32();
                long gold = reader.ReadInt64();
                long cash = reader.ReadInt64();

                userInfo.SetMoney(MoneyType.Gold, gold);
                userInfo.SetMoney(MoneyType.Cash, cash);

                short newInvenSize = reader.ReadInt16();
                // The new size is applied to the inventory capacity, not the storage capacity.
                myClubMgr.roster.ResetInvenMaxCount(newInvenSize);
            }

            return ret;
        }
        #endregion

        #region R_MYCLUB_FARM_REGIST
        /// <summary>
        /// Sends the cards to move from inventory into the farm. The count is written as one byte,
        /// so the list must hold at most 255 cards; 256 would be written as a count of 0 while all
        /// 256 UIDs still follow.
        /// </summary>
        public static Result OnSend_R_MYCLUB_FARM_REGIST(List<PlayerBase> lst)
        {
            // ž†ąžĚīŽłĒžóź ŽĻĄŪäłždĒdŽč§.
            if (false == Packet.Lock(PROTOCOL_TYPE.R_MYCLUB_FARM_REGIST))
            {
                // Ž¨łž†úÍįÄ žěąžĚĆ. žĚīŽĮł ŽĻĄŪäł Ž™Ľ ŽĻĄŪäł Ž™Ľ.
                return Result.Locked;
            }

            WaitingUI.Active(true);

            PacketWriter writer
                = netMgr.PacketEx(PROTOCOL_TYPE.R_MYCLUB_FARM_REGIST);

            // The count byte precedes the UIDs, which are read back in the same order by the
            // server.
            writer.Serialize((byte)lst.Count);
            for(int i = 0; i < lst.Count; i++)
                writer.Serialize(lst[i].cardUID);

            return (true == writer.SendPacketEx(false))
                ? Result.OK : Result.Failed;
        }

        /// <summary>
        /// Reply to the farm registration. It moves each confirmed card from inventory to storage
        /// and reports the first moved card and the number of others through info. info is always
        /// assigned, even on a failed reply, because it is an out parameter.
        /// </summary>
        public static Result OnRecv_A_MYCLUB_FARM_REGIST(PacketRead reader, out LineupMoveInfo info)
        {
            // Ž¨īž°įÍĪī ŽĻľŽĄ§Žč§.
            Packet.Unlock(PROTOCOL_TYPE.R_MYCLUB_FARM_REGIST);
            WaitingUI.Active(false);
            info = new LineupMoveInfo();
            Result ret = new Result(reader);

            if (ret.isOK == true)
            {
                // Buffs are cleared before any card moves and rebuilt after all of them, so the
                // buffs never reflect a half-moved roster.
                myClubMgr.ResetBuffs();

                byte cnt = reader.ReadByte();
                for (int i = 0; i < cnt; i++)
                {
                    int UID = reader.ReadInt32();
                    // The server's list is authoritative: the client moves exactly the UIDs it
                    // returns, which may differ from the UIDs that were sent.
                    PlayerBase playerBase = myClubMgr.roster.MoveInvenToStorage(UID);
                    // Only the first moved card is kept. If MoveInvenToStorage returns null, the
                    // next non-null result fills the slot instead.
                    if (info.playerBase == null)
                        info.playerBase = playerBase;
                }
                // count holds the number of additional cards beyond the first. For example, 3
                // moved gives 2, and an empty reply gives -1 with playerBase left null.
                info.count = cnt - 1;

                myClubMgr.ReSettingBuffs();
            }

            return ret;
        }
        #endregion

        #region R_MYCLUB_FARM_REGIST_CANCEL
        /// <summary>
        /// Sends the cards to move from the farm back into inventory. The byte count has the same
        /// 255-card limit as registration.
        /// </summary>
        public static Result OnSend_R_MYCLUB_FARM_REGIST_CANCEL(List<PlayerBase> lst)
        {
            // ž†ąžĚīŽłĒžóź ŽĻĄŪäłždĒdŽč§.
            if (false == Packet.Lock(PROTOCOL_TYPE.R_MYCLUB_FARM_REGIST_CANCEL))
            {
                // Ž¨łž†úÍįÄ žěąžĚĆ. žĚīŽĮł ŽĻĄŪäł Ž™Ľ ŽĻĄŪäł Ž™Ľ.
                return Result.Locked;
            }

            WaitingUI.Active(true);

            PacketWriter writer
                = netMgr.PacketEx(PROTOCOL_TYPE.R_MYCLUB_FARM_REGIST_CANCEL);

            writer.Serialize((byte)lst.Count);
            for (int i = 0; i < lst.Count; i++)
                writer.Serialize(lst[i].cardUID);

            return (true == writer.SendPacketEx(false))
                ? Result.OK : Result.Failed;
        }

        /// <summary>
        /// Mirror of the registration reply: each confirmed card moves from storage to inventory,
        /// and info is filled the same way.
        /// </summary>
        public static Result OnRecv_A_MYCLUB_FARM_REGIST_CANCEL(PacketRead reader, out LineupMoveInfo info)
        {
            // Ž¨īž°įÍĪī ŽĻľŽĄ§Žč§.
            Packet.Unlock(PROTOCOL_TYPE.R_MYCLUB_FARM_REGIST_CANCEL);
            WaitingUI.Active(false);
            info = new LineupMoveInfo();
            Result ret = new Result(reader);

            if (ret.isOK == true)
            {
                myClubMgr.ResetBuffs();

                byte cnt = reader.ReadByte();
                for (int i = 0; i < cnt; i++)
                {
                    int UID = reader.ReadInt32();
                    // The direction is reversed from OnRecv_A_MYCLUB_FARM_REGIST: storage to
                    // inventory.
                    PlayerBase playerBase = myClubMgr.roster.MoveStorageToInven(UID);
                    if (info.playerBase == null)
                        info.playerBase = playerBase;
                }
                // Same convention as registration: the number of moved cards minus one, so zero
                // moved cards gives -1.
                info.count = cnt - 1;

                myClubMgr.ReSettingBuffs();
            }

            return ret;
        }
        #endregion

        #region R_MYCLUB_FARM_CHANGE
        /// <summary>
        /// Sends a combined farm change as two byte-counted UID lists: cards to register, then
        /// cards to cancel. Each list is limited to 255 entries by its byte count.
        /// </summary>
        public static Result OnSend_R_MYCLUB_FARM_CHANGE(List<int> Registlst, List<int> Cancellst)
        {
            // ž†ąžĚīŽłĒžóź ŽĻĄŪäłždĒdŽč§.
            if (false == Packet.Lock(PROTOCOL_TYPE.R_MYCLUB_FARM_CHANGE))
            {
                // Ž¨łž†úÍįÄ žěąžĚĆ. žĚīŽĮł ŽĻĄŪäł Ž™Ľ ŽĻĄŪäł Ž™Ľ.
                return Result.Locked;
            }

            WaitingUI.Active(true);

            PacketWriter writer
                = netMgr.PacketEx(PROTOCOL_TYPE.R_MYCLUB_FARM_CHANGE);

            // The register list goes first, and the reply is read in the same order.
            writer.Serialize((byte)Registlst.Count);
            for (int i = 0; i < Registlst.Count; i++)
                writer.Serialize(Registlst[i]);

            writer.Serialize((byte)Cancellst.Count);
            for (int i = 0; i < Cancellst.Count; i++)
                writer.Serialize(Cancellst[i]);

            return (true == writer.SendPacketEx(false))
                ? Result.OK : Result.Failed;
        }

        /// <summary>
        /// Reply to the combined farm change. The two UID lists are consumed so the reader ends
        /// past them, and buffs are reset and rebuilt around that.
        /// </summary>
        public static Result OnRecv_A_MYCLUB_FARM_CHANGE(PacketRead reader)
        {
            // Ž¨īž°įÍĪī ŽĻľŽĄ§Žč§.
            Packet.Unlock(PROTOCOL_TYPE.R_MYCLUB_FARM_CHANGE);
            WaitingUI.Active(false);
            Result ret = new Result(reader);

            if (ret.isOK == true)
            {
                myClubMgr.ResetBuffs();

                // The first byte-counted list holds the registered UIDs, one Int32 each.
                byte cnt = reader.ReadByte();
                for (int i = 0; i < cnt; i++)
                {
                    int UID = reader.ReadInt32();
                }

                // The second list follows immediately after the first list's last UID.
                cnt = reader.ReadByte();
                for (int i = 0; i < cnt; i++)
                {
                    int UID = reader.ReadInt32();
                }

                myClubMgr.ReSettingBuffs();
            }

            return ret;
        }
        #endregion

        #region R_MYCLUB_LINEUP_SWAP
        /// <summary>
        /// Requests swapping two cards that are both in the lineup.
        /// </summary>
        public static Result OnSend_R_MYCLUB_LINEUP_SWAP(int srcUID, int dstUID)
        {
            // ž†ąžĚīŽłĒžóź ŽĻĄŪäłždĒdŽč§.
            if (false == Packet.Lock(PROTOCOL_TYPE.R_MYCLUB_LINEUP_SWAP))
            {
                // Ž¨łž†úÍįÄ žěąžĚĆ. žĚīŽĮł ŽĻĄŪäł Ž™Ľ ŽĻĄŪäł Ž™Ľ.
                return Result.Locked;
            }

            WaitingUI.Active(true);

            PacketWriter writer
                = netMgr.PacketEx(PROTOCOL_TYPE.R_MYCLUB_LINEUP_SWAP);

            // The source UID is written first and the destination second, and the reply echoes
            // them in that order.
            writer.Serialize(srcUID);
            writer.Serialize(dstUID);
            
            return (true == writer.SendPacketEx(false))
                ? Result.OK : Result.Failed;
        }

        /// <summary>
        /// Reply to the lineup swap. The swap is applied locally and then checked against the slots
        /// the server reports. On a mismatch the method returns early with client result codes 1 to
        /// 4, skipping ReSettingBuffs.
        /// </summary>
        public static Result OnRecv_A_MYCLUB_LINEUP_SWAP(PacketRead reader)
        {
            // Ž¨īž°įÍĪī ŽĻľŽĄ§Žč§.
            Packet.Unlock(PROTOCOL_TYPE.R_MYCLUB_LINEUP_SWAP);
            WaitingUI.Active(false);
            Result ret = new Result(reader);

            if (ret.isOK == true)
            {
                // Each side arrives as UID, lineup index byte and position byte. The position
                // bytes are read but not checked in this handler.
                int srcUID = reader.ReadInt32();
                byte srcLineupIndex = reader.ReadByte();
                byte srcPosition = reader.ReadByte();
                int dstUID = reader.ReadInt32();
                byte dstLineupIndex = reader.ReadByte();
                byte dstPosition = reader.ReadByte();
                // ResetBuffs runs before the swap, so any early return below leaves the buffs in
                // their reset state.
                myClubMgr.ResetBuffs();

                // žĄúŽ≤ĄŽěĎ Žā†žěź ŽŹôÍłįŪôĒ ž†úŽĆÄŽ°ú ŽźėŽäĒžßÄ Ž≥īŽ†§Í≥† žēąŽ°úžßĀžĚÄ ŪŹ¨ŪēėŪē®.
                if (false == myClubMgr.roster.SwapPlayer(srcUID, RosterType.Lineup, dstUID, RosterType.Lineup))
                {
                    // Code 1: the local roster refused the swap.
                    ret.SetClientResult(1);
                    return ret;
                }
                // After a lineup-to-lineup swap, both cards are still looked up in the lineup.
                PlayerBase src = myClubMgr.roster.FindCard(srcUID, RosterType.Lineup);
                PlayerBase dst = myClubMgr.roster.FindCard(dstUID, RosterType.Lineup);
                // Code 2: a card could not be found in the lineup after the swap.
                if (src == null || dst == null)
                {
                    ret.SetClientResult(2);
                    return ret;
                }
                // Code 3 and code 4 report a local slot index that differs from the index the
                // server sent, for the source and the destination respectively.
                if (src.slotIndex != srcLineupIndex)
                {
                    ret.SetClientResult(3);
                    return ret;
                }
                // The destination check runs only after the source check has passed.
                if (dst.slotIndex != dstLineupIndex)
                {
                    ret.SetClientResult(4);
                    return ret;
                }

                // Buffs are rebuilt only when every check has passed.
                myClubMgr.ReSettingBuffs();
            }

            return ret;
        }
        #endregion

        #region R_MYCLUB_LINEUP_REGIST_FROM_INVEN
        /// <summary>
        /// Requests replacing a lineup card with an inventory card. The parameters are lineup then
        /// inventory, but the inventory UID goes on the wire first.
        /// </summary>
        public static Result OnSend_R_MYCLUB_LINEUP_REGIST_FROM_INVEN(int lineupCardUID, int invenCardUID)
        {
            // ž†ąžĚīŽłĒžóź ŽĻĄŪäłždĒdŽč§.
            if (false == Packet.Lock(PROTOCOL_TYPE.R_MYCLUB_LINEUP_REGIST_FROM_INVEN))
            {
                // Ž¨łž†úÍįÄ žěąžĚĆ. žĚīŽĮł ŽĻĄŪäł Ž™Ľ ŽĻĄŪäł Ž™Ľ.
                return Result.Locked;
            }

            WaitingUI.Active(true);

            PacketWriter writer
                = netMgr.PacketEx(PROTOCOL_TYPE.R_MYCLUB_LINEUP_REGIST_FROM_INVEN);

            // The write order is inventory UID, then lineup UID, and the reply keeps that order.
            writer.Serialize(invenCardUID);
            writer.Serialize(lineupCardUID);

            return (true == writer.SendPacketEx(false))
                ? Result.OK : Result.Failed;
        }

        /// <summary>
        /// Reply to the inventory-to-lineup replacement: swaps the two cards between lineup and
        /// inventory, then checks where the incoming card ended up.
        /// </summary>
        public static Result OnRecv_A_MYCLUB_LINEUP_REGIST_FROM_INVEN(PacketRead reader)
        {
            // Ž¨īž°įÍĪī ŽĻľŽĄ§Žč§.
            Packet.Unlock(PROTOCOL_TYPE.R_MYCLUB_LINEUP_REGIST_FROM_INVEN);
            WaitingUI.Active(false);
            Result ret = new Result(reader);

            if (ret.isOK == true)
            {
                // The reply carries the incoming inventory card's UID, its new lineup index and
                // position, and then the UID of the lineup card it replaced.
                int invenUID = reader.ReadInt32();
                byte invenLineupIndex = reader.ReadByte();
                byte invenPosition = reader.ReadByte();
                int lineupUID = reader.ReadInt32();
                myClubMgr.ResetBuffs();

                // žĄúŽ≤ĄŽěĎ Žā†žěź ŽŹôÍłįŪôĒ ž†úŽĆÄŽ°ú ŽźėŽäĒžßÄ Ž≥īŽ†§Í≥† žēąŽ°úžßĀžĚÄ ŪŹ¨ŪēėŪē®.
                if (false == myClubMgr.roster.SwapPlayer(lineupUID, RosterType.Lineup, invenUID, RosterType.Inven))
                {
                    ret.SetClientResult(1);
                    return ret;
                }
                // After the swap the old lineup card now sits in inventory and the old inventory
                // card sits in the lineup. That is why each UID is looked up in the opposite
                // roster from its variable name.
                PlayerBase inven = myClubMgr.roster.FindCard(lineupUID, RosterType.Inven);
                PlayerBase lineup = myClubMgr.roster.FindCard(invenUID, RosterType.Lineup);
                // Code 2: either card is missing from its new roster.
                if (inven == null || lineup == null)
                {
                    ret.SetClientResult(2);
                    return ret;
                }
                // Code 3: the card that entered the lineup does not have the slot index or
                // position the server assigned. Both values must match.
                if (lineup.slotIndex != invenLineupIndex || lineup.position != (PlayerPosition)invenPosition)
                {
                    ret.SetClientResult(3);
                    return ret;
                }

                myClubMgr.ReSettingBuffs();
            }

            return ret;
        }
        #endregion

        #region R_MYCLUB_LINEUP_REGIST_FROM_FARM
        /// <summary>
        /// Requests replacing a lineup card with a farm (storage) card. The storage UID is written
        /// first, as in the inventory variant.
        /// </summary>
        public static Result OnSend_R_MYCLUB_LINEUP_REGIST_FROM_FARM(int lineupCardUID, int storageCardUID)
        {
            // ž†ąžĚīŽłĒžóź ŽĻĄŪäłždĒdŽč§.
            if (false == Packet.Lock(PROTOCOL_TYPE.R_MYCLUB_LINEUP_REGIST_FROM_FARM))
            {
                // Ž¨łž†úÍįÄ žěąžĚĆ. žĚīŽĮł ŽĻĄŪäł Ž™Ľ ŽĻĄŪäł Ž™Ľ.
                return Result.Locked;
            }

            WaitingUI.Active(true);

            PacketWriter writer
                = netMgr.PacketEx(PROTOCOL_TYPE.R_MYCLUB_LINEUP_REGIST_FROM_FARM);

            writer.Serialize(storageCardUID);
            writer.Serialize(lineupCardUID);

            return (true == writer.SendPacketEx(false))
                ? Result.OK : Result.Failed;
        }

        /// <summary>
        /// Reply to the storage-to-lineup replacement. It follows the same flow as the inventory
        /// variant, with RosterType.Storage in place of Inven.
        /// </summary>
        public static Result OnRecv_A_MYCLUB_LINEUP_REGIST_FROM_FARM(PacketRead reader)
        {
            // Ž¨īž°įÍĪī ŽĻľŽĄ§Žč§.
            Packet.Unlock(PROTOCOL_TYPE.R_MYCLUB_LINEUP_REGIST_FROM_FARM);
            WaitingUI.Active(false);
            Result ret = new Result(reader);

            if (ret.isOK == true)
            {
                int storageUID = reader.ReadInt32();
                byte storageLineupIndex = reader.ReadByte();
                byte storagePosition = reader.ReadByte();
                // The UID of the replaced lineup card comes last, after the incoming card's index
                // and position bytes.
                int lineupUID = reader.ReadInt32();
                myClubMgr.ResetBuffs();

                // žĄúŽ≤ĄŽěĎ Žā†žěź ŽŹôÍłįŪôĒ ž†úŽĆÄŽ°ú ŽźėŽäĒžßÄ Ž≥īŽ†§Í≥† žēąŽ°úžßĀžĚÄ ŪŹ¨ŪēėŪē®.
                if (false == myClubMgr.roster.SwapPlayer(lineupUID, RosterType.Lineup, storageUID, RosterType.Storage))
                {
                    ret.SetClientResult(1);
                    return ret;
                }
                // The cards have traded places, so the old lineup card is looked up in Storage and
                // the old storage card in Lineup.
                PlayerBase storage = myClubMgr.roster.FindCard(lineupUID, RosterType.Storage);
                PlayerBase lineup = myClubMgr.roster.FindCard(storageUID, RosterType.Lineup);
                if (storage == null || lineup == null)
                {
                    ret.SetClientResult(2);
                    return ret;
                }
                // The slot index and position are compared for the card that entered the lineup,
                // the same way as in the inventory variant.
                if (lineup.slotIndex != storageLineupIndex || lineup.position != (PlayerPosition)storagePosition)
                {
                    ret.SetClientResult(3);
                    return ret;
                }

                myClubMgr.ReSettingBuffs();
            }

            return ret;
        }
        #endregion

        #region R_MYCLUB_POSITION_SWAP
        /// <summary>
        /// Requests swapping the field positions of two lineup cards.
        /// </summary>
        public static Result OnSend_R_MYCLUB_POSITION_SWAP(int srcUID, int dstUID)
        {
            // ž†ąžĚīŽłĒžóź ŽĻĄŪäłždĒdŽč§.
            if (false == Packet.Lock(PROTOCOL_TYPE.R_MYCLUB_POSITION_SWAP))
            {
                // Ž¨łž†úÍįÄ žěąžĚĆ. žĚīŽĮł ŽĻĄŪäł Ž™Ľ ŽĻĄŪäł Ž™Ľ.
                return Result.Locked;
            }

            WaitingUI.Active(true);

            PacketWriter writer
                = netMgr.PacketEx(PROTOCOL_TYPE.R_MYCLUB_POSITION_SWAP);

            writer.Serialize(srcUID);
            writer.Serialize(dstUID);

            return (true == writer.SendPacketEx(false))
                ? Result.OK : Result.Failed;
        }

        /// <summary>
        /// Reply to the position swap. The check works like the lineup swap, but it compares
        /// positions instead of slot indexes, and this handler does not reset or rebuild buffs.
        /// </summary>
        public static Result OnRecv_A_MYCLUB_POSITION_SWAP(PacketRead reader)
        {
            // Ž¨īž°įÍĪī ŽĻľŽĄ§Žč§.
            Packet.Unlock(PROTOCOL_TYPE.R_MYCLUB_POSITION_SWAP);
            WaitingUI.Active(false);
            Result ret = new Result(reader);

            if (ret.isOK == true)
            {
                // The lineup index bytes are read only to keep the reader aligned; only the
                // position bytes are compared below.
                int srcUID = reader.ReadInt32();
                byte srcLineupIndex = reader.ReadByte();
                byte srcPosition = reader.ReadByte();
                int dstUID = reader.ReadInt32();
                byte dstLineupIndex = reader.ReadByte();
                byte dstPosition = reader.ReadByte();

                // žĄúŽ≤ĄŽěĎ Žā†žěź ŽŹôÍłįŪôĒ ž†úŽĆÄŽ°ú ŽźėŽäĒžßÄ Ž≥īŽ†§Í≥† žēąŽ°úžßĀžĚÄ ŪŹ¨ŪēėŪē®.
                if (false == myClubMgr.roster.SwapPosition(srcUID, dstUID))
                {
                    ret.SetClientResult(1);
                    return ret;
                }
                // Both cards are expected to stay in the lineup, because only their positions
                // change.
                PlayerBase src = myClubMgr.roster.FindCard(srcUID, RosterType.Lineup);
                PlayerBase dst = myClubMgr.roster.FindCard(dstUID, RosterType.Lineup);
                if (src == null || dst == null)
                {
                    ret.SetClientResult(2);
                    return ret;
                }
                // Codes 3 and 4 report a local position that differs from the server's position,
                // for the source and the destination respectively.
                if (src.position !=(PlayerPosition)srcPosition)
                {
                    ret.SetClientResult(3);
                    return ret;
                }
                if (dst.position != (PlayerPosition)dstPosition)
                {
                    ret.SetClientResult(4);
                    return ret;
                }
            }

            return ret;
        }
        #endregion

        #region R_MYCLUB_LINEUP_AUTOSETTING
        /// <summary>
        /// Sends an automatic lineup arrangement. opList gives each chosen card's UID, lineup index
        /// and position, and secondList gives extra card UIDs. Both lists are counted with a byte.
        /// </summary>
        public static Result OnSend_R_MYCLUB_LINEUP_AUTOSETTING(List<OptimizerData> opList, List<int> secondList)
        {
            // ž†ąžĚīŽłĒžóź ŽĻĄŪäłždĒdŽč§.
            if (false == Packet.Lock(PROTOCOL_TYPE.R_MYCLUB_LINEUP_AUTOSETTING))
            {
                // Ž¨łž†úÍįÄ žěąžĚĆ. žĚīŽĮł ŽĻĄŪäł Ž™Ľ ŽĻĄŪäł Ž™Ľ.
                return Result.Locked;
            }

            // The overlay is activated only if it is not already showing, so a caller can keep it
            // up across a preceding step.
            if(WaitingUI.main.isActive == false) WaitingUI.Active(true);

            PacketWriter writer
                = netMgr.PacketEx(PROTOCOL_TYPE.R_MYCLUB_LINEUP_AUTOSETTING);

            // Each entry is written as an Int32 UID followed by the lineup index and the position,
            // each as one byte.
            writer.Serialize((byte)opList.Count);
            for(int i = 0; i < opList.Count; i++)
            {
                writer.Serialize(opList[i].cardUID);
                writer.Serialize((byte)opList[i].lineupIndex);
                writer.Serialize((byte)opList[i].position);
            }

            // A null secondList is sent as an empty list, a single zero count byte.
            if (secondList == null)
                writer.Serialize((byte)0);
            else
            {
                writer.Serialize((byte)secondList.Count);
                for (int i = 0; i < secondList.Count; i++)
                    writer.Serialize(secondList[i]);
            }
            
            return (true == writer.SendPacketEx(false))
                ? Result.OK : Result.Failed;
        }

        /// <summary>
        /// Reply to the automatic arrangement. It rebuilds the roster from scratch: every card goes
        /// back to inventory, then the server's lineup entries are placed, then its storage
        /// entries.
        /// </summary>
        public static Result OnRecv_A_MYCLUB_LINEUP_AUTOSETTING(PacketRead reader)
        {
            // Ž¨īž°įÍĪī ŽĻľŽĄ§Žč§.
            Packet.Unlock(PROTOCOL_TYPE.R_MYCLUB_LINEUP_AUTOSETTING);
            WaitingUI.Active(false);
            Result ret = new Result(reader);

            if (ret.isOK == true)
            {
                myClubMgr.ResetBuffs();
                // Emptying to inventory first lets every later placement start from inventory.
                // This is why only MoveInvenToLineup and MoveInvenToStorage are needed below.
                myClubMgr.roster.MoveInvenAll();

                byte lineupCnt = reader.ReadByte();
                for(int i = 0; i < lineupCnt; i++)
                {
                    int UID = reader.ReadInt32();
                    byte index = reader.ReadByte();
                    byte position = reader.ReadByte();
                    // The index and position bytes become the slot index and the PlayerPosition of
                    // the placed card.
                    myClubMgr.roster.MoveInvenToLineup(UID, (int)index, (PlayerPosition)position);
                }

                // The storage list follows the lineup list and is a plain byte-counted list of
                // UIDs.
                byte storageCnt = reader.ReadByte();
                for (int i = 0; i < storageCnt; i++)
                {
                    int UID = reader.ReadInt32();
                    myClubMgr.roster.MoveInvenToStorage(UID);
                }

                // Buffs are rebuilt once, after both lists have been applied.
                myClubMgr.ReSettingBuffs();
            }

            return ret;
        }
        #endregion

        #region R_MYCLUB_HEADCOACH_RECRUIT
        /// <summary>
        /// Requests a head-coach recruit. isNew is narrowed to a byte and the cost is sent as an
        /// Int32.
        /// </summary>
        public static Result OnSend_R_MYCLUB_HEADCOACH_RECRUIT(int isNew, int nCost)
        {
            // ž†ąžĚīŽłĒžóź ŽĻĄŪäłždĒdŽč§.
            if (false == Packet.Lock(PROTOCOL_TYPE.R_MYCLUB_HEADCOACH_RECRUIT))
            {
                // Ž¨łž†úÍįÄ žěąžĚĆ. žĚīŽĮł ŽĻĄŪäł Ž™Ľ ŽĻĄŪäł Ž™Ľ.
                return Result.Locked;
            }

            WaitingUI.Active(true);

            PacketWriter writer
                = netMgr.PacketEx(PROTOCOL_TYPE.R_MYCLUB_HEADCOACH_RECRUIT);

            writer.Serialize((byte)isNew);
            writer.Serialize(nCost);

            return (true == writer.SendPacketEx(false))
                ? Result.OK : Result.Failed;
        }

        /// <summary>
        /// Reply to the head-coach recruit. It replaces the current head coach with the returned
        /// one and sets the gold and cash balances.
        /// </summary>
        public static Result OnRecv_A_MYCLUB_HEADCOACH_RECRUIT(PacketRead reader)
        {
            // Ž¨īž°įÍĪī ŽĻľŽĄ§Žč§.
            Packet.Unlock(PROTOCOL_TYPE.R_MYCLUB_HEADCOACH_RECRUIT);
            WaitingUI.Active(false);
            Result ret = new Result(reader);

            if (ret.isOK == true)
            {
                // .10
                byte bLogType = reader.ReadByte();
                // The log type and grade-level bytes are consumed only to reach the coach fields.
                byte bMyClubGradeLv = reader.ReadByte();

                // .20
                // ŪĆÄžě•(Teamgrade)Ūö®Í≥ľŽ•ľ ÍįĪžč†ŪēúŽč§.
                int nTID = reader.ReadInt32();
                // This byte is not used by the client, but it must be read so the cost that
                // follows lines up.
                byte bEquipLvUpCntMax = reader.ReadByte();
                int nCost = reader.ReadInt32();

                // The existing head coach is cleared before the new one is applied, so its effects
                // are not stacked.
                myClubMgr.ClearTeamHeadCoach();
                myClubMgr.ApplyTeamHeadCoach(nTID, nCost);

                // .30
                int nGachaLogUID = reader.ReadInt32();
                // The gacha log UID and the ruby count are skipped. Only the two Int64 balances
                // after them are applied.
                int nRuby = reader.ReadInt32();
                long lLsMoney = reader.ReadInt64();
                long lOvMoney = reader.ReadInt64();

                userInfo.SetMoney(MoneyType.Gold, lLsMoney);
                userInfo.SetMoney(MoneyType.Cash, lOvMoney);
            }

            return ret;
        }
        #endregion

        #region R_MYCLUB_STAFF_RECRUIT
        public static Result OnSend_R_MYCLUB_STAFF_RECRUIT(int type, int grade)
        {
            // ž†ąžĚīŽłĒžóź ŽĻĄŪäłždĒdŽč§.
            if (false == Packet.Lock(PROTOCOL_TYPE.R_MYCLUB_STAFF_RECRUIT))
            {
                // Ž¨łž†úÍįÄ žěąžĚĆ. žĚīŽĮł ŽĻĄŪäł Ž™Ľ ŽĻĄŪäł Ž™Ľ.
                return Result.Locked;
            }

            WaitingUI.Active(true);

            PacketWriter writer
                = netMgr.PacketEx(PROTOCOL_TYPE.R_MYCLUB_STAFF_RECRUIT);

            // The staff type and grade are each sent as a single byte.
            writer.Serialize((byte)type);
            writer.Serialize((byte)grade);

            return (true == writer.SendPacketEx(false))
                ? Result.OK : Result.Failed;
        }

        /// <summary>
        /// Reply to a staff recruit. It applies the returned staff entry and then sets the gold and
        /// cash balances.
        /// </summary>
        public static Result OnRecv_A_MYCLUB_STAFF_RECRUIT(PacketRead reader)
        {
            // Ž¨īž°įÍĪī ŽĻľŽĄ§Žč§.
            Packet.Unlock(PROTOCOL_TYPE.R_MYCLUB_STAFF_RECRUIT);
            WaitingUI.Active(false);
            Result ret = new Result(reader);

            if (ret.isOK == true)
            {
                // .10
                MyClubStaffConstData.Type staffType = (MyClubStaffConstData.Type)reader.ReadByte();
                // The staff TID, a level-up count byte and the cost follow the type byte. The
                // count byte is read only for alignment.
                int staffTID = reader.ReadInt32();
                byte effLvUpCntMax = reader.ReadByte();
                int staffCost = reader.ReadInt32();

                // The staff entry is applied before the money fields are read, because it comes
                // first on the wire.
                myClubMgr.ApplyStaff(staffType, staffTID, staffCost);
            
                // .20
                int nGachaLogUID = reader.ReadInt32();
                // The same trailing money block as in the head-coach reply: log UID, ruby, then
                // gold and cash.
                int nRuby = reader.ReadInt32();
                long lLsMoney = reader.ReadInt64();
                long lOvMoney = reader.ReadInt64();

                userInfo.SetMoney(MoneyType.Gold, lLsMoney);
                userInfo.SetMoney(MoneyType.Cash, lOvMoney);
            }

            return ret;
        }
        #endregion

        #region R_MYCLUB_CARD_EXPUP
        public static Result OnSend_R_MYCLUB_CARD_EXPUP(int cardUID, int type)
        {
            // ž†ąžĚīŽłĒžóź ŽĻĄŪäłždĒdŽč§.
            if (false == Packet.Lock(PROTOCOL_TYPE.R_MYCLUB_CARD_EXPUP))
            {
                // Ž¨łž†úÍįÄ žěąžĚĆ. žĚīŽĮł ŽĻĄŪäł Ž™Ľ ŽĻĄŪäł Ž™Ľ.
                return Result.Locked;
            }

            WaitingUI.Active(true);

            PacketWriter writer
                = netMgr.PacketEx(PROTOCOL_TYPE.R_MYCLUB_CARD_EXPUP);

            // The training type is narrowed to one byte after the Int32 card UID.
            writer.Serialize(cardUID);
            writer.Serialize((byte)type);

            return (true == writer.SendPacketEx(false))
                ? Result.OK : Result.Failed;
        }

        /// <summary>
        /// Reply to a training-experience gain. It sets the card's total training experience and
        /// the club training-point balance.
        /// </summary>
        public static Result OnRecv_A_MYCLUB_CARD_EXPUP(PacketRead reader)
        {
            // Ž¨īž°įÍĪī ŽĻľŽĄ§Žč§.
            Packet.Unlock(PROTOCOL_TYPE.R_MYCLUB_CARD_EXPUP);
            WaitingUI.Active(false);
            Result ret = new Result(reader);

            if (ret.isOK == true)
            {
                int cardUID = reader.ReadInt32();
                // The experience value is an absolute total and replaces the stored value rather
                // than being added to it.
                int totalExpTrain = reader.ReadInt32();
                int useMyClubTPmCost = reader.ReadInt32();
                long lMyClubTPmMoney = reader.ReadInt64();

                // The card is looked up without a roster type. If it is not found, the experience
                // update is skipped but the balance is still updated.
                PlayerBase playerBase = myClubMgr.roster.FindCard(cardUID);
                if (playerBase != null)
                {
                    playerBase.myClubInfo.training.SetExp(totalExpTrain);
                }

                userInfo.SetMoney(MoneyType.MyClubTP, lMyClubTPmMoney);
            }

            return ret;
        }
        #endregion

        #region R_MYCLUB_CARD_TRAINING
        /// <summary>
        /// Requests a training step for one card. stat and detailStat are already bytes and are
        /// written as they are, after the card UID and the type byte.
        /// </summary>
        public static Result OnSend_R_MYCLUB_CARD_TRAINING(int cardUID, int type, byte stat, byte detailStat)
        {
            // ž†ąžĚīŽłĒžóź ŽĻĄŪäłždĒdŽč§.
            if (false == Packet.Lock(PROTOCOL_TYPE.R_MYCLUB_CARD_TRAINING))
            {
                // Ž¨łž†úÍįÄ žěąžĚĆ. žĚīŽĮł ŽĻĄŪäł Ž™Ľ ŽĻĄŪäł Ž™Ľ.
                return Result.Locked;
            }

            WaitingUI.Active(true);

            PacketWriter writer
                = netMgr.PacketEx(PROTOCOL_TYPE.R_MYCLUB_CARD_TRAINING);

            writer.Serialize(cardUID);
            writer.Serialize((byte)type);
            writer.Serialize(stat);
            writer.Serialize(detailStat);

            return (true == writer.SendPacketEx(false))
                ? Result.OK : Result.Failed;
        }

        /// <summary>
        /// Reply to a card training step. It fills trainingRes with the trained stat's value before
        /// and after the change, and it updates the card's training state and three balances.
        /// trainingRes is created on demand when the caller passes null.
        /// </summary>
        public static Result OnRecv_A_MYCLUB_CARD_TRAINING(PacketRead reader, ref CardTrainingResult trainingRes)
        {
            // Ž¨īž°įÍĪī ŽĻľŽĄ§Žč§.
            Packet.Unlock(PROTOCOL_TYPE.R_MYCLUB_CARD_TRAINING);
            WaitingUI.Active(false);
            Result ret = new Result(reader);

            if (ret.isOK == true)
            {
                if(trainingRes == null)
                {
                    trainingRes = new CardTrainingResult();
                }

                // The training type arrives as a byte and is stored as an int in the result.
                int nTrainingType = reader.ReadByte();
                int cardUID = reader.ReadInt32();
                // bBreak is set locally to 0 and is not read from the packet, so isBreak and
                // SetBreak below receive false.
                byte bBreak = 0;
                // The wire order after the card UID is the detail stat byte, then the change count
                // byte, then the cost and money fields.
                byte detailStat = reader.ReadByte();
                byte nChangeCnt = reader.ReadByte();

                // The cost, ruby and skill-point fields are read only for alignment. The three
                // Int64 balances are applied.
                int useMyClubTPmCost = reader.ReadInt32();
                long lMyClubTPmMoney = reader.ReadInt64();
                int nRuby = reader.ReadInt32();
                int nSkillPoint = reader.ReadInt32();
                long lLsMoney = reader.ReadInt64();
                long lOvMoney = reader.ReadInt64();

                trainingRes.trainingType = nTrainingType;
                trainingRes.cardUID = cardUID;
                trainingRes.isBreak = (bBreak == 0) ? false : true;
                trainingRes.detailStat = (PlayerDetailStat)detailStat;
                
                // When the card is not found, prevStat and currStat keep whatever trainingRes
                // already held.
                PlayerBase playerBase = myClubMgr.roster.FindCard(cardUID);
                if (playerBase != null)
                {
                    // prevStat must be read before the training status is incremented, otherwise
                    // it would already include the new point.
                    trainingRes.prevStat = playerBase.GetStat(trainingRes.detailStat);
                    // Each successful reply adds one point to the trained detail stat.
                    playerBase.myClubTrainingStatus.Add((PlayerDetailStat)detailStat, 1);
                    // Training experience returns to 0 after a step, and the change count is
                    // replaced with the server's value.
                    playerBase.myClubInfo.training.SetExp(0);
                    playerBase.myClubInfo.training.SetBreak(bBreak != 0);
                    playerBase.myClubInfo.training.SetCount(nChangeCnt);
                    // Read after the increment, so currStat minus prevStat shows the effect of one
                    // training point.
                    trainingRes.currStat = playerBase.GetStat(trainingRes.detailStat);
                }

                userInfo.SetMoney(MoneyType.MyClubTP, lMyClubTPmMoney);
                userInfo.SetMoney(MoneyType.Gold, lLsMoney);
                userInfo.SetMoney(MoneyType.Cash, lOvMoney);
            }

            return ret;
        }
        #endregion

        #region R_MYCLUB_CARD_CHANGE_TRAINING
        /// <summary>
        /// Sends cards to convert into training points. The count is written as a short, so up to
        /// 32767 UIDs fit. The type parameter is not written to the packet.
        /// </summary>
        public static Result OnSend_R_MYCLUB_CARD_CHANGE_TRAINING(int type, List<int> lstUIDs)
        {
            // ž†ąžĚīŽłĒžóź ŽĻĄŪäłždĒdŽč§.
            if (false == Packet.Lock(PROTOCOL_TYPE.R_MYCLUB_CARD_CHANGE_TRAINING))
            {
                // Ž¨łž†úÍįÄ žěąžĚĆ. žĚīŽĮł ŽĻĄŪäł Ž™Ľ ŽĻĄŪäł Ž™Ľ.
                return Result.Locked;
            }

            WaitingUI.Active(true);

            PacketWriter writer
                = netMgr.PacketEx(PROTOCOL_TYPE.R_MYCLUB_CARD_CHANGE_TRAINING);

            writer.Serialize((short)lstUIDs.Count);
            for (int i = 0; i < lstUIDs.Count; i++)
                writer.Serialize(lstUIDs[i]);

            return (true == writer.SendPacketEx(false))
                ? Result.OK : Result.Failed;
        }

        /// <summary>
        /// Reply to the training-point conversion. It updates the balance and hands the confirmed
        /// UIDs and the gained points back through lst and getPoint. On a failed reply both ref
        /// arguments keep their incoming values.
        /// </summary>
        public static Result OnRecv_A_MYCLUB_CARD_CHANGE_TRAINING(PacketRead reader, ref List<int> lst, ref int getPoint)
        {
            // Ž¨īž°įÍĪī ŽĻľŽĄ§Žč§.
            Packet.Unlock(PROTOCOL_TYPE.R_MYCLUB_CARD_CHANGE_TRAINING);
            WaitingUI.Active(false);
            Result ret = new Result(reader);

            if (ret.isOK == true)
            {
                // The wire order is reward Int32, new training-point balance Int64, then a
                // short-counted UID list.
                int reward = reader.ReadInt32();
                long lMyClubTPmMoney = reader.ReadInt64();
                userInfo.SetMoney(MoneyType.MyClubTP, lMyClubTPmMoney);

                // A new list is built and then assigned to lst, so the caller's original list
                // object is not modified.
                List<int> uids = new List<int>();

                short cnt = reader.ReadInt16();
                for (int i = 0; i < cnt; i++)
                {
                    uids.Add(reader.ReadInt32());
                }

                lst = uids;
                getPoint = reward;
            }

            return ret;
        }
        #endregion

        #region R_MYCLUB_CARD_CHANGE_SKILLPOINT
        public static Result OnSend_R_MYCLUB_CARD_CHANGE_SKILLPOINT(List<int> lstUIDs)
        {
            // ž†ąžĚīŽłĒžóź ŽĻĄŪäłždĒdŽč§.
            if (false == Packet.Lock(PROTOCOL_TYPE.R_MYCLUB_CARD_CHANGE_SKILLPOINT))
            {
                // Ž¨łž†úÍįÄ žěąžĚĆ. žĚīŽĮł ŽĻĄŪäł Ž™Ľ ŽĻĄŪäł Ž™Ľ.
                return Result.Locked;
            }

            WaitingUI.Active(true);

            PacketWriter writer
                = netMgr.PacketEx(PROTOCOL_TYPE.R_MYCLUB_CARD_CHANGE_SKILLPOINT);

            // Same short-counted UID layout as the training-point conversion.
            writer.Serialize((short)lstUIDs.Count);
            for (int i = 0; i < lstUIDs.Count; i++)
                writer.Serialize(lstUIDs[i]);

            return (true == writer.SendPacketEx(false))
                ? Result.OK : Result.Failed;
        }

        /// <summary>
        /// Reply to the skill-point conversion. It returns the total reward and the remaining skill
        /// points through ref arguments and sets the MyClubSP balance.
        /// </summary>
        public static Result OnRecv_A_MYCLUB_CARD_CHANGE_SKILLPOINT(PacketRead reader, ref List<int> lst, ref int reward, ref int remain)
        {
            // Ž¨īž°įÍĪī ŽĻľŽĄ§Žč§.
            Packet.Unlock(PROTOCOL_TYPE.R_MYCLUB_CARD_CHANGE_SKILLPOINT);
            WaitingUI.Active(false);
            Result ret = new Result(reader);

            if (ret.isOK == true)
            {
                // C# evaluates the operands from left to right, so the first Int32 read is the
                // reward and the second is the bonus. For example, 30 and 10 give a reward of 40.
                reward = reader.ReadInt32() + reader.ReadInt32();   // Ž≥īžÉĀ + Ž≥īŽĄąžä§
                // The remaining balance is an Int32 here, unlike the Int64 balances in the other
                // replies, and it is set directly as the new skill-point balance.
                remain = reader.ReadInt32();
                userInfo.SetMoney(MoneyType.MyClubSP, remain);

                List<int> uids = new List<int>();

                // The confirmed UIDs follow as a short count and Int32 values, and they replace
                // lst only on an OK reply.
                short cnt = reader.ReadInt16();
                for (int i = 0; i < cnt; i++)
                {
                    uids.Add(reader.ReadInt32());
                }

                lst = uids;
            }

            return ret;
        }
        #endregion

        #region R_MYCLUB_CARD_SKILL_LEVELUP
        /// <summary>
        /// Requests a skill level-up for one card. Only the sender is defined here. The slot index
        /// is narrowed to one byte, so the lock taken here is released only where the reply is
        /// handled.
        /// </summary>
        public static Result OnSend_R_MYCLUB_CARD_SKILL_LEVELUP(int cardUID, int slotIdx)
        {
            // ž†ąžĚīŽłĒžóź ŽĻĄŪäłždĒdŽč§.
            if (false == Packet.Lock(PROTOCOL_TYPE.R_MYCLUB_CARD_SKILL_LEVELUP))
            {
                // Ž¨łž†úÍįÄ žěąžĚĆ. žĚīŽĮł ŽĻĄŪäł Ž™Ľ ŽĻĄŪäł Ž™Ľ.
                return Result.Locked;
            }

            WaitingUI.Active(true);

            PacketWriter writer
                = netMgr.PacketEx(PROTOCOL_TYPE.R_MYCLUB_CARD_SKILL_LEVELUP);

            writer.Serialize(cardUID);
            // The card UID is written first, then the slot index as a byte.
            writer.Serialize((byte)slotIdx);

            return (true == writer.SendPacketEx(false))
                ? Result.OK : Result.Failed;
        }
        #endregion
    }
}
