/// <summary>
/// Player texts by string ID.
/// Loaded from TBL/StringPlayer through StringList: an ID, then the text in each language.
/// </summary>
public class StringPlayerTBL : Singleton<StringPlayerTBL>, ITable
{
    private StringList lstString = new StringList("StringPlayerTBL");

    public override string ToString()
    {
        return lstString.ToString();
    }

    public bool Initialize()
    {
        lstString.Clear();
        return lstString.Load("TBL", "StringPlayer", false);
    }

    public void Destroy()
    {
        lstString.Clear();
    }

    public static string GetString(int stringID, int contryType = 0)
    {
        return Singleton<StringPlayerTBL>.Inst.lstString.GetString(stringID, contryType);
    }
}
