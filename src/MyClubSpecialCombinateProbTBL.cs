using System.Collections.Generic;
using UnityEngine;

public class MyClubSpecialCombinateProbData
{
    public int cardKindTID;
    public int resultKindTID;
    public int cardClassTID;
    public int prob;
    public int noneKindTID;
}

/// <summary>
/// Odds of a special combination: for a card kind, each result kind with its class, its odds and
/// the kind that stands in when the result is not allowed. Loaded from
/// TBL/MyClubSpecialCombinateProb, one row each: cardKindTID, resultKindTID, cardClassTID, prob,
/// noneKindTID.
/// </summary>
public class MyClubSpecialCombinateProbTBL : Singleton<MyClubSpecialCombinateProbTBL>, ITable
{
    private Dictionary<int, Dictionary<int, MyClubSpecialCombinateProbData>> dicData = new Dictionary<int, Dictionary<int, MyClubSpecialCombinateProbData>>();
    private Dictionary<int, int> classList = new Dictionary<int, int>();

    public override string ToString()
    {
        return string.Format("MyClubSpecialCombinateProbTBL({0})", dicData.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "MyClubSpecialCombinateProb");
    }

    public void Destroy()
    {
        dicData.Clear();
        classList.Clear();
    }

    private bool LoadData(string path, string file)
    {
        TableReader reader = new TableReader();
        if (false == reader.Open(path, file, false))
            return false;

        string[] line;
        while (reader.ReadLine(out line))
        {
            MyClubSpecialCombinateProbData data = new MyClubSpecialCombinateProbData();
            int i = 0;
            data.cardKindTID = int.Parse(line[i++]);
            data.resultKindTID = int.Parse(line[i++]);
            data.cardClassTID = int.Parse(line[i++]);
            data.prob = int.Parse(line[i++]);
            data.noneKindTID = int.Parse(line[i++]);

            Dictionary<int, MyClubSpecialCombinateProbData> probs;
            if (false == dicData.TryGetValue(data.cardKindTID, out probs))
            {
                probs = new Dictionary<int, MyClubSpecialCombinateProbData>();
                dicData.Add(data.cardKindTID, probs);
            }
            probs.Add(data.resultKindTID, data);

            // Each result kind belongs to one class; the first row names it.
            if (false == classList.ContainsKey(data.resultKindTID))
                classList.Add(data.resultKindTID, data.cardClassTID);
        }

        reader.Close();
        return true;
    }

    /// <summary>
    /// The result kinds of a card kind, keyed by result kind, or null.
    /// </summary>
    public static Dictionary<int, MyClubSpecialCombinateProbData> GetProbList(int cardKindTID)
    {
        Dictionary<int, MyClubSpecialCombinateProbData> probs = null;
        Singleton<MyClubSpecialCombinateProbTBL>.Inst.dicData.TryGetValue(cardKindTID, out probs);
        return probs;
    }

    /// <summary>
    /// The class of every result kind.
    /// </summary>
    public static Dictionary<int, int> GetClassList()
    {
        return Singleton<MyClubSpecialCombinateProbTBL>.Inst.classList;
    }
}
