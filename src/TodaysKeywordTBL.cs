using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 오늘의 키워드
/// </summary>
public class TodaysKeywordData
{
    /// <summary>
    /// 타입 ID
    /// </summary>
    public int TID;
    /// <summary>
    /// 조건
    /// </summary>
    public int condition;
    /// <summary>
    /// 조건 값
    /// </summary>
    public int conditionValue;
    /// <summary>
    /// 키워드 리스트
    /// </summary>
    public int keywordListTID;
    /// <summary>
    /// 확률
    /// </summary>
    public int prob;
}
/// <summary>
/// 오늘의 키워드 테이블
/// </summary>
public class TodaysKeywordTBL : Singleton<TodaysKeywordTBL>, ITable
{
    /// <summary>
    /// 테이블 전체 데이터.
    /// </summary>
    private Dictionary<int, TodaysKeywordData> dicData = null;

    /// <summary>
    /// 생성자.
    /// </summary>
    public TodaysKeywordTBL()
    {
        dicData = new Dictionary<int, TodaysKeywordData>();
    }
    /// <summary>
    /// 테이블 객체를 출력하기 위한.
    /// </summary>
    /// <returns>스트링</returns>
    public new string ToString()
    {
        return string.Format("TodaysKeywordTBL({0})", dicData.Count);
    }
    /// <summary>
    /// 테이블 초기화.
    /// </summary>
    public bool Initialize()
    {
        return LoadData("TBL", "TodaysKeyword");
    }
    /// <summary>
    /// 테이블 파괴.
    /// </summary>
    public void Destroy()
    {
        dicData.Clear();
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
            // 각 열을 파싱합니다.
            TodaysKeywordData row = new TodaysKeywordData();
            int index = 0;
            row.TID = int.Parse(each[index++]);
            row.condition = int.Parse(each[index++]);
            row.conditionValue = int.Parse(each[index++]);
            row.keywordListTID = int.Parse(each[index++]);
            row.prob = int.Parse(each[index++]);

            dicData.Add(row.TID, row);
        }
        reader.Close();

        return true;
    }

    // =================================================================================
    // static function
    // =================================================================================
    public static TodaysKeywordData GetData(int TID)
    {
        // TID 0 returns null without logging, so 0 can mean "no keyword" without producing an
        // error.
        if (TID == 0)
        {
            return null;
        }
        TodaysKeywordData data = null;
        if (Singleton<TodaysKeywordTBL>.Inst.dicData.TryGetValue(TID, out data) == false)
        {
            // This message says "color", but the lookup is for a keyword TID.
            Debug.LogErrorFormat("[TBL] {0} : color({1}) is not exists!", Singleton<TodaysKeywordTBL>.Inst.ToString(), TID);
        }
        return data;
    }

    /// <summary>
    /// Returns the keywordListTID of the first row matching both condition and conditionValue, and
    /// 0 when none match.
    /// </summary>
    public static int GetKeywordListTID(int condition, int conditionValue)
    {
        // Dictionary enumeration order is not guaranteed, so if several rows share a condition
        // pair, which one wins is undefined.
        foreach(KeyValuePair<int, TodaysKeywordData> each in Singleton<TodaysKeywordTBL>.Inst.dicData)
        {
            if(each.Value.condition == condition &&
                each.Value.conditionValue == conditionValue)
            {
                return each.Value.keywordListTID;
            }
        }

        return 0;
    }
}
