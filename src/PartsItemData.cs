/// <summary>
/// One row of TBL/PartsItem: an equipment part, its kind, the race it fits and its resource.
/// </summary>
public class PartsItemData
{
    public int TID;
    public string name;
    public partsType type;
    public raceType race;
    public int racevalue;
    public string resource;
}
