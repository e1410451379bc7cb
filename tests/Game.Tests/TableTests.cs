using System;
using System.IO;
using System.Linq;
using Gong.DB;
using UnityEngine;
using Xunit;

public class TableTests
{
    static string TablePath(string file) => Path.Combine(Application.dataPath, "Resources", "TBL", file + ".txt");

    /// <summary>
    /// Loads a table through a TableManager of its own while its file is missing (text null) or
    /// replaced, then reloads it from the shipped file.
    /// </summary>
    static bool LoadFrom(ITable table, string file, string text)
    {
        string path = TablePath(file), keep = path + ".keep";
        File.Move(path, keep);
        try
        {
            if (text != null) File.WriteAllText(path, text);
            table.Destroy();
            var manager = new TableManager();
            manager.Register(table);
            return manager.Initialize();
        }
        finally
        {
            File.Delete(path);
            File.Move(keep, path);
            table.Destroy();
            table.Initialize();
        }
    }

    // J23: the program's load (AppData: every TableRegister group into TableManager) reads each
    // registered table from its shipped file.
    [Fact]
    public void EveryTableLoadsFromItsShippedFile()
    {
        // The program starts with no table loaded; other tests may have loaded some.
        foreach (Type t in typeof(ITable).Assembly.GetTypes().Where(t => typeof(ITable).IsAssignableFrom(t) && t.IsClass))
            ((ITable)t.BaseType.GetProperty("Inst").GetValue(null)).Destroy();
        AppData.Destroy();
        AppData.Initialize();

        Assert.True(AppData.isValid);
        Assert.Equal("라이온즈", StringTBL.GetString(TeamGroupTBL.GetData(TeamListTBL.GetData(101).teamGroupTID).teamNameFullNo));
        Assert.Equal(ItemEffectType.Gold, ItemTBL.GetData(ItemTBL.goldTID).itemEffectType);
    }

    [Fact]
    public void MissingFileFailsTheLoad()
    {
        Assert.False(LoadFrom(TeamDivisionTBL.Inst, "TeamDivision", null));
    }

    [Fact]
    public void MalformedCellThrowsOutOfTheLoad()
    {
        Assert.Throws<FormatException>(() => LoadFrom(TeamDivisionTBL.Inst, "TeamDivision", "1\tx\n"));
    }

    [Fact]
    public void ATableWithAFixedRowCountFailsOnAnother()
    {
        Assert.False(LoadFrom(AddBatterTBL.Inst, "AddBatter", string.Concat(Enumerable.Repeat("1\n", 67))));
    }

    // J22: a game record written to the local database and read back.
    [Fact]
    public void LocalDatabaseKeepsAGameRecord()
    {
        DataBaseManager db = DataBaseManager.Inst;
        DataBaseWriter writer = db.ReadyCommand((ushort)DATABASE_KEY.CREATE_GAMERECORD);
        db.UseDB("TableTests_" + Guid.NewGuid().ToString("N"));
        writer.Line("CREATE TABLE GameRecord (CardUID INT NOT NULL PRIMARY KEY, Rec01 INT DEFAULT 0)");
        db.ExecuteEx(true);

        writer = db.ReadyCommand((ushort)DATABASE_KEY.UPDATE_GAMERECORD);
        writer.Line("INSERT INTO GameRecord (CardUID, Rec01) VALUES ($uid, $win)");
        writer.Param("$uid", 10101);
        writer.Param("$win", 3);
        db.ExecuteEx(true);

        writer = db.ReadyCommand((ushort)DATABASE_KEY.SELECT_MYCLUB_SEASON_RECORD);
        writer.Line("SELECT Rec01 FROM GameRecord WHERE CardUID = $uid");
        writer.Param("$uid", 10101);
        DataBaseReader reader = db.ExecuteEx(false);
        Assert.True(reader.Read());
        Assert.Equal(3, reader.GetInt(0));
        reader.Close();
    }
}
