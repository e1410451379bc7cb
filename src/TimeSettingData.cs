/// <summary>
/// One row of TBL/TimeSetting: a time of day, its odds, whether it is in use and its name.
/// </summary>
public class TimeSettingData
{
    public int TID;
    public TimeType timeType;
    public int prob;
    public bool timeActive;
    public int nameTID;
}
