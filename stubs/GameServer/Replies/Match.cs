// Replies of the played match (J20): a league or season game's inning change, echoed back as
// Net.GProtocol.OnRead_A_INGAME_INNING_CHANGE reads it (the half-inning's type, then its number),
// which lets the game go on to the next half-inning; its player change (an AI side's), accepted
// as OnRead_A_INGAME_PLAYER_CHANGE reads it (the side, then each change's out and in cards), kept
// for the game's continue.
using System.Collections.Generic;
using Net;

namespace GameServer
{
    static class MatchReplies
    {
        [Handles(PROTOCOL_TYPE.R_LEAGUE_INGAME_INNING_CHANGE)]
        static void LeagueInningChange(Session s, Req req) => InningChange(s, req, PROTOCOL_TYPE.A_LEAGUE_INGAME_INNING_CHANGE);

        [Handles(PROTOCOL_TYPE.R_SEASON_INGAME_INNING_CHANGE)]
        static void SeasonInningChange(Session s, Req req) => InningChange(s, req, PROTOCOL_TYPE.A_SEASON_INGAME_INNING_CHANGE);

        static void InningChange(Session s, Req req, PROTOCOL_TYPE reply)
        {
            int inningType = req.Byte(), inning = req.Byte();
            s.Send(reply, new Body().I32((int)ReturnCode.S_SUCCESS).U8(inningType).U8(inning));
        }

        [Handles(PROTOCOL_TYPE.R_LEAGUE_INGAME_PLAYER_CHANGE)]
        static void LeaguePlayerChange(Session s, Req req) => LeagueReplies.Changed(s, PlayerChange(s, req, PROTOCOL_TYPE.A_LEAGUE_INGAME_PLAYER_CHANGE));

        [Handles(PROTOCOL_TYPE.R_SEASON_INGAME_PLAYER_CHANGE)]
        static void SeasonPlayerChange(Session s, Req req) => SeasonReplies.Changed(s, PlayerChange(s, req, PROTOCOL_TYPE.A_SEASON_INGAME_PLAYER_CHANGE));

        /// <summary> The changes accepted: side, out card, in card each. </summary>
        static List<int[]> PlayerChange(Session s, Req req, PROTOCOL_TYPE reply)
        {
            int side = req.Byte(), count = req.Byte();
            Body body = new Body().I32((int)ReturnCode.S_SUCCESS).U8(side).U8(count);
            var changes = new List<int[]>();
            for (int i = 0; i < count; i++)
            {
                changes.Add(new[] { side, req.I32(), req.I32() });
                body.I32(changes[i][1]).I32(changes[i][2]);
            }
            s.Send(reply, body);
            return changes;
        }

        /// <summary>The starter's pitcher slot of a team that has played the games: its rotation of five starters turns a game at a time (LeagueSeason.Team.starter).</summary>
        internal static int Starter(int games) => games % 5;

        /// <summary>A player's pitcher and batter slots in a game's team: a pitcher's position and order as a pitcher, a batter's as a batter.</summary>
        internal static Body Slots(Body b, int position, int order)
        {
            bool pitcher = position >= SP;
            return b.U8(pitcher ? position : PositionMax).U8(pitcher ? order : NoSlot).U8(pitcher ? PositionMax : position).U8(pitcher ? NoSlot : order);
        }
    }
}
