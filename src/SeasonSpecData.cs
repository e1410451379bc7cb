/*
 * Holds one season setup row with a year, a difficulty, a schedule string and up to 30 team IDs.
 * Compare orders rows by difficulty from highest to lowest.
 */
using System.Collections.Generic;

public class SeasonSpecData
{
    public enum Value
    {
        MaxTeam = 30,
    }

    public int year;
    public int difficult;
    public string schedule;
    public List<int> teams;

    public SeasonSpecData()
    {
        year = 0;
        difficult = 0;
        schedule = null;
        teams = new List<int>((int)Value.MaxTeam);
    }

    /// <summary>
    /// Compare(1, 3) returns 1, which places difficulty 3 ahead of difficulty 1.
    /// </summary>
    public static int Compare(SeasonSpecData left, SeasonSpecData right)
    {
        if (left.difficult < right.difficult)
            return 1;
        else if (left.difficult > right.difficult)
            return -1;

        return 0;
    }
}
