using System.Collections.Generic;

/// <summary>
/// Loading tips.
/// Loaded from TBL/StringTip through StringList: an ID, then the text in each language.
/// </summary>
public class StringTipTBL : Singleton<StringTipTBL>, ITable
{
    private StringList lstString = new StringList("StringTipTBL");

    public override string ToString()
    {
        return lstString.ToString();
    }

    public bool Initialize()
    {
        lstString.Clear();
        return lstString.Load("TBL", "StringTip", false);
    }

    public void Destroy()
    {
        lstString.Clear();
    }


    /// <summary>
    /// One tip picked at random, or an empty string when there is none.
    /// </summary>
    public static string GetRandomTip()
    {
        List<string> tips = Singleton<StringTipTBL>.Inst.lstString.GetAll();
        if (0 == tips.Count)
            return string.Empty;
        return tips[UnityEngine.Random.Range(0, tips.Count)];
    }
}
