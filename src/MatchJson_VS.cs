/// <summary>
/// Versus match settings as the friend-match invite carries them.
/// </summary>
public class MatchJson_VS
{
    /// <summary>
    /// A friend match's play length; QuickMatchManager maps each to play type option TID 1 to 4.
    /// </summary>
    public enum FriendsMatchQType
    {
        ALL,
        Quick,
        Normal,
        Heavy,
    }
}
