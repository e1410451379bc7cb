/*
 * Loads per-card club settings from TBL/PlayerMyClub into a dictionary keyed by card TID and
 * returns them through GetData on the shared Inst instance. Each row holds four leading integers,
 * three skill slot values and a final isFarm column.
 */
using System.Collections.Generic;

public class PlayerMyClubData
{
    public int cardTID;
    public int expTID;
    public int getTP;
    public int maxTrainingCount;
    public int[] skillSlotPer;
    public int isFarm;

    public PlayerMyClubData()
    {
        skillSlotPer = new int[3];
    }
}
public class PlayerMyClubTBL : Singleton<PlayerMyClubTBL>, ITable
{
    public PlayerMyClubTBL() { this.dicData = new Dictionary<int, PlayerMyClubData>(); }

    #region Field
    Dictionary<int, PlayerMyClubData> dicData;
    #endregion // Field

    public override string ToString()
    {
        return string.Format("PlayerMyClubTBL({0})", this.dicData.Count);
    }

    #region Initialize
    public bool Initialize()
    {
        return LoadData("TBL", "PlayerMyClub");
    }

    public void Destroy()
    {
        this.dicData.Clear();
    }

    private bool LoadData(string path, string file)
    {
        TableReader tr = new TableReader();
        if (false == tr.Open(path, file, false))
        {
            return false;
        }

        string[] vals;
        while (tr.ReadLine(out vals))
        {
            PlayerMyClubData data = new PlayerMyClubData();
            int s = 0;

            data.cardTID = int.Parse(vals[s++]);
            data.expTID = int.Parse(vals[s++]);
            data.getTP = int.Parse(vals[s++]);
            data.maxTrainingCount = int.Parse(vals[s++]);

            // The loop length comes from skillSlotPer, which the constructor sizes at three, so
            // each row needs at least eight columns for isFarm to be read.
            for (int i = 0; i < data.skillSlotPer.Length; i++)
            {
                data.skillSlotPer[i] = int.Parse(vals[s++]);
            }

            // Stored as a raw integer, not turned into a bool the way the flag columns in the
            // other tables are.
            data.isFarm = int.Parse(vals[s++]);

            // A repeated card TID makes Add throw and stops the load.
            this.dicData.Add(data.cardTID, data);
        }

        tr.Close();

        return true;
    }
    #endregion // Initialize

    #region Search
    public static PlayerMyClubData GetData(int cardTID)
    {
        PlayerMyClubData data = null;
        // An unknown card TID logs an error and returns null, so callers must check the result.
        if (PlayerMyClubTBL.Inst.dicData.TryGetValue(cardTID, out data) == false)
        {
            Debug.LogErrorFormat("[TBL] {0} : cardTID({1}) is not exists!", PlayerMyClubTBL.Inst.ToString(), cardTID);
        }

        return data;
    }
    #endregion // Search
}
