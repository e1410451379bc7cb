/*
 * Loads the ChallengeContentAttribute table and indexes its rows by modeType for the two static
 * lookups. LoadData builds one ChallengeAttributeData per row from ten integer cells and passes it
 * to ChallengeContentAttributeDataList.Add. Add appends the row to the list for its modeType,
 * creating that list on first use. Rows keep file order inside each list, which decides which row
 * GetData returns when a modeType holds duplicate tIDs. Both static lookups return null until
 * Initialize has succeeded and again after Destroy.
 */
using System.Collections.Generic;

/// <summary>
/// Immutable row of the attribute table. Every field is set once by the constructor, in the same
/// order in which LoadData reads the columns.
/// </summary>
public class ChallengeAttributeData
{
    public readonly int tID;
    public readonly int contentkind;
    public readonly int modeType;
    public readonly int basePlayCount;
    public readonly int allTimeOpenState;
    public readonly int openState;
    public readonly int displayPriority;
    public readonly int stageTID;
    public readonly int playCountBuyType;
    public readonly int playCountBuyPrice;

    public ChallengeAttributeData(int tID,int contentKind,int modeType,int basePlayCount,int allTimeOpenState,int openState,
                                int displayPriority, int stageTID,int playCountBuyType,int playCountBuyPrice)
    {
        this.tID = tID;
        this.contentkind = contentKind;
        this.modeType = modeType;
        this.basePlayCount = basePlayCount;
        this.allTimeOpenState = allTimeOpenState;
        this.openState = openState;
        this.displayPriority = displayPriority;
        this.stageTID = stageTID;
        this.playCountBuyType = playCountBuyType;
        this.playCountBuyPrice = playCountBuyPrice;
    }
}

public class ChallengeContentAttributeDataList
{
    public ChallengeContentAttributeDataList()
    {
        dic = new Dictionary<int, List<ChallengeAttributeData>>();
    }

    public Dictionary<int, List<ChallengeAttributeData>> dic { get; private set; }

    public void Destroy()
    {
        if (dic == null )
            return;

        foreach (var kv in dic)
        {
            kv.Value.Clear();
        }

        dic.Clear();
    }

    /// <summary>
    /// Groups by modeType, not by tID, so several rows with the same tID can coexist under
    /// different modes.
    /// </summary>
    public void Add(ChallengeAttributeData data)
    {
        if (data == null)
            return;

        if ( !dic.ContainsKey(data.modeType))
            dic.Add(data.modeType, new List<ChallengeAttributeData>());

        var list = dic[data.modeType];
        list.Add(data);
    }

    public List<ChallengeAttributeData> Get(int modeType)
    {
        if (!dic.ContainsKey(modeType))
            return null;

        return dic[modeType];
    }

    /// <summary>
    /// Searches only the list for modeType and returns the first row with a matching tID. A tID
    /// present only under another mode is not found, and the result is null.
    /// </summary>
    public ChallengeAttributeData Get(int modeType, int tID)
    {
        if (dic.ContainsKey(modeType))
        {
            foreach (var data in dic[modeType])
            {
                if (data.tID == tID)
                    return data;
            }
        }

        return null;
    }
}

public class ChallengeContentAttributeTBL : Singleton<ChallengeContentAttributeTBL>, ITable
{
    public ChallengeContentAttributeTBL()
    {
    }

    public ChallengeContentAttributeDataList lst { get; private set; }

    public void Destroy()
    {
        if (lst != null)
        {
            lst.Destroy();
            lst = null;
        }
    }

    public bool Initialize()
    {
        return LoadData("TBL", "ChallengeContentAttribute");
    }

    bool LoadData(string path, string file)
    {
        var reader = new TableReader();
        if (!reader.Open(path, file))
            return false;

        lst = new ChallengeContentAttributeDataList();

        string[] line;
        while (reader.ReadLine(out line))
        {
            int column = 0;
            // Cells map to constructor parameters by position: tID, contentKind, modeType,
            // basePlayCount, allTimeOpenState, openState, displayPriority, stageTID,
            // playCountBuyType, playCountBuyPrice. Inserting a column in the table shifts every
            // later field.
            lst.Add(new ChallengeAttributeData(
                int.Parse(line[column++]),
                int.Parse(line[column++]),
                int.Parse(line[column++]),
                int.Parse(line[column++]),
                int.Parse(line[column++]),
                int.Parse(line[column++]),
                int.Parse(line[column++]),
                int.Parse(line[column++]),
                int.Parse(line[column++]),
                int.Parse(line[column++])
                ));
        }
        reader.Close();

        return true;
    }

    public static List<ChallengeAttributeData> GetDatas(int modeType)
    {
        if (Singleton<ChallengeContentAttributeTBL>.Inst.lst != null)
            return Singleton<ChallengeContentAttributeTBL>.Inst.lst.Get(modeType);

        return null;
    }

    public static ChallengeAttributeData GetData(int modeType, int tID)
    {
        if (Singleton<ChallengeContentAttributeTBL>.Inst.lst != null)
            return Singleton<ChallengeContentAttributeTBL>.Inst.lst.Get(modeType, tID);

        return null;
    }
}
