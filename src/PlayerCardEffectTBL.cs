/*
 * Maps a card kind TID to an effect type and an order number, read from three integer columns per
 * row. The dictionary is keyed by cardKindTID, so it holds only one entry per card kind, and
 * Dictionary.Add throws if the file repeats one. GetData logs a miss and returns null.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PlayerCardEffectData
{
    public int cardKindTID = 0;
    /// <summary>
    /// Kept as the raw integer from the file; no check against the enum's range is made when
    /// loading.
    /// </summary>
    public int effectType = 0;                              //PlayerCardEffectType
    public int orderNo = 0;

    public PlayerCardEffectData()
    {

    }
}

public class PlayerCardEffectTBL : Singleton<PlayerCardEffectTBL>, ITable
{
    private Dictionary<int, PlayerCardEffectData> dicData = null;

    /// <summary>
    /// 생성자
    /// </summary>
    public PlayerCardEffectTBL()
    {
        this.dicData = new Dictionary<int, PlayerCardEffectData>();
    }

    /// <summary>
    /// Object 정보 리턴
    /// </summary>
    public override string ToString()
    {
        return "PlayerCardEffectTBL(" + this.dicData.Count + ")";
    }

    /// <summary>
    /// 초기화
    /// </summary>
    public bool Initialize()
    {
        return LoadData("TBL", "PlayerCardEffect");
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
            PlayerCardEffectData data = new PlayerCardEffectData();
            int i = 0;

            // Column order: card kind TID, effect type, order number.
            data.cardKindTID = int.Parse(line[i++]);
            data.effectType = int.Parse(line[i++]);
            data.orderNo = int.Parse(line[i++]);

            // Keyed by kind, so each card kind may have only one effect row.
            this.dicData.Add(data.cardKindTID, data);
        }

        reader.Close();
        return true;
    }

    /// <summary>
    /// ID에 해당하는 데이터 리턴
    /// </summary>
    public static PlayerCardEffectData GetData(int cardKindTID)
    {
        PlayerCardEffectData data = null;
        // An unknown kind is logged and null is returned.
        if (!PlayerCardEffectTBL.Inst.dicData.TryGetValue(cardKindTID, out data))
        {
            Debug.LogErrorFormat("[TBL] {0} : id({1}) is not exists!", PlayerCardEffectTBL.Inst.ToString(), cardKindTID);
        }
        return data;
    }
}
