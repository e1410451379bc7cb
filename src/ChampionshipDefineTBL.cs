using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// 월드 컵, 한국 시리즈 서로 비슷한 부분의 로직들이 많아서
/// 정의 / 테이블로 구분.
/// </summary>
public class ChampionshipDefineTBL : Singleton<ChampionshipDefineTBL>, ITable
{
    private List<int> data;

    public ChampionshipDefineTBL()
    {
        data = new List<int>();
    }
    /// <summary>
    /// 테이블 객체를 출력하기 위한.
    /// </summary>
    /// <returns>스트링</returns>
    public new string ToString()
    {
        return string.Format("ChampionshipDefineTBL({0})", data.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "ChampionshipDefine");
    }
    public void Destroy()
    {
        data.Clear();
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
        while (reader.ReadLine(out each))
        {
            // Only the first column of each row is read; each row's position becomes its index for
            // GetData.
            data.Add(System.Int32.Parse(each[0]));
        }
        reader.Close();

        // 전체 갯수가 안맞으면 실패처리
        if (data.Count != 9)
        {
            data.Clear();
            return false;
        }
        return true;
    }

    // =================================================================================
    // static function
    // =================================================================================
    public static int GetData(ChampionshipDefineData type)
    {
        // The enum's int value is used as a list index; an out-of-range value logs an error and
        // returns 0.
        if (Singleton<ChampionshipDefineTBL>.Inst.data.Count <= (int)type)
        {
            Debug.LogErrorFormat("[TBL] {0} : rule({1}) find failed!", Singleton<ChampionshipDefineTBL>.Inst.ToString(), type);
            return 0;
        }
        return Singleton<ChampionshipDefineTBL>.Inst.data[(int)type];
    }
}
