/// <summary>
/// Texts of the server's alerts; nothing reads them yet.
/// Loaded from TBL/ServerAlertString through StringList: an ID, then the text in each language.
/// </summary>
public class ServerAlertStringTBL : Singleton<ServerAlertStringTBL>, ITable
{
    private StringList lstString = new StringList("ServerAlertStringTBL");

    public override string ToString()
    {
        return lstString.ToString();
    }

    public bool Initialize()
    {
        lstString.Clear();
        return lstString.Load("TBL", "ServerAlertString", false);
    }

    public void Destroy()
    {
        lstString.Clear();
    }

}
