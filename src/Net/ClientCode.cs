namespace Net
{
    /// <summary>
    /// Client codes (Result.client) that the protocol code sets when a reply read OK does not
    /// agree with the client's own state, e.g. the lineup swap of OnRecv_A_MYCLUB_LINEUP_SWAP.
    /// </summary>
    public enum ClientCode
    {
        C_MYCLUB_LINEUP_SWAP_FAILED             = 1,
        C_MYCLUB_LINEUP_SWAP_NOT_FOUND_PLAYER   = 2,
        C_MYCLUB_LINEUPUP_SWAP_INCONSISTENT_SRC = 3,
        C_MYCLUB_LINEUP_SWAP_INCONSISTENT_DST   = 4,
    }

    /// <summary>
    /// Server codes (Result.server) that callers branch on by name; the failures lie from
    /// Result.FAIL_BEGIN on, beside the championship codes of ReturnCode.
    /// </summary>
    public enum ServerCode : ushort
    {
        S_CHAMP_JOIN_LIMIT_TIME                 = 10305,
    }
}
