/*
 * Loads the AISituation table into a list of game-state patterns and resolves them either by ID or
 * by matching a live game state against each pattern in file order. Most conditions can be
 * wildcarded with an Any value, and the score range with a -1/-1 pair, so the first row whose
 * constraints all hold is returned and narrower rows must sit above broader ones to win. A null
 * result means no row matched.
 */
using System.Collections.Generic;
using UnityEngine;

public class AISituationData
{
    public int id;                 //ID

    public int mode;

    public BaseRunnerState runnerState;          // 주자상태

    public ballCountType outCount;              // 볼카운트 아웃

    public ballCountType strikeCount;          // 볼카운트 스트라이크

    public ballCountType ballCount;            // 볼카운트 볼

    public ScoreType scoreType;           // 스코어 타입 ScoreType

    public int scoreUnitMin;       // 스코어 추/동/리 최소점수

    public int scoreUnitMax;       // 스코어 추/동/리 최대점수

    public AISituationData() { }
}
public class AISituationTBL : Singleton<AISituationTBL>, ITable
{
    #region data
    private List<AISituationData> listData;

    public AISituationTBL()
    {
        listData = new List<AISituationData>();
    }

    public override string ToString()
    {
        return string.Format("AISituationTBL({0})", listData.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "AISituation");
    }

    public void Destroy()
    {
        listData.Clear();
    }
    #endregion

    #region TBL read
    private bool LoadData(string path, string file)
    {
        TableReader reader = new TableReader();
        if (false == reader.Open(path, file, false))
            return false;

        string[] split;
        while (reader.ReadLine(out split))
        {
            AISituationData data = new AISituationData();

            int cell = 0;
            // Column order is id, mode, runner state, outs, strikes, balls, score type, then the
            // score range; mode is stored but neither lookup reads it.
            data.id = int.Parse(split[cell++]);
            data.mode = int.Parse(split[cell++]);
            // Enum columns are cast directly from the integer cell, so the file must use the same
            // numbering as BaseRunnerState, ballCountType and ScoreType.
            data.runnerState = (BaseRunnerState)int.Parse(split[cell++]);
            data.outCount = (ballCountType)int.Parse(split[cell++]);
            data.strikeCount = (ballCountType)int.Parse(split[cell++]);
            data.ballCount = (ballCountType)int.Parse(split[cell++]);
            data.scoreType = (ScoreType)int.Parse(split[cell++]);
            data.scoreUnitMin = int.Parse(split[cell++]);
            data.scoreUnitMax = int.Parse(split[cell++]);

            listData.Add(data);
        }

        reader.Close();

        return true;
    }
    #endregion
    /// <summary>
    /// Returns the first row with that id, so a repeated id hides later rows; null when absent.
    /// </summary>
    public static AISituationData GetData(int id)
    {
        foreach(AISituationData data in Singleton<AISituationTBL>.Inst.listData)
        {
            if(data.id == id)
            {
                return data;
            }
        }
        return null;
    }
    /// <summary>
    /// Parameters come as out, ball, strike, which differs from the column order out, strike, ball;
    /// swapping them at a call site matches the wrong rows.
    /// </summary>
    public static AISituationData GetData(BaseRunnerState baseState, int outCount, int ballCount, int strikeCount, int scoreType, int scoreUnit)
    {
        foreach (AISituationData data in Singleton<AISituationTBL>.Inst.listData)
        {
            // Both bounds at -1 turn the score test off; otherwise scoreUnit must lie in the
            // inclusive range, e.g. min 1 and max 3 accept 1, 2 and 3. A single -1 is not a
            // wildcard and simply acts as an ordinary bound.
            if ((data.scoreUnitMin == -1 && data.scoreUnitMax == -1) ||(data.scoreUnitMin <= scoreUnit && scoreUnit <= data.scoreUnitMax))
            {
                if (data.runnerState == BaseRunnerState.Any || data.runnerState == baseState)
                {
                    // scoreType and the counts arrive as ints and are compared with the enum's
                    // integer value, so callers must pass the table's numbering.
                    if (data.scoreType == ScoreType.Any || (int)data.scoreType == scoreType)
                    {
                        // With two outs, a row with outCount Any and a row with outCount 2 both
                        // pass this test; whichever sits higher in the file is returned.
                        if (data.outCount == ballCountType.Any || (int)data.outCount == outCount)
                        {
                            if (data.strikeCount == ballCountType.Any || (int)data.strikeCount == strikeCount)
                            {
                                if (data.ballCount == ballCountType.Any || (int)data.ballCount == ballCount)
                                {
                                    return data;
                                }
                            }
                        }
                    }
                }
            }
        }
        return null;
    }
}
