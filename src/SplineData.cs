using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
#if UNITY_EDITOR
using UnityEditor;
#endif

public class SplineData
{
    [HideInInspector] public float[] SPPosition0 = null;
    [HideInInspector] public float[] SPPosition1 = null;
    [HideInInspector] public float[] SPPosition2 = null;
    [HideInInspector] public float[] SPPosition3 = null;

    [HideInInspector] public float[] rapGTable4;
    [HideInInspector] public float[] rapGTable5;
    [HideInInspector] public float[] rapGTable6;
    [HideInInspector] public float[] rapGTable7;
    [HideInInspector] public float[] rapGTable8;
    [HideInInspector] public float[] rapGTable9;
    [HideInInspector] public float[] rapGTable10;

    private const int SPL_WEIGHT = 256;

    public bool Initialize()
    {
        SPPosition0 = new float[SPL_WEIGHT + 1];
        SPPosition1 = new float[SPL_WEIGHT + 1];
        SPPosition2 = new float[SPL_WEIGHT + 1];
        SPPosition3 = new float[SPL_WEIGHT + 1];

        rapGTable4 = new float[16];
        rapGTable5 = new float[25];
        rapGTable6 = new float[36];
        rapGTable7 = new float[49];
        rapGTable8 = new float[64];
        rapGTable9 = new float[81];
        rapGTable10 = new float[100];

        return ReadSplineData();
    }

    private bool ReadSplineData()
    {
        TextAsset res = Singleton<AssetManager>.Inst.LoadAssetRes<TextAsset>(RESOURCE_TYPE.TBL, string.Empty, "SPLData");

        MemoryStream stream = new MemoryStream(res.bytes);
        BinaryReader binRead = new BinaryReader(stream);

        byte[] bytes;

        bytes = binRead.ReadBytes(4 + (8 * 128));
        Buffer.BlockCopy(bytes, 0, SPPosition0, 0, 4 + (8 * 128));

        bytes = binRead.ReadBytes(4 + (8 * 128));
        Buffer.BlockCopy(bytes, 0, SPPosition1, 0, 4 + (8 * 128));

        bytes = binRead.ReadBytes(4 + (8 * 128));
        Buffer.BlockCopy(bytes, 0, SPPosition2, 0, 4 + (8 * 128));

        bytes = binRead.ReadBytes(4 + (8 * 128));
        Buffer.BlockCopy(bytes, 0, SPPosition3, 0, 4 + (8 * 128));

        bytes = binRead.ReadBytes(4 * 16);
        Buffer.BlockCopy(bytes, 0, rapGTable4, 0, 4 * 16);

        bytes = binRead.ReadBytes(4 * 25);
        Buffer.BlockCopy(bytes, 0, rapGTable5, 0, 4 * 25);

        bytes = binRead.ReadBytes(4 * 36);
        Buffer.BlockCopy(bytes, 0, rapGTable6, 0, 4 * 36);

        bytes = binRead.ReadBytes(4 * 49);
        Buffer.BlockCopy(bytes, 0, rapGTable7, 0, 4 * 49);

        bytes = binRead.ReadBytes(4 * 64);
        Buffer.BlockCopy(bytes, 0, rapGTable8, 0, 4 * 64);

        bytes = binRead.ReadBytes(4 * 81);
        Buffer.BlockCopy(bytes, 0, rapGTable9, 0, 4 * 81);

        bytes = binRead.ReadBytes(4 * 100);
        Buffer.BlockCopy(bytes, 0, rapGTable10, 0, 4 * 100);

        binRead.Close();
        stream.Close();  

        return true;
    }

    public float[] GetPositionData(int pos)
    {
        switch (pos)
        {
            case 0:
                return SPPosition0;
            case 1:
                return SPPosition1;
            case 2:
                return SPPosition2;
            case 3:
                return SPPosition3;
        }

        return null;
    }

    public float[] GetRapGTable(int dim)
    {
        switch (dim)
        {
            case 4:
                return rapGTable4;
            case 5:
                return rapGTable5;
            case 6:
                return rapGTable6;
            case 7:
                return rapGTable7;
            case 8:
                return rapGTable8;
            case 9:
                return rapGTable9;
            case 10:
                return rapGTable10;
        }

        return null;
    }

    private void Clear()
    {
        SPPosition0 = null;
        SPPosition1 = null;
        SPPosition2 = null;
        SPPosition3 = null;

        rapGTable4 = null;
        rapGTable5 = null;
        rapGTable6 = null;
        rapGTable7 = null;
        rapGTable8 = null;
        rapGTable9 = null;
        rapGTable10 = null;
    }

    void Update()
    {

    }
}
