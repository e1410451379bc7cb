using UnityEngine;

/// <summary>
/// Reads one data table, the text file Resources/{path}/{file}.txt shipped with the game: one row
/// a line, cells split by tabs. Blank lines and lines starting with '#' (the column names) are
/// passed over. Open returns false when the file is missing; the cells are parsed by each table,
/// so a malformed cell throws there.
/// </summary>
public class TableReader
{
    string[] lines;
    int next;

    /// <summary>
    /// res asks for the copy built into the game rather than a patched one; the game ships every
    /// table in its Resources, so both read that file.
    /// </summary>
    public bool Open(string path, string file, bool res = true)
    {
        return Open(path + "/" + file, res);
    }

    public bool Open(string file, bool res)
    {
        TextAsset asset = Resources.Load<TextAsset>(file);
        if (null == asset)
        {
            Debug.LogErrorFormat("[TBL] {0} is not exists!", file);
            return false;
        }
        lines = asset.text.Split('\n');
        next = 0;
        return true;
    }

    public bool ReadLine(out string[] cells)
    {
        while (null != lines && next < lines.Length)
        {
            string line = lines[next++].TrimEnd('\r');
            if (line.Trim().Length == 0 || line[0] == '#')
                continue;
            cells = line.Split('\t');
            return true;
        }
        cells = null;
        return false;
    }

    /// <summary>
    /// Reads the next row's first cell as the file's format version.
    /// </summary>
    public bool ReadVersion(out int version)
    {
        string[] cells;
        version = 0;
        if (false == ReadLine(out cells))
            return false;
        version = int.Parse(cells[0]);
        return true;
    }

    public void Close()
    {
        lines = null;
    }
}
