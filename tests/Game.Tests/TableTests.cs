using System;
using System.IO;
using System.Linq;
using Gong.DB;
using LeagueSeason;
using Match;
using UnityEngine;
using Xunit;

public class TableTests
{
    public TableTests() { TestWorld.Reset(); }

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
        AppData.Initialize();

        Assert.True(AppData.isValid);
        Assert.Equal("라이온즈", StringTBL.GetString(TeamGroupTBL.GetData(TeamListTBL.GetData(101).teamGroupTID).teamNameFullNo));
        Assert.Equal(ItemEffectType.Gold, ItemTBL.GetData(ItemTBL.goldTID).itemEffectType);
        // An item's name id names the item (a tie-break's gold reward reads 골드).
        foreach (int tid in new[] { ItemTBL.goldTID, ItemTBL.cashTID, ItemTBL.myClubTPTID, ItemTBL.challengePointTID })
            Assert.Equal(ItemTBL.GetData(tid).itemName, StringTBL.GetString(ItemTBL.GetData(tid).nameStringTID));
    }

    // J23: on a device whose locale writes a decimal comma, the program's load reads the tables'
    // decimals as the files write them (a point): the pitching distance stays 18.44, not 1844.
    [Fact]
    public void DecimalsLoadAsWrittenUnderADecimalCommaLocale()
    {
        System.Globalization.CultureInfo keep = System.Globalization.CultureInfo.CurrentCulture;
        System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
        try { AppData.Initialize(); }
        finally { System.Globalization.CultureInfo.CurrentCulture = keep; }

        Assert.Equal(18.44f, DefaultCommonTBL.GetData(DefaultCommonData.Pitching_Distance));
        Assert.Equal(0.1f, AddBatterTBL.GetData(AddBatterData.Add_GuessBallRange_Max));
    }

    // A missing file fails the table's load and so the program's (AppData, at login); the main
    // menu then loads again (MainMenuScene.Start while AppData is not valid), from empty tables.
    [Fact]
    public void MissingFileFailsTheLoad()
    {
        Assert.False(LoadFrom(TeamDivisionTBL.Inst, "TeamDivision", null));

        string path = TablePath("TeamDivision");
        File.Move(path, path + ".keep");
        try { AppData.Initialize(); }
        finally { File.Move(path + ".keep", path); }
        Assert.False(AppData.isValid);
        AppData.Initialize();
        Assert.True(AppData.isValid);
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

    // J22: after a club season game the user's player records go into the local database (the
    // first game makes the card's row, the next adds to it) and are read back from it.
    [Fact]
    public void ASeasonGamesRecordsAddUpInTheLocalDatabase()
    {
        UserInfo.Initialize();
        UserInfo.Inst.account.accountID = new System.Random().Next(1, int.MaxValue);
        MyClubManager.Inst.Initialize();
        ScheduleManager sMgr = MyClubManager.Inst.season.scheduleMgr;
        sMgr.teamMgr.AddTeam(new LeagueSeason.Team(101, 0, null, 1, 1, true));
        sMgr.pennantRace.Initialize(sMgr);
        sMgr.pennantRace.matchPlaying.Add(new MatchPlay(new MatchInfo(1, 1, 101, 102, true, 0, 0, 0), 1));
        GameResult result = sMgr.matchDataMgr.gameResult;
        result.gameScore = new GameScoreboard();
        result.gameScore.Reset(1, 12);
        result.awayTeamRecord = new TeamRecord(1, 101, true);
        result.awayTeamRecord.MakeBatterRecord(5001, 10101, 101)[(int)BatterRecord.Type.Hit1] = 2;
        Assert.True(sMgr.pennantRace.ApplyMatchResult(sMgr));

        GlobalDataBase.Inst.OnExec_CREATE_GAMERECORD();
        GlobalDataBase.Inst.OnExec_UPDATE_MYCLUB_SEASON_RECORD(1);
        GlobalDataBase.Inst.OnExec_UPDATE_MYCLUB_SEASON_RECORD(1);

        DataBaseManager db = DataBaseManager.Inst;
        DataBaseWriter writer = db.ReadyCommand((ushort)DATABASE_KEY.SELECT_MYCLUB_SEASON_RECORD);
        writer.Line("SELECT Rec04 FROM GameRecord WHERE GameIndex = $id AND CardUID = $uid");
        writer.Param("$id", UserInfo.Inst.accountID);
        writer.Param("$uid", 5001);
        DataBaseReader reader = db.ExecuteEx(false);
        Assert.True(reader.Read());
        Assert.Equal(4, reader.GetInt(0));
        reader.Close();
    }
}
