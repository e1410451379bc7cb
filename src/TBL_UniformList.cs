/*
 * Loads uniform rows from the TBL/UniformList table into a dictionary keyed by TID, and serves
 * lookups by TID or by home or away part TID. The table object is a lazily created singleton.
 * Initialize must fill it before the static getters return anything, and Destroy empties it.
 */
using UnityEngine;
using System.Collections.Generic;

public class UniformListData
{
    public int TID;             // UniformList 의 주키 , DBTBL.UniformList

    public int uniformName;                         // 유니폼 이름
    public int descriptionTID;                      // 유니폼 설명
    public int homeTID;                             // 홈경기 유니폼 TID
    public int awayTID;                             // 원정경기 유니폼 TID
    public string icon;
    public bool useBackName;                        // 유니폼 뒷면에 선수이름 사용 여부
}

public class UniformListTBL : Singleton<UniformListTBL>, ITable
{
    /// <summary>
    /// Filled only by LoadData. GetDicData hands out this same dictionary, so changes made by
    /// callers show up in every later lookup.
    /// </summary>
    private Dictionary<int, UniformListData> dicData;

    //----------------------------------------------------------------------------------
    // ITable
    //----------------------------------------------------------------------------------
    #region ITable
    public UniformListTBL()
    {
        dicData = new Dictionary<int, UniformListData>();
    }
    //----------------------------------------------------------------------------------
    public bool Initialize()
    {
        return LoadData("TBL", "UniformList");
    }
    //----------------------------------------------------------------------------------
    public void Destroy()
    {
        dicData.Clear();
    }
    #endregion

    //----------------------------------------------------------------------------------
    // etc
    //----------------------------------------------------------------------------------
    private bool LoadData(string path, string file)
    {
        TableReader reader = new TableReader();
        // Returns false only when the file can't be opened; a malformed row throws from int.Parse
        // or the column index instead.
        if (!reader.Open(path, file))
        {
            return false;
        }

        string[] columns;
        while (reader.ReadLine(out columns))
        {
            //첫번째가 id
            UniformListData data = new UniformListData();
            // A TID already in the dictionary makes Add throw, so running Initialize twice without
            // Destroy stops at the first row.
            int col = 0;
            // Column order is fixed: TID, name, description, home, away, icon, back-name flag.
            data.TID = int.Parse(columns[col++]);
            data.uniformName = int.Parse(columns[col++]);
            data.descriptionTID = int.Parse(columns[col++]);
            data.homeTID = int.Parse(columns[col++]);
            data.awayTID = int.Parse(columns[col++]);
            data.icon = columns[col++];
            // Only the value 1 counts as true.
            data.useBackName = (1 == int.Parse(columns[col++]));

            // 추가
            dicData.Add(data.TID, data);
        }
        reader.Close();

        return true;
    }

    //----------------------------------------------------------------------------------
    // get
    //----------------------------------------------------------------------------------
    public static UniformListData GetData(int TID)
    {
        UniformListData info = null;
        // A missing TID returns null; the error call goes to the Debug class declared with this
        // code, whose method body is empty.
        if (!Inst.dicData.TryGetValue(TID, out info))
        {
            Debug.LogErrorFormat("[TBL] {0} : TID({1}) is not exists!", Inst, TID);
        }
        return info;
    }

    public static UniformListData GetData_TeamPartsTID(int teamPartsTID)
    {
        // Linear scan in dictionary enumeration order; the first row whose home or away TID
        // matches wins, and null means no match.
        foreach (KeyValuePair<int, UniformListData> data in Inst.dicData)
        {
            if (data.Value.homeTID == teamPartsTID || data.Value.awayTID == teamPartsTID)
            {
                return data.Value;
            }
        }

        return null;
    }

    //----------------------------------------------------------------------------------
    public static Dictionary<int, UniformListData> GetDicData()
    {
        return Inst.dicData;
    }
}
