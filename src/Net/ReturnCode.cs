namespace Net
{
    /// <summary>
    /// Return codes the server puts at the head of a reply. Codes below Result.FAIL_BEGIN are
    /// successes (some with a note, e.g. the reward went to the mail box); the rest are failures.
    /// </summary>
    public enum ReturnCode
    {
        S_SUCCESS                               = 0,
        S_PLAYER_IS_MAILSEND                    = 1,
        S_PLAYER_IS_INVEN_RECV                  = 2,
        S_PLAYER_IS_INVEN_RECV_ALL              = 3,
        S_PAGE_IS_LASTPAGE                      = 4,
        S_ACCOUNT_PLAYBOARD_NOT_CREATED_LEAGUE  = 5,
        S_AUCTION_SOLD_SUCCESS_RECV             = 6,
        S_AUCTION_SOLD_FAIL_RECV                = 7,
        S_AUCTION_BUY_SUCCESS_RECV              = 8,
        S_AUCTION_BUY_FAIL_RECV                 = 9,
        S_VERSUS_HIGHLIGHT_MATCHING_FAIL        = 10,

        E_STRING_INVAILED_LENGTH                = 10001,
        E_STRING_INVAILED                       = 10002,
        E_STRING_EXISTS_SLANG                   = 10003,
        E_ACCOUNT_DUPLICATED_NAME               = 10004,
        E_MYCLUB_NEED_CREATE                    = 10100,
        S_CHAMP_NOT_BUILD_IN_CONFIG             = 10300,
        S_CHAMP_WRONG_CHAMP_STATE               = 10301,
        S_CHAMP_NOT_ENOUGH_PEOPLE               = 10302,
        S_CHAMP_NOT_STARTED_CHAMP_TOURNAMENT    = 10303,
        ChmpFull                                = 10304,
        /// <summary> A buy that costs more than the account's money of the goods' kind. </summary>
        E_NOT_ENOUGH_MONEY                      = 20000,
        /// <summary> A real-money charge that the store took no payment for. </summary>
        E_BILLING_UNPAID                        = 20001,
    }
}
