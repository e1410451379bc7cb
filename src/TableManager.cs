using System.Collections.Generic;

/// <summary>
/// Holds the tables that TableRegister hands over and loads them through ITable.Initialize.
/// </summary>
public class TableManager : Singleton<TableManager>
{
    readonly List<ITable> tables = new List<ITable>();

    public void Register(ITable table)
    {
        if (false == tables.Contains(table))
            tables.Add(table);
    }

    /// <summary>
    /// Loads every registered table in registration order. A table whose Initialize returns false
    /// is logged and makes the whole load false; a malformed cell throws out of here.
    /// </summary>
    public bool Initialize()
    {
        bool result = true;
        foreach (ITable table in tables)
        {
            if (false == table.Initialize())
            {
                Debug.LogErrorFormat("[TBL] {0} load failed!", table.GetType().Name);
                result = false;
            }
        }
        return result;
    }

    public void Destroy()
    {
        foreach (ITable table in tables)
            table.Destroy();
        tables.Clear();
    }
}
