/*
 * Loads grade bands into a list kept in file order; each band is a min-to-max value range with a
 * grade name and color IDs. GetGradeName and GetData scan that list and take the first band whose
 * inclusive range contains the given value. The file order therefore decides which band wins when
 * ranges overlap. A value covered by no band gives null.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PlayerDefinePositionGradeData
{
    public int tID = 0;
    public int minValue = 0;                                            //MinValue
    public int maxValue = 0;                                            //MaxValue
    public string gradeName = null;                                     //GradeName
    public int gradeColorID = 0;                                        //GradeColorID
    public int pitcherMainColorID = 0;                                  //PitcherMainColorID
    public int pitcherOtherColorID = 0;                                 //PitcherOtherColorID
    public int batterMainColorID = 0;                                   //BatterMainColorID
    public int batterOtherColorID = 0;                                  //BatterOtherColorID

    public PlayerDefinePositionGradeData()
    {

    }
}

public class PlayerDefinePositionGradeTBL : Singleton<PlayerDefinePositionGradeTBL>, ITable
{
    /// <summary>
    /// Kept in file order because lookups scan it from the start; the bands have no key.
    /// </summary>
    private List<PlayerDefinePositionGradeData> lstData = null;

    /// <summary>
    /// 생성자
    /// </summary>
    public PlayerDefinePositionGradeTBL()
    {
        this.lstData = new List<PlayerDefinePositionGradeData>();
    }

    /// <summary>
    /// The number of loaded bands; it is 0 before Initialize or after Destroy.
    /// </summary>
    public static int maxCount { get { return Singleton<PlayerDefinePositionGradeTBL>.Inst.lstData == null ? 0 : Singleton<PlayerDefinePositionGradeTBL>.Inst.lstData.Count; } }

    /// <summary>
    /// Object 정보 리턴
    /// </summary>
    public override string ToString()
    {
        return string.Format("PlayerDefinePositionGradeTBL({0})", this.lstData.Count);
    }

    /// <summary>
    /// 초기화
    /// </summary>
    public bool Initialize()
    {
        return LoadData("TBL", "PlayerDefinePositionGrade");
    }

    /// <summary>
    /// 모듈 해제
    /// </summary>
    public void Destroy()
    {
        this.lstData.Clear();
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
            PlayerDefinePositionGradeData data = new PlayerDefinePositionGradeData();
            int i = 0;

            // Nine columns per row: TID, min, max, grade name, then five color IDs.
            data.tID = int.Parse(line[i++]);
            data.minValue = int.Parse(line[i++]);
            data.maxValue = int.Parse(line[i++]);
            data.gradeName = line[i++];
            data.gradeColorID = int.Parse(line[i++]);
            data.pitcherMainColorID = int.Parse(line[i++]);
            data.pitcherOtherColorID = int.Parse(line[i++]);
            data.batterMainColorID = int.Parse(line[i++]);
            data.batterOtherColorID = int.Parse(line[i++]);
            // With no key, duplicate TIDs and overlapping ranges are both accepted; only file
            // order separates them.
            this.lstData.Add(data);
        }

        reader.Close();
        return true;
    }

    public static string GetGradeName(int value)
    {
        // Both ends are inclusive: with bands 0–49 and 50–79, a value of 50 falls in the second
        // band, and 80 returns null.
        for (int i = 0; i < Singleton<PlayerDefinePositionGradeTBL>.Inst.lstData.Count; ++i)
        {
            if (Singleton<PlayerDefinePositionGradeTBL>.Inst.lstData[i].minValue <= value &&
                value <= Singleton<PlayerDefinePositionGradeTBL>.Inst.lstData[i].maxValue)
            {
                return Singleton<PlayerDefinePositionGradeTBL>.Inst.lstData[i].gradeName;
            }
        }
        return null;
    }

    /// <summary>
    /// Runs the same scan as GetGradeName but returns the whole band, so callers also get its color
    /// IDs.
    /// </summary>
    public static PlayerDefinePositionGradeData GetData(int value)
    {
        for (int i = 0; i < Singleton<PlayerDefinePositionGradeTBL>.Inst.lstData.Count; ++i)
        {
            if (Singleton<PlayerDefinePositionGradeTBL>.Inst.lstData[i].minValue <= value && 
                value <= Singleton<PlayerDefinePositionGradeTBL>.Inst.lstData[i].maxValue)
            {
                return Singleton<PlayerDefinePositionGradeTBL>.Inst.lstData[i];
            }
        }
        return null;
    }
}
