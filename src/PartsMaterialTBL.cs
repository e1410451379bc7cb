/*
 * Loads PartsMaterial rows and groups them by TID, so one TID can own several material entries.
 * The file's version number picks a shader converter from Gong.Models.Graphics. That converter
 * decides how many texture, color and value columns each row has, and it maps them into the
 * fixed-size arrays of PartsMaterialData. GetData hands back the whole list for a TID, or false
 * and null when the TID is absent.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PartsMaterialData
{
    public int TID = 0;
    public string name = null;
    public int quality = 0;
    public string mesh = null;
    public int materialIndex = 0;
    public string material = null;
    public string shader = null;
    public string[] textures = null;
    public int[] colors = null;
    public float[] values = null;

    /// <summary>
    /// The arrays always have these sizes, whatever the file's column counts; the converter writes
    /// into them rather than replacing them.
    /// </summary>
    public PartsMaterialData()
    {
        // 8, 18
        this.textures = new string[8];
        this.colors = new int[8];
        this.values = new float[18];
    }
}

public class PartsMaterialTBL : Singleton<PartsMaterialTBL>, ITable
{
    private Dictionary<int, List<PartsMaterialData>> dicData = null;

    /// <summary>
    /// 생성자
    /// </summary>
    public PartsMaterialTBL()
    {
        this.dicData = new Dictionary<int, List<PartsMaterialData>>();
    }

    /// <summary>
    /// Object 정보 리턴
    /// </summary>
    public override string ToString()
    {
        return string.Format("PartsMaterialTBL({0})", this.dicData.Count);
    }

    /// <summary>
    /// 초기화
    /// </summary>
    public bool Initialize()
    {
        return LoadData("TBL", "PartsMaterial");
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

        Gong.Models.Graphics.IShaderConvert convertor = null;
        int format = 0;
        // The version must be read before any ReadLine, because the format it returns selects the
        // converter that defines the row layout.
        reader.ReadVersion(out format);
        convertor = Gong.Models.Graphics.GetShaderConvert(format);
        // An unknown format yields no converter, and the load fails with false.
        if (null == convertor)
            return false;

        // These scratch arrays are allocated once and overwritten on every row. Their lengths set
        // how many texture, color and value columns follow the seven fixed ones; for example,
        // counts of 4, 2 and 3 give 7 + 4 + 2 + 3 = 16 columns per row.
        string[] shaderTexCash = new string[convertor.shaderTextureCount];
        int[] shaderColCash = new int[convertor.shaderColorCount];
        float[] shaderValCash = new float[convertor.shaderValueCount];

        string[] line;
        while (reader.ReadLine(out line))
        {
            PartsMaterialData data = new PartsMaterialData();
            int i = 0;
            data.TID = int.Parse(line[i++]);
            data.name = line[i++];
            data.quality = int.Parse(line[i++]);
            data.mesh = line[i++];
            data.materialIndex = int.Parse(line[i++]);
            data.material = line[i++];
            data.shader = line[i++];
            int cnt = 0;
            for (cnt = 0; cnt < shaderTexCash.Length; ++cnt)
                shaderTexCash[cnt] = line[i++];
            for (cnt = 0; cnt < shaderColCash.Length; ++cnt)
                shaderColCash[cnt] = int.Parse(line[i++]);
            for (cnt = 0; cnt < shaderValCash.Length; ++cnt)
                shaderValCash[cnt] = float.Parse(line[i++], System.Globalization.CultureInfo.InvariantCulture);

            // Converts the raw shader inputs into this row's own arrays, passing string.Empty, 0
            // and 0f as the default value for each array type.
            convertor.ConvertShaderTexture(shaderTexCash, data.textures, string.Empty);
            convertor.ConvertShaderColor(shaderColCash, data.colors, 0);
            convertor.ConvertShaderValue(shaderValCash, data.values, 0f);

            List<PartsMaterialData> tmpList = null;
            // The first row with a TID creates its list, and later rows with the same TID append
            // to it in file order, so repeated TIDs never throw here.
            if (this.dicData.TryGetValue(data.TID, out tmpList) == false)
            {
                tmpList = new List<PartsMaterialData>();
                this.dicData.Add(data.TID, tmpList);
            }
            tmpList.Add(data);
        }

        reader.Close();
        return true;
    }

    /// <summary>
    /// ID에 해당하는 데이터 리턴
    /// </summary>
    public static bool GetData(int TID, out List<PartsMaterialData> list)
    {
        // Unlike the single-row tables, a miss here is not logged; the out list is set to null and
        // false is returned.
        if (PartsMaterialTBL.Inst.dicData.TryGetValue(TID, out list))
            return true;
        else
            list = null;

        return false;
    }

    public static Dictionary<int, List<PartsMaterialData>> GetDicData()
    {
        // Returns the live dictionary, so the lists inside it are shared with the table.
        return PartsMaterialTBL.Inst.dicData;
    }
}
