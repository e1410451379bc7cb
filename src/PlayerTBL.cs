/*
 * Loads the player card table into PlayerData rows keyed by cardTID. GetData looks up one card,
 * and FindUniqueTID scans every card for a given playerTID. The dictionary getters hand out the
 * table itself, so edits made through them are seen by every other lookup.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerData
{
    public int cardTID;
    public int playerTID;
    public int cardGroupTID;
    public int cardClassTID;
    public int cardKindTID;
    public string name;
    public int year;
    public int teamGroupTID;
    public int teamTID;
    public int mainposition;
    public int hithand;
    public int throwhand;
    public int backNO;
    public int race;
    public int skin;
    public int[] tendency;
    public string photoPath;
    public string photo;

    /// <summary>
    /// True as soon as any tendency is above zero: {0, 0, 2} gives true and {0, -1, 0} gives false.
    /// A PlayerData whose tendency is null throws NullReferenceException here.
    /// </summary>
    public bool IsHaveTendency()
    {
        for (int i = 0; i < tendency.Length; i++)
        {
            if (0 < tendency[i])
                return true;
        }
        return false;
    }
}

/// <summary>
/// Player cards: the player, card group/class/kind, team, position, hands, looks and tendencies.
/// Loaded from TBL/Player, one row each: cardTID, playerTID, cardGroupTID, cardClassTID, cardKindTID, name, year, teamGroupTID, teamTID, mainposition, hithand, throwhand, backNO, race, skin, tendency x3, photoPath, photo.
/// </summary>
public class PlayerTBL : Singleton<PlayerTBL>, ITable
{
    private Dictionary<int, PlayerData> dicData = new Dictionary<int, PlayerData>();

    public override string ToString()
    {
        return string.Format("PlayerTBL({0})", dicData.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "Player");
    }

    public void Destroy()
    {
        dicData.Clear();
    }

    private bool LoadData(string path, string file)
    {
        TableReader reader = new TableReader();
        if (false == reader.Open(path, file, false))
            return false;

        string[] line;
        while (reader.ReadLine(out line))
        {
            PlayerData data = new PlayerData();
            int i = 0;
            // Columns are read in this exact order: 15 single values, 3 tendencies, then photoPath
            // and photo, 20 columns in all.
            data.cardTID = int.Parse(line[i++]);
            data.playerTID = int.Parse(line[i++]);
            data.cardGroupTID = int.Parse(line[i++]);
            data.cardClassTID = int.Parse(line[i++]);
            data.cardKindTID = int.Parse(line[i++]);
            data.name = line[i++];
            data.year = int.Parse(line[i++]);
            data.teamGroupTID = int.Parse(line[i++]);
            data.teamTID = int.Parse(line[i++]);
            data.mainposition = int.Parse(line[i++]);
            data.hithand = int.Parse(line[i++]);
            data.throwhand = int.Parse(line[i++]);
            data.backNO = int.Parse(line[i++]);
            data.race = int.Parse(line[i++]);
            data.skin = int.Parse(line[i++]);
            // There are always three tendencies, so IsHaveTendency checks exactly three.
            data.tendency = new int[3];
            for (int k = 0; k < 3; k++)
                data.tendency[k] = int.Parse(line[i++]);
            data.photoPath = line[i++];
            data.photo = line[i++];
            // A cardTID seen twice throws ArgumentException and stops the load, with the earlier
            // rows kept.
            dicData.Add(data.cardTID, data);
        }

        reader.Close();
        return true;
    }

    /// <summary>
    /// Logs and returns null for an unknown cardTID.
    /// </summary>
    public static PlayerData GetData(int cardTID)
    {
        PlayerData data = null;
        if (false == Singleton<PlayerTBL>.Inst.dicData.TryGetValue(cardTID, out data))
            Debug.LogErrorFormat("[TBL] {0} : cardTID({1}) is not exists!", Singleton<PlayerTBL>.Inst.ToString(), cardTID);
        return data;
    }

    /// <summary>
    /// Every card of the same player.
    /// </summary>
    public static List<PlayerData> FindUniqueTID(int playerTID)
    {
        // A new list on each call, empty rather than null when no card matches. The scan visits
        // every card, so its cost grows with the table.
        List<PlayerData> list = new List<PlayerData>();
        foreach (PlayerData data in Singleton<PlayerTBL>.Inst.dicData.Values)
        {
            if (data.playerTID == playerTID)
                list.Add(data);
        }
        return list;
    }

    public static int GetCount()
    {
        return Singleton<PlayerTBL>.Inst.dicData.Count;
    }

    /// <summary>
    /// This method and GetDicData both return the same live dictionary, not a copy.
    /// </summary>
    public static Dictionary<int, PlayerData> GetPlayerDataList()
    {
        return Singleton<PlayerTBL>.Inst.dicData;
    }

    public static Dictionary<int, PlayerData> GetDicData()
    {
        return Singleton<PlayerTBL>.Inst.dicData;
    }
}
