/*
 * Loads the PlayerCardResouce table, which maps a card kind TID to its card type, two effect ids
 * and nine resource names for large and small card art and effects. Initialize fills the
 * dictionary through LoadData and Destroy clears it. The static GetData looks a kind up on the
 * singleton instance and returns null, with a log, when the kind is missing.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerCardResouceData
{
    public int cardKindTID;

    /// <summary>
    /// Defaults to CardType.max until a row is parsed; LoadData overwrites it from the second
    /// column of each row.
    /// </summary>
    public CardType cardKindType = CardType.max;

    public int card_Large_ovrEffTID;
    public int card_Small_ovrEffTID;

    public string cardBG_Large;
    public string cardnameBG_Large;

    public string cardBG_Small;
    public string cardnameBG_Small;

    public string cardKindIcon;

    public string cardEff_L_Front;
    public string cardEff_L_Back;
    public string cardEff_S_Front;
    public string cardEff_S_Back;
}

public class PlayerCardResouceTBL : Singleton<PlayerCardResouceTBL>, ITable
{
    private Dictionary<int, PlayerCardResouceData> dicData;

    public PlayerCardResouceTBL() : base()
    {
        dicData = new Dictionary<int, PlayerCardResouceData>();
    }

    public new string ToString() { return string.Format("PlayerCardResouceTBL({0})", dicData.Count); }

    public bool Initialize()
    {
        return LoadData("TBL", "PlayerCardResouce");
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
            PlayerCardResouceData data = new PlayerCardResouceData();

            int index = 0;
            // Thirteen columns are read in a fixed order, so every row needs at least 13 fields.
            // The card type column is cast to CardType without a range check.
            data.cardKindTID = int.Parse(stringBuf[index++]);
            data.cardKindType = (CardType)int.Parse(stringBuf[index++]);
            data.card_Large_ovrEffTID = int.Parse(stringBuf[index++]);
            data.card_Small_ovrEffTID = int.Parse(stringBuf[index++]);
            data.cardBG_Large = stringBuf[index++];
            data.cardnameBG_Large = stringBuf[index++];
            data.cardBG_Small = stringBuf[index++];
            data.cardnameBG_Small = stringBuf[index++];
            data.cardKindIcon = stringBuf[index++];
            data.cardEff_L_Front = stringBuf[index++];
            data.cardEff_L_Back = stringBuf[index++];
            data.cardEff_S_Front = stringBuf[index++];
            data.cardEff_S_Back = stringBuf[index++];

            // Add throws on a repeated cardKindTID, so kinds must be unique and Destroy must run
            // before a reload.
            dicData.Add(data.cardKindTID, data);
        }

        reader.Close();
        return true;
    }

    public static PlayerCardResouceData GetData(int cardKindTID)
    {
        PlayerCardResouceData data = null;
        if (!Singleton<PlayerCardResouceTBL>.Inst.dicData.TryGetValue(cardKindTID, out data))
        {
            // A missing kind is logged, and the caller receives null.
            Debug.LogErrorFormat("[TBL] {0} : cardKindTID ({1}) is not exists!", Singleton<PlayerCardResouceTBL>.Inst.ToString(), cardKindTID);
        }
        return data;
    }
}
