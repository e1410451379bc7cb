// Replies of the challenge (J19): the lobby (the daily contents of the client's content table,
// each with whether this account cleared it), and the daily tie-break's lobby, match start and
// match end, read by Net.GProtocol.OnRecv_A_CHALLENGE_*.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Net;

namespace GameServer
{
    static class ChallengeReplies
    {
        // The daily contents each account has cleared, by account id.
        static readonly Dictionary<int, HashSet<int>> cleared = new Dictionary<int, HashSet<int>>();

        const int Daily = 1;    // Challenge.Mode.Daily

        /// <summary>The daily contents' TIDs, from the table the client ships (tID, modeType, ...).</summary>
        static List<int> DailyContents()
        {
            if (!File.Exists(Tables.PathOf("ChallengeContentList"))) return new List<int>();
            return Tables.Cells("ChallengeContentList").Where(c => c.Length > 1 && int.Parse(c[1]) == Daily).Select(c => int.Parse(c[0])).ToList();
        }

        [Handles(PROTOCOL_TYPE.R_CHALLENGE_LOBBY_ENTER)]
        static void Lobby(Session s, Req req)
        {
            cleared.TryGetValue(s.account.id, out HashSet<int> done);
            List<int> daily = DailyContents();
            // No weekly schedule is running: its content, timer, points and play counts are 0.
            Body body = new Body().I32((int)ReturnCode.S_SUCCESS).I32(0).I32(s.account.challengePoint)
                .I32(0).I32(0).I32(0).I32(0).I32(0).I32(0).U8(daily.Count);
            foreach (int tid in daily) body.I32(tid).Bool(done != null && done.Contains(tid));
            body.U8(0);
            s.Send(PROTOCOL_TYPE.A_CHALLENGE_LOBBY_ENTER, body);
        }

        /// <summary>The main menu's challenge page: no weekly schedule running, and the five accounts with the most challenge points.</summary>
        [Handles(PROTOCOL_TYPE.R_CHALLENGE_MAIN_ENTER)]
        static void MainEnter(Session s, Req req)
        {
            List<Account> top = s.state.accounts.OrderByDescending(a => a.challengePoint).Take(5).ToList();
            Body body = new Body().I32((int)ReturnCode.S_SUCCESS).I32(0).I32(0).I32(top.IndexOf(s.account) + 1).I32(0).U8(top.Count);
            for (int i = 0; i < top.Count; i++) body.I32(top[i].id).I32(i + 1).Str(top[i].name);
            s.Send(PROTOCOL_TYPE.A_CHALLENGE_MAIN_ENTER, body);
        }

        [Handles(PROTOCOL_TYPE.R_CHALLENGE_TIE_BREAK_DAILY_LOBBY_ENTER)]
        static void DailyLobby(Session s, Req req)
        {
            req.I32();
            s.Send(PROTOCOL_TYPE.A_CHALLENGE_TIE_BREAK_DAILY_LOBBY_ENTER, new Body().I32((int)ReturnCode.S_SUCCESS));
        }

        [Handles(PROTOCOL_TYPE.R_CHALLENGE_TIE_BREAK_DAILY_INGAME_START)]
        static void DailyStart(Session s, Req req)
        {
            req.I32();
            s.Send(PROTOCOL_TYPE.A_CHALLENGE_TIE_BREAK_DAILY_INGAME_START, new Body().I32((int)ReturnCode.S_SUCCESS));
        }

        /// <summary>
        /// Each record earns its value in points; a match that earned points clears the content,
        /// and the first clear of a content is its reward (the challenge points go to the account).
        /// </summary>
        [Handles(PROTOCOL_TYPE.R_CHALLENGE_TIE_BREAK_DAILY_INGAME_END)]
        static void DailyEnd(Session s, Req req)
        {
            int contentTID = req.I32();
            int count = req.Byte();
            var records = new List<(int type, int value)>();
            int total = 0;
            for (int i = 0; i < count; i++)
            {
                int type = req.I32(), value = req.I32();
                records.Add((type, value));
                if (value > 0) total += value;
            }
            if (!cleared.TryGetValue(s.account.id, out HashSet<int> done))
                cleared[s.account.id] = done = new HashSet<int>();
            bool firstClear = total > 0 && done.Add(contentTID);
            if (firstClear) s.account.challengePoint += total;

            Body body = new Body().I32((int)ReturnCode.S_SUCCESS).I32(contentTID).Bool(firstClear)
                .I32(0).I32(firstClear ? total : 0).U8(records.Count);
            foreach (var r in records) body.I32(r.type).I32(r.value).I32(r.value > 0 ? r.value : 0);
            s.Send(PROTOCOL_TYPE.A_CHALLENGE_TIE_BREAK_DAILY_INGAME_END, body);
        }
    }
}
