// Replies of my club's season (J12): start a season at a level with the club's team, its info
// (series, round, the user's team), the teams' standings, the records its games reported and the
// round results, a round's game started and ended (the club's game and the other games reported
// counted), the club's game left in play continued after a new login (kept and sent as the league's),
// the pennant race's reward, the season's end and its destruction,
// and the season's play info (the season in play and each level's seasons played and won, which open
// the levels), each written in the order Net.GProtocol's OnRecv_A_SEASON_* reads it. The schedule is
// the season level's schedule file (SeasonSpec), as the client builds it.
using System.Collections.Generic;
using System.Linq;
using Net;

namespace GameServer
{
    static partial class SeasonReplies
    {
        class Season
        {
            public int level, teamTID, series = PennantRace, round = 1, games;
            /// <summary> The round's game as it started: away team, home team; and the game in play as its notices left it (none: null). </summary>
            public int away, home;
            public LeagueReplies.Game play;
            /// <summary> The season's teams and their win, draw and loss counts. </summary>
            public Dictionary<int, int[]> teams = new Dictionary<int, int[]>();
            /// <summary> The games counted, as the round results give them back: round, away team, away and home runs, their starters. </summary>
            public List<int[]> played = new List<int[]>();
            /// <summary> The players' records (PitcherRecord's, BatterRecord's values, games first) by team, pitching or batting, card: the season's, and the game in play's at its end. </summary>
            public Dictionary<(int team, bool batting, int card), int[]> records = new Dictionary<(int, bool, int), int[]>(), game;
        }

        static readonly Dictionary<int, Season> seasons = new Dictionary<int, Season>();
        /// <summary> Per account, per level: the seasons played and the championships won. </summary>
        static readonly Dictionary<int, Dictionary<int, int[]>> levels = new Dictionary<int, Dictionary<int, int[]>>();

        /// <summary> The level's schedule (SeasonSpec: year, difficult, schedule file): round, match, home team, away team, ... (the file's first column, as the client reads it, is not the level's). </summary>
        static List<int[]> Schedule(int level) =>
            Tables.Rows(Tables.Cells("SeasonSpec").First(r => r[1] == level.ToString())[2]).Select(r => r.Skip(1).ToArray()).ToList();

        static Season SeasonOf(Session s) => seasons.TryGetValue(s.account.id, out Season season) ? season : null;

        [Handles(PROTOCOL_TYPE.R_SEASON_START)]
        static void Start(Session s, Req req)
        {
            req.Byte();
            var season = new Season { level = req.Byte(), teamTID = req.I32() };
            foreach (int[] r in Schedule(season.level))
                foreach (int team in new[] { r[2], r[3] })
                    season.teams[team] = new int[3];
            seasons[s.account.id] = season;
            s.Send(PROTOCOL_TYPE.A_SEASON_START, new Body().I32((int)ReturnCode.S_SUCCESS));
        }

        [Handles(PROTOCOL_TYPE.R_SEASON_INFO)]
        static void Info(Session s, Req req)
        {
            Season season = SeasonOf(s);
            var b = new Body().I32((int)ReturnCode.S_SUCCESS).U8(0);                    // reward
            if (season == null)
                b.U8(0).U8(0).I32(0);                                                   // no series: none in play
            else
                b.U8(season.level).U8(season.series).I32(season.teamTID);
            b.U8(season?.round ?? 0).U8(0).U8(0)                                       // round, series wins
                .U8(season?.play != null ? 1 : 0).U8(0)                                 // the club's game in play, no post season
                .U8(0).U8(season == null ? 0 : Rank(season)).U8(0).U8(0);               // the series' rank (none), the pennant race's, game counts
            s.Send(PROTOCOL_TYPE.A_SEASON_INFO, b);
        }

        [Handles(PROTOCOL_TYPE.R_SEASON_INFO_TEAM)]
        static void InfoTeam(Session s, Req req)
        {
            Season season = SeasonOf(s);
            var b = new Body().I32((int)ReturnCode.S_SUCCESS).U8(season.teams.Count);
            foreach (var (team, wdl) in season.teams)
                b.I32(team).U8(team == season.teamTID ? 1 : 0).U8(wdl[0]).U8(wdl[1]).U8(wdl[2]);
            s.Send(PROTOCOL_TYPE.A_SEASON_INFO_TEAM, b);
        }

        /// <summary>
        /// The season's records as the club's games reported them: the club's wins, losses and draws, its
        /// pitching and batting totals; each team's pitching totals, then its batting totals; the players'
        /// pitching, then their batting records, by the card the client's season rosters hold (the club's own
        /// cards it still has).
        /// </summary>
        [Handles(PROTOCOL_TYPE.R_SEASON_INFO_RECORD)]
        static void InfoRecord(Session s, Req req)
        {
            Season season = SeasonOf(s);
            int[] wdl = season.teams[season.teamTID];
            var b = new Body().I32((int)ReturnCode.S_SUCCESS).I32(wdl[0]).I32(wdl[2]).I32(wdl[1]);
            Totals(b, season, season.teamTID, false);
            Totals(b, season, season.teamTID, true);
            foreach (bool batting in new[] { false, true })
            {
                b.U8(season.teams.Count);
                foreach (int team in season.teams.Keys)
                    Totals(b.I32(team), season, team, batting);
            }
            foreach (bool batting in new[] { false, true })
                MyClubReplies.Records(b, season.records.Where(r => r.Key.batting == batting && (r.Key.team != season.teamTID || MyClubReplies.CardOf(s.account, r.Key.card) != null))
                    .ToDictionary(r => r.Key.card, r => r.Value));
            s.Send(PROTOCOL_TYPE.A_SEASON_INFO_RECORD, b);
        }

        /// <summary> A team's season totals: its games counted in the standings, its players' pitching or batting records summed. </summary>
        static void Totals(Body b, Season season, int team, bool batting)
        {
            for (int i = 0; i < PitcherValues; i++)
                b.I32(i == 0 ? season.teams[team].Sum() : season.records.Where(r => r.Key.team == team && r.Key.batting == batting).Sum(r => r.Value[i]));
        }

        /// <summary> The round's game (the club's own if it plays in the round) starts: the club's lineup and the other team's season lineup. </summary>
        [Handles(PROTOCOL_TYPE.R_SEASON_MATCH_START)]
        static void MatchStart(Session s, Req req)
        {
            Season season = SeasonOf(s);
            int playType = req.Byte(), itemUID = req.I32();
            // The club's next game: the rounds before it without the club's game are break days, which the client finishes itself.
            int[] game = Schedule(season.level).First(r => r[0] >= season.round && (r[2] == season.teamTID || r[3] == season.teamTID));
            season.round = game[0];
            int home = season.home = game[2], away = season.away = game[3];
            season.play = new LeagueReplies.Game();
            season.play.Begin(playType);
            season.game = new Dictionary<(int, bool, int), int[]>();
            var b = new Body().I32((int)ReturnCode.S_SUCCESS).U8(playType).U8(away == season.teamTID ? 0 : 1)
                .I32(1).I32(1).U8(20)                                                   // weather, time, temperature
                .I32(0).I32(0).I32(0).I32(0).I32(itemUID).I32(0)                        // staff, the item used
                .I32(away).I32(home).U8(Starter(season, away)).U8(Starter(season, home));
            foreach (int team in new[] { away, home })
                // The batters at a field's position and the starter play the game from its start.
                foreach (var (card, position, order) in Lineup(s, season, team))
                    if (position < SP || position == SP && order == Starter(season, team))
                        season.game[(team, position < SP, card)] = new int[PitcherValues];
            s.Send(PROTOCOL_TYPE.A_SEASON_MATCH_START, Players(b, s, season));
        }

        /// <summary> A team's lineup in the round's game: the club's, or the other team's season lineup (SeasonLineup: team, card, batting order, position, ...). </summary>
        static List<(int card, int position, int order)> Lineup(Session s, Season season, int team) => team == season.teamTID ? MyClubReplies.LineupOf(s.account)
            : Tables.Rows("SeasonLineup").Where(r => r[0] == team).Select(r => (card: r[1], position: r[3], order: r[2])).ToList();

        /// <summary> Both teams' players of the round's game, away then home, and each team's staff (none), as its start and its continue give them. </summary>
        static Body Players(Body b, Session s, Season season)
        {
            foreach (int team in new[] { season.away, season.home })
            {
                if (team == season.teamTID)
                {
                    MyClubReplies.LineupPlayers(b, s.account);
                    continue;
                }
                var lineup = Lineup(s, season, team);
                b.U8(lineup.Count);
                foreach (var (card, position, order) in lineup)
                    MatchPlayer(b, card, card, 0, 0, 0, position, order, new int[MyClubReplies.DetailStats]);
            }
            return b.U8(0).U8(0);                                                       // staff of each team
        }

        /// <summary>
        /// Back to the club's game left in play (after a new login), as the league's (LeagueReplies.MatchContinue): its
        /// settings and both teams as it started, the play type it started with and the one it was left in, and where
        /// its last turn end or skip left it; none in play is refused.
        /// </summary>
        [Handles(PROTOCOL_TYPE.R_SEASON_MATCH_CONTINUE)]
        static void MatchContinue(Session s, Req req)
        {
            Season season = SeasonOf(s);
            LeagueReplies.Game play = season?.play;
            if (play == null)
            {
                s.Send(PROTOCOL_TYPE.A_SEASON_MATCH_CONTINUE, new Body().I32(Refused));
                return;
            }
            var b = LeagueReplies.Settings(new Body().I32((int)ReturnCode.S_SUCCESS), play, season.home, season.away == season.teamTID)
                .I32(0).I32(0).I32(0).I32(0);                                           // staff
            LeagueReplies.Teams(b, play, season.away, season.home, Starter(season, season.away), Starter(season, season.home));
            s.Send(PROTOCOL_TYPE.A_SEASON_MATCH_CONTINUE, LeagueReplies.Left(Players(b, s, season), play));
        }

        /// <summary> The club's game goes on in another play type (0 play, 1 highlight, 2 quick, 3 watched), kept for its continue. </summary>
        [Handles(PROTOCOL_TYPE.N_SEASON_INGAME_PLAYTYPE_CHANGE)]
        static void PlayTypeChange(Session s, Req req) => SeasonOf(s).play.playTypeNow = req.Byte();

        /// <summary> Player changes accepted in the club's game (side, out card, in card each), kept for its continue. </summary>
        internal static void Changed(Session s, List<int[]> changes) => SeasonOf(s)?.play?.changes.AddRange(changes);

        /// <summary>
        /// A team's starter (its pitchers' slot) in the round's game: the rotation of its five starters turned
        /// a slot each game it played in the rounds before (LeagueSeason.Team.starter, which the round page names).
        /// </summary>
        static int Starter(Season season, int team) =>
            Schedule(season.level).Count(r => r[0] < season.round && (r[2] == team || r[3] == team)) % Starters;

        const int Starters = 5;

        /// <summary> A player of a game's team (the match player list): card, player, exp, training count, stamina, fatigue, condition, the pitcher's and the batter's position and order, the 21 training slots, three attributes. </summary>
        internal static Body MatchPlayer(Body b, int card, int player, int exp, int training, int condition, int position, int order, IEnumerable<int> slots)
        {
            MatchReplies.Slots(b.I32(card).I32(player).I32(exp).U8(training).U8(0).U8(0).U8(condition), position, order);
            foreach (int slot in slots) b.U8(slot);
            return b.I32(0).I32(0).I32(0);                                              // attributes
        }

        static void NextRound(Season season)
        {
            if (Schedule(season.level).Any(r => r[0] == season.round + 1)) season.round++;
            else { season.series = PennantResult; season.round = 0; }
        }

        /// <summary>
        /// The quick game's end, or a highlight game's inning change: the innings' top halves (the away team's
        /// runs), then the bottom halves; its home runs and trajectories (none sent), the players' records, and
        /// where the half-innings played out unseen leave it (kept as the league's).
        /// </summary>
        [Handles(PROTOCOL_TYPE.N_SEASON_HIGHLIGHT_INGAME_SKIPPED)]
        static void GameEnd(Session s, Req req) => LeagueReplies.Skipped(SeasonOf(s).play, req);

        /// <summary> A skip's runs into the board (the league's too): the innings' top halves, then the bottom halves; its home runs and trajectories. </summary>
        internal static void SkippedBoard(Req req, int[][] board)
        {
            for (int half = 0; half < 2; half++)
                for (int i = 0; i < 12; i++) board[half][i] = req.I16();
            for (int list = 0; list < 2; list++)
                for (int i = req.Byte(); i > 0; i--) { req.I32(); req.I32(); req.I32(); }
        }

        /// <summary>
        /// A played game's turn end, and its end: the half-inning played (inning, top or bottom) and its runs
        /// so far; the players' results and situations (none sent), the players' records, and where it leaves the
        /// game (kept as the league's).
        /// </summary>
        [Handles(PROTOCOL_TYPE.N_SEASON_INGAME_TURNEND)]
        static void TurnEnd(Session s, Req req) => LeagueReplies.TurnEnded(SeasonOf(s).play, req);

        /// <summary> A turn end's half-inning (given back) and its runs so far into the board (the league's too); the players' results and situations. </summary>
        internal static (int inning, int half) TurnEndBoard(Req req, int[][] board)
        {
            int inning = req.Byte(), half = req.Byte(), runs = req.I16();
            if (inning >= 1 && inning <= 12 && half < 2) board[half][inning - 1] = runs;
            for (int list = 0; list < 2; list++)
                for (int i = req.Byte(); i > 0; i--) { req.I32(); req.I32(); req.I32(); }
            return (inning, half);
        }

        /// <summary>
        /// The players' records of the game as its turn ends and skips left them (side, pitching or batting, player,
        /// the record's type: the game's value). The club's players are its cards in the lineup (the client's season
        /// roster holds them by these), the other teams' their players.
        /// </summary>
        static void GameRecords(Session s, Season season)
        {
            foreach (var ((side, batting, player, type), value) in season.play.records)
            {
                int team = side == 0 ? season.away : season.home;
                int card = team != season.teamTID ? player
                    : MyClubReplies.LineupOf(s.account).Select(l => l.card).FirstOrDefault(c => MyClubReplies.CardOf(s.account, c).playerTID == player);
                if (!season.game.TryGetValue((team, batting, card), out int[] values))
                    season.game[(team, batting, card)] = values = new int[PitcherValues];
                values[type] = value;
            }
        }

        /// <summary> The club's game of the round is over: it and the other games reported count, and the season goes on a round. </summary>
        [Handles(PROTOCOL_TYPE.R_SEASON_MATCH_END)]
        static void MatchEnd(Session s, Req req)
        {
            Season season = SeasonOf(s);
            req.I32();                                                                  // the club's MVP card
            // The games: away, home, their runs and starters (the club's own are not reported).
            var games = new List<int[]> { new[] { season.away, season.home, season.play.board[0].Sum(), season.play.board[1].Sum(), 0, 0 } };
            for (int i = req.Byte(); i > 0; i--)
                games.Add(new[] { req.I32(), req.I32(), (ushort)req.I16(), (ushort)req.I16(), req.I32(), req.I32() });
            foreach (int[] g in games)
            {
                season.teams[g[0]][g[2] > g[3] ? 0 : g[2] == g[3] ? 1 : 2]++;
                season.teams[g[1]][g[3] > g[2] ? 0 : g[2] == g[3] ? 1 : 2]++;
                season.played.Add(new[] { season.round, g[0], g[2], g[3], g[4], g[5] });
            }
            // The game's records add to the season's, a game played for each player who entered it.
            GameRecords(s, season);
            foreach (var (player, values) in season.game)
            {
                if (!season.records.TryGetValue(player, out int[] total))
                    season.records[player] = total = new int[PitcherValues];
                for (int i = 0; i < PitcherValues; i++) total[i] += i == 0 ? 1 : values[i];
            }
            season.game.Clear();
            bool won = season.play.Won(season.away == season.teamTID);
            season.play = null;
            season.games++;
            NextRound(season);
            // next round, games played, games added, round, series, the pennant race's rank and the series' (none), post season, no player exp
            s.Send(PROTOCOL_TYPE.A_SEASON_MATCH_END, new Body().I32((int)ReturnCode.S_SUCCESS)
                .U8(season.round).U8(season.games).U8(0).U8(season.round).U8(season.series).U8(Rank(season)).U8(0).U8(0).U8(0));
            LobbyReplies.CountGame(s, won);
        }

        /// <summary>
        /// The pennant race's reward, as the series result and the end box show it: the club's award players
        /// (type, ranking, card, team) their rows of SeasonPlayerReward at the season's level, and the club's
        /// place its row of SeasonPennantRaceReward, paid to the account; the season goes on to its result (the
        /// match ends told the client it has no post season).
        /// </summary>
        [Handles(PROTOCOL_TYPE.R_SEASON_REWARD)]
        static void Reward(Session s, Req req)
        {
            Season season = SeasonOf(s);
            int rank = Rank(season);
            var rewards = Tables.Rows("SeasonPennantRaceReward").Where(r => r[0] == season.level && r[1] == rank).ToList();
            for (int i = req.Byte(); i > 0; i--)
            {
                int type = req.Byte(), ranking = req.Byte(), card = req.I32(), team = req.I32();
                if (team == season.teamTID)
                    rewards.AddRange(Tables.Rows("SeasonPlayerReward").Where(r => r[0] == season.level && r[1] == type && r[2] == ranking));
            }
            if (season.series == PennantResult)                                         // paid once, as the pennant race's result passes
                foreach (int[] r in rewards)                                            // each row ends in its item and count
                    LobbyReplies.Give(s.account, r[r.Length - 2], r[r.Length - 1]);
            season.series = SeasonResult;
            s.Send(PROTOCOL_TYPE.A_SEASON_REWARD, new Body().I32((int)ReturnCode.S_SUCCESS).U8(SeasonResult));
        }

        /// <summary> The season's end: it is gone, counted at its level (won when no team is ahead of the club), and the club can start another. </summary>
        [Handles(PROTOCOL_TYPE.R_SEASON_END)]
        static void End(Session s, Req req)
        {
            Season season = SeasonOf(s);
            seasons.Remove(s.account.id);
            int[] played = LevelOf(s.account.id, season.level), club = season.teams[season.teamTID];
            played[0]++;
            if (!season.teams.Values.Any(t => Ahead(t, club))) played[1]++;
            s.Send(PROTOCOL_TYPE.A_SEASON_END, new Body().I32((int)ReturnCode.S_SUCCESS).U8(season.series).U8(season.level));
        }

        /// <summary> The season given up (the round page's reset): it is gone, counted at no level, and the club can start another; refused with none in play. </summary>
        [Handles(PROTOCOL_TYPE.R_SEASON_DESTROY)]
        static void Destroy(Session s, Req req)
        {
            s.Send(PROTOCOL_TYPE.A_SEASON_DESTROY, new Body().I32(seasons.Remove(s.account.id) ? (int)ReturnCode.S_SUCCESS : Refused));
        }

        /// <summary> The club's place in the season's standings (the teams ahead of it and one), once its pennant race is over (none before). </summary>
        static int Rank(Season season) =>
            season.series == PennantRace ? 0 : 1 + season.teams.Values.Count(t => Ahead(t, season.teams[season.teamTID]));

        static float WinRate(int[] wdl) => wdl[0] + wdl[2] == 0 ? 0 : (float)wdl[0] / (wdl[0] + wdl[2]);

        /// <summary> Ahead in the standings, as the client ranks them: by win rate, then more wins, then fewer losses. </summary>
        static bool Ahead(int[] t, int[] than) =>
            WinRate(t) != WinRate(than) ? WinRate(t) > WinRate(than) : t[0] != than[0] ? t[0] > than[0] : t[2] < than[2];

        static int[] LevelOf(int account, int level)
        {
            if (!levels.TryGetValue(account, out var mine)) levels[account] = mine = new Dictionary<int, int[]>();
            if (!mine.TryGetValue(level, out int[] played)) mine[level] = played = new int[2];
            return played;
        }

        /// <summary> The season in play (none: series None) and each level played: level, two unread teams' places, seasons played, two unread bytes, championships. </summary>
        [Handles(PROTOCOL_TYPE.R_SEASON_PLAY_INFO)]
        static void PlayInfo(Session s, Req req)
        {
            Season season = SeasonOf(s);
            var b = new Body().I32((int)ReturnCode.S_SUCCESS)
                .U8(season?.level ?? 0).U8(season?.series ?? 0).U8(season?.round ?? 0).U8(season?.games ?? 0).U8(0);
            levels.TryGetValue(s.account.id, out var mine);
            b.U8(mine?.Count ?? 0);
            foreach (var (level, played) in mine ?? new Dictionary<int, int[]>())
                b.U8(level).I32(0).I32(played[0]).U8(0).U8(0).I32(played[1]);
            s.Send(PROTOCOL_TYPE.A_SEASON_PLAY_INFO, b);
        }

        /// <summary>
        /// The games counted (a new login's schedule takes their results back): series, round, away
        /// team, runs, starters. A break day's games are not among them: no request reports them.
        /// </summary>
        [Handles(PROTOCOL_TYPE.R_SEASON_INFO_ROUND)]
        static void InfoRound(Session s, Req req)
        {
            List<int[]> played = SeasonOf(s).played;
            var b = new Body().I32((int)ReturnCode.S_SUCCESS).I16(played.Count);
            foreach (int[] g in played)
                b.U8(PennantRace).I32(g[0]).I32(g[1]).I16(g[2]).I16(g[3]).I32(g[4]).I32(g[5]);
            s.Send(PROTOCOL_TYPE.A_SEASON_INFO_ROUND, b);
        }
    }
}
