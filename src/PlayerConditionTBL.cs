/*
 * Loads condition rows, each with a ConditionState for every day of the week, and keys them by
 * TID. LoadData builds seven Weekly entries per row and tags entry j with DayOfWeek j; GetDay then
 * finds an entry by its day. Unlike the other tables, the dictionary is a public field, so outside
 * code can read or change it directly.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PlayerConditionData
{
    public int tID = 0;                                 //TID
    public int type = 0;
    public int pattern = 0;
    public int percent = 0;

    public Weekly[] weekly = null;                      //테이블 상의 순서가 보장되지 않으므로 요일별로 접근해야한다.

    /// <summary>
    /// 생성자
    /// </summary>
    public PlayerConditionData()
    {
        // These seven slots are filled only by LoadData; until then they are null, and GetDay
        // would throw on the first one.
        this.weekly = new Weekly[7];
    }

    /// <summary>
    /// Searches by day. Because LoadData gives slot j the day j, this returns weekly[(int)day] for
    /// a loaded row, and null only if no slot has that day.
    /// </summary>
    public Weekly GetDay(DayOfWeek day)
    {
        for (int i = 0; i < this.weekly.Length; ++i)
        {
            if (this.weekly[i].day == day)
                return this.weekly[i];
        }
        return null;
    }

    public class Weekly
    {
        public ConditionState condition;
        public DayOfWeek day;

        public Weekly(int idx)
        {
            // DayOfWeek counts from Sunday as 0 to Saturday as 6.
            this.day = (DayOfWeek)idx;
        }
    }
}

public class PlayerConditionTBL : Singleton<PlayerConditionTBL>, ITable
{
    public Dictionary<int, PlayerConditionData> dicData = null;

    public PlayerConditionTBL()
    {
        this.dicData = new Dictionary<int, PlayerConditionData>();
    }

    /// <summary>
    /// Object 정보 리턴
    /// </summary>
    public override string ToString()
    {
        return "PlayerConditionTBL(" + this.dicData.Count + ")";
    }

    /// <summary>
    /// 초기화
    /// </summary>
    public bool Initialize()
    {
        return LoadData("TBL", "PlayerCondition");
    }

    /// <summary>
    /// 모듈 해제
    /// </summary>
    public void Destroy()
    {
        this.dicData.Clear();
    }

    /// <summary>
    /// 테이블 파일 읽기
    /// </summary>
    private bool LoadData(string path, string file)
    {
        TableReader reader = new TableReader();
        if (reader.Open(path, file) == false) return false;

        string[] line;
        while (reader.ReadLine(out line))
        {
            PlayerConditionData data = new PlayerConditionData();
            int i = 0;
            // Row layout: TID, type, pattern, percent, then seven condition columns from Sunday to
            // Saturday, 11 columns in all.
            data.tID = int.Parse(line[i++]);
            data.type = int.Parse(line[i++]);
            data.pattern = int.Parse(line[i++]);
            data.percent = int.Parse(line[i++]);
            for (int j = 0; j < data.weekly.Length; ++j)
            {
                PlayerConditionData.Weekly weekly = new PlayerConditionData.Weekly(j);
                weekly.condition = (ConditionState)int.Parse(line[i++]);
                data.weekly[j] = weekly;
            }

            // A repeated TID throws from Dictionary.Add.
            this.dicData.Add(data.tID, data);
        }

        reader.Close();
        return true;
    }

    public static PlayerConditionData GetData(int tID)
    {
        PlayerConditionData data = null;
        // An unknown TID is logged and null is returned.
        if (!PlayerConditionTBL.Inst.dicData.TryGetValue(tID, out data))
        {
            Debug.LogErrorFormat("[TBL] {0} : id({1}) is not exists!", PlayerConditionTBL.Inst.ToString(), tID);
        }
        return data;
    }
}
