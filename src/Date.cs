/// <summary> - 연, 월, 일 날짜 값 </summary>
public struct Date
{
    /// <summary>
    /// No range checks exist here; any int, including zero or negative, can be stored.
    /// </summary>
    public int year;
    public int month;
    public int day;
}
