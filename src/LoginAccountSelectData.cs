/*
 * Loads the LoginAccountSelect table into a list of login button rows. Each row has an icon
 * resource name, button text and two on/off flags, and rows are found by TID. Initialize fills the
 * list via LoadData and Destroy clears it. The static Count reports the singleton's row count, and
 * GetData scans the list and logs on a miss.
 */
using System.Collections.Generic;
using UnityEngine;

public class LoginAccountSelectData
{
    /// <summary>
    /// TID
    /// </summary>
    public int TID;

    /// <summary>
    /// 아이콘 리소스명
    /// </summary>
    public string iconRescName;

    /// <summary>
    /// 버튼 텍스트
    /// </summary>
    public string buttonName;

    /// <summary>
    /// 액티브
    /// </summary>
    public bool isActive;

    /// <summary>
    /// 알림 액티브
    /// </summary>
    public bool isAlertActive;
}

public class LoginAccountSelectTBL : Singleton<LoginAccountSelectTBL>, ITable
{
    /// <summary>
    /// datas
    /// </summary>
    private List<LoginAccountSelectData> datas;

    /// <summary>
    /// Row count on the singleton instance, giving 0 when the list is null or empty.
    /// </summary>
    public static int Count { get { return Singleton<LoginAccountSelectTBL>.Inst.datas == null ? 0 : Singleton<LoginAccountSelectTBL>.Inst.datas.Count; } }

    /// <summary>
    /// LoginAccountSelectTBL
    /// </summary>
    public LoginAccountSelectTBL() : base()
    {
        datas = new List<LoginAccountSelectData>();
    }

    /// <summary>
    /// ToString
    /// </summary>
    public new string ToString() { return string.Format("LoginAccountSelectTBL({0})", datas.Count); }

    /// <summary>
    /// Initialize
    /// </summary>
    public bool Initialize()
    {
        return LoadData("TBL", "LoginAccountSelect");
    }

    /// <summary>
    /// Destroy
    /// </summary>
    public void Destroy()
    {
        datas.Clear();
    }

    /// <summary>
    /// LoadData
    /// </summary>
    private bool LoadData(string path, string file)
    {
        TableReader reader = new TableReader();
        if (!reader.Open(path, file, false))
        {
            return false;
        }

        string[] stringBuf;
        while (reader.ReadLine(out stringBuf))
        {
            LoginAccountSelectData data = new LoginAccountSelectData();

            int index = 0;
            data.TID = int.Parse(stringBuf[index++]);
            data.iconRescName = stringBuf[index++];
            data.buttonName = stringBuf[index++];
            // Both flag columns are stored as integers. Any value above 0 becomes true, while 0
            // and negative values become false: 2 gives true and -1 gives false.
            data.isActive = (0 < int.Parse(stringBuf[index++]) ? true : false);
            data.isAlertActive = (0 < int.Parse(stringBuf[index++]) ? true : false);
            datas.Add(data);
        }

        reader.Close();
        return true;
    }

    /// <summary>
    /// GetData
    /// </summary>
    public static LoginAccountSelectData GetData(int TID)
    {
        // Rows stay in file order with no duplicate check, so the first matching TID wins.
        for (int i = 0; i < Singleton<LoginAccountSelectTBL>.Inst.datas.Count; i++)
        {
            if (Singleton<LoginAccountSelectTBL>.Inst.datas[i].TID == TID)
            {
                return Singleton<LoginAccountSelectTBL>.Inst.datas[i];
            }
        }

        // Reached only when no row matches; the miss is logged and null is returned.
        Debug.LogErrorFormat("[TBL] {0} : TID({1}) is not exists!", Singleton<LoginAccountSelectTBL>.Inst.ToString(), TID);
        return null;
    }
}
