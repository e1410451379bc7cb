/*
 * Loads emblem kind rows from TBL/UserEmblemKind into a list on the singleton and answers
 * kind-to-name lookups from that list. Initialize must fill the list before the static getters
 * return anything, and Destroy empties it again.
 */
using System.Collections.Generic;

public class UserEmblemKindData
{
    public int kind;
    public int stringTID;
}

public class UserEmblemKindTBL : Singleton<UserEmblemKindTBL>, ITable
{
    List<UserEmblemKindData> lstData;

    public UserEmblemKindTBL()
    {
        lstData = new List<UserEmblemKindData>();
    }

    /// <summary>
    /// Declared with new, so it hides object.ToString instead of overriding it. It runs only when
    /// called through a UserEmblemKindTBL reference.
    /// </summary>
    public new string ToString()
    {
        return string.Format("UserEmblemKindTBL({0})", lstData.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "UserEmblemKind");
    }

    public void Destroy()
    {
        lstData.Clear();
    }

    /// <summary>
    /// Returns false only when the file fails to open. Each line must hold kind, then stringTID, as
    /// integers; int.Parse throws on a non-numeric column. Each row is appended to lstData.
    /// </summary>
    bool LoadData(string path, string file)
    {
        TableReader tr = new TableReader();
        if (tr.Open(path, file, false) == false)
            return false;

        string[] columns;
        while (tr.ReadLine(out columns))
        {
            int col = 0;
            UserEmblemKindData data = new UserEmblemKindData();
            data.kind = int.Parse(columns[col++]);
            data.stringTID = int.Parse(columns[col++]);

            lstData.Add(data);
        }

        return true;
    }

    /// <summary>
    /// Returns the singleton's own list, not a copy, so callers also see the clear done by Destroy.
    /// </summary>
    public static List<UserEmblemKindData> GetDatas()
    {
        return Inst.lstData;
    }

    public static List<string> GetNameDatas()
    {
        List<string> lstString = new List<string>();
        for (int i = 0; i < Inst.lstData.Count; i++)
        {
            lstString.Add( Manage.Utility.GetString(Inst.lstData[i].stringTID));
        }
        return lstString;
    }

    /// <summary>
    /// Scans the list in order, so the first row with a matching kind wins. Returns -1 when no row
    /// has that kind, e.g. kind 7 when no row has kind 7.
    /// </summary>
    public static int GetStringTID(int kind)
    {
        for (int i = 0; i < Inst.lstData.Count; i++)
        {
            if (Inst.lstData[i].kind == kind)
                return Inst.lstData[i].stringTID;
        }
        return -1;
    }
}
