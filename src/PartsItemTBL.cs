/*
 * Loads the PartsItem table into a singleton dictionary keyed by TID and serves lookups from it.
 * Initialize calls LoadData, which reads each row through TableReader into a PartsItemData.
 * GetData and GetDicData read that dictionary through Inst, so they return rows only after
 * Initialize has succeeded. Destroy empties the dictionary so a later Initialize starts from
 * nothing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PartsItemTBL : Singleton<PartsItemTBL>, ITable
{
    private Dictionary<int, PartsItemData> dicData = null;

    /// <summary>
    /// 생성자
    /// </summary>
    public PartsItemTBL()
    {
        this.dicData = new Dictionary<int, PartsItemData>();
    }

    /// <summary>
    /// Object 정보 리턴
    /// </summary>
    public override string ToString()
    {
        return string.Format("PartsItemTBL({0})", this.dicData.Count);
    }

    /// <summary>
    /// 초기화
    /// </summary>
    public bool Initialize()
    {
        return LoadData("TBL", "PartsItem");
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
        // The method returns false only when the file can't be opened; a malformed row throws from
        // int.Parse instead.
        if (reader.Open(path, file) == false) return false;

        string[] line;
        while (reader.ReadLine(out line))
        {
            int i = 0;

            PartsItemData data = new PartsItemData();

            // Six columns per row in this fixed order: TID, name, type, race, race value,
            // resource.
            data.TID = int.Parse(line[i++]);
            data.name = line[i++];
            data.type = (partsType)int.Parse(line[i++]);
            data.race = (raceType)int.Parse(line[i++]);
            data.racevalue = int.Parse(line[i++]);
            data.resource = line[i++];

            // Dictionary.Add throws ArgumentException on a repeated TID, so each TID may appear
            // only once in the file.
            this.dicData.Add(data.TID, data);
        }

        reader.Close();
        return true;
    }

    /// <summary>
    /// ID에 해당하는 데이터 리턴
    /// </summary>
    public static PartsItemData GetData(int TID)
    {
        PartsItemData data = null;
        // A missing TID is logged and null is returned, so callers must check the result.
        if (!PartsItemTBL.Inst.dicData.TryGetValue(TID, out data))
        {
            Debug.LogErrorFormat("[TBL] {0} : partsitem({1}) is not exists!", PartsItemTBL.Inst.ToString(), TID);
        }
        return data;
    }
    public static Dictionary<int, PartsItemData> GetDicData()
    {
        // Returns the live dictionary itself, not a copy, so changes by a caller affect every
        // later lookup.
        return PartsItemTBL.Inst.dicData;
    }
}
