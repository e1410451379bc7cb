using System.Collections.Generic;

/// <summary>
/// The rows of one string table: an ID, then its text in each language (LanguageType order:
/// Korean, English, Japanese). A row may stop after the languages it has.
/// </summary>
public class StringList
{
    public string tblName { get; private set; }
    public bool logView { get; private set; }

    private Dictionary<int, string[]> dicData = new Dictionary<int, string[]>();

    /// <summary>
    /// Logging of missing strings is off unless requested.
    /// </summary>
    public StringList(string name, bool log = false)
    {
        this.tblName = name;
        this.logView = log;
    }

    public override string ToString()
    {
        return string.Format("{0}({1})", this.tblName, this.dicData.Count);
    }

    public int Count { get { return dicData.Count; } }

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
    /// A bad ID throws; a repeated ID keeps the last row. A row is one line of the file, so a text's
    /// line break is written \n in it.
    /// </summary>
    private bool LoadData(TableReader tr)
    {
        string[] buffer;
        while (tr.ReadLine(out buffer))
        {
            for (int i = 1; i < buffer.Length; ++i)
                buffer[i] = buffer[i].Replace("\\n", "\n");
            this.dicData[int.Parse(buffer[0])] = buffer;
        }
        tr.Close();

        return true;
    }

    /// <summary>
    /// The text in that language, or null when the ID or its text is missing.
    /// </summary>
    public string GetString(int stringID, int contryType = 0)
    {
        string[] row;
        if (this.dicData.TryGetValue(stringID, out row) && 0 <= contryType && contryType + 1 < row.Length)
            return row[contryType + 1];

        if (this.logView)
            Debug.LogWarningFormat("[TBL] {0} : string({1}, {2}) is not exists!", this.tblName, stringID, contryType);
        return null;
    }

    /// <summary>
    /// The Korean text of every row, in ID order of loading.
    /// </summary>
    public List<string> GetAll()
    {
        List<string> list = new List<string>();
        foreach (string[] row in this.dicData.Values)
            list.Add(row[1]);
        return list;
    }
}
