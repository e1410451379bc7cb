/*
 * Declares three friend box main tabs and two request sub-tabs.
 */
namespace FriendBox
{
    public enum MainTab
    {
        Friend,
        Request,
        Search,
    }

    public enum ReqSubTab
    {
        Recv,
        Send,
    }
}
