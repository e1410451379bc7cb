// Replies of the quick match (J16): the scene's info (roster time and bookmarked teams) and adding
// or removing a bookmarked team, read by Net.GProtocol.OnRecv_A_QUICKMATCH_*.
using System;
using System.Collections.Generic;
using Net;

namespace GameServer
{
    static class QuickMatchReplies
    {
        // Each account's bookmarked teams, by account id.
        static readonly Dictionary<int, List<int>> bookmarks = new Dictionary<int, List<int>>();

        static List<int> Bookmarks(Session s)
        {
            if (!bookmarks.TryGetValue(s.account.id, out List<int> list))
                bookmarks[s.account.id] = list = new List<int>();
            return list;
        }

        [Handles(PROTOCOL_TYPE.R_QUICKMATCH_INFO)]
        static void Info(Session s, Req req)
        {
            List<int> list = Bookmarks(s);
            // The roster update time goes as an OLE Automation date (a double).
            Body body = new Body().I32((int)ReturnCode.S_SUCCESS).I64(BitConverter.DoubleToInt64Bits(DateTime.Now.ToOADate()))
                .I32(0).I32(0).I32(0).U8(list.Count);
            foreach (int tid in list) body.I32(tid);
            s.Send(PROTOCOL_TYPE.A_QUICKMATCH_INFO, body);
        }

        [Handles(PROTOCOL_TYPE.R_QUICKMATCH_FAVORITTEAM_ADD)]
        static void AddBookmark(Session s, Req req)
        {
            int tid = req.I32();
            List<int> list = Bookmarks(s);
            if (!list.Contains(tid)) list.Add(tid);
            s.Send(PROTOCOL_TYPE.A_QUICKMATCH_FAVORITTEAM_ADD, new Body().I32((int)ReturnCode.S_SUCCESS).I32(tid));
        }

        [Handles(PROTOCOL_TYPE.R_QUICKMATCH_FAVORITTEAM_REMOVE)]
        static void RemoveBookmark(Session s, Req req)
        {
            int tid = req.I32();
            Bookmarks(s).Remove(tid);
            s.Send(PROTOCOL_TYPE.A_QUICKMATCH_FAVORITTEAM_REMOVE, new Body().I32((int)ReturnCode.S_SUCCESS).I32(tid));
        }
    }
}
