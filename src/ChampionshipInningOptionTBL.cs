/*
 * Loads the ChampionshipInningOption table and offers three views of it. Each row ties an inning
 * count to a versus kind, three times in minutes, a string ID and a sort order. GetData finds a
 * row by TID and GetDataByInning finds one by inning count. GetInningList builds a new list with
 * one row per distinct inning count, in file order. All three read the singleton's list, so
 * Initialize must have loaded it first.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 3 이닝, 5이닝, 7이닝
/// </summary>
public class ChampionshipInningOptionData
{
    /// <summary>
    /// 타입 ID
    /// </summary>
    public int TID;
    /// <summary>
    /// Stored from the second column, but none of the lookups in this class filter on it.
    /// </summary>
    public int versusKind;
    /// <summary>
    /// 이닝 숫자
    /// </summary>
    public int inning;
    /// <summary>
    /// 휴식 시간(분)
    /// </summary>
    public int intervalTime;
    /// <summary>
    /// 게임 제한 시간(분)
    /// </summary>
    public int singlePlayTime;
    /// <summary>
    /// 이닝 종료 시간(분)
    /// </summary>
    public int shutdownTime;
    /// <summary>
    /// 문자열ID
    /// </summary>
    public int inningStringID;
    /// <summary>
    /// 정렬 순서
    /// </summary>
    public int align;
}
public class ChampionshipInningOptionTBL : Singleton<ChampionshipInningOptionTBL>, ITable
{
    public List<ChampionshipInningOptionData> lst { get; private set; }

    public ChampionshipInningOptionTBL()
    {
        lst = new List<ChampionshipInningOptionData>();
    }

    public bool Initialize()
    {
        return LoadData("TBL", "ChampionshipInningOption");
    }

    public void Destroy()
    {
        lst.Clear();
    }

    /// <summary>
    /// 테이블 데이터를 로드합니다.
    /// </summary>
    /// <param name="path">테이블 파일위치.</param>
    /// <param name="file">테이블 파일명.</param>
    private bool LoadData(string path, string file)
    {
        TableReader reader = new TableReader();
        if (reader.Open(path, file, false) == false)
        {
            return false;
        }

        string[] each;
        // Each line holds eight integer columns in this order. A short or non-numeric line throws,
        // and the rows already added stay loaded.
        while (reader.ReadLine(out each))
        {
            // 각 열을 파싱합니다.
            ChampionshipInningOptionData data = new ChampionshipInningOptionData();
            int index = 0;
            data.TID = int.Parse(each[index++]);
            data.versusKind = int.Parse(each[index++]);
            data.inning = int.Parse(each[index++]);
            data.intervalTime = int.Parse(each[index++]);
            data.singlePlayTime = int.Parse(each[index++]);
            data.shutdownTime = int.Parse(each[index++]);
            data.inningStringID = int.Parse(each[index++]);
            data.align = int.Parse(each[index++]);

            lst.Add(data);
        }
        reader.Close();

        return true;
    }

    /// <summary>
    /// TID 로 Get
    /// </summary>
    public static ChampionshipInningOptionData GetData(int TID)
    {
        foreach (var var in Singleton<ChampionshipInningOptionTBL>.Inst.lst)
        {
            if (var.TID == TID)
            {
                return var;
            }
        }

        return null;
    }

    /// <summary>
    /// When several rows share an inning count, for example rows that differ only in versusKind,
    /// the first in file order is returned. If none match, the result is null.
    /// </summary>
    public static ChampionshipInningOptionData GetDataByInning(int inning)
    {
        foreach (var var in Singleton<ChampionshipInningOptionTBL>.Inst.lst)
        {
            if (var.inning == inning)
            {
                return var;
            }
        }

        return null;
    }

    public static List<ChampionshipInningOptionData> GetInningList()
    {
        // This local list hides the property of the same name, so the Find below searches only the
        // rows already picked.
        List<ChampionshipInningOptionData> lst = new List<ChampionshipInningOptionData>();
        foreach(var var in Singleton<ChampionshipInningOptionTBL>.Inst.lst)
        {
            // Rows with innings 3, 3, 5 and 7 yield the first 3-inning row, then 5 and 7; the
            // second 3 is dropped.
            if(lst.Find(a => a.inning == var.inning) == null)
            {
                lst.Add(var);
            }
        }
        return lst;
    }
}
