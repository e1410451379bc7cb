namespace Net
{
    /// <summary>
    /// Protocol of the championship server (SERVER_TYPE.CHAMPSERVER). R_ is a request
    /// and A_ its reply, N_ a notice to the server and E_ an event from it. Ids share the packet-type field with
    /// PROTOCOL_SYSTEM, so they start above NetworkConstants.MAX_SYSTEM_PROTOCOL.
    /// </summary>
    public enum PROTOCOL_TYPE_CHX
    {
        E_CHAMP_CANCEL = 1001,
        E_CHAMP_CHAMGE_READY_STATE = 1002,
        R_CHAMP_INFO = 1003,
        A_CHAMP_INFO = 1004,
        R_CHAMP_INVITE = 1005,
        A_CHAMP_INVITE = 1006,
        E_CHAMP_INVITE_FAIL = 1007,
        E_CHAMP_JOIN = 1008,
        R_CHAMP_MATCH_CONTINUE = 1009,
        A_CHAMP_MATCH_CONTINUE = 1010,
        E_CHAMP_MATCH_RESULT = 1011,
        R_CHAMP_MATCH_START = 1012,
        A_CHAMP_MATCH_START = 1013,
        N_CHAMP_SCENE_OUT = 1014,
        R_CHAMP_TEST = 1015,
        A_CHAMP_TEST = 1016,
        N_CHAMP_TEST_FORCE_REGIST = 1017,
        E_CHAMP_TOURNAMENT_END = 1018,
        R_CHAMP_TOURNAMENT_REWARD = 1019,
        A_CHAMP_TOURNAMENT_REWARD = 1020,
        E_CHAMP_TOURNAMENT_START = 1021,
        E_CHAMP_TOURNAMENT_UPDATE = 1022,
        E_MATCH_MATCHING_CHAMP = 1023,
        R_USER_JOIN = 1024,
        A_USER_JOIN = 1025,
    }
}
