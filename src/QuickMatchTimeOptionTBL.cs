/*
 * Loads the QuickMatchTimeOption table into a single shared instance and answers lookups from it.
 * Initialize reads each row through TableReader into a dictionary keyed by tID and into a list
 * that is then sorted by align. Destroy empties both collections. The static getters read that
 * shared instance, so they find nothing until Initialize has succeeded.
 */
using System.Collections.Generic;
using UnityEngine;


public class QuickMatchTimeOptionTBL : Singleton<QuickMatchTimeOptionTBL>, ITable
{
    /// <summary>
    /// Dictionary.Add throws on a repeated tID, so each row needs a unique tID, and Initialize must
    /// not run twice without Destroy in between.
    /// </summary>
    private Dictionary<int, QuickMatchTimeOptionData> dicData = null;
    private List<QuickMatchTimeOptionData> listData = null;

    public QuickMatchTimeOptionTBL()
    {
        dicData = new Dictionary<int, QuickMatchTimeOptionData>();
        listData = new List<QuickMatchTimeOptionData>();
    }

    public override string ToString()
    {
        return string.Format("QuickMatchTimeOptionTBL({0})", dicData.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "QuickMatchTimeOption");
    }

    public void Destroy()
    {
        dicData.Clear();
        listData.Clear();
    }

    private bool LoadData(string path, string file)
    {
        // NOTE: 테이블을 읽는다.
        TableReader tr = new TableReader();
        if (tr.Open(path, file, false) == false)
        {
            return false;
        }
        string[] split;
        while (tr.ReadLine(out split) == true)
        {
            QuickMatchTimeOptionData data = new QuickMatchTimeOptionData();

            int i = 0;
            // Columns are read by position, in the order tID, timeTID, align; int.Parse throws on
            // a cell that is not an integer.
            data.tID = int.Parse(split[i++]);         // @Label{@colum="tID"}
data.timeTID = int.Parse(split[i++]);         // @Label{@colum="timeTID"}
data.align = int.Parse(split[i++]);         // @Label{@colum="align"}

            // add
            dicData.Add(data.tID, data);
            listData.Add(data);
        }
        // 정렬.
        listData.Sort(Sort);
        
        // NOTE: 테이블을 닫는다.
        tr.Close();
        
        return true;
    }
    
    /// <summary>
    /// Orders rows by ascending align, so aligns 3, 1, 2 become 1, 2, 3. List.Sort is not stable,
    /// so rows with equal align have no fixed order.
    /// </summary>
    private int Sort(QuickMatchTimeOptionData ltd, QuickMatchTimeOptionData rtd)
    {
        if (ltd.align < rtd.align) { return -1; }
        if (ltd.align > rtd.align) { return 1; }

        return 0;
    }

    /// <summary>
    /// Returns null after logging an error when no row has this tID.
    /// </summary>
    public static QuickMatchTimeOptionData GetData(int tID)
    {
        QuickMatchTimeOptionData data = null;

        if (Singleton<QuickMatchTimeOptionTBL>.Inst.dicData.TryGetValue(tID, out data) == false)
        {
            Debug.LogErrorFormat("[TBL] {0} : matchType({1}) is not exists!", Singleton<QuickMatchTimeOptionTBL>.Inst.ToString(), tID);
        }

        return data;
    }

    public static QuickMatchTimeOptionData GetDataByTimeTID(int timeTID)
    {
        // Scans in align order, so when several rows share a timeTID, the one with the lowest
        // align wins.
        for(int i = 0; i < Singleton<QuickMatchTimeOptionTBL>.Inst.listData.Count; i++)
        {
            if(Singleton<QuickMatchTimeOptionTBL>.Inst.listData[i].timeTID == timeTID)
            {
                return Singleton<QuickMatchTimeOptionTBL>.Inst.listData[i];
            }
        }

        return null;
    }

    public static Dictionary<int, QuickMatchTimeOptionData> GetData()
    {
        return Singleton<QuickMatchTimeOptionTBL>.Inst.dicData;
    }

    public static List<QuickMatchTimeOptionData> GetListData()
    {
        return Singleton<QuickMatchTimeOptionTBL>.Inst.listData;
    }
}
