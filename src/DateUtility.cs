/// <summary>
/// Dates written in the tables as one eight-digit number, yyyyMMdd.
/// </summary>
public static class DateUtility
{
    /// <summary>20210315 gives year 2021, month 3, day 15.</summary>
    public static Date GetDateFromEightDightNumber(int number)
    {
        Date date;
        date.year = number / 10000;
        date.month = number / 100 % 100;
        date.day = number % 100;
        return date;
    }
}
