/// <summary>
/// Score situation in the AI situation table: 0 for a tie (and -1 for the full-count, two-out
/// row), then behind or ahead from the running side.
/// </summary>
public enum eSCENARIO_BONUS
{
    Basic_Smallscore = 1,
    Basic_Big = 2,
}
