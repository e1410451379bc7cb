/*
 * Loads kind definitions, each a TID and a name, into a dictionary for lookup and into a list in
 * file order; both hold the same PlayerDefineKindData objects. GetData looks up a kind by TID, and
 * on a miss it logs and returns null. GetDatas hands out the list. Initialize fills both
 * collections.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PlayerDefineKindData
{
    public int tID = 0;
    public int kindStringID = 0;
    public string name = null;                              //Name

    public PlayerDefineKindData()
    {

    }
}

public class PlayerDefineKindTBL : Singleton<PlayerDefineKindTBL>, ITable
{
    private Dictionary<int, PlayerDefineKindData> dicData = null;
    /// <summary>
    /// Holds the same rows as dicData, in the order they appear in the file.
    /// </summary>
    private List<PlayerDefineKindData> lst = null;

    /// <summary>
    /// 생성자
    /// </summary>
    public PlayerDefineKindTBL()
    {
        this.dicData = new Dictionary<int, PlayerDefineKindData>();
        this.lst = new List<PlayerDefineKindData>();
    }

    /// <summary>
    /// Object 정보 리턴
    /// </summary>
    public override string ToString()
    {
        return "PlayerDefineKindTBL(" + this.dicData.Count + ")";
    }

    /// <summary>
    /// 초기화
    /// </summary>
    public bool Initialize()
    {
        return LoadData("TBL", "PlayerDefineKind");
    }

    /// <summary>
    /// 모듈 해제
    /// </summary>
    public void Destroy()
    {
        // Both the dictionary and lst are cleared, so a later reload starts empty.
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
            PlayerDefineKindData data = new PlayerDefineKindData();
            int i = 0;
            // Two columns per row: TID, then name.
            data.tID = int.Parse(line[i++]);
            data.name = line[i++];
            // The row goes into the dictionary first, so a repeated TID throws before the row
            // reaches the list.
            this.dicData.Add(data.tID, data);
            this.lst.Add(data);
        }

        reader.Close();
        return true;
    }

    /// <summary>
    /// ID에 해당하는 데이터 리턴
    /// </summary>
    public static PlayerDefineKindData GetData(int tID)
    {
        PlayerDefineKindData data = null;
        // An unknown TID is logged and null is returned.
        if (!PlayerDefineKindTBL.Inst.dicData.TryGetValue(tID, out data))
        {
            Debug.LogErrorFormat("[TBL] {0} : id({1}) is not exists!", PlayerDefineKindTBL.Inst.ToString(), tID);
        }
        return data;
    }

    public static List<PlayerDefineKindData> GetDatas()
    {
        // Returns the live list; a caller that changes it changes the table's contents.
        return PlayerDefineKindTBL.Inst.lst;
    }
}
