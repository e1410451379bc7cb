/// <summary>
/// One row of TBL/ShopTag: a shop tag's name and its background and name colour IDs.
/// </summary>
public class ShopTagData
{
    public int TID;
    public string name;
    public int backColorID;
    public int nameColorID;
}
