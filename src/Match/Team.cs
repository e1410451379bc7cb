/*
 * Holds one side of a match. From TeamInfo it builds Player objects and files them into a
 * batting-order array, a pitcher array and a map of fielding positions. It then tracks the current
 * batter and a 5x5 tally of pitch locations and pitch types. Initialize must run before most
 * members, because it creates those collections, while Initialize_Tutorial sets only control data.
 * ChangePlayer keeps the collections, the lineup data, the actor positions and GameRecorder in
 * step, then queues the change through gameMgr.gameAct.change.
 */
using Mechanism = Gong.Mechanism;
using Gong;
using UnityEngine;
using System.Collections.Generic;

namespace Match
{
    public class Team
    {
        #region Properties
        private GameManager gameMgr { get; set; }
        public TeamInfo teamInfo { get; private set; }
        public ControlType controlType { get; set; }

        public MatchPlayerStatus matchPlayerState { get; set; }
        public bool isMyTeam { get { return teamInfo.myTeam; } }
        /// <summary>
        /// True only for the local user's own team under player control; the three auto-play flags
        /// below depend on it.
        /// </summary>
        public bool isControl { get { return (controlType == ControlType.Player && isMyTeam) ? true : false; } }
        /// <summary>
        /// An AI team is driven only on the main client.
        /// </summary>
        public bool isAI { get { return (controlType == ControlType.AI && gameMgr.gameInfo.mainClient) ? true : false; } }

        private int userCode;

        public bool catcherLead { get { return isControl && gameMgr.isCatcherLead; } }
        public bool autoDefThrow { get { return isControl && gameMgr.isAutoDefense; } }
        public bool autoBaseRun { get { return isControl && gameMgr.isAutoRunning; } }
        public FieldType fieldType { get { return teamInfo.fieldType; } }
        public int pauseCount { get; set; }
        public bool isPitcherChange { get; set; }

        public Dictionary<PlayerPosition, Player> defender { get; private set; }
        public Player[] batters { get; private set; }
        public Player[] pitchers { get; private set; }
        public Player catcher { get { return GetDefender(PlayerPosition.C); } }
        public Player pitcher { get { return GetDefender(PlayerPosition.P); } }
        public Player curBatter { get { return batters[curBattingOrder]; } }
        public int curBattingOrder { get; private set; }

        // 구질 분석
        public Rect[] pitchAnalysisZone { get; set; }
        /// <summary>
        /// Counts for the 25 cells of pitchAnalysisZone, using the same index.
        /// </summary>
        public int[] pitchAnalysis { get; set; }
        /// <summary>
        /// Counts per pitch type, indexed by the PitchType value, so those values must stay below
        /// 8.
        /// </summary>
        public int[] pitchTypeAnalysis { get; set; }

        // 보정된 팀 전력
        public float Overall { get { return teamInfo.GetLineupTotalOverall(); } }
        #endregion

        public Team(GameManager gm)
        {
            gameMgr = gm;
        }

        /// <summary>
        /// Array sizes come from TeamInfo and null entries in teamInfo.players are skipped. A slot
        /// with no player stays null. Update and the lookups skip such slots, but curBatter returns
        /// whatever the slot holds.
        /// </summary>
        public bool Initialize(TeamInfo teamInfo)
        {
            userCode = teamInfo.userCode;
            this.teamInfo = teamInfo;
            controlType = ControlType.Player;
            matchPlayerState = MatchPlayerStatus.Init;

            defender = new Dictionary<PlayerPosition, Player>();
            batters = new Player[teamInfo.batterCount];
            pitchers = new Player[teamInfo.pitcherCount];

            foreach (var it in teamInfo.players)
            {
                if (it == null)
                    continue;

                var player = new Player(it, false);
                if (!LocatePosition(player))
                    return false;
            }
            curBattingOrder = 0;

            pitchAnalysis = new int[25];
            for (var i = 0; i < pitchAnalysis.Length; i++)
                pitchAnalysis[i] = 0;
            pitchTypeAnalysis = new int[8];
            for (var i = 0; i < pitchTypeAnalysis.Length; i++)
                pitchTypeAnalysis[i] = 0;

            return true;
        }

        /// <summary>
        /// Sets control and state only; defender, batters, pitchers and the analysis arrays are not
        /// created here, so members that read them need Initialize.
        /// </summary>
        public bool Initialize_Tutorial(TeamInfo teamInfo)
        {
            userCode = teamInfo.userCode;
            this.teamInfo = teamInfo;
            // The opponent becomes AI here, while Initialize makes both sides Player.
            controlType = teamInfo.myTeam ? ControlType.Player : ControlType.AI;
            matchPlayerState = MatchPlayerStatus.Init;

            return true;
        }


        /// <summary>
        /// A player may land in both arrays. An in-range batterIndex files the player by batting
        /// slot and fielding position, and an in-range pitcherIndex files the player by pitcher
        /// slot. Only the pitcher whose index equals teamInfo.starter takes P. A repeated position
        /// is overwritten by the later player and logged. Returns false only for null.
        /// </summary>
        public bool LocatePosition(Player player)
        {
            if (player == null)
                return false;

            var template = player.playerBase;
            // Side and uniform both follow the team's field type.
            player.isHomeTeam = teamInfo.fieldType == FieldType.Home ? true : false;
            player.uniformTID = player.isHomeTeam ? teamInfo.homeUniformTID : teamInfo.awayUniformTID;

            if (0 <= template.batterIndex && template.batterIndex < batters.Length)
            {
                batters[template.batterIndex] = player;
                // Only batter positions below Max go into the defender map; other values are kept
                // in the batting order alone.
                if (template.batterPosition < PlayerPosition.Max)
                {
                    if (defender.ContainsKey(template.batterPosition))
                    {
                        defender[template.batterPosition] = player;
                        Log.Error("[Team]", "Exist Position : {0}", template.batterPosition);
                    }
                    else
                        defender.Add(template.batterPosition, player);
                }
            }
            if (0 <= template.pitcherIndex && template.pitcherIndex < pitchers.Length)
            {
                pitchers[template.pitcherIndex] = player;
                if (template.pitcherIndex == teamInfo.starter)
                {
                    if (defender.ContainsKey(PlayerPosition.P))
                    {
                        defender[PlayerPosition.P] = player;
                        Log.Error("[Team]", "Exist Position : PlayerPosition.P");
                    }
                    else
                        defender.Add(PlayerPosition.P, player);
                }
            }
            return true;
        }

        /// <summary>
        /// Builds a 5x5 grid with row 0 at the top: the middle 3x3 cells split the strike zone into
        /// thirds around x = 0, surrounded by one ring of cells of equal size. Example: width 3,
        /// height 3 and yMin 1 give cell 0 x -2.5..-1.5, y 4..5 before padding, and cell 12 x
        /// -0.5..0.5, y 2..3.
        /// </summary>
        public void RefreshPitchAnalysisZone()
        {
            float width = MatchUtility.strikeZoneSize.width;
            float height = MatchUtility.strikeZoneSize.height;
            float y = MatchUtility.strikeZoneSize.yMin;

            int itemX = 5, itemY = 5;
            float x = -width * 0.5f;
            float itemWidth = width / 3f;
            float itemHeight = height / 3f;
            float xMin = x - itemWidth;
            float yMax = y + height + itemHeight;

            if (pitchAnalysisZone == null)
                pitchAnalysisZone = new Rect[25];

            for (int i = 0; i < 25; ++i)
            {
                pitchAnalysisZone[i].xMin = xMin + (itemWidth * (i % itemX));
                pitchAnalysisZone[i].yMax = yMax - (itemHeight * (i / itemY));

                pitchAnalysisZone[i].xMax = pitchAnalysisZone[i].xMin + itemWidth;
                pitchAnalysisZone[i].yMin = pitchAnalysisZone[i].yMax - itemHeight;
                // Border cells grow by 10 units on their outer side only, so pitches well outside
                // the zone still land in a cell.
                if (i % 5 == 0)
                    pitchAnalysisZone[i].xMin -= 10;
                if (i % 5 == 4)
                    pitchAnalysisZone[i].xMax += 10;
                if (i / 5 == 0)
                    pitchAnalysisZone[i].yMax += 10;
                if (i / 5 == 4)
                    pitchAnalysisZone[i].yMin -= 10;
            }
        }

        /// <summary>
        /// Does nothing until RefreshPitchAnalysisZone has built the grid, and PitchType.Max is
        /// never counted. The first cell in index order that contains the ball wins. A ball outside
        /// every cell updates neither tally, so the type counts cover only pitches that were
        /// located.
        /// </summary>
        public void IncPitchAnalysisData(Vector2 ballPos, PitchType pitchType)
        {
            if (pitchAnalysisZone == null)
                return;

            if (pitchType == PitchType.Max)
                return;

            for (int i = 0; i < pitchAnalysisZone.Length; ++i)
            {
                if (pitchAnalysisZone[i].Contains(ballPos))
                {
                    ++pitchAnalysis[i];
                    ++pitchTypeAnalysis[(int)pitchType];
                    break;
                }
            }
        }

        public void Update()
        {
            for (var i = 0; i < batters.Length; ++i)
            {
                if (batters[i] == null)
                    continue;
                batters[i].Update();
            }
            for (var i = 0; i < pitchers.Length; ++i)
            {
                if (pitchers[i] == null)
                    continue;
                pitchers[i].Update();
            }
        }

        public void IncBattingOrder()
        {
            SetBattingOrder(curBattingOrder + 1);
        }

        /// <summary>
        /// Any index above 8 wraps to 0, so the order cycles through slots 0 to 8: IncBattingOrder
        /// from 8 gives 9, which is stored as 0. Negative values are not corrected.
        /// </summary>
        public void SetBattingOrder(int index)
        {
            curBattingOrder = index;
            if (curBattingOrder > 8)
                curBattingOrder = 0;
        }

        public void OnNextBatter()
        {
            // Hides the batter actor only when the current batter still holds that actor position.
            if (curBatter.actorPosition == E_PLAYER_POSITION.ePP_BATTER)
            {
                Mechanism.Instance.SetActorActive(E_PLAYER_POSITION.ePP_BATTER, false);
            }
        }

        public Player GetDefender(PlayerPosition position)
        {
            Player player = null;
            // Returns null when no player is filed at that position.
            defender.TryGetValue(position, out player);
            return player;
        }

        // slotIndex, 라인업 슬롯 0~9
        public Player FindBatterByIndex(int slotIndex)
        {
            // Out-of-range indices give null instead of throwing.
            if (0 <= slotIndex && slotIndex < batters.Length)
                return batters[slotIndex];
            return null;
        }

        // cardTID, 카드 타입 아이디
        public Player FindBatter(int cardTID)
        {
            return FindPlayer(cardTID, batters);
        }

        // cardTID, 카드 타입 아이디
        public Player FindPitcher(int cardTID)
        {
            return FindPlayer(cardTID, pitchers);
        }

        // cardTID, 카드 타입 아이디
        private Player FindPlayer(int cardTID, Player[] lstPlayers)
        {
            // The first player in the array with a matching cardTID is returned; null slots are
            // skipped.
            foreach (var it in lstPlayers)
            {
                if (it == null)
                    continue;
                if (it.cardTID == cardTID)
                    return it;
            }
            return null;
        }

        // cardTID, 카드 타입 아이디
        public Player FindPlayer(int cardTID)
        {
            // Batters are searched before pitchers, so a player filed in both arrays is found
            // through batters.
            foreach (var it in batters)
            {
                if (it == null)
                    continue;
                if (it.cardTID == cardTID)
                    return it;
            }
            foreach (var it in pitchers)
            {
                if (it == null)
                    continue;
                if (it.cardTID == cardTID)
                    return it;
            }
            return null;
        }

        public bool ChangePlayer(int outCardTID, int inCardTID)
        {
            // Returns false and changes nothing in three cases: either card is not on the team,
            // the outgoing player is a substitute, or both players share the same lineup data. An
            // incoming substitute, or in an all-star game an incoming lineup pitcher, takes over
            // the outgoing player's batting slot and fielding spot. Otherwise the two players only
            // trade fielding positions.
            var outPlayer = FindPlayer(outCardTID);
            var inPlayer = FindPlayer(inCardTID);
            if (outPlayer == null || inPlayer == null)
                return false;
            if (outPlayer.isLineupSubPlayer)
            {
                Debug.LogErrorFormat("out는 후보여서는 안됨!! in이 후보여야함!!");
                return false;
            }
            if (inPlayer.lineupData.Equals(outPlayer.lineupData))
                return false;

            var type = ChangeInfo.ChangeType.None;
            if (inPlayer.isLineupSubPlayer || (gameMgr.isAllStar == true && inPlayer.isLineupPitcher == true))
            {
                // 후보 교체 및 교대
                if (0 <= outPlayer.batterIdx)
                {
                    // Slots and positions are read before the LineupData swap below, so they
                    // reflect the lineup at the start of the change; outPlayer moves into the
                    // incoming player's slot only if that player had one.
                    batters[outPlayer.batterIdx] = inPlayer;
                    if (0 <= inPlayer.batterIdx)
                        batters[inPlayer.batterIdx] = outPlayer;
                }
                if (outPlayer.isLineupPitcher)
                {
                    // A departing pitcher hands over P rather than his batting position.
                    defender[PlayerPosition.P] = inPlayer;
                    // Max means the incoming player had no fielding spot, so no position
                    // is handed back to outPlayer.
                    if (inPlayer.batterPos != PlayerPosition.Max)
                        defender[inPlayer.batterPos] = outPlayer;
                }
                else
                {
                    defender[outPlayer.batterPos] = inPlayer;
                    if (inPlayer.batterPos != PlayerPosition.Max)
                        defender[inPlayer.batterPos] = outPlayer;
                }

                if (outPlayer.isLineupPitcher && inPlayer.isLineupPitcher)
                {
                    // A swap of pitcher for pitcher also raises isPitcherChange.
                    LineupData.SwapPitcher(outPlayer.lineupData, inPlayer.lineupData);

                    isPitcherChange = true;
                }
                else
                {
                    LineupData.SwapPlayer(outPlayer.lineupData, inPlayer.lineupData);
                }

                // Actor positions are exchanged so that each player stands where the other stood.
                var tempActorPosition = outPlayer.actorPosition;
                outPlayer.SetActorPosition(inPlayer.actorPosition);
                inPlayer.SetActorPosition(tempActorPosition);

                type = ChangeInfo.ChangeType.PlayerChange;

                // 타순, 타석 기록 갱신
                if (gameMgr.isWithDH == false)
                {
                    // Without a designated hitter the call with true always runs, and a second
                    // call with false follows when either player is or was the pitcher.
                    GameRecorder.OnChangePlayer(inPlayer, outPlayer, true);
                    // 타순에 투수가 있으면 타순도 갱신
                    if (inPlayer.isPitcher || outPlayer.isLineupPitcher || pitcher == inPlayer || pitcher == outPlayer)
                        GameRecorder.OnChangePlayer(inPlayer, outPlayer, false);
                }
                else
                {
                    GameRecorder.OnChangePlayer(inPlayer, outPlayer, !inPlayer.isLineupPitcher);    // 투수를 제외하고 타순 교체
                }
            }
            else
            {
                // 수비 교대
                defender[outPlayer.batterPos] = inPlayer;
                defender[inPlayer.batterPos] = outPlayer;

                var tempActorPosition = outPlayer.actorPosition;
                outPlayer.SetActorPosition(inPlayer.actorPosition);
                inPlayer.SetActorPosition(tempActorPosition);
                // Only defensive positions are swapped in the lineup data; batting slots stay as
                // they were.
                LineupData.SwapDefensePosition(outPlayer.lineupData, inPlayer.lineupData);

                type = ChangeInfo.ChangeType.PositionChange;
            }

            if( type != ChangeInfo.ChangeType.None )
            {
                // Every successful change reaches this point with a type set, so it is queued with
                // both players.
                gameMgr.gameAct.change.AddData(this, new ChangeInfo(inPlayer, outPlayer, type));
            }

            // Only the incoming player's attributes are refreshed here.
            inPlayer.playerAttribute.RefreshAttributes();

            return true;
        }
    }
}
