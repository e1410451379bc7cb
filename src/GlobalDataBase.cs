/*
 * Builds SQL text for a local game record table through the DataBaseManager writer. Creation sets
 * up GameRecord with a composite key of game index, mode, submode and card UID, plus eighteen
 * integer record columns. The season update gathers player records from the MyClub season pennant
 * race. For each pitcher, then each batter, it adds the deltas to an existing row and then inserts
 * a new row when none existed.
 */
using System.Collections.Generic;
using UnityEngine;

using Gong.DB;

public class GlobalDataBase : Singleton<GlobalDataBase>
{
    private DataBaseManager dbMgr { get { return DataBaseManager.Inst; } }

    // DataBase 리더
    public void OnReadDataBase(int key, DataBaseReader reader)
    {
        // The key is converted, but read results are only logged here.
        DATABASE_KEY eKey = (DATABASE_KEY)key;

        Debug.LogFormat("[ DATABASE ] Read DataBase >> {0} !!", key.ToString());
        Debug.LogWarning("##DataBase Read : " + key.ToString());
    }

    // 게임 기록 생성
    public void OnExec_CREATE_GAMERECORD()
    {
        // ReadyCommand returns the writer that the Line calls fill; UseDB selects the database
        // before ExecuteEx runs the text.
        DataBaseWriter writer = dbMgr.ReadyCommand((ushort)DATABASE_KEY.CREATE_GAMERECORD);

        dbMgr.UseDB("KBO3_LocaL_DataBase");

        writer.Line("CREATE TABLE IF NOT EXISTS GameRecord (");
        writer.Line("GameIndex BIGINT NOT NULL, ");      // 게임 인덱스 User_ID or Club_ID or C2C_GameIndex or etc_ID
        writer.Line("GameMode TINYINT NOT NULL, ");      // 경기 모드 ( 일반 모드, 마이클럽, 리그(이벤트 포함) ) :: Match.GameMode
        writer.Line("GameSubMode TINYINT NOT NULL, ");   // 경기 세부 모드 ( 마이클럽(대결, 시즌), 이벤트(대회), 챌린지(데일리, 위클리 foreach )) :: Match.GameSubMode
        writer.Line("CardUID INT NOT NULL, ");           // 선수 Unique ID
        writer.Line("CardTID INT NOT NULL, ");           // 선수 테이블 ID

        writer.Line("Rec01 INT DEFAULT 0, ");            // 승
        writer.Line("Rec02 INT DEFAULT 0, ");            // 패
        writer.Line("Rec03 INT DEFAULT 0, ");            // 세이브
        writer.Line("Rec04 INT DEFAULT 0, ");            // 홀드
        writer.Line("Rec05 INT DEFAULT 0, ");            // 이닝
        writer.Line("Rec06 INT DEFAULT 0, ");            // QS
        writer.Line("Rec07 INT DEFAULT 0, ");            // 선발경기수
        writer.Line("Rec08 INT DEFAULT 0, ");            // 완투
        writer.Line("Rec09 INT DEFAULT 0, ");            // 탈삼진
        writer.Line("Rec10 INT DEFAULT 0, ");            // 볼넷허용
        writer.Line("Rec11 INT DEFAULT 0, ");            // 사구
        writer.Line("Rec12 INT DEFAULT 0, ");            // 피홈런
        writer.Line("Rec13 INT DEFAULT 0, ");            // 안타
        writer.Line("Rec14 INT DEFAULT 0, ");            // 실점
        writer.Line("Rec15 INT DEFAULT 0, ");            // 자책점
        writer.Line("Rec16 INT DEFAULT 0, ");            // 홈런
        writer.Line("Rec17 INT DEFAULT 0, ");            // 타점
        writer.Line("Rec18 INT DEFAULT 0, ");            // 득점
        // The composite key allows one row per card for each game index, mode and submode; the
        // update-then-insert pair below relies on it.
        writer.Line("CONSTRAINT PK_GameRecord PRIMARY KEY (GameIndex, GameMode, GameSubMode, CardUID) )");
        dbMgr.ExecuteEx(true);
    }

    // 게임 기록 업데이트
    public void OnExec_UPDATE_GAMERECORD()
    {
    }

    public void OnExec_UPDATE_MYCLUB_SEASON_RECORD(int league)
    {
        LeagueSeason.ScheduleManager mgr = Singleton<MyClubManager>.Inst.season.scheduleMgr;

        // The user's account ID serves as the game index for season records.
        int gameIndex = Singleton<UserInfo>.Inst.accountID;
        int gameMode = (int)Match.GameMode.MyClub;
        int gameSubMode = (int)Match.GameSubMode.MyClub_Season;

        List<BatterRecord> batters;
        List<PitcherRecord> pitchers;

        // A failed gather is only logged, and execution continues with whatever lists came back.
        if (!mgr.pennantRace.matchPlaying.GatherPlayerRecords(out batters, out pitchers, league))
        {
            Debug.LogError("[ MyClub::Season ] User's player record isn't gather!");
        }

        // Nothing is written when both lists are empty.
        if (batters.Count == 0 && pitchers.Count == 0)
        {
            return;
        }

        DataBaseWriter writer = dbMgr.ReadyCommand((ushort)DATABASE_KEY.UPDATE_GAMERECORD);

        dbMgr.UseDB("KBO3_LocaL_DataBase");

        foreach (var i in pitchers)
        {
            // Reset clears the writer so each statement is built on its own.
            writer.Reset();

            // With no matching row the update changes nothing and the INSERT below creates the
            // row. When the row exists, the INSERT OR IGNORE hits the primary key and is skipped,
            // so each record is added exactly once.
            writer.Line("UPDATE OR IGNORE GameRecord SET ");

            // Value j goes to column Rec(j+1), padded to two digits by d2: j = 0 updates Rec01,
            // and j = 17 updates Rec18.
            for (int j = 0; j < 18; ++j)
            {
                writer.Line("Rec{0:d2} = Rec{0:d2} + {1}, ", j + 1, i[j]);
            }

            // Trims the end of the text so the last SET item has no trailing comma before WHERE.
            writer.Delete(2);

            writer.Line(" WHERE GameIndex = {0} AND GameMode = {1} AND GameSubMode = {2} AND CardUID = {3}", gameIndex, gameMode, gameSubMode, i.uniqueID);

            dbMgr.ExecuteEx(true);

            writer.Reset();

            writer.Line("INSERT OR IGNORE INTO GameRecord( GameIndex, GameMode, GameSubMode, CardUID, CardTID");
            writer.Line(", Rec01, Rec02, Rec03, Rec04, Rec05, Rec06, Rec07, Rec08, Rec09");
            writer.Line(", Rec10, Rec11, Rec12, Rec13, Rec14, Rec15, Rec16, Rec17, Rec18 )");
            // The five key and ID values come first, then the loop appends the eighteen record
            // values in Rec01 to Rec18 order, matching the column list.
            writer.Line(" VALUES ( {0}, {1}, {2}, {3}, {4}", gameIndex, gameMode, gameSubMode, i.uniqueID, i.cardTID);
            for (int j = 0; j < 18; ++j)
            {
                writer.Line(", {0}", i[j]);
            }
            writer.Line(")");

            dbMgr.ExecuteEx(true);
        }

        // Batters go through the same update-then-insert pair as pitchers, into the same table and
        // columns.
        foreach (var i in batters)
        {
            writer.Reset();

            writer.Line("UPDATE OR IGNORE GameRecord SET ");

            for (int j = 0; j < 18; ++j)
            {
                writer.Line("Rec{0:d2} = Rec{0:d2} + {1}, ", j + 1, i[j]);
            }

            writer.Delete(2);

            writer.Line(" WHERE GameIndex = {0} AND GameMode = {1} AND GameSubMode = {2} AND CardUID = {3}", gameIndex, gameMode, gameSubMode, i.uniqueID);

            dbMgr.ExecuteEx(true);

            writer.Reset();

            writer.Line("INSERT OR IGNORE INTO GameRecord( GameIndex, GameMode, GameSubMode, CardUID, CardTID");
            writer.Line(", Rec01, Rec02, Rec03, Rec04, Rec05, Rec06, Rec07, Rec08, Rec09");
            writer.Line(", Rec10, Rec11, Rec12, Rec13, Rec14, Rec15, Rec16, Rec17, Rec18 )");
            writer.Line(" VALUES ( {0}, {1}, {2}, {3}, {4}", gameIndex, gameMode, gameSubMode, i.uniqueID, i.cardTID);
            for (int j = 0; j < 18; ++j)
            {
                writer.Line(", {0}", i[j]);
            }
            writer.Line(")");

            dbMgr.ExecuteEx(true);
        }
    }
}
