
/*
 * Stage enums for loading club data and tracking whether a club was created.
 */
namespace MyClub
{
    public enum LoadState
    {
        MyClubInfo = 0,
        SeasonInfo,
        Complete,
    }

    public enum CreateState
    {
        NotCreate = 0,
        NowCreate,
        WasCreated,
    }
}
