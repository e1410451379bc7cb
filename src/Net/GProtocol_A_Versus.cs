/*
 * Handles versus placement traffic that carries nothing beyond the protocol type. The
 * player-change reply only unlocks its request, hides the waiting UI and returns the server's
 * result. The three notifications send without a lock or waiting UI and return Failed only when
 * the send fails.
 */
namespace Net
{
    public static partial class GProtocol
    {
        #region [ S 대진표 구성원 변동 ]
        public static Result OnRecv_A_VERSUS_PLACEMENT_PLAYER_CHANGE(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_VERSUS_PLACEMENT_PLAYER_CHANGE);
            WaitingUI.Active(false);
            Result result = new Result(reader);
            // A successful reply needs no further reading; only the Result header is consumed.
            if (result.isOK)
            {
            }
            return result;
        }
        #endregion

        #region [ S 스킵 ]
        public static Result OnSend_N_VERSUS_PLACEMENT_SKIPPED()
        {
            PacketWriter send = netMgr.PacketEx(PROTOCOL_TYPE.N_VERSUS_PLACEMENT_SKIPPED);
            if (!send.SendPacketEx(false))
                return Result.Failed;
            return Result.OK;
        }
        #endregion

        #region [ S 라운드 결과 있음 ]
        public static Result OnSend_N_VERSUS_PLACEMENT_TURNEND()
        {
            PacketWriter send = netMgr.PacketEx(PROTOCOL_TYPE.N_VERSUS_PLACEMENT_TURNEND);
            if (!send.SendPacketEx(false))
                return Result.Failed;
            return Result.OK;
        }
        #endregion

        #region [ S 매치 유지 ]
        public static Result OnSend_N_VERSUS_PLACEMENT_HOLDCONDITION()
        {
            PacketWriter send = netMgr.PacketEx(PROTOCOL_TYPE.N_VERSUS_PLACEMENT_HOLDCONDITION);
            if (!send.SendPacketEx(false))
                return Result.Failed;
            return Result.OK;
        }
        #endregion
    }
}
