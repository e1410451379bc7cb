/*
 * Loads class definitions, each a TID and a name, into a dictionary for lookup by TID and into a
 * list that keeps file order. Both collections hold the same PlayerDefineClassData objects, so a
 * change made through either one shows in the other. GetData logs a miss and returns null, and
 * GetClassList returns the list itself.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PlayerDefineClassData
{
    public int tID = 0;
    public int classStringID = 0;
    public string name = null;                              //Name

    public PlayerDefineClassData()
    {

    }
}

public class PlayerDefineClassTBL : Singleton<PlayerDefineClassTBL>, ITable
{
    private Dictionary<int, PlayerDefineClassData> dicData = null;
    /// <summary>
    /// Holds the rows in file order; Destroy clears it together with the dictionary.
    /// </summary>
    private List<PlayerDefineClassData> lst = null;

    public PlayerDefineClassTBL()
    {
        this.dicData = new Dictionary<int, PlayerDefineClassData>();
        this.lst = new List<PlayerDefineClassData>();
    }

    /// <summary>
    /// Object 정보 리턴
    /// </summary>
    public override string ToString()
    {
        return "PlayerDefineClassTBL(" + this.dicData.Count + ")";
    }

    /// <summary>
    /// 초기화
    /// </summary>
    public bool Initialize()
    {
        return LoadData("TBL", "PlayerDefineClass");
    }

    /// <summary>
    /// 모듈 해제
    /// </summary>
    public void Destroy()
    {
        this.dicData.Clear();
        this.lst.Clear();
    }

    /// <summary>
    /// 테이블 파일 읽기
    /// </summary>
    private bool LoadData(string path, string file)
    {
        TableReader reader = new TableReader();
        if (reader.Open(path, file) == false) return false;

        string[] line;
        while (reader.ReadLine(out line))
        {
            PlayerDefineClassData data = new PlayerDefineClassData();
            int i = 0;
            // Two columns are read per row: TID, then name.
            data.tID = int.Parse(line[i++]);
            data.name = line[i++];
            // The row goes into the dictionary first; if the TID repeats, Add throws before the
            // list receives the row, so the two collections stay in step.
            this.dicData.Add(data.tID, data);
            this.lst.Add(data);
        }

        reader.Close();
        return true;
    }

    /// <summary>
    /// ID에 해당하는 데이터 리턴
    /// </summary>
    public static PlayerDefineClassData GetData(int tID)
    {
        PlayerDefineClassData data = null;
        if (!PlayerDefineClassTBL.Inst.dicData.TryGetValue(tID, out data))
        {
            Debug.LogErrorFormat("[TBL] {0} : TID({1}) is not exists!", PlayerDefineClassTBL.Inst.ToString(), tID);
        }
        return data;
    }

    public static List<PlayerDefineClassData> GetClassList()
    {
        // Returns the live list, not a copy.
        return PlayerDefineClassTBL.Inst.lst;
    }
}
