/*
 * Confirms a placement match and shows the overall placement result. The request sends the versus
 * type, the user's field, the opponent TID and both scores from the match data manager, and it
 * refuses to send while the protocol is already locked. The reply stores the confirmed match in
 * placementMatchRec, and the result event opens the result UI straight from the packet.
 */
namespace Net
{
    public static partial class GProtocol
    {
        #region [ S 매치 결과 확정 ]
        public static Result OnSend_R_VERSUS_PLACEMENT_MATCH_END(MyClub.VersusType versusType)
        {
            // A false Lock returns Result.Locked before the waiting UI is shown or any packet is
            // built.
            if (!Packet.Lock(PROTOCOL_TYPE.R_VERSUS_PLACEMENT_MATCH_END))
                return Result.Locked;

            WaitingUI.Active();
            PacketWriter send = netMgr.PacketEx(PROTOCOL_TYPE.R_VERSUS_PLACEMENT_MATCH_END);
            Match.GameResult result = myClubMgr.versus.matchDataMgr.gameResult;
            send.Serialize((byte)versusType);
            send.Serialize((int)myClubMgr.placementMatch.myTeam.field);
            send.Serialize(myClubMgr.placementMatch.opTeam.teamTID);
            // The scores are narrowed to Int16 and sent away first, then home.
            send.Serialize((short)result.awayScore);
            send.Serialize((short)result.homeScore);
            if (!send.SendPacketEx(false))
                return Result.Failed;
            return Result.OK;
        }

        public static Result OnRecv_A_VERSUS_PLACEMENT_MATCH_END(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_VERSUS_PLACEMENT_MATCH_END);
            WaitingUI.Active(false);
            Result result = new Result(reader);
            if (result.isOK)
            {
                MyClub.VersusType versusType = (MyClub.VersusType)reader.ReadByte();
                int matchNo = reader.ReadInt32();
                byte win = reader.ReadByte();
                int teamTID = reader.ReadInt32();
                short awayScore = reader.ReadInt16();
                short homeScore = reader.ReadInt16();
                MyClub.PlacementMatch.Data matchData = new MyClub.PlacementMatch.Data();
                matchData.matchNo = matchNo;
                matchData.result = win;
                matchData.opTeamTID = teamTID;
                matchData.awayScore = awayScore;
                matchData.homeScore = homeScore;

                // Match numbers start at 1 and slots start at 0, so matchNo 3 is stored at index
                // 2.
                myClubMgr.placementMatchRec.Set(versusType, matchNo - 1, matchData);
            }
            return result;
        }
        #endregion

        #region [ S 모드 결과 ]
        public static Result OnRecv_E_VERSUS_PLACEMENT_RESULT(PacketRead reader)
        {
            // Needs no prior request: it reads the type, TID and rank, opens the UI directly and
            // always returns OK.
            MyClub.VersusType versusType = (MyClub.VersusType)reader.ReadByte();
            int tid = reader.ReadInt32();
            int rank = reader.ReadInt32();
            MyClubVersusPlacementMatchResultUI.Open(versusType, tid, rank);
            return Result.OK;
        }
        #endregion
    }
}
