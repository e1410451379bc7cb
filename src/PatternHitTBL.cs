/*
 * Holds hit patterns, each a Y angle, an X angle and a force, split into two lists by a numeric
 * type read from each row, and hands out a random pattern of a requested ForcedType. The type
 * column is used directly as the list index, so it matches the integer value of ForcedType.
 * Initialize fills the lists, and Destroy clears them but keeps both lists allocated.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PatternHitData
{
    public float degreeY = 0;
    public float degreeX = 0;
    public float hitForce = 0.0f;

    public PatternHitData(float degreeY = 0, float degreeX = 0, float hitForce = 0.0f)
    {
        this.degreeY = degreeY;
        this.degreeX = degreeX;
        this.hitForce = hitForce;
    }
}

public class PatternHitTBL : Singleton<PatternHitTBL>, ITable
{
    /// <summary>
    /// Always exactly two lists, at indexes 0 and 1; the constructor, ToString and Destroy all loop
    /// to 2.
    /// </summary>
    private List<PatternHitData>[] lstData = null;

    /// <summary>
    /// 생성자
    /// </summary>
    public PatternHitTBL()
    {
        this.lstData = new List<PatternHitData>[2];
        for (int i = 0; i < 2; ++i)
        {
            this.lstData[i] = new List<PatternHitData>();
        }
    }

    /// <summary>
    /// Object 정보 리턴
    /// </summary>
    public override string ToString()
    {
        string lstCnt = this.lstData.Length.ToString();
        for (int i = 0; i < 2; ++i)
        {
            // With 5 and 3 entries this builds "2,<type 0>.5,<type 1>.3": the array length first,
            // then each type name with its count.
            lstCnt = string.Format("{0},{1}.{2}", lstCnt, (ForcedType)i, this.lstData[i].Count);
        }
        return string.Format("PatternHitTBL({0})", lstCnt);
    }

    /// <summary>
    /// 초기화
    /// </summary>
    public bool Initialize()
    {
        return LoadData("TBL", "PatternHit");
    }

    /// <summary>
    /// 모듈 해제
    /// </summary>
    public void Destroy()
    {
        for (int i = 0; i < 2; ++i)
        {
            this.lstData[i].Clear();
        }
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
            int type = 0;
            PatternHitData data = new PatternHitData();
            int j = 0;

            // Four columns: type index, then Y angle, X angle and force, with each float parsed in
            // invariant culture.
            type = int.Parse(line[j++]);
            data.degreeY = float.Parse(line[j++], System.Globalization.CultureInfo.InvariantCulture);
            data.degreeX = float.Parse(line[j++], System.Globalization.CultureInfo.InvariantCulture);
            data.hitForce = float.Parse(line[j++], System.Globalization.CultureInfo.InvariantCulture);

            AddData(type, data);
        }

        reader.Close();
        return true;
    }

    /// <summary>
    /// 데이터 추가
    /// </summary>
    private bool AddData(int type, PatternHitData data)
    {
        // A row whose type is outside 0..1 is dropped without a log, because LoadData ignores the
        // false return.
        if (0 <= type && type < this.lstData.Length)
        {
            this.lstData[type].Add(data);
            return true;
        }
        return false;
    }

    public static PatternHitData GetRandomData(ForcedType type)
    {
        // The enum value indexes the array directly, so any value other than 0 or 1 throws
        // IndexOutOfRangeException.
        List<PatternHitData> lst = PatternHitTBL.Inst.lstData[(int)type];
        if (0 == lst.Count)
        {
            Debug.LogErrorFormat("[TBL] {0} : data({1}) is not exists!", PatternHitTBL.Inst.ToString(), type.ToString());
            // If that type has no rows, a new pattern with zero angles and force 200 is built on
            // each call.
            return new PatternHitData(0, 0, 200);
        }
        // Unity's integer Random.Range excludes the upper bound, so every index from 0 to Count -
        // 1 can be chosen.
        return lst[UnityEngine.Random.Range(0, lst.Count)];
    }
}
