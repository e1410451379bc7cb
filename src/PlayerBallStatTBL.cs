/*
 * Loads each card's pitch stats: a card TID followed by eight pitch slots, each holding a pitch
 * TID and two stats. PlayerPitchStat wraps one slot, exposes its two stats as movement and
 * velocity, and derives validity and an average from the pitch TID. The table keys the rows by
 * card TID. GetData logs unknown cards and returns null, and GetPlayerDataList returns the
 * dictionary itself.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PlayerBallStatData
{
    public int cardTID = 0;                                     //CardTID
    public PlayerPitchStat[] ballStat = null;

    public PlayerBallStatData()
    {
        //PlayerDefinePitch.eRange == 8
    }
}

public class PlayerPitchStat
{
    public int pitchTID = 0;                                //PitchTID
    /// <summary>
    /// Index 0 is movement and index 1 is velocity; the getters, Reset and Clone all read these two
    /// entries.
    /// </summary>
    public int[] stats = null;

    public PlayerPitchStat()
    {
        this.stats = new int[2];
    }

    public int movement { get { return this.stats[0]; } }

    public int velocity { get { return this.stats[1]; } }

    /// <summary>
    /// A slot counts as used only when its pitch TID is positive; 0 or a negative value marks an
    /// empty slot.
    /// </summary>
    public bool isValid { get { return (0 < this.pitchTID) ? true : false; } }

    public int average
    {
        get
        {
            int value = 0;
            if (0 < this.pitchTID)
            {
                value = this.movement + this.velocity;
            }
            // Halves the sum with integer division: movement 70 and velocity 85 give 155 / 2 = 77.
            // An invalid slot gives 0, and a sum of 0 or less is returned unhalved.
            return 0 < value ? value / 2 : value;
        }
    }

    /// <summary>
    /// Only the stats are zeroed; pitchTID is kept, so isValid does not change.
    /// </summary>
    public void Reset()
    {
        this.stats[0] = 0;
        this.stats[1] = 0;
    }

    /// <summary>
    /// The copy gets its own stats array, so changing the clone leaves the original untouched.
    /// </summary>
    public PlayerPitchStat Clone()
    {
        PlayerPitchStat copy = new PlayerPitchStat();
        copy.pitchTID = this.pitchTID;
        copy.stats[0] = this.movement;
        copy.stats[1] = this.velocity;
        return copy;
    }
}

public class PlayerBallStatTBL : Singleton<PlayerBallStatTBL>, ITable
{
    private Dictionary<int, PlayerBallStatData> dicData = null;

    /// <summary>
    /// 생성자
    /// </summary>
    public PlayerBallStatTBL()
    {
        this.dicData = new Dictionary<int, PlayerBallStatData>();
    }

    /// <summary>
    /// Object 정보 리턴
    /// </summary>
    public override string ToString()
    {
        return "PlayerBallStatTBL(" + this.dicData.Count + ")";
    }

    /// <summary>
    /// 초기화
    /// </summary>
    public bool Initialize()
    {
        return LoadData("TBL", "PlayerBallStat");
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
            PlayerBallStatData data = new PlayerBallStatData();
            int i = 0;
            // Each row has 1 + 8 × 3 = 25 columns: the card TID, then for each slot a pitch TID,
            // movement and velocity.
            data.cardTID = int.Parse(line[i++]);
            data.ballStat = new PlayerPitchStat[8];
            for (int j = 0; j < 8; ++j)
            {
                data.ballStat[j] = new PlayerPitchStat();
                data.ballStat[j].pitchTID = int.Parse(line[i++]);
                data.ballStat[j].stats = new int[2];
                for (int k = 0; k < data.ballStat[j].stats.Length; ++k)
                    data.ballStat[j].stats[k] = int.Parse(line[i++]);
            }

            // A repeated card TID throws from Dictionary.Add.
            this.dicData.Add(data.cardTID, data);
        }

        reader.Close();
        return true;
    }

    public static int GetCount()
    {
        // The number of loaded cards; it is 0 before Initialize or after Destroy.
        return PlayerBallStatTBL.Inst.dicData.Count;
    }

    /// <summary>
    /// ID에 해당하는 데이터 리턴
    /// </summary>
    public static PlayerBallStatData GetData(int cardTID)
    {
        PlayerBallStatData data = null;
        if (!PlayerBallStatTBL.Inst.dicData.TryGetValue(cardTID, out data))
        {
            Debug.LogErrorFormat("[TBL] {0} : player({1}) is not exists!", PlayerBallStatTBL.Inst.ToString(), cardTID);
        }
        return data;
    }

    public static Dictionary<int, PlayerBallStatData> GetPlayerDataList()
    {
        return PlayerBallStatTBL.Inst.dicData;
    }
}
