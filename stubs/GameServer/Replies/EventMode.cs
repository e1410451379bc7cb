// Replies of the event mode championship (J18): creating a custom room, the room list page by
// page, and the room search by options, read by Net.GProtocol.OnRecv_A_CHAMP_*.
using System.Collections.Generic;
using System.Linq;
using Net;

namespace GameServer
{
    static class EventModeReplies
    {
        const int Custom = 1;   // ChampMode.Custom

        class Room
        {
            public int id, password, inning, entry, cost, playerType;
            public string name;
            public Account manager;
        }

        static readonly List<Room> rooms = new List<Room>();

        [Handles(PROTOCOL_TYPE.R_CHAMP_CREATE)]
        static void Create(Session s, Req req)
        {
            Room room = new Room { name = req.Str() };
            bool secret = req.Bool();
            int password = req.I32();
            room.password = secret ? password : 0;
            room.inning = req.I32(); room.entry = req.I32(); room.cost = req.I32(); room.playerType = req.I32();
            room.manager = s.account;
            lock (rooms)
            {
                room.id = rooms.Count == 0 ? 1 : rooms.Max(r => r.id) + 1;
                rooms.Add(room);
            }
            // No fee is taken here: the balances go back as they are.
            s.Send(PROTOCOL_TYPE.A_CHAMP_CREATE, new Body().I32((int)ReturnCode.S_SUCCESS).I32(room.id)
                .I32(0).I32(0).I64(s.account.gold).I64(s.account.cash));
        }

        [Handles(PROTOCOL_TYPE.R_CHAMP_DEFAULT_LIST)]
        static void List(Session s, Req req)
        {
            int start = req.I32(), count = req.I32();
            List<Room> all;
            lock (rooms) all = rooms.ToList();
            List<Room> page = Page(all, start, count);
            Body body = new Body().I32((int)ReturnCode.S_SUCCESS).I32(start).I32(all.Count - (start - 1) - page.Count).I32(all.Count).U8(page.Count);
            foreach (Room r in page) Write(body, r);
            s.Send(PROTOCOL_TYPE.A_CHAMP_DEFAULT_LIST, body);
        }

        /// <summary>Rooms whose options match the searched ones (an option of 0 or less matches any).</summary>
        [Handles(PROTOCOL_TYPE.R_CHAMP_SEARCH)]
        static void Search(Session s, Req req)
        {
            int start = req.I32(), count = req.I32();
            int playerType = req.I32(), inning = req.I32(), entry = req.I32(), cost = req.I32();
            List<Room> all;
            lock (rooms) all = rooms.ToList();
            List<Room> found = all.Where(r => Match(playerType, r.playerType) && Match(inning, r.inning) && Match(entry, r.entry) && Match(cost, r.cost)).ToList();
            List<Room> page = Page(found, start, count);
            Body body = new Body().I32((int)ReturnCode.S_SUCCESS).I32(start).I32(start + page.Count - 1).I32(found.Count).I32(page.Count)
                .I32(all.Count).I32(found.Count).I32(page.Count).U8(page.Count);
            foreach (Room r in page) Write(body, r);
            s.Send(PROTOCOL_TYPE.A_CHAMP_SEARCH, body);
        }

        static bool Match(int wanted, int value) => wanted <= 0 || wanted == value;

        // start is 1-based, as the client sends it.
        static List<Room> Page(List<Room> list, int start, int count) => list.Skip(System.Math.Max(0, start - 1)).Take(System.Math.Max(0, count)).ToList();

        static void Write(Body body, Room r)
        {
            body.I32(r.id).U8(Custom).U8(0).Str(r.name).Bool(r.password > 0).I32(r.password).I32(0).I32(1)
                .I32(r.manager.id).U8(0).Str(r.manager.name).I32(r.manager.emblemTID).I32(r.manager.skinTID).I64(r.manager.exp)
                .I32(r.inning).I32(r.entry).I32(r.cost).I32(r.playerType).I32(0);
        }
    }
}
