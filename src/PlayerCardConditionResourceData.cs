/*
 * Loads the PlayerCardConditionResource table, which maps an integer state to a resource id
 * string. Initialize fills the dictionary through LoadData and Destroy clears it. The static
 * GetData looks a state up on the singleton instance, logging and returning null on a miss.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerCardConditionResourceData
{
    public int state;

    public string rescID;
}

public class PlayerCardConditionResourceTBL : Singleton<PlayerCardConditionResourceTBL>, ITable
{
    private Dictionary<int, PlayerCardConditionResourceData> dicData;

    public PlayerCardConditionResourceTBL() : base()
    {
        dicData = new Dictionary<int, PlayerCardConditionResourceData>();
    }

    public new string ToString() { return string.Format("PlayerCardConditionResourceTBL({0})", dicData.Count); }

    public bool Initialize()
    {
        return LoadData("TBL", "PlayerCardConditionResource");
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
            PlayerCardConditionResourceData data = new PlayerCardConditionResourceData();

            int index = 0;
            // The first column is the state and serves as the dictionary key. The second column is
            // kept as a string without parsing.
            data.state = int.Parse(stringBuf[index++]);
            data.rescID = stringBuf[index++];

            // Add throws on a repeated state, so each state may appear only once in the file.
            dicData.Add(data.state, data);
        }

        reader.Close();
        return true;
    }

    public static PlayerCardConditionResourceData GetData(int state)
    {
        PlayerCardConditionResourceData data = null;
        if (!Singleton<PlayerCardConditionResourceTBL>.Inst.dicData.TryGetValue(state, out data))
        {
            Debug.LogErrorFormat("[TBL] {0} : cardKindTID ({1}) is not exists!", Singleton<PlayerCardConditionResourceTBL>.Inst.ToString(), state);
        }

        return data;
    }
}
