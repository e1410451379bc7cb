namespace QuickMatch
{
    /// <summary>
    /// Where a quick match stands, by mode. Friend_ChangeLineup is 2, AppScene.SubScene.QuickMatch_Friend:
    /// the scene is loaded with it as its sub-scene for a friend match, and the protocol tells a friend
    /// match from a random one by that number.
    /// </summary>
    public enum QuickMatchState
    {
        AI,
        Random,
        Friend_ChangeLineup,
        Friend,
        Friend_Invite,
        Friend_MatchStart,
        Friend_Result,
        AI_Result,
        Random_Search,
        Random_Wait,
        Random_Connecting,
        Random_Loading,
        Random_ChangeLineup,
        Random_MatchStart,
        Random_Result,
        /// <summary>No match set up: the scene opens on the mode select.</summary>
        Max,
    }
}
