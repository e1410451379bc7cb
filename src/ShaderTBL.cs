/*
 * Loads the shader table from the "TBL" folder into a dictionary keyed by shader name and held by
 * a singleton, then serves lookups by name. Initialize must run before GetData, which reads that
 * dictionary; Destroy empties it.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One parsed table row. The texture and value name arrays always have four and three slots,
/// whatever the counts say.
/// </summary>
public class ShaderData
{
    public string name;
    public int textureCount;
    public string textureColorName;
    public string[] textureName;
    public int valueCount;
    public string[] valueName;
    public bool useBlendColor;
}

public class ShaderTBL : Singleton<ShaderTBL>, ITable
{
#region [ Method : Override ]

    private Dictionary<string, ShaderData> dicData;

    public ShaderTBL()
    {
        this.dicData = new Dictionary<string, ShaderData>();
    }

    public override string ToString()
    {
        return string.Format("ShaderTBL({0})", this.dicData.Count);
    }
#endregion
#region [ Method : ITable ]

    public bool Initialize()
    {
        return this.LoadData("TBL", "ShaderTBL");
    }

    public void Destroy()
    {
        this.dicData.Clear();
    }
#endregion

    /// <summary>
    /// Each row is read in order as twelve columns: name, texture count, color texture name, four
    /// texture names, value count, three value names and the blend flag. A short row or a
    /// non-numeric count throws. The method returns false only when the file cannot be opened.
    /// </summary>
    private bool LoadData(string path, string file)
    {
        TableReader tr = new TableReader();
        if (false == tr.Open(path, file, false))
            return false;

        string[] buffer;
        while (tr.ReadLine(out buffer))
        {
            int cnt = 0;

            ShaderData data = new ShaderData();
            data.name = buffer[cnt++];
            data.textureCount = int.Parse(buffer[cnt++]);
            data.textureColorName = buffer[cnt++];

            data.textureName = new string[4];
            for (int i = 0; i < 4; i++)
            {
                data.textureName[i] = buffer[cnt++];
            }

            data.valueCount = int.Parse(buffer[cnt++]);

            data.valueName = new string[3];
            for (int i = 0; i < 3; i++)
            {
                data.valueName[i] = buffer[cnt++];
            }

            // Only the value 1 turns blending on; any other number leaves it off.
            data.useBlendColor = 1 == int.Parse(buffer[cnt++]);

            // Add throws if two rows share a name.
            this.dicData.Add(data.name, data);
        }
        tr.Close();

        return true;
    }

    public static ShaderData GetData(string shaderName)
    {
        ShaderData data = null;
        if (!Inst.dicData.TryGetValue(shaderName, out data))
        {
            Debug.LogErrorFormat("[TBL] {0} : Shader({1}) is not exists!", Inst.ToString(), shaderName);
        }

        return data;
    }
}
