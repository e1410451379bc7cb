using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 샵 상품, Kind 종류
/// </summary>
public class ShopKindData
{
    public int kindTID;
    public string name;
    public string rescName;
    public bool isNotification;
}
/// <summary>
/// 샵 상품 Kind 타입 테이블
/// </summary>
public class ShopKindTBL : Singleton<ShopKindTBL>, ITable
{
    /// <summary>
    /// 테이블 전체 데이터.
    /// </summary>
    private List<ShopKindData> datas = null;

    /// <summary>
    /// 생성자.
    /// </summary>
    public ShopKindTBL()
    {
        datas = new List<ShopKindData>();
    }
    /// <summary>
    /// 테이블 객체를 출력하기 위한.
    /// </summary>
    /// <returns>스트링</returns>
    public new string ToString()
    {
        return string.Format("ShopKindTBL({0})", datas.Count);
    }
    /// <summary>
    /// 테이블 초기화.
    /// </summary>
    public bool Initialize()
    {
        return LoadData("TBL", "ShopKind");
    }
    /// <summary>
    /// 테이블 파괴.
    /// </summary>
    public void Destroy()
    {
        datas.Clear();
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
            ShopKindData data = new ShopKindData();
            int index = 0;

            data.kindTID = int.Parse(each[index++]);
            data.name = each[index++];
            data.rescName = each[index++];
            // Any positive value turns notification on; zero or a negative value turns it off.
            data.isNotification = (int.Parse(each[index++]) > 0);

            // Rows are kept in file order in a list, so duplicate kindTIDs are allowed and GetData
            // returns the first one.
            datas.Add(data);
        }
        reader.Close();

        return true;
    }

    // =================================================================================
    // static function
    // =================================================================================
    public static List<ShopKindData> GetList()
    {
        // This returns the live list, not a copy; changes made by callers affect every later
        // lookup.
        return Singleton<ShopKindTBL>.Inst.datas;
    }

    public static ShopKindData GetData(int kindTID)
    {
        ShopKindData data = null;
        // This is a linear scan over all rows, so the cost grows with the table size.
        for (int i = 0; i < Singleton<ShopKindTBL>.Inst.datas.Count; ++i)
        {
            if (Singleton<ShopKindTBL>.Inst.datas[i].kindTID == kindTID)
            {
                data = Singleton<ShopKindTBL>.Inst.datas[i];
                break;
            }
        }
        // Null here means no row matched; the error is logged and null is returned.
        if (data == null)
        {
            Debug.LogErrorFormat("[TBL] {0} : kindTID ({1}) is not exists!", Singleton<ShopKindTBL>.Inst.ToString(), kindTID);
        }
        return data;
    }
}
