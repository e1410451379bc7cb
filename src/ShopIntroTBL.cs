using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 샵 인트로 TEXT
/// </summary>
public class ShopIntroTBL : Singleton<ShopIntroTBL>, ITable
{
    /// <summary>
    /// 테이블 전체 데이터.
    /// </summary>
    private Dictionary<int, ShopIntroData> dicData = null;
    
    /// <summary>
    /// 생성자.
    /// </summary>
    public ShopIntroTBL()
    {
        dicData = new Dictionary<int, ShopIntroData>();
    }
    /// <summary>
    /// 테이블 객체를 출력하기 위한.
    /// </summary>
    /// <returns>스트링</returns>
    public new string ToString()
    {
        return string.Format("ShopIntroTBL({0})", dicData.Count);
    }
    /// <summary>
    /// 테이블 초기화.
    /// </summary>
    public bool Initialize()
    {
        return LoadData("TBL", "ShopIntro");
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
            ShopIntroData row = new ShopIntroData();
            int index = 0;
            // Columns are read by position, so the file's column order must match this sequence; a
            // short row throws IndexOutOfRange.
            row.TID = int.Parse(each[index++]);
            row.introTID = int.Parse(each[index++]);
            row.shopKind = int.Parse(each[index++]);
            row.shopCategory = int.Parse(each[index++]);

            // Rows are keyed by introTID, not TID, so GetData looks up by intro type; a repeated
            // introTID makes Add throw and aborts the load.
            dicData.Add(row.introTID, row);
        }
        reader.Close();

        return true;
    }

    // =================================================================================
    // static function
    // =================================================================================
    public static ShopIntroData GetData(ShopIntro introType)
    {
        ShopIntroData data = null;
        // The enum value is cast to int and must equal an introTID stored in the table.
        if (Singleton<ShopIntroTBL>.Inst.dicData.TryGetValue((int)introType, out data) == false)
        {
            Debug.LogErrorFormat("[TBL] {0} : Shop intro Type ({1}) is not exists!", Singleton<ShopIntroTBL>.Inst.ToString(), introType);
        }
        return data;
    }
}
