// Replies of the club's team management (J15): the staff and head coach the club has hired (kept
// for their time and given in the club's info), a head coach picked by the odds of its grade, the
// uniform and patch worn, items thrown away, the cards kept in storage and the sizes of the inventory
// and storage, each written in the order Net.GProtocol's OnRecv_A_MYCLUB_* reads it.
using System;
using System.Collections.Generic;
using System.Linq;
using Net;

namespace GameServer
{
    static partial class MyClubReplies
    {
        /// <summary> The staff hired, by account and staff type (MyClubStaffConstData.Type; 0 the head coach): its TID and end. </summary>
        static readonly Dictionary<Account, Dictionary<int, (int tid, DateTime end)>> staffs = new Dictionary<Account, Dictionary<int, (int, DateTime)>>();

        static Dictionary<int, (int tid, DateTime end)> StaffOf(Account a)
        {
            if (!staffs.TryGetValue(a, out var hired))
                staffs[a] = hired = new Dictionary<int, (int, DateTime)>();
            return hired;
        }

        /// <summary> A staff member of a type hired for some seconds, in place of the one before. </summary>
        static void Hire(Account a, int type, int tid, int seconds) => StaffOf(a)[type] = (tid, DateTime.Now.AddSeconds(seconds));

        /// <summary> The club info's staff: each hired one whose time runs, its TID, level and seconds left. </summary>
        static void Staff(Body b, Account a)
        {
            var hired = StaffOf(a).Where(x => x.Value.end > DateTime.Now).ToList();
            b.U8(hired.Count);
            foreach (var (type, (tid, end)) in hired)
                b.U8(type).I32(tid).U8(0).I32(SecondsTo(end));
        }

        /// <summary> One of the rows by their weights (none when no row weighs anything). </summary>
        static IEnumerable<int[]> Pick(List<int[]> rows, Func<int[], int> weight)
        {
            int roll = random.Next(Math.Max(1, rows.Sum(weight)));
            foreach (int[] r in rows.Where(r => weight(r) > 0))
            {
                if (roll < weight(r)) return new[] { r };
                roll -= weight(r);
            }
            return new int[0][];
        }

        /// <summary>
        /// A head coach, for the first time or in place of the one hired (MyClubHeadCoachCost by
        /// buy type: 1 buy, 2 renew; TID, buy type, remaining range, money type, price, seconds): a
        /// grade by its odds (MyClubHeadCoachGrade: TID, grade, name, percent), then one of its
        /// coaches (MyClubHeadCoachKind: TID, year, grade, ...) at random.
        /// </summary>
        [Handles(PROTOCOL_TYPE.R_MYCLUB_HEADCOACH_RECRUIT)]
        static void HeadCoachRecruit(Session s, Req req)
        {
            int renew = req.Byte();
            req.I32();                                          // the price the page showed; the table's is taken
            Account a = s.account;
            int[] cost = Tables.Rows("MyClubHeadCoachCost").FirstOrDefault(r => r[1] == renew + 1);
            int[][] coaches = Tables.Rows("MyClubHeadCoachKind");
            var grades = Tables.Rows("MyClubHeadCoachGrade").Where(g => coaches.Any(c => c[2] == g[0])).ToList();
            int[] grade = Pick(grades, g => g[3]).FirstOrDefault();
            if (cost == null || grade == null || a.Money(cost[4]) < cost[5])
            {
                s.Send(PROTOCOL_TYPE.A_MYCLUB_HEADCOACH_RECRUIT, new Body().I32(Refused));
                return;
            }
            a.Money(cost[4]) -= cost[5];
            var ofGrade = coaches.Where(c => c[2] == grade[0]).ToList();
            int coach = ofGrade[random.Next(ofGrade.Count)][0];
            Hire(a, 0, coach, cost[6]);
            s.Send(PROTOCOL_TYPE.A_MYCLUB_HEADCOACH_RECRUIT, new Body().I32((int)ReturnCode.S_SUCCESS)
                .U8(renew).U8(ClubOf(a).gradeLv).I32(coach).U8(0).I32(cost[6])     // log type, club grade, coach, level ups, seconds
                .I32(0).I32(0).I64(a.gold).I64(a.cash));                            // no gacha log, no ruby
        }

        [Handles(PROTOCOL_TYPE.R_MYCLUB_UNIFORM_EQUIP)]
        static void UniformEquip(Session s, Req req) => Equip(s, req.I32(), true);

        [Handles(PROTOCOL_TYPE.R_MYCLUB_PATCH_EQUIP)]
        static void PatchEquip(Session s, Req req) => Equip(s, req.I32(), false);

        /// <summary>
        /// A held uniform or patch (Item: effect type 6 uniform, 10 patch; its serial is its TID)
        /// worn in place of the one before, which is thrown away when the common table says so
        /// (UniformEquipDeleteOnOff, PatchEquipDeleteOnOff).
        /// </summary>
        static void Equip(Session s, int item, bool uniform)
        {
            Account a = s.account;
            PROTOCOL_TYPE reply = uniform ? PROTOCOL_TYPE.A_MYCLUB_UNIFORM_EQUIP : PROTOCOL_TYPE.A_MYCLUB_PATCH_EQUIP;
            int[] row = Tables.Rows("Item").FirstOrDefault(r => r[0] == item);     // TID, name, name string, icons, effect type, ...
            bool held = a.items.TryGetValue(item, out long count) && count > 0 && (!a.itemEnds.TryGetValue(item, out DateTime end) || end > DateTime.Now);
            if (row == null || !held || row[5] != (uniform ? 6 : 10))
            {
                s.Send(reply, new Body().I32(Refused));
                return;
            }
            ref int worn = ref uniform ? ref a.uniformTID : ref a.patchTID;
            int replaced = worn;
            bool delete = replaced > 0 && replaced != item
                && Define(uniform ? MyClubCommonDefineData.UniformEquipDeleteOnOff : MyClubCommonDefineData.PatchEquipDeleteOnOff) >= 1;
            if (delete) { a.items.Remove(replaced); a.itemEnds.Remove(replaced); }
            worn = item;
            s.Send(reply, new Body().I32((int)ReturnCode.S_SUCCESS).I32(item).I32(item).I32(0)     // serial, item, level
                .U8(a.itemEnds.ContainsKey(item) ? 1 : 0).I32(AccountReplies.MinutesLeft(a, item))
                .U8(delete ? 1 : 0).I32(delete ? replaced : 0));
        }

        /// <summary> An item thrown away; a worn uniform or patch comes off with it. </summary>
        [Handles(PROTOCOL_TYPE.R_INVENTORY_ITEM_DELETE)]
        static void ItemDelete(Session s, Req req)
        {
            int item = req.I32();
            Account a = s.account;
            if (!a.items.Remove(item))
            {
                s.Send(PROTOCOL_TYPE.A_INVENTORY_ITEM_DELETE, new Body().I32(Refused));
                return;
            }
            a.itemEnds.Remove(item);
            bool patch = a.patchTID == item, uniform = a.uniformTID == item;
            if (patch) a.patchTID = 0;
            if (uniform) a.uniformTID = 0;
            s.Send(PROTOCOL_TYPE.A_INVENTORY_ITEM_DELETE, new Body().I32((int)ReturnCode.S_SUCCESS).I32(item).U8(patch ? 1 : 0).U8(uniform ? 1 : 0));
        }

        /// <summary> The cards the club keeps in storage (card item TIDs). </summary>
        static List<int> StorageOf(Account a) => ClubOf(a).storage;

        static void Storage(Body b, Account a)
        {
            List<int> stored = StorageOf(a);
            b.U8(stored.Count);
            foreach (int uid in stored) b.I32(uid);
        }

        /// <summary>
        /// Cards of the club outside its lineup go to storage, up to its size; a player already in
        /// the lineup or storage (or twice in the request) is refused, as the page checks.
        /// </summary>
        [Handles(PROTOCOL_TYPE.R_MYCLUB_FARM_REGIST)]
        static void FarmRegist(Session s, Req req)
        {
            Account a = s.account;
            var uids = Enumerable.Range(0, req.Byte()).Select(_ => req.I32()).ToList();
            List<int> stored = StorageOf(a);
            var kept = Kept(a);
            var cards = uids.Select(uid => CardOf(a, uid)).ToList();
            var players = cards.Where(c => c != null).Select(c => c.playerTID)
                .Concat(a.cards.Where(c => kept.Contains(c.itemTID)).Select(c => c.playerTID)).ToList();
            if (uids.Count == 0 || cards.Any(c => c == null || kept.Contains(c.itemTID)) || players.Distinct().Count() != players.Count
                || stored.Count + uids.Count > ClubOf(a).storageMax)
            {
                s.Send(PROTOCOL_TYPE.A_MYCLUB_FARM_REGIST, new Body().I32(Refused));
                return;
            }
            stored.AddRange(uids);
            var b = new Body().I32((int)ReturnCode.S_SUCCESS).U8(uids.Count);
            foreach (int uid in uids) b.I32(uid);
            s.Send(PROTOCOL_TYPE.A_MYCLUB_FARM_REGIST, b);
        }

        /// <summary> Cards in storage go back among the club's cards outside its lineup, up to its inventory's size. </summary>
        [Handles(PROTOCOL_TYPE.R_MYCLUB_FARM_REGIST_CANCEL)]
        static void FarmRegistCancel(Session s, Req req)
        {
            Account a = s.account;
            var uids = Enumerable.Range(0, req.Byte()).Select(_ => req.I32()).ToList();
            List<int> stored = StorageOf(a);
            int inven = a.cards.Count - LineupOf(a).Count - stored.Count;
            if (uids.Count == 0 || uids.Any(uid => !stored.Contains(uid)) || uids.Distinct().Count() != uids.Count || inven + uids.Count > ClubOf(a).invenMax)
            {
                s.Send(PROTOCOL_TYPE.A_MYCLUB_FARM_REGIST_CANCEL, new Body().I32(Refused));
                return;
            }
            stored.RemoveAll(uids.Contains);
            var b = new Body().I32((int)ReturnCode.S_SUCCESS).U8(uids.Count);
            foreach (int uid in uids) b.I32(uid);
            s.Send(PROTOCOL_TYPE.A_MYCLUB_FARM_REGIST_CANCEL, b);
        }

        [Handles(PROTOCOL_TYPE.R_MYCLUB_INVENTORY_EXTEND)]
        static void InventoryExtend(Session s, Req req) => Extend(s, req.I16(), true);

        [Handles(PROTOCOL_TYPE.R_MYCLUB_FARM_EXTEND)]
        static void FarmExtend(Session s, Req req) => Extend(s, req.I16(), false);

        /// <summary>
        /// The inventory or the storage grown by one step of its MyClubInventory row (TID, type: 1
        /// inventory, 2 storage; start size, chance, step, most, money type, price), paid for; refused
        /// past its most, short of money, or when the size the page showed is not the club's.
        /// </summary>
        static void Extend(Session s, short shown, bool inven)
        {
            Account a = s.account;
            Club c = ClubOf(a);
            PROTOCOL_TYPE reply = inven ? PROTOCOL_TYPE.A_MYCLUB_INVENTORY_EXTEND : PROTOCOL_TYPE.A_MYCLUB_FARM_EXTEND;
            ref short size = ref inven ? ref c.invenMax : ref c.storageMax;
            int[] row = Tables.Rows("MyClubInventory").FirstOrDefault(r => r[1] == (inven ? 1 : 2));
            if (row == null || shown != size || size + row[4] > row[5] || a.Money(row[6]) < row[7])
            {
                s.Send(reply, new Body().I32(Refused));
                return;
            }
            a.Money(row[6]) -= row[7];
            short old = size;
            size += (short)row[4];
            s.Send(reply, new Body().I32((int)ReturnCode.S_SUCCESS).I32(0).I32(old)     // no log
                .I64(a.gold).I64(a.cash).I16(size));
        }
    }
}
