/*
 * Loads the ChallengeUISetting table into a public list and finds rows by tID. The list is created
 * only inside LoadData, after the file opens, and Destroy sets it back to null. As a result, lst
 * is null before a successful Initialize and again after Destroy.
 */
using UnityEngine;
using System.Collections.Generic;

public class ChallengeUISettingData
{
    public int tID;
    public int contentTID;
    public int nameStringTID;
    public int explainStringTID;
    public string textureFileName;
}

public class ChallengeUISettingTBL : Singleton<ChallengeUISettingTBL>, ITable
{
    public List<ChallengeUISettingData> lst { get; private set; }

    public void Destroy()
    {
        if (lst != null)
        {
            lst.Clear();
            lst = null;
        }
    }

    public bool Initialize()
    {
        return LoadData("TBL", "ChallengeUISetting");
    }

    private bool LoadData(string path, string file)
    {
        TableReader reader = new TableReader();
        if (!reader.Open(path, file, false))
        {
            return false;
        }

        // The list is created here, only after Open succeeds. If Open fails, lst stays null, and
        // the foreach in GetData would then throw NullReferenceException.
        lst = new List<ChallengeUISettingData>();

        string[] stringBuf;
        while (reader.ReadLine(out stringBuf))
        {
            ChallengeUISettingData data = new ChallengeUISettingData();

            int index = 0;
            data.tID = int.Parse(stringBuf[index++]);
            data.contentTID = int.Parse(stringBuf[index++]);

            // The file's column order differs from the field order: the texture file name is the
            // third column, before the two string ids.
            data.textureFileName = stringBuf[index++];

            data.nameStringTID = int.Parse(stringBuf[index++]);
            data.explainStringTID = int.Parse(stringBuf[index++]);
            
            lst.Add(data);
        }

        reader.Close();
        return true;
    }

    public static ChallengeUISettingData GetData(int tID)
    {
        // Returns the first row with a matching tID, or null without logging.
        foreach (ChallengeUISettingData data in Singleton<ChallengeUISettingTBL>.Inst.lst)
        {
            if (data.tID == tID)
            {
                return data;
            }
        }

        return null;
    }
}
