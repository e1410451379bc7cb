using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 텍스트 UI 이팩트
/// </summary>
public class TextUIEffectData
{
    /// <summary>
    /// 타입 ID
    /// </summary>
    public int TID;
    /// <summary>
    /// 폰트 사이즈
    /// </summary>
    public int fontSize;
    /// <summary>
    /// 기본 색 타입
    /// </summary>
    public int defaultColorTID;
    /// <summary>
    /// 그라디언트 타입
    /// </summary>
    public int gradientTID;
    /// <summary>
    /// 아웃라인 타입
    /// </summary>
    public int outlineTID;
    /// <summary>
    /// 그림자 타입
    /// </summary>
    public int shadowTID;
}
/// <summary>
/// 텍스트 UI 이팩트
/// </summary>
public class TextUIEffectTBL : Singleton<TextUIEffectTBL>, ITable
{
    /// <summary>
    /// 테이블 전체 데이터.
    /// </summary>
    private Dictionary<int, TextUIEffectData> dicData = null;

    /// <summary>
    /// 생성자.
    /// </summary>
    public TextUIEffectTBL()
    {
        dicData = new Dictionary<int, TextUIEffectData>();
    }
    /// <summary>
    /// 테이블 객체를 출력하기 위한.
    /// </summary>
    /// <returns>스트링</returns>
    public new string ToString()
    {
        return string.Format("TextUIEffectTBL({0})", dicData.Count);
    }
    /// <summary>
    /// 테이블 초기화.
    /// </summary>
    public bool Initialize()
    {
        return LoadData("TBL", "TextUIEffect");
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
            TextUIEffectData row = new TextUIEffectData();
            int index = 0;
            // The six columns are parsed in this fixed order; every one must be an integer, or
            // int.Parse throws.
            row.TID = int.Parse(each[index++]);
            row.fontSize = int.Parse(each[index++]);
            row.defaultColorTID = int.Parse(each[index++]);
            row.gradientTID = int.Parse(each[index++]);
            row.outlineTID = int.Parse(each[index++]);
            row.shadowTID = int.Parse(each[index++]);

            // TID is the unique key, and a duplicate TID throws during load.
            dicData.Add(row.TID, row);
        }
        reader.Close();

        return true;
    }

    // =================================================================================
    // static function
    // =================================================================================
    public static TextUIEffectData GetData(int TID)
    {
        TextUIEffectData data = null;
        // A missing TID logs an error and returns null; the caller must handle null before reading
        // fontSize or other fields.
        if (Singleton<TextUIEffectTBL>.Inst.dicData.TryGetValue(TID, out data) == false)
        {
            Debug.LogErrorFormat("[TBL] {0} : TextUIEffectData ({1}) is not exists!", Singleton<TextUIEffectTBL>.Inst.ToString(), TID);
        }
        return data;
    }
}
