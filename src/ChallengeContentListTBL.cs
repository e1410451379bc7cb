/*
 * Loads the ChallengeContentList table and groups its rows by modeType, so the static GetDatas and
 * GetData can serve all contents of a mode or one content by tID. Each row gives five integer
 * cells, tID, modeType, nameStringTID, AttributeTID and uiSettingTID, parsed in that order into an
 * immutable ChallengeContentData. Lookups go through the singleton and return null while lst is
 * unset, that is before a successful Initialize or after Destroy.
 */
using System.Collections.Generic;

public class ChallengeContentData
{
    public readonly int tID;
    public readonly int modeType;
    public readonly int nameStringTID;
    public readonly int AttributeTID;
    public readonly int uiSettingTID;

    public ChallengeContentData(int tID, int modeType, int nameStringTID, int AttributeTID, int uiSettingTID)
    {
        this.tID = tID;
        this.modeType = modeType;
        this.nameStringTID = nameStringTID;
        this.AttributeTID = AttributeTID;
        this.uiSettingTID = uiSettingTID;
    }
}

public class ChallengeContentDataList
{
    public ChallengeContentDataList()
    {
        dic = new Dictionary<int, List<ChallengeContentData>>();
    }

    public Dictionary<int, List<ChallengeContentData>> dic { get; private set; }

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

    public void Add(ChallengeContentData data)
    {
        if (data == null)
            return;

        if ( !dic.ContainsKey(data.modeType))
            dic.Add(data.modeType, new List<ChallengeContentData>());

        var list = dic[data.modeType];
        list.Add(data);
    }

    /// <summary>
    /// Hands back the stored list itself, so changes a caller makes to it alter the loaded table.
    /// </summary>
    public List<ChallengeContentData> Get(int modeType)
    {
        if (!dic.ContainsKey(modeType))
            return null;

        return dic[modeType];
    }

    /// <summary>
    /// Returns the first row in file order whose tID matches within the given mode. Returns null if
    /// the mode is absent or holds no such tID.
    /// </summary>
    public ChallengeContentData Get(int modeType, int tID)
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

public class ChallengeContentListTBL : Singleton<ChallengeContentListTBL>, ITable
{
    public ChallengeContentListTBL()
    {
    }

    public ChallengeContentDataList lst { get; private set; }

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
        return LoadData("TBL", "ChallengeContentList");
    }

    bool LoadData(string path, string file)
    {
        var reader = new TableReader();
        if (!reader.Open(path, file))
            return false;

        lst = new ChallengeContentDataList();

        string[] line;
        while (reader.ReadLine(out line))
        {
            int column = 0;
            // C# evaluates arguments left to right, so the column counter advances in order and
            // the cells land in constructor parameter order.
            lst.Add(new ChallengeContentData(int.Parse(line[column++]), int.Parse(line[column++]), int.Parse(line[column++]), int.Parse(line[column++]), int.Parse(line[column++])));

        }
        reader.Close();

        return true;
    }

    public static List<ChallengeContentData> GetDatas(int modeType)
    {
        if (Singleton<ChallengeContentListTBL>.Inst.lst != null)
            return Singleton<ChallengeContentListTBL>.Inst.lst.Get(modeType);

        return null;
    }

    public static ChallengeContentData GetData(int modeType, int tID)
    {
        if (Singleton<ChallengeContentListTBL>.Inst.lst != null)
            return Singleton<ChallengeContentListTBL>.Inst.lst.Get(modeType, tID);

        return null;
    }
}
