using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 샵 간판
/// </summary>
public class ShopTagTBL : Singleton<ShopTagTBL>, ITable
{
    /// <summary>
    /// 테이블 전체 데이터.
    /// </summary>
    private Dictionary<int, ShopTagData> dicData = null;

    /// <summary>
    /// 생성자.
    /// </summary>
    public ShopTagTBL()
    {
        dicData = new Dictionary<int, ShopTagData>();
    }
    /// <summary>
    /// 테이블 객체를 출력하기 위한.
    /// </summary>
    /// <returns>스트링</returns>
    public new string ToString()
    {
        return string.Format("ShopTagTBL({0})", dicData.Count);
    }
    /// <summary>
    /// 테이블 초기화.
    /// </summary>
    public bool Initialize()
    {
        return LoadData("TBL", "ShopTag");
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
            ShopTagData row = new ShopTagData();
            int index = 0;
            row.TID = int.Parse(each[index++]);
            row.name = each[index++];
            row.backColorID = int.Parse(each[index++]);
            row.nameColorID = int.Parse(each[index++]);

            // A repeated TID makes Dictionary.Add throw and stops loading partway through.
            dicData.Add(row.TID, row);
        }
        reader.Close();

        return true;
    }

    // =================================================================================
    // static function
    // =================================================================================
    public static ShopTagData GetData(int TID)
    {
        ShopTagData data = null;
        // TryGetValue leaves data null on a miss, so the method returns null after logging.
        if (Singleton<ShopTagTBL>.Inst.dicData.TryGetValue(TID, out data) == false)
        {
            Debug.LogErrorFormat("[TBL] {0} : Tag TID ({1}) is not exists!", Singleton<ShopTagTBL>.Inst.ToString(), TID);
        }
        return data;
    }
}
