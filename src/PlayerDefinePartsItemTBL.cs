/*
 * Loads parts items whose rows carry three graphics-quality options per item. Each option holds up
 * to two material sets: material, normal, cube, texture path, texture and color. Rows are keyed by
 * parts TID in a dictionary. GetData logs unknown TIDs and returns null, and GetDicData returns
 * the dictionary itself. Initialize must run before either returns data, and Destroy clears the
 * dictionary.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PartsItemOption
{
    /// <summary>
    /// Read from the file rather than from the slot index, so option j holds whatever quality its
    /// own columns give.
    /// </summary>
    public GameSetting.GraphicQuality eOption;
    public int nMaterialCount;
    public string szMaterial1;
    public string szNormal1;
    public string szCube1;
    public string szTexture1Path;
    public string szTexture1;
    public int nColor1;
    public string szMaterial2;
    public string szNormal2;
    public string szCube2;
    public string szTexture2Path;
    public string szTexture2;
    public int nColor2;
}

public class PartsItemData_old
{
    public int nPartsTID = 0;
    public string szName = null;                    //Name
    public partsType eType = default;              //Type
    public int nSex = 0;                            //Sex
    public string szMesh = null;                    //Mesh
    /// <summary>
    /// Always has three entries after loading, one for each block of 14 columns.
    /// </summary>
    public PartsItemOption[] option = null;
}

public class PlayerDefinePartsItemTBL : Singleton<PlayerDefinePartsItemTBL>, ITable
{
    private Dictionary<int, PartsItemData_old> dicData = null;

    /// <summary>
    /// 생성자
    /// </summary>
    public PlayerDefinePartsItemTBL()
    {
        this.dicData = new Dictionary<int, PartsItemData_old>();
    }

    /// <summary>
    /// Object 정보 리턴
    /// </summary>
    public override string ToString()
    {
        return "PlayerDefinePartsItemTBL(" + this.dicData.Count + ")";
    }

    /// <summary>
    /// 초기화
    /// </summary>
    public bool Initialize()
    {
        return LoadData("TBL", "PlayerDefinePartsItem");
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
            PartsItemData_old data = new PartsItemData_old();
            int i = 0;

            // Row layout: five fixed columns (TID, name, type, sex, mesh) followed by three option
            // blocks of 14 columns each, 5 + 3 × 14 = 47 columns in all.
            data.nPartsTID = int.Parse(line[i++]);
            data.szName = line[i++];
            data.eType = (partsType)int.Parse(line[i++]);
            data.nSex = int.Parse(line[i++]);
            data.szMesh = line[i++];
            data.option = new PartsItemOption[3];
            for (int j = 0; j < data.option.Length; ++j)
            {
                PartsItemOption option = new PartsItemOption();
                // Each block holds the quality and material count, then the first set (material,
                // normal, cube, texture path, texture, color), then the second set in the same
                // order.
                option.eOption = (GameSetting.GraphicQuality)int.Parse(line[i++]);
                option.nMaterialCount = int.Parse(line[i++]);
                option.szMaterial1 = line[i++];
                option.szNormal1 = line[i++];
                option.szCube1 = line[i++];
                option.szTexture1Path = line[i++];
                option.szTexture1 = line[i++];
                option.nColor1 = int.Parse(line[i++]);
                option.szMaterial2 = line[i++];
                option.szNormal2 = line[i++];
                option.szCube2 = line[i++];
                option.szTexture2Path = line[i++];
                option.szTexture2 = line[i++];
                option.nColor2 = int.Parse(line[i++]);
                data.option[j] = option;
            }

            // A repeated parts TID throws from Dictionary.Add.
            this.dicData.Add(data.nPartsTID, data);
        }

        reader.Close();
        return true;
    }

    public static Dictionary<int, PartsItemData_old> GetDicData()
    {
        return PlayerDefinePartsItemTBL.Inst.dicData;
    }

    /// <summary>
    /// ID에 해당하는 데이터 리턴
    /// </summary>
    public static PartsItemData_old GetData(int nPartsID)
    {
        PartsItemData_old data = null;
        // An unknown parts TID is logged and null is returned.
        if (!PlayerDefinePartsItemTBL.Inst.dicData.TryGetValue(nPartsID, out data))
        {
            Debug.LogErrorFormat("[TBL] {0} : PartsID({1}) is not exists!", PlayerDefinePartsItemTBL.Inst.ToString(), nPartsID);
        }
        return data;
    }
}
