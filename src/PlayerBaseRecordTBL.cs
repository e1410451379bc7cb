/*
 * Loads 22 float base-record values per card, keys them by card TID, and serves them through
 * GetData, which logs unknown cards and returns null. Initialize fills the dictionary and Destroy
 * empties it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PlayerBaseRecordData
{
    public int cardTID = 0;                                     //CardTID
    public float[] baseRecord = null;

    public PlayerBaseRecordData()
    {

    }
}

public class PlayerBaseRecordTBL : Singleton<PlayerBaseRecordTBL>, ITable
{
    private Dictionary<int, PlayerBaseRecordData> dicData = null;

    /// <summary>
    /// 생성자
    /// </summary>
    public PlayerBaseRecordTBL()
    {
        this.dicData = new Dictionary<int, PlayerBaseRecordData>();
    }

    /// <summary>
    /// Object 정보 리턴
    /// </summary>
    public override string ToString()
    {
        return "PlayerBaseRecordTBL(" + this.dicData.Count + ")";
    }

    /// <summary>
    /// 초기화
    /// </summary>
    public bool Initialize()
    {
        return LoadData("TBL", "PlayerBaseRecord");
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
            PlayerBaseRecordData data = new PlayerBaseRecordData();
            int i = 0;

            data.cardTID = int.Parse(line[i++]);
            // Each row is the card TID plus exactly 22 floats, 23 columns in all, parsed with
            // invariant culture so '.' is the decimal separator.
            data.baseRecord = new float[22];
            for (int j = 0; j < data.baseRecord.Length; ++j)
                data.baseRecord[j] = float.Parse(line[i++], System.Globalization.CultureInfo.InvariantCulture);

            // A repeated key is logged before Add, which then throws ArgumentException out of
            // LoadData and Initialize, so the log names the card TID that stopped the load.
            if (this.dicData.ContainsKey(data.cardTID)) Debug.LogFormat("{0} 키 중복!", data.cardTID);

            this.dicData.Add(data.cardTID, data);
        }

        reader.Close();
        return true;
    }

    /// <summary>
    /// ID에 해당하는 데이터 리턴
    /// </summary>
    public static PlayerBaseRecordData GetData(int cardTID)
    {
        PlayerBaseRecordData data = null;
        // A missing card is logged with the table's entry count from ToString, and null is
        // returned.
        if (!PlayerBaseRecordTBL.Inst.dicData.TryGetValue(cardTID, out data))
        {
            Debug.LogErrorFormat("[TBL] {0} : cardTID ({1}) is not exists!", PlayerBaseRecordTBL.Inst.ToString(), cardTID);
        }
        return data;
    }
}
