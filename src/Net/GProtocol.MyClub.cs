/*
 * Sends club card, equipment, player-trade, scout and auction requests to the server and applies
 * the server's replies to client state. Each OnSend method first takes a per-protocol lock through
 * Packet.Lock and returns Result.Locked if one is already held; otherwise it shows the waiting UI,
 * serializes its fields in a fixed order and returns OK or Failed depending on SendPacketEx. The
 * matching OnRecv method releases that same lock and hides the waiting UI before it parses
 * anything, so a failed reply still frees the protocol for a new request. It then builds a Result
 * from the reader and reads further fields only when isOK is true. Those fields are read strictly
 * in wire order, because each read advances the reader and a skipped or reordered read shifts
 * every later value. Parsed data goes to the roster, the item manager, trade and scout data, the
 * auction lists and the user's money.
 */
using System.Collections.Generic;
using UnityEngine;
using Manage;

namespace Net
{
    public static partial class GProtocol
    {
        #region 카드 스킬 레벨업
        /// <summary>
        /// Parses a skill level-up reply into skillRes and, on success, rebuilds the card's
        /// attribute slot and stat bonus. It also updates SP, gold and cash whenever the result is
        /// OK, even if the level-up itself did not succeed.
        /// </summary>
        public static Result OnRecv_A_MYCLUB_CARD_SKILL_LEVELUP(PacketRead reader, out CardSkillLevelUpResult skillRes)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_MYCLUB_CARD_SKILL_LEVELUP);
            WaitingUI.Active(false);

            // Assigned before the result check, so the out parameter holds a default object on
            // every path, including a failed result.
            skillRes = new CardSkillLevelUpResult();

            var result = new Result(reader);
            if (result.isOK)
            {
                var playerUID = reader.ReadInt32();
                var slotIdx = reader.ReadByte();
                var spTID = reader.ReadInt32();
                var nextSpTID = reader.ReadInt32();                
                var usedSP = reader.ReadInt32();                
                var isSuccess = reader.ReadByte();
                var nextSkillTID = reader.ReadInt32();
                var gold = reader.ReadInt64();
                var cash = reader.ReadInt64();
                var remainSP = reader.ReadInt32();

                skillRes.cardUID = playerUID;
                skillRes.slotIdx = slotIdx;
                skillRes.nextSkillTID = nextSkillTID;
                skillRes.useSkillPoint = usedSP;
                // Any nonzero byte counts as success, so 1 and 2 both give true; only 0 gives
                // false.
                skillRes.isSuccess = isSuccess == 0 ? false : true;

                // The card may be missing from the roster; in that case only the currency fields
                // below are applied.
                PlayerBase player = myClubMgr.roster.FindCard(playerUID);
                if (player != null && skillRes.isSuccess == true)
                {
                    // Build must run before GetStat so the recomputed attribute stat includes the
                    // new skill in slotIdx.
                    player.myClubInfo.attribute.Build(slotIdx, nextSkillTID);
                    player.MyClubAddStat(MyClub.PlayerStatus.Attribute, player.myClubInfo.attribute.GetStat());
                }

                //재화 업데이트
                userInfo.SetMoney(MoneyType.MyClubSP, remainSP);
                // The server sends the resulting balances, and each one is passed to SetMoney as
                // received, together with the remaining SP above.
                userInfo.SetMoney(MoneyType.Gold, gold);
                userInfo.SetMoney(MoneyType.Cash, cash);
            }

            return result;
        }
        #endregion

        #region 카드 강화요청
        /// <summary>
        /// Writes the card UID as an int, then type as a single byte; the cast truncates, so a type
        /// of 256 is sent as 0.
        /// </summary>
        public static Result OnSend_R_MYCLUB_CARD_UPGRADE(int cardUID, int type)
        {
            // When the lock is already held, nothing is shown or sent and the caller gets
            // Result.Locked.
            if (Packet.Lock(PROTOCOL_TYPE.R_MYCLUB_CARD_UPGRADE) == false)
                return Result.Locked;

            WaitingUI.Active(true);

            var packetWrite = netMgr.PacketEx(PROTOCOL_TYPE.R_MYCLUB_CARD_UPGRADE);
            packetWrite.Serialize(cardUID);             //캐릭터 UID
            packetWrite.Serialize((byte)type);          //재료카드 사용여부
            return packetWrite.SendPacketEx() ? Result.OK : Result.Failed;
        }
        /// <summary>
        /// Applies an upgrade reply: the card gets its new template, training is rebuilt, and
        /// attributes are replaced with the server's list. The new gold and cash balances are
        /// applied even if the card is not found.
        /// </summary>
        public static Result OnRecv_A_MYCLUB_CARD_UPGRADE(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_MYCLUB_CARD_UPGRADE);
            WaitingUI.Active(false);

            var result = new Result(reader);
            if (result.isOK)
            {
                var cardUID = reader.ReadInt32();     //카드 UID
                var cardTID = reader.ReadInt32();     //카드 TID

                //availability
                var availability = reader.ReadInt32();    //사용가능여부

                //능력치개선
                List<MyClub.Attribute> listAttribute = new List<MyClub.Attribute>();
                // Attribute count as one byte, followed by that many (byte slot index, int skill
                // TID) pairs. A count of 0 leaves the list empty, so after the reset the card has
                // no attributes.
                var attributeNum = reader.ReadByte();
                for (int i = 0; i < attributeNum; i++)
                {
                    int skillIdx = reader.ReadByte();
                    int skillTID = reader.ReadInt32();
                    listAttribute.Add(new MyClub.Attribute(skillIdx, skillTID));
                }

                var guChemicalSet = reader.ReadInt32();
                var guChemicalElement = reader.ReadInt32();

                //재화
                var gold = reader.ReadInt64();
                var cash = reader.ReadInt64();

                //업데이트
                PlayerBase player = myClubMgr.roster.FindCard(cardUID);
                // The whole list is read before this check, so the reader stays aligned even when
                // the card is not in the roster.
                if (player != null)
                {
                    // Order matters: the template changes first, and training is then upgraded
                    // against the new cardTID and the card's kind before Build recomputes it.
                    player.SetPlayerData(cardTID);
                    player.myClubInfo.training.OnUpgrade(cardTID, player.cardKindTID);
                    player.myClubInfo.training.Build();
                    // Reset runs before the loop below so that slots from before the upgrade do
                    // not survive next to the server's new list.
                    player.myClubInfo.attribute.Reset();
                    // Both added-stat buckets are cleared here, but only the Attribute bucket is
                    // added back in this method.
                    player.MyClubClearAddStat(MyClub.PlayerStatus.Training);
                    player.MyClubClearAddStat(MyClub.PlayerStatus.Attribute);
                    for (int i = 0; i < listAttribute.Count; i++)
                        player.myClubInfo.attribute.Build(listAttribute[i]);
                    player.MyClubAddStat(MyClub.PlayerStatus.Attribute, player.myClubInfo.attribute.GetStat());
                    // Applies the server's availability value with 0 as the second argument and
                    // the current day of week from Manage.Utility.
                    player.ApplyCondition(availability, 0, Manage.Utility.dayOfWeek);
                }

                //재화반영
                userInfo.SetMoney(MoneyType.Gold, gold);
                userInfo.SetMoney(MoneyType.Cash, cash);
            }

            return result;
        }
        #endregion

        #region 잠금 | 해제 요청
        /// <summary>
        /// Wire layout is a lock flag byte, a byte card count and then one int UID per card, in
        /// list order.
        /// </summary>
        public static Result OnSend_R_MYCLUB_CARD_LOCK(int isLock, List<int> lst)
        {
            if (Packet.Lock(PROTOCOL_TYPE.R_MYCLUB_CARD_LOCK) == false)
                return Result.Locked;

            WaitingUI.Active(true);

            var packetWrite = netMgr.PacketEx(PROTOCOL_TYPE.R_MYCLUB_CARD_LOCK);
            packetWrite.Serialize((byte)isLock);
            packetWrite.Serialize((byte)lst.Count);         //카드리스트 카운트
            for (int i = 0; i < lst.Count; i++)
                packetWrite.Serialize(lst[i]);              //카드 UID

            return packetWrite.SendPacketEx() ? Result.OK : Result.Failed;
        }
        /// <summary>
        /// Sets isLock on each listed card that is still in the roster. Cards that are not found
        /// are skipped, but their UID is still read so the loop stays aligned.
        /// </summary>
        public static Result OnRecv_A_MYCLUB_CARD_LOCK(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_MYCLUB_CARD_LOCK);
            WaitingUI.Active(false);

            var result = new Result(reader);
            if (result.isOK)
            {
                var isLock = reader.ReadByte();
                var count = reader.ReadByte();

                for (int i = 0; i < count; i++)
                {
                    var cardUid = reader.ReadInt32();     //카드 UID

                    var unit = Singleton<MyClubManager>.Inst.roster.FindCard(cardUid);
                    if(unit != null)
                    {
                        // Only a flag of exactly 1 locks; 0 or any other value such as 2 clears
                        // the lock.
                        unit.isLock = (isLock == 1);
                    }
                }
            }

            return result;
        }
        #endregion

        #region 컨디션회복
        /// <summary>
        /// Wire layout is the item UID and consume count as ints, the target condition and card
        /// count as bytes, then each card UID as an int.
        /// </summary>
        public static Result OnSend_R_MYCLUB_CARD_CONDITION_RECOVERY(int invenUID, int itemCount, int condition, List<int> lst)
        {
            if (Packet.Lock(PROTOCOL_TYPE.R_MYCLUB_CARD_CONDITION_RECOVERY) == false)
                return Result.Locked;

            WaitingUI.Active(true);

            var packetWrite = netMgr.PacketEx(PROTOCOL_TYPE.R_MYCLUB_CARD_CONDITION_RECOVERY);
            packetWrite.Serialize(invenUID);        //아이템UID
            packetWrite.Serialize(itemCount);       //소모할 개수

            packetWrite.Serialize((byte)condition);    //변경할 컨디션
            packetWrite.Serialize((byte)lst.Count);    //캐릭터 UID 목록 카운트
            for (int i = 0; i < lst.Count; i++)
                packetWrite.Serialize(lst[i]);       //캐릭터 UID 목록

            return packetWrite.SendPacketEx() ? Result.OK : Result.Failed;
        }
        /// <summary>
        /// Consumes the recovery item and refreshes each listed card's condition. cardUIDs gets a
        /// fresh list on every path and is filled only from an OK reply.
        /// </summary>
        public static Result OnRecv_A_MYCLUB_CARD_CONDITION_RECOVERY(PacketRead reader, out List<int> cardUIDs)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_MYCLUB_CARD_CONDITION_RECOVERY);
            WaitingUI.Active(false);

            cardUIDs = new List<int>();

            var result = new Result(reader);
            if (result.isOK)
            {
                var invenUID = reader.ReadInt32();
                var count = reader.ReadInt32();

                // The server-reported item and count are applied to the inventory before the
                // per-card data is read.
                itemMgr.UseItem(invenUID, count);

                var condition = reader.ReadByte();
                var cardNum = reader.ReadByte();
                // Each entry is an int card UID followed by a byte availability.
                for (int i = 0; i < cardNum; i++)
                {
                    var cardUID = reader.ReadInt32();
                    var availability = reader.ReadByte();

                    PlayerBase card = myClubMgr.roster.FindCard(cardUID);
                    if (card != null)
                        card.condition.Refresh(availability, (int)card.condition.today);
       
                    // Added even when the card is not in the roster, so the caller sees every UID
                    // the server listed.
                    cardUIDs.Add(cardUID);
                }

                var gold = reader.ReadInt32();
            }

            return result;
        }
        #endregion

        #region 패치 장착 요청
        /// <summary>
        /// Sends only the inventory UID of the patch to equip.
        /// </summary>
        public static Result OnSend_R_MYCLUB_PATCH_EQUIP(int uID)
        {
            if (Packet.Lock(PROTOCOL_TYPE.R_MYCLUB_PATCH_EQUIP) == false)
                return Result.Locked;

            WaitingUI.Active(true);

            var packetWrite = netMgr.PacketEx(PROTOCOL_TYPE.R_MYCLUB_PATCH_EQUIP);
            packetWrite.Serialize(uID);    //아이템UID

            return packetWrite.SendPacketEx() ? Result.OK : Result.Failed;
        }
        /// <summary>
        /// Applies a patch equip reply. It may set the new patch's expiry, swaps the team's
        /// equipped patch, and may delete a replaced item from the inventory.
        /// </summary>
        public static Result OnRecv_A_MYCLUB_PATCH_EQUIP(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_MYCLUB_PATCH_EQUIP);
            WaitingUI.Active(false);

            var result = new Result(reader);
            if (result.isOK)
            {
                var patchInvenUID = reader.ReadInt32();
                var patchTID = reader.ReadInt32();
                var patchLevel = reader.ReadInt32();

                var availability = reader.ReadByte();
                var availabilityValue = reader.ReadInt32();

                var isReplace = reader.ReadByte();
                var replaceInvenUID = reader.ReadInt32();


                ItemBase item = itemMgr.GetItemByUID(patchInvenUID);

                // Expiry is set only when the availability flag is exactly 1 and the patch exists
                // in the inventory.
                if (availability == 1 && item != null)
                {
                    item.itemUnit.SetExprie(availability, availabilityValue);
                }

                // When the patch is in the inventory, the current patch is unequipped before the
                // new one is equipped. When it is missing, the team's equipment is left as it was.
                if(item != null)        //아이템이 있음-> 기존장비가 있으니 교체, 없으면 새로장착
                {
                    myClubMgr.TeamUnEquip(MyClub.EquipType.Patch);
                    myClubMgr.TeamOnEquip(MyClub.EquipType.Patch, patchInvenUID);
                }

                // Deletion of the replaced item happens after the equip swap, and only when the
                // flag is exactly 1.
                if(isReplace == 1)
                    itemMgr.DelItem(replaceInvenUID);
            }

            return result;
        }
        #endregion

        #region 패치 해제 요청
        /// <summary>
        /// The request carries no payload beyond the protocol type.
        /// </summary>
        public static Result OnSend_R_MYCLUB_PATCH_UNEQUIP()
        {
            if (Packet.Lock(PROTOCOL_TYPE.R_MYCLUB_PATCH_UNEQUIP) == false)
                return Result.Locked;

            WaitingUI.Active(true);

            var packetWrite = netMgr.PacketEx(PROTOCOL_TYPE.R_MYCLUB_PATCH_UNEQUIP);
            return packetWrite.SendPacketEx() ? Result.OK : Result.Failed;
        }
        /// <summary>
        /// Optionally deletes the removed patch from the inventory, then clears the team's patch
        /// slot on any OK result.
        /// </summary>
        public static Result OnRecv_A_MYCLUB_PATCH_UNEQUIP(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_MYCLUB_PATCH_UNEQUIP);
            WaitingUI.Active(false);

            var result = new Result(reader);
            if (result.isOK)
            {
                var isDelete = reader.ReadByte();
                var delPatchInvenUID = reader.ReadInt32();

                // Deletes only when the flag is exactly 1; otherwise the unequipped patch stays in
                // the inventory.
                if (isDelete == 1)
                    itemMgr.DelItem(delPatchInvenUID);

                myClubMgr.TeamUnEquip(MyClub.EquipType.Patch);
            }

            return result;
        }
        #endregion

        #region 유니폼 장착 요청
        /// <summary>
        /// Sends only the inventory UID of the uniform to equip.
        /// </summary>
        public static Result OnSend_R_MYCLUB_UNIFORM_EQUIP(int uID)
        {
            if (Packet.Lock(PROTOCOL_TYPE.R_MYCLUB_UNIFORM_EQUIP) == false)
                return Result.Locked;

            WaitingUI.Active(true);

            var packetWrite = netMgr.PacketEx(PROTOCOL_TYPE.R_MYCLUB_UNIFORM_EQUIP);
            packetWrite.Serialize(uID);    //유니폼UID

            return packetWrite.SendPacketEx() ? Result.OK : Result.Failed;
        }
        /// <summary>
        /// Same flow as the patch equip reply, but for the uniform slot: optional expiry,
        /// unequip-then-equip swap, and optional deletion of the replaced item.
        /// </summary>
        public static Result OnRecv_A_MYCLUB_UNIFORM_EQUIP(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_MYCLUB_UNIFORM_EQUIP);
            WaitingUI.Active(false);

            var result = new Result(reader);
            if (result.isOK)
            {
                var unifirmInvenUID = reader.ReadInt32();
                var unifirmTID = reader.ReadInt32();
                var unifirmLevel = reader.ReadInt32();

                var availability = reader.ReadByte();
                var availabilityValue = reader.ReadInt32();

                var isReplace = reader.ReadByte();
                var replaceInvenUID = reader.ReadInt32();

                ItemBase item = itemMgr.GetItemByUID(unifirmInvenUID);

                // Expiry is set only for availability 1 with the uniform present in the inventory.
                if (availability == 1 && item != null)
                {
                    item.itemUnit.SetExprie(availability, availabilityValue);
                }

                if (item != null)        //아이템이 있음-> 기존장비가 있으니 교체, 없으면 새로장착
                {
                    myClubMgr.TeamUnEquip(MyClub.EquipType.Uniform);
                    myClubMgr.TeamOnEquip(MyClub.EquipType.Uniform, unifirmInvenUID);
                }

                // The replaced uniform is deleted after the swap, and only when the flag is 1.
                if (isReplace == 1)
                    itemMgr.DelItem(replaceInvenUID);
            }

            return result;
        }
        #endregion

        #region 유니폼 해제 요청
        /// <summary>
        /// The request carries no payload beyond the protocol type.
        /// </summary>
        public static Result OnSend_R_MYCLUB_UNIFORM_UNEQUIP()
        {
            if (Packet.Lock(PROTOCOL_TYPE.R_MYCLUB_UNIFORM_UNEQUIP) == false)
                return Result.Locked;

            WaitingUI.Active(true);

            var packetWrite = netMgr.PacketEx(PROTOCOL_TYPE.R_MYCLUB_UNIFORM_UNEQUIP);
            
            return packetWrite.SendPacketEx() ? Result.OK : Result.Failed;
        }
        /// <summary>
        /// Deletes the removed uniform when the flag is 1, then clears the team's uniform slot on
        /// any OK result.
        /// </summary>
        public static Result OnRecv_A_MYCLUB_UNIFORM_UNEQUIP(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_MYCLUB_UNIFORM_UNEQUIP);
            WaitingUI.Active(false);

            var result = new Result(reader);
            if (result.isOK)
            {
                var isDelete = reader.ReadByte();
                var delUnifirmInvenUID = reader.ReadInt32();

                if (isDelete == 1)
                    itemMgr.DelItem(delUnifirmInvenUID);

                myClubMgr.TeamUnEquip(MyClub.EquipType.Uniform);
            }

            return result;
        }
        #endregion

        #region 인벤에있는 카드 강화 & 교환권 현황 요청
        /// <summary>
        /// Requests the current upgrade-ticket, choice-ticket and reroll status for player trading;
        /// no payload.
        /// </summary>
        public static Result OnSend_R_MYCLUB_COMBINATE_INFO()
        {
            if (Packet.Lock(PROTOCOL_TYPE.R_MYCLUB_COMBINATE_INFO) == false)
                return Result.Locked;

            WaitingUI.Active(true);

            var packetWrite = netMgr.PacketEx(PROTOCOL_TYPE.R_MYCLUB_COMBINATE_INFO);

            return packetWrite.SendPacketEx() ? Result.OK : Result.Failed;
        }
        /// <summary>
        /// Stores the pending trade state: target key, whether a choice applies, and the retry
        /// count.
        /// </summary>
        public static Result OnRecv_A_MYCLUB_COMBINATE_INFO(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_MYCLUB_COMBINATE_INFO);
            WaitingUI.Active(false);

            var result = new Result(reader);
            if (result.isOK)
            {
                //강화 이용권(0/1) Level , 초이스 이용권(0/1) Level, 재등록 이용권(카운트), 대상카드OverPrice
                var availability_grade = reader.ReadByte();
                var availability_select = reader.ReadByte();
                var reroll = reader.ReadByte();

                var targetKey = reader.ReadInt32();

                // The key is passed only if the grade byte is positive, and the choice flag is
                // true only for a positive select byte. For example, grade 1, select 0 and key
                // 5001 give SetResult(5001, false), while grade 0 gives a key of 0.
                myClubMgr.tradeData.SetResult(
                    availability_grade > 0 ? targetKey : 0, 
                    (0 >= availability_select ? false : true));

                myClubMgr.tradeData.SetRetryCount(reroll);
            }
            return result;
        }
        #endregion

        #region 선수교환 요청
        /// <summary>
        /// Sends a byte count of the selected cards, each card's UID, then the trade type byte.
        /// </summary>
        public static Result OnSend_R_MYCLUB_COMBINATE(List<PlayerBase> srcPlayers, byte tradeType)
        {
            if (Packet.Lock(PROTOCOL_TYPE.R_MYCLUB_COMBINATE) == false)
                return Result.Locked;

            WaitingUI.Active(true);

            var packetWrite = netMgr.PacketEx(PROTOCOL_TYPE.R_MYCLUB_COMBINATE);

            int listCount = srcPlayers.Count;
            packetWrite.Serialize((byte)listCount);                 //selectedCount
            for (int i = 0; i < listCount; i++)
                packetWrite.Serialize(srcPlayers[i].cardUID);       //selectedCardUID     

            //거래권타입
            packetWrite.Serialize(tradeType);                         

            return packetWrite.SendPacketEx() ? Result.OK : Result.Failed;
        }
        /// <summary>
        /// Removes the consumed cards from the roster, stores the traded card key and choice flag,
        /// and applies the new balances.
        /// </summary>
        public static Result OnRecv_A_MYCLUB_COMBINATE(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_MYCLUB_COMBINATE);
            WaitingUI.Active(false);

            var result = new Result(reader);
            if (result.isOK)
            {
                byte deleteCardCnt = reader.ReadByte();
                int cardUID = 0;
                // Each UID is removed as soon as it is read; a count of 0 removes nothing.
                for (int i=0;i< deleteCardCnt;i++)
                {
                    cardUID = reader.ReadInt32();

                    myClubMgr.roster.RemoveCard(cardUID);
                }

                //이용권 사용여부
                var availability_grade = reader.ReadByte();
                var availability_select = reader.ReadByte();

                //교환된 카드정보
                var tradeCardKey = reader.ReadInt32();
                var tradeCardTID = reader.ReadInt32();
                var gu_excCertSetting = reader.ReadInt32();

                long gold = 0;
                long cash = 0;

                //재화
                gold = reader.ReadInt64();
                cash = reader.ReadInt64();

                //결과값
                myClubMgr.tradeData.SetResult(tradeCardKey, (0 >= availability_select? false : true));

                userInfo.SetMoney(MoneyType.Gold, gold);
                userInfo.SetMoney(MoneyType.Cash, cash);
            }
            return result;
        }
        #endregion

        #region 선수교환 한번더 요청
        public static Result OnSend_R_MYCLUB_COMBINATE_RETRY()
        {
            if (Packet.Lock(PROTOCOL_TYPE.R_MYCLUB_COMBINATE_RETRY) == false)
                return Result.Locked;

            WaitingUI.Active(true);

            var packetWrite = netMgr.PacketEx(PROTOCOL_TYPE.R_MYCLUB_COMBINATE_RETRY);
            return packetWrite.SendPacketEx() ? Result.OK : Result.Failed;
        }
        /// <summary>
        /// Stores the rerolled trade key and the remaining retry count, then applies the new gold
        /// and cash balances.
        /// </summary>
        public static Result OnRecv_A_MYCLUB_COMBINATE_RETRY(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_MYCLUB_COMBINATE_RETRY);
            WaitingUI.Active(false);

            var result = new Result(reader);
            if (result.isOK)
            {
                //교환된 카드정보
                int tradeCardKey = reader.ReadInt32();

                //재시도횟수
                var count = reader.ReadByte();

                //변경된 재화
                var price = reader.ReadInt32();
                var stamina = reader.ReadInt32();
                long gold = reader.ReadInt64();
                long cash = reader.ReadInt64();

                //결과값
                myClubMgr.tradeData.SetResult(tradeCardKey, false);
                myClubMgr.tradeData.SetRetryCount(count);

                userInfo.SetMoney(MoneyType.Gold, gold);
                userInfo.SetMoney(MoneyType.Cash, cash);
            }
            return result;
        }
        #endregion

        #region 선수교환 확인 요청
        /// <summary>
        /// Confirms the pending trade; no payload.
        /// </summary>
        public static Result OnSend_R_MYCLUB_COMBINATE_RECRUIT()
        {
            if (Packet.Lock(PROTOCOL_TYPE.R_MYCLUB_COMBINATE_RECRUIT) == false)
                return Result.Locked;

            WaitingUI.Active(true);

            var packetWrite = netMgr.PacketEx(PROTOCOL_TYPE.R_MYCLUB_COMBINATE_RECRUIT);
            return packetWrite.SendPacketEx() ? Result.OK : Result.Failed;
        }
        /// <summary>
        /// Materializes the traded card, sets up its club info, condition and three skill slots,
        /// and then clears the pending trade. tradingCard stays null unless a card is built.
        /// </summary>
        public static Result OnRecv_A_MYCLUB_COMBINATE_RECRUIT(PacketRead reader, out PlayerBase tradingCard)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_MYCLUB_COMBINATE_RECRUIT);
            WaitingUI.Active(false);

            tradingCard = null;

            var result = new Result(reader);
            if (result.isOK)
            {
                int cardUid = reader.ReadInt32();
                int cardTid = reader.ReadInt32();
                int availablity = reader.ReadInt32();

                //카드메일로 대체
                if (result.returnCode != ReturnCode.S_PLAYER_IS_MAILSEND)
                    tradingCard = myClubMgr.roster.BuildToInven(cardUid, cardTid);
                else
                {
                    tradingCard = PlayerFactory.BuildNewCard(cardUid, cardTid);
                }

                // If no card could be built, the client result is set to 1 and the method returns
                // before reading the skill TIDs and before clearing the trade data.
                if (tradingCard == null)
                {
                    result.SetClientResult(1);
                    return result;
                }

                // Club info must be initialized before training and attributes are built on it.
                tradingCard.MyClubInfoInit();
                tradingCard.myClubInfo.training.Build();
                tradingCard.ApplyCondition(availablity, 0, Manage.Utility.dayOfWeek);

                // Exactly three skill TIDs follow on the wire, stored in slots 0, 1 and 2.
                for (int i=0;i<3; i++)
                {
                    var skillIdx = (byte)i;
                    var skillTid = reader.ReadInt32();
                    tradingCard.myClubInfo.attribute.Build(skillIdx, skillTid);
                }

                // Cleared only after the card is fully built, so an early return leaves the
                // pending trade intact.
                myClubMgr.tradeData.Clear();
            }
            return result;
        }
        #endregion

        #region 파견원 리스트 요청
        /// <summary>
        /// Requests the scout slot list; no payload.
        /// </summary>
        public static Result OnSend_R_MYCLUB_SCOUT_INFO()
        {
            if (Packet.Lock(PROTOCOL_TYPE.R_MYCLUB_SCOUT_INFO) == false)
                return Result.Locked;

            WaitingUI.Active(true);

            var packetWrite = netMgr.PacketEx(PROTOCOL_TYPE.R_MYCLUB_SCOUT_INFO);
            return packetWrite.SendPacketEx() ? Result.OK : Result.Failed;
        }
        /// <summary>
        /// Rebuilds all scout slot data from the reply, including the expiry timer and every open
        /// slot.
        /// </summary>
        public static Result OnRecv_A_MYCLUB_SCOUT_INFO(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_MYCLUB_SCOUT_INFO);
            WaitingUI.Active(false);

            var result = new Result(reader);
            if (result.isOK)
            {
                // Cleared first, so slots that are absent from this reply do not remain from an
                // earlier one.
                myClubMgr.faData.Clear();
                var faExpireTimer = reader.ReadInt32();
                myClubMgr.SetFAExpireTimer(faExpireTimer);

                var recruitTryCnt = reader.ReadByte();
                var recruitSlotCnt = reader.ReadByte();

                // Each slot entry is a byte slot number, an int card TID, a byte lock flag, a byte
                // money type and an int64 price.
                for (int i = 0; i < recruitSlotCnt; i++)
                {
                    var slotNo = reader.ReadByte();
                    var cardTid = reader.ReadInt32();
                    var isLock = reader.ReadByte();
                    var price_kind = (MoneyType)reader.ReadByte();
                    var price = reader.ReadInt64();
                    // Any nonzero lock byte is passed as true.
                    myClubMgr.OnOpenFASlot(slotNo, cardTid, price_kind, price, isLock == 0? false : true);
                }
            }
            return result;
        }
        #endregion

        #region 파견원 슬롯 확장
        /// <summary>
        /// Sends the slot number as one byte, so values above 255 wrap.
        /// </summary>
        public static Result OnSend_R_MYCLUB_SCOUT_SLOTEXTEND(int slotNo)
        {
            if (Packet.Lock(PROTOCOL_TYPE.R_MYCLUB_SCOUT_SLOTEXTEND) == false)
                return Result.Locked;

            WaitingUI.Active(true);

            var packetWrite = netMgr.PacketEx(PROTOCOL_TYPE.R_MYCLUB_SCOUT_SLOTEXTEND);
            packetWrite.Serialize((byte)slotNo);            //슬롯번호
            return packetWrite.SendPacketEx() ? Result.OK : Result.Failed;
        }
        /// <summary>
        /// Opens the extended slot with its card and price and applies the new gold and cash
        /// balances.
        /// </summary>
        public static Result OnRecv_A_MYCLUB_SCOUT_SLOTEXTEND(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_MYCLUB_SCOUT_SLOTEXTEND);
            WaitingUI.Active(false);

            var result = new Result(reader);
            if (result.isOK)
            {
                var slotNo = reader.ReadByte();
                var cardTid = reader.ReadInt32();
                var price_kind = (MoneyType)reader.ReadByte();
                var price = reader.ReadInt64();

                var tryCnt = reader.ReadInt32();
                var availabilityValue = reader.ReadInt32();
                //재화
                long gold = reader.ReadInt64();
                long cash = reader.ReadInt64();

                // The slot is opened without a lock flag: isBuyToday is false.
                myClubMgr.OnOpenFASlot(slotNo, cardTid, price_kind, price, false);

                userInfo.SetMoney(MoneyType.Gold, gold);
                userInfo.SetMoney(MoneyType.Cash, cash);
            }
            return result;
        }
        #endregion

        #region 파견원 스카우트 요청
        /// <summary>
        /// Sends the slot number to recruit from as one byte.
        /// </summary>
        public static Result OnSend_R_MYCLUB_SCOUT_RECRUIT(int slotNo)
        {
            if (Packet.Lock(PROTOCOL_TYPE.R_MYCLUB_SCOUT_RECRUIT) == false)
                return Result.Locked;

            WaitingUI.Active(true);

            var packetWrite = netMgr.PacketEx(PROTOCOL_TYPE.R_MYCLUB_SCOUT_RECRUIT);
            packetWrite.Serialize((byte)slotNo);            //슬롯번호
            return packetWrite.SendPacketEx() ? Result.OK : Result.Failed;
        }
        /// <summary>
        /// Marks the slot as bought, builds the recruited card with its condition, training and
        /// three skills, and applies the new gold and cash balances.
        /// </summary>
        public static Result OnRecv_A_MYCLUB_SCOUT_RECRUIT(PacketRead reader, out PlayerBase pBase)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_MYCLUB_SCOUT_RECRUIT);
            WaitingUI.Active(false);

            pBase = null;

            var result = new Result(reader);
            if (result.isOK)
            {
                var slotNo = reader.ReadByte();
                // The slot is marked as bought before the card is built, so it stays marked even
                // if building fails below.
                myClubMgr.faData.SetBuy(slotNo);

                var cardUid = reader.ReadInt32();
                var cardTid = reader.ReadInt32();
                var availablity = reader.ReadInt32();

                // As in the trade confirmation, the mail-send return code builds a standalone card
                // instead of one placed through BuildToInven.
                if (result.returnCode != ReturnCode.S_PLAYER_IS_MAILSEND)
                    pBase = myClubMgr.roster.BuildToInven(cardUid, cardTid);
                else
                {
                    pBase = PlayerFactory.BuildNewCard(cardUid, cardTid);
                }

                // If no card was built, the client result is set to 1 and the method returns
                // before the skills, timer and currency fields are read.
                if (pBase == null)
                {
                    result.SetClientResult(1);
                    return result;
                }

                pBase.MyClubInfoInit();
                pBase.ApplyCondition(availablity, 0, Manage.Utility.dayOfWeek);
                pBase.myClubInfo.training.Build();

                List<MyClub.Attribute> lstAttribute = new List<MyClub.Attribute>(3);
                // Three skill TIDs are read in order into slots 0 to 2.
                for (int i = 0; i < 3; i++)
                {
                    var skillIdx = (byte)i;
                    var skillTid = reader.ReadInt32();

                    pBase.myClubInfo.attribute.Build(skillIdx, skillTid);
                }

                var faExpireTimer = reader.ReadInt32();
                var recruitValue = reader.ReadInt32();

                //재화
                long gold = reader.ReadInt64();
                long cash = reader.ReadInt64();

                userInfo.SetMoney(MoneyType.Gold, gold);
                userInfo.SetMoney(MoneyType.Cash, cash);
            }
            return result;
        }
        #endregion

        #region 선수입찰 > 내등록 건수
        /// <summary>
        /// Requests the count of the user's own auction registrations; no payload.
        /// </summary>
        public static Result OnSend_R_AUCTION_REGIST_COUNT()
        {
            if (Packet.Lock(PROTOCOL_TYPE.R_AUCTION_REGIST_COUNT) == false)
                return Result.Locked;

            WaitingUI.Active(true);

            var packetWrite = netMgr.PacketEx(PROTOCOL_TYPE.R_AUCTION_REGIST_COUNT);
            return packetWrite.SendPacketEx() ? Result.OK : Result.Failed;
        }
        public static Result OnRecv_A_AUCTION_REGIST_COUNT(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_AUCTION_REGIST_COUNT);
            WaitingUI.Active(false);

            var result = new Result(reader);
            if (result.isOK)
            {
                var count = reader.ReadInt32();
            }

            return result;
        }
        #endregion

        #region 선수입찰 > 기본 리스트 S(WAIT) -> C(LIST)
        /// <summary>
        /// Sends the requested page number as an int.
        /// </summary>
        public static Result OnSend_R_AUCTION_DEFAULT_LIST(int page)
        {
            if (Packet.Lock(PROTOCOL_TYPE.R_AUCTION_DEFAULT_LIST) == false)
                return Result.Locked;

            WaitingUI.Active(true);

            var packetWrite = netMgr.PacketEx(PROTOCOL_TYPE.R_AUCTION_DEFAULT_LIST);
            packetWrite.Serialize(page);
            return packetWrite.SendPacketEx() ? Result.OK : Result.Failed;
        }
        /// <summary>
        /// Replaces the recruit list with the default auction page, including paging, remaining and
        /// maximum bid counts, and every listed item.
        /// </summary>
        public static Result OnRecv_A_AUCTION_DEFAULT_LIST(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_AUCTION_DEFAULT_LIST);
            WaitingUI.Active(false);

            var result = new Result(reader);
            if (result.isOK)
            {
                // Cleared before parsing, so the list holds only this page's items.
                myClubMgr.auctionMgr.recruit.Clear();

                var ownCount = reader.ReadInt32();
                myClubMgr.auctionMgr.recruit.maxPage = reader.ReadInt32();
                myClubMgr.auctionMgr.recruit.currPage = reader.ReadInt32();
                myClubMgr.auctionMgr.recruit.remainBicCount = reader.ReadByte();
                myClubMgr.auctionMgr.recruit.maxBidCount = reader.ReadByte();

                // Marks the page as a default listing; the search reply sets false here instead.
                myClubMgr.auctionMgr.recruit.isDefault = true;

                List<long> yourBidTradeNos = new List<long>();

                // The user's own bids come first as (int64 trade number, int64 amount) pairs. Only
                // the trade numbers are collected, for matching against the items below.
                byte yourBidCount = reader.ReadByte();
                for (int i = 0; i < yourBidCount; i++)
                {
                    yourBidTradeNos.Add(reader.ReadInt64());            //tradeNo
                    var bitAmount = reader.ReadInt64();                 //자신이 입찰한 금액 : 재화입찰일테니 금액만.. 
                }

                var tradeInfoCount = reader.ReadByte();
                // Each item is read as trade number, sell type byte, registering user key, start
                // price, bid count, high price and card UID, TID and availability, followed by the
                // emblem key and the training block.
                for (int i=0;i< tradeInfoCount; i++)
                {
                    var item = new MyClub.AuctionGoods();
                    item.tradeNo = reader.ReadInt64();
                    item.sellType = (MyClub.SellType)reader.ReadByte();
                    item.userKey_Regist = reader.ReadInt32();

                    item.startPrice = reader.ReadInt64();

                    item.bidCount = reader.ReadInt32();
                    item.highPrice = reader.ReadInt64();
                    // True when this item's trade number is among the user's bids; for example,
                    // own bids {10, 42} mark item 42 and not item 7.
                    item.isRegistBid = yourBidTradeNos.Contains(item.tradeNo);

                    var cardUid = reader.ReadInt32();
                    var cardTid = reader.ReadInt32();
                    var availablity = reader.ReadByte();

                    var ocardClubEmblemKey = reader.ReadInt32();
                    int[] arrTrainingId; 
                    int[] arrTrainingValue;
                    int ozZumCondition;
                    int OzAbsExpireDate;
                    // The helper reads the training arrays, condition and expiry date from the
                    // same reader, so it has to run at this point in the item layout.
                    OnRead_A_PLAYER_TRAINING_ATTRIBUTE(reader, out arrTrainingId, out arrTrainingValue, out ozZumCondition, out OzAbsExpireDate);

                    // Build fills in the card data first, and ActiveTimer then starts the item's
                    // timer from the expiry date and condition.
                    item.Build(cardUid, cardTid, availablity, ocardClubEmblemKey, arrTrainingId, arrTrainingValue);                    
                    item.ActiveTimer(OzAbsExpireDate, ozZumCondition);

                    myClubMgr.auctionMgr.recruit.AddGoods(item);
                }
            }

            return result;
        }
        #endregion

        #region 선수입찰 > 리스트 검색 S(RoomIn) -> C(LIST)
        /// <summary>
        /// Wire layout is the player filter count as a ushort with its ints, the sell type count as
        /// a byte with its bytes, and finally the page as an int.
        /// </summary>
        public static Result OnSend_R_AUCTION_SEARCH(List<int> lstPlayers, int page, List<byte> lstSellType)
        {
            if (Packet.Lock(PROTOCOL_TYPE.R_AUCTION_SEARCH) == false)
                return Result.Locked;

            WaitingUI.Active(true);

            var packetWrite = netMgr.PacketEx(PROTOCOL_TYPE.R_AUCTION_SEARCH);

            packetWrite.Serialize((ushort)lstPlayers.Count);
            for (int i = 0; i < lstPlayers.Count; i++)
                packetWrite.Serialize(lstPlayers[i]);

            packetWrite.Serialize((byte)lstSellType.Count);
            for (int i = 0; i < lstSellType.Count; i++)
                packetWrite.Serialize(lstSellType[i]);

            packetWrite.Serialize(page);
            return packetWrite.SendPacketEx() ? Result.OK : Result.Failed;
        }
        /// <summary>
        /// Parses the same layout as the default list reply, replaces the recruit list, and marks
        /// the result as a search.
        /// </summary>
        public static Result OnRecv_A_AUCTION_SEARCH(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_AUCTION_SEARCH);
            WaitingUI.Active(false);

            var result = new Result(reader);
            if (result.isOK)
            {
                myClubMgr.auctionMgr.recruit.Clear();

                var ownCount = reader.ReadInt32();
                myClubMgr.auctionMgr.recruit.maxPage = reader.ReadInt32();
                myClubMgr.auctionMgr.recruit.currPage = reader.ReadInt32();
                myClubMgr.auctionMgr.recruit.remainBicCount = reader.ReadByte();
                myClubMgr.auctionMgr.recruit.maxBidCount = reader.ReadByte();

                // False marks these results as coming from a search rather than the default
                // listing.
                myClubMgr.auctionMgr.recruit.isDefault = false;

                List<long> yourBidTradeNos = new List<long>();

                byte yourBidCount = reader.ReadByte();
                for (int i = 0; i < yourBidCount; i++)
                {
                    yourBidTradeNos.Add(reader.ReadInt64());            //tradeNo
                    var bitAmount = reader.ReadInt64();                 //자신이 입찰한 금액 : 재화입찰일테니 금액만.. 
                }

                var tradeInfoCount = reader.ReadByte();
                // Items are added in the order the server sends them, with the same per-item
                // layout as the default list.
                for (int i = 0; i < tradeInfoCount; i++)
                {
                    var item = new MyClub.AuctionGoods();
                    item.tradeNo = reader.ReadInt64();
                    item.sellType = (MyClub.SellType)reader.ReadByte();
                    item.userKey_Regist = reader.ReadInt32();

                    item.startPrice = reader.ReadInt64();

                    item.bidCount = reader.ReadInt32();
                    item.highPrice = reader.ReadInt64();
                    item.isRegistBid = yourBidTradeNos.Contains(item.tradeNo);

                    var cardUid = reader.ReadInt32();
                    var cardTid = reader.ReadInt32();
                    var availablity = reader.ReadByte();

                    var ocardClubEmblemKey = reader.ReadInt32();
                    int[] arrTrainingId;
                    int[] arrTrainingValue;
                    int ozZumCondition;
                    int OzAbsExpireDate;
                    OnRead_A_PLAYER_TRAINING_ATTRIBUTE(reader, out arrTrainingId, out arrTrainingValue, out ozZumCondition, out OzAbsExpireDate);

                    item.Build(cardUid, cardTid, availablity, ocardClubEmblemKey, arrTrainingId, arrTrainingValue);
                    item.ActiveTimer(OzAbsExpireDate, ozZumCondition);

                    myClubMgr.auctionMgr.recruit.AddGoods(item);
                }
            }

            return result;
        }
        #endregion

        #region 선수입찰 > 찜하기 리스트 S(RoomIn) -> C(LIST)
        /// <summary>
        /// Writes the same layout as the regular search, using the favorite-search protocol type
        /// and its own lock.
        /// </summary>
        public static Result OnSend_R_AUCTION_FAVORITE_SEARCH(List<int> lstPlayers, int page, List<byte> lstSellType)
        {
            if (Packet.Lock(PROTOCOL_TYPE.R_AUCTION_FAVORITE_SEARCH) == false)
                return Result.Locked;

            WaitingUI.Active(true);

            var packetWrite = netMgr.PacketEx(PROTOCOL_TYPE.R_AUCTION_FAVORITE_SEARCH);

            // The player count is written as a ushort, so this filter allows up to 65535 entries.
            packetWrite.Serialize((ushort)lstPlayers.Count);
            for (int i = 0; i < lstPlayers.Count; i++)
                packetWrite.Serialize(lstPlayers[i]);

            packetWrite.Serialize((byte)lstSellType.Count);
            for (int i = 0; i < lstSellType.Count; i++)
                packetWrite.Serialize(lstSellType[i]);

            packetWrite.Serialize(page);
            return packetWrite.SendPacketEx() ? Result.OK : Result.Failed;
        }
        #endregion
    }
}
