/*
 * Loads the MyClubHeadCoachCardResouce table, which maps a grade TID to three resource names: card
 * background, name background and grade icon. Initialize fills the dictionary through LoadData and
 * Destroy clears it. The static GetData looks a grade up on the singleton instance.
 */
using UnityEngine;
using System.Collections.Generic;

public class MyClubHeadCoachCardResouceData
{
    public int gradeTID;

    public string cardBG;
    public string nameBG;
    public string cardGradeIcon;
}

public class MyClubHeadCoachCardResouceTBL : Singleton<MyClubHeadCoachCardResouceTBL>, ITable
{
    private Dictionary<int, MyClubHeadCoachCardResouceData> dicData;

    public MyClubHeadCoachCardResouceTBL() : base()
    {
        dicData = new Dictionary<int, MyClubHeadCoachCardResouceData>();
    }

    public new string ToString() { return string.Format("MyClubHeadCoachCardResouceTBL({0})", dicData.Count); }

    public bool Initialize()
    {
        return LoadData("TBL", "MyClubHeadCoachCardResouce");
    }

    public void Destroy()
    {
        dicData.Clear();
    }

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
            MyClubHeadCoachCardResouceData infoData = new MyClubHeadCoachCardResouceData();

            int index = 0;
            infoData.gradeTID = int.Parse(stringBuf[index++]);
            infoData.cardBG = stringBuf[index++];
            infoData.nameBG = stringBuf[index++];
            // The three resource columns are stored exactly as read, with no parsing or check for
            // empty values.
            infoData.cardGradeIcon = stringBuf[index++];

            // Add throws on a repeated gradeTID, so grades must be unique and Destroy must run
            // before a reload.
            dicData.Add(infoData.gradeTID, infoData);
        }

        reader.Close();
        return true;
    }

    public static MyClubHeadCoachCardResouceData GetData(int gradeTID)
    {
        MyClubHeadCoachCardResouceData data = null;
        if (!Singleton<MyClubHeadCoachCardResouceTBL>.Inst.dicData.TryGetValue(gradeTID, out data))
        {
            // A missing grade is logged, and the caller gets null.
            Debug.LogErrorFormat("[TBL] {0} : gradeTID ({1}) is not exists!", Singleton<MyClubHeadCoachCardResouceTBL>.Inst.ToString(), gradeTID);
        }
        return data;
    }
}
