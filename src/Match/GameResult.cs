/*
 * Holds a finished match's aggregated result: scoreboard, situations, play pattern, team records,
 * decision pitchers and starters. GatherBy snapshots a live GameManager, CopyTo shares every
 * reference with another instance, and Clear resets all fields. The computed properties derive
 * side results from gameScore and the team records.
 */
using UnityEngine;

namespace Match
{
    /**
     * @brief 게임이 끝나고 나면 GameResult에 게임 결과가 집계된다.
     */
    public class GameResult
    {
        public GameResult() { }

        #region Score
        public GameScoreboard gameScore { get; set; }
        #endregion

        #region Flow
        public GameSituation gameSituation { get; set; }
        #endregion

        #region Plays
        public UserPlayPattern userPlayPattern { get; set; }
        #endregion

        #region Record
        public TeamRecord awayTeamRecord { get; set; }
        public TeamRecord homeTeamRecord { get; set; }

        public int winPitcherTID { get; set; }
        public int losePitcherTID { get; set; }
        public int savePitcherTID { get; set; }
        #endregion

        #region Start
        public int awayStarterTID { get; set; }
        public int homeStarterTID { get; set; }
        #endregion

        #region Computed Property
        /// <summary>
        /// Only gameScore is checked. The score properties dereference it, and winUserID and
        /// loseUserID also need both team records.
        /// </summary>
        public bool isValid { get { return gameScore != null; } }

        public int awayScore { get { return gameScore.awayScore; } }
        public int awayDeltaScore { get { return gameScore.awayScore - gameScore.homeScore; } }
        /// <summary>
        /// Away 5, home 3 gives delta 2, which returns winPitcherTID. A tie gives delta 0, so both
        /// sides return losePitcherTID.
        /// </summary>
        public int awayPitcherTID { get { return 0 >= awayDeltaScore ? losePitcherTID : winPitcherTID; } }

        public int homeScore { get { return gameScore.homeScore; } }
        public int homeDeltaScore { get { return gameScore.homeScore - gameScore.awayScore; } }
        public int homePitcherTID { get { return 0 >= homeDeltaScore ? losePitcherTID : winPitcherTID; } }

        /// <summary>
        /// Away 2, home 4 makes homeDeltaScore 2, so the home user wins. A tie returns 0 here and
        /// in loseUserID.
        /// </summary>
        public int winUserID
        {
            get
            {
                if (0 < awayDeltaScore) return awayTeamRecord.userID;
                else if (0 < homeDeltaScore) return homeTeamRecord.userID;
                return 0;
            }
        }

        public int loseUserID
        {
            get
            {
                if (0 < awayDeltaScore) return homeTeamRecord.userID;
                else if (0 < homeDeltaScore) return awayTeamRecord.userID;
                return 0;
            }
        }
        #endregion

        #region Method
        public void Clear()
        {
            gameScore = null;
            gameSituation = null;
            userPlayPattern = null;

            awayTeamRecord = null;
            homeTeamRecord = null;

            winPitcherTID = 0;
            losePitcherTID = 0;
            savePitcherTID = 0;

            awayStarterTID = 0;
            homeStarterTID = 0;
        }

        /// <summary>
        /// Needs gameInfo, gameSituation, gameRecorder and both teams to be non-null. The play
        /// pattern and starter ids are assigned only when present, so the previous values survive
        /// unless Clear ran first.
        /// </summary>
        public void GatherBy(GameManager gameMgr)
        {
            gameScore = gameMgr.gameInfo.gameScore.Clone();
            gameSituation = gameMgr.gameSituation.Clone();

            if (gameMgr.userPlayPattern != null)
                userPlayPattern = gameMgr.userPlayPattern.Clone();

            // Team records come from GetTeamRecord and are not cloned here. The recorder's UID
            // values are then stored in the TID properties as they are.
            awayTeamRecord = gameMgr.gameRecorder.awayTeam.GetTeamRecord();
            homeTeamRecord = gameMgr.gameRecorder.homeTeam.GetTeamRecord();

            winPitcherTID = gameMgr.gameRecorder.winPitcherUID;
            losePitcherTID = gameMgr.gameRecorder.losePitcherUID;
            savePitcherTID = gameMgr.gameRecorder.savePitcherUID;

            var pitchData = gameMgr.awayTeam.teamInfo.startPitcher;
            if (pitchData != null) awayStarterTID = pitchData.cardTID;

            pitchData = gameMgr.homeTeam.teamInfo.startPitcher;
            if (pitchData != null) homeStarterTID = pitchData.cardTID;
        }

        /// <summary>
        /// Copies references only, so both results share the same scoreboard, situations, pattern
        /// and team records.
        /// </summary>
        public void CopyTo(GameResult gRst)
        {
            gRst.gameScore = gameScore;
            gRst.gameSituation = gameSituation;

            gRst.userPlayPattern = userPlayPattern;

            gRst.awayTeamRecord = awayTeamRecord;
            gRst.homeTeamRecord = homeTeamRecord;

            gRst.winPitcherTID = winPitcherTID;
            gRst.losePitcherTID = losePitcherTID;
            gRst.savePitcherTID = savePitcherTID;

            gRst.awayStarterTID = awayStarterTID;
            gRst.homeStarterTID = homeStarterTID;
        }
        #endregion
    }
}
