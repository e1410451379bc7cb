/*
 * Loads pitch definitions keyed by TID. Each holds names and string IDs, two icons, group and turn
 * bytes, five stat-section bytes and four start values. GetData returns null quietly for any TID
 * below 1, which matches PlayerPitchStat, where a non-positive pitch TID marks an unused slot.
 * Other unknown TIDs are logged.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PlayerDefinePitch
{
    public int TID = 0;
    public string korName = null;                           //Kor_Name
    public int stringTID = 0;                               //StringTID
    public int commonStrTID = 0;
    public string icon = null;                              //Icon
    public string icon2 = null;                             //Icon2
    public byte pitchGroup = 0;                             //PitchGroup
    public byte pitchTurn = 0;                              //PitchTurn
    public byte[] pitchStatSection = null;                  //PitchStatSection1, PitchStatSection2, PitchStatSection3, PitchStatSection4, PitchStatSection5
    public float pitchStartX100 = 0;                        //PitchStartX100
    public float pitchStartX40 = 0;                         //PitchStartX40
    public float pitchStartY100 = 0;                        //PitchStartY100
    public float pitchStartY40 = 0;                         //PitchStartY40
}

public class PlayerDefinePitchTBL : Singleton<PlayerDefinePitchTBL>, ITable
{
    private Dictionary<int, PlayerDefinePitch> dicData = null;

    /// <summary>
    /// 생성자
    /// </summary>
    public PlayerDefinePitchTBL()
    {
        this.dicData = new Dictionary<int, PlayerDefinePitch>();
    }

    /// <summary>
    /// Object 정보 리턴
    /// </summary>
    public override string ToString()
    {
        return "PlayerDefinePitchTBL(" + this.dicData.Count + ")";
    }

    /// <summary>
    /// 초기화
    /// </summary>
    public bool Initialize()
    {
        return LoadData("TBL", "PlayerDefinePitch");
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
            PlayerDefinePitch data = new PlayerDefinePitch();
            int i = 0;

            // Row layout: eight leading columns, then five stat-section columns, then four floats,
            // 17 columns in all.
            data.TID = int.Parse(line[i++]);
            data.korName = line[i++];
            data.stringTID = int.Parse(line[i++]);
            data.commonStrTID = int.Parse(line[i++]);
            data.icon = line[i++];
            data.icon2 = line[i++];
            // byte.Parse throws OverflowException for any value outside 0 to 255, so these columns
            // must fit in a byte.
            data.pitchGroup = byte.Parse(line[i++]);
            data.pitchTurn = byte.Parse(line[i++]);
            data.pitchStatSection = new byte[5];
            for (int j = 0; j < 5; ++j)
                data.pitchStatSection[j] = byte.Parse(line[i++]);
            // Invariant culture makes '.' the decimal separator on every locale.
            data.pitchStartX100 = float.Parse(line[i++], System.Globalization.CultureInfo.InvariantCulture);
            data.pitchStartX40 = float.Parse(line[i++], System.Globalization.CultureInfo.InvariantCulture);
            data.pitchStartY100 = float.Parse(line[i++], System.Globalization.CultureInfo.InvariantCulture);
            data.pitchStartY40 = float.Parse(line[i++], System.Globalization.CultureInfo.InvariantCulture);

            // A repeated TID throws from Dictionary.Add.
            this.dicData.Add(data.TID, data);
        }

        reader.Close();
        return true;
    }

    /// <summary>
    /// ID에 해당하는 데이터 리턴
    /// </summary>
    public static PlayerDefinePitch GetData(int cardTID)
    {
        // Values below 1 return null before the lookup, so no error is logged for them.
        if (cardTID < 1) return null;

        PlayerDefinePitch data = null;
        // The argument is matched against the pitch TID keys loaded above.
        if (!PlayerDefinePitchTBL.Inst.dicData.TryGetValue(cardTID, out data))
        {
            Debug.LogErrorFormat("[TBL] {0} : player({1}) is not exists!", PlayerDefinePitchTBL.Inst.ToString(), cardTID);
        }
        return data;
    }
}
