namespace EventMode
{
    /// <summary>
    /// Internal, so code outside this assembly cannot name it, while ChampMode below is public.
    /// </summary>
    internal enum ChampionshipType
    {
        Offical,
        Custom,
    }

    namespace Championship
    {
        public enum ChampMode
        {
            /// <summary>
            /// None is -1, which keeps Official at 0 and Custom at 1, the same values as
            /// ChampionshipType.
            /// </summary>
            None = -1,
            Official,
            Custom,
        }

        /// <summary>
        /// The members are listed in stage order, from waiting through league and tournament to
        /// reward and end.
        /// </summary>
        /// <summary>
        /// The championshipType rows of the default option table (TBL/ChampionshipDefaultOption).
        /// </summary>
        public enum Type
        {
            OFFICIAL = 1,
            CUSTOM,
            SETTING,
        }

        /// <summary>
        /// A player-type option's playerType (OFF:0, DISPLAY:1, MANUAL:2); TAG options are listed
        /// but cannot be picked.
        /// </summary>
        public enum PlayersType
        {
            OFF,
            DISPLAY,
            MANUAL,
            TAG,
        }

        public enum ChampState
        {
            None,
            Wait,
            League,
            Tournament,
            Reward,
            End,
        }

        public enum DrawRecType
        {
            None,
            HR,
            HIT,
            SO,
            FIELD,
        }

        public enum MatchState
        {
            Wait,
            Playing,
            End,
        }

        public enum ModeType
        {
            None,
            MyClub,
            System,
        }

        public enum PageType
        {
            None,
            Default,
            Search,
        }

        public enum PlayState
        {
            ReadyPlay,
            SinglePlay,
            BlockPlay,
        }
    } // namespace Championship
} // namespace EventMode
