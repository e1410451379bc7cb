/*
 * Reads group definitions into a private dictionary keyed by TID, pairing each TID with a group
 * string ID. Initialize loads the dictionary, Destroy clears it, and ToString reports how many
 * groups are loaded.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PlayerDefineGroupData
{
    public int tID = 0;
    public int groupStringID = 0;

    public PlayerDefineGroupData()
    {

    }
}

public class PlayerDefineGroupTBL : Singleton<PlayerDefineGroupTBL>, ITable
{
    private Dictionary<int, PlayerDefineGroupData> dicData = null;

    /// <summary>
    /// 생성자
    /// </summary>
    public PlayerDefineGroupTBL()
    {
        this.dicData = new Dictionary<int, PlayerDefineGroupData>();
    }

    /// <summary>
    /// Object 정보 리턴
    /// </summary>
    public override string ToString()
    {
        return "PlayerDefineGroupTBL(" + this.dicData.Count + ")";
    }

    /// <summary>
    /// 초기화
    /// </summary>
    public bool Initialize()
    {
        return LoadData("TBL", "PlayerDefineGroup");
    }

    /// <summary>
    /// 모듈 해제
    /// </summary>
    public void Destroy()
    {
        this.dicData.Clear();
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
            PlayerDefineGroupData data = new PlayerDefineGroupData();
            int i = 0;

            // Two integer columns per row: TID, then group string ID.
            data.tID = int.Parse(line[i++]);
            data.groupStringID = int.Parse(line[i++]);
            // A repeated TID throws from Dictionary.Add and stops the load.
            this.dicData.Add(data.tID, data);
        }

        reader.Close();
        return true;
    }
}
