using System.Collections.Generic;

/// <summary>
/// Words that names may not contain.
/// Loaded from TBL/CommonSlang through StringList: an ID, then the text in each language.
/// </summary>
public class CommonSlangTBL : Singleton<CommonSlangTBL>, ITable
{
    private StringList lstString = new StringList("CommonSlangTBL");

    public override string ToString()
    {
        return lstString.ToString();
    }

    public bool Initialize()
    {
        lstString.Clear();
        return lstString.Load("TBL", "CommonSlang", false);
    }

    public void Destroy()
    {
        lstString.Clear();
    }


    /// <summary>
    /// True when the text contains any of the words.
    /// </summary>
    public static bool IsContain(string value)
    {
        foreach (string word in Singleton<CommonSlangTBL>.Inst.lstString.GetAll())
        {
            if (value.Contains(word))
                return true;
        }
        return false;
    }
}
