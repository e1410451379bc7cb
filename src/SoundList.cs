/*
 * Holds one named sound table. Either Load overload opens a TableReader and passes it to the
 * shared row parser, which fills a dictionary keyed by integer. GetSound then finds a row by group
 * type and play type. Clear empties the dictionary so the same instance can be loaded again.
 */
using System.Collections.Generic;
using UnityEngine;

public class SoundList
{
    public string tblName { get; private set; }
    public bool logView { get; private set; }

    public Dictionary<int, SoundData> dicData { get; private set; }

    public SoundList(string name, bool log = false)
    {
        this.tblName = name;
        this.logView = log;
        this.dicData = new Dictionary<int, SoundData>();
    }

    public override string ToString()
    {
        return string.Format("{0}({1})", this.tblName, this.dicData.Count);
    }

    public bool Load(string path, bool res)
    {
        TableReader tr = new TableReader();
        if (false == tr.Open(path, res))
            return false;

        return this.LoadData(tr);
    }

    public bool Load(string path, string file, bool res)
    {
        TableReader tr = new TableReader();
        if (false == tr.Open(path, file, res))
            return false;

        return this.LoadData(tr);
    }

    public void Clear()
    {
        this.dicData.Clear();
    }

    /// <summary>
    /// Each row has six columns: ID, group type, play type, file path, volume adjustment and loop
    /// flag, where only 1 means looping. A short row or bad number throws.
    /// </summary>
    private bool LoadData(TableReader tr)
    {
        string[] buffer;
        while (tr.ReadLine(out buffer))
        {
            SoundData data = new SoundData();

            int cnt = 0;
            data.soundID = int.Parse(buffer[cnt++]);
            data.groupType = (SoundGroupType)int.Parse(buffer[cnt++]);
            data.playType = int.Parse(buffer[cnt++]);
            data.filepath = buffer[cnt++];
            data.adjustVolume = int.Parse(buffer[cnt++]);
            data.loop = 1 == int.Parse(buffer[cnt++]);

            // Add throws when two rows give the same soundKey.
            this.dicData.Add(data.soundKey, data);
        }
        tr.Close();

        return true;
    }

    public SoundData GetSound(SoundGroupType groupType, int playType)
    {
        SoundData data = null;
        // A missing entry returns null, and the error is logged only when logView was set.
        if (!this.dicData.TryGetValue(SoundData.SoundKey(groupType, playType), out data))
        {
            if( true == logView )
                Debug.LogErrorFormat("[TBL] {0} : data({1}.{2}) is not exists!", this.ToString(), groupType, playType);
        }
        return data;
    }
}
