/*
 * Loads two ball tables from text assets into separate lists, one for regular play and one flagged
 * as AI, and answers lookups by TID. Initialize calls LoadData, which loads the "BallData" asset
 * first and "BallData_zero" second and hands each to LoadDataFromStream; the second pass is the
 * one marked as AI. Records are stored one value per line. GetBallData searches the chosen list in
 * order, and on a miss it logs an error and returns null.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;


public class BallDataTBL : Singleton<BallDataTBL>, ITable
{
	/// <summary>
	/// Holds the records from the first asset; aiBallList holds those from the second.
	/// </summary>
	private List<BallData>	ballList	= null;
	private List<BallData>	aiBallList	= null;

	public BallDataTBL()
	{
		this.ballList   = new List<BallData>();
		this.aiBallList = new List<BallData>();
	}

	public override string ToString()
	{
		return string.Format("BallDataTBL({0},{1})", this.ballList.Count, this.aiBallList.Count);
	}

	public bool Initialize()
	{
		return LoadData();
	}

	public void Destroy()
	{
		this.ballList.Clear();
		this.aiBallList.Clear();
	}

	private bool LoadData()
	{
		bool success = true;

		// Pass 0 reads BallData into ballList and pass 1 reads BallData_zero into aiBallList; the
		// i == 1 argument below ties each pass to its list.
		for (int i = 0; i < 2; ++i)
		{
			TextAsset asset = null;

			switch (i)
			{
			case 0:
				asset = Singleton<AssetManager>.Inst.LoadAssetRes<TextAsset>(RESOURCE_TYPE.TBL, string.Empty, "BallData"); break;
			default:
				asset = Singleton<AssetManager>.Inst.LoadAssetRes<TextAsset>(RESOURCE_TYPE.TBL, string.Empty, "BallData_zero"); break;
			}
			

			MemoryStream   mstream = new MemoryStream(asset.bytes);
			StreamReader   reader  = new StreamReader(mstream);

			// The &= keeps the overall result false once any pass fails, but it does not skip the
			// second pass.
			success &= LoadDataFromStream(reader, i == 1);

			reader.Close();
			mstream.Close();
		}

		return success;
	}

	/// <summary>
	/// Line layout: version, record count, then for each record TID, name, point count n, n max
	/// points and n min points (x, y, z on three lines each), inTime, outTime, minSpeed, maxSpeed
	/// and throwSpeedRatio. For example, n = 2 takes 6 lines for SPMax and 6 for SPMin. A malformed
	/// number makes Parse throw, so it does not produce a false return.
	/// </summary>
	private bool LoadDataFromStream(StreamReader reader, bool isAI)
	{
		// 버전체크
		string line = reader.ReadLine();
		// Reading this line moves the reader on to the count line.
		int dataVersion = int.Parse(line);

		line = reader.ReadLine();
		int count = int.Parse(line);

		// Vector3 is a struct, so reusing pos is fine: each array assignment stores its own copy.
		Vector3 pos;
		BallData data = null;
		for (int i = 0; i < count; ++i)
		{
			data    = new BallData();
			
			line    = reader.ReadLine();
			data.TID = int.Parse(line);

			data.dataName = reader.ReadLine();

			line    = reader.ReadLine();
			data.count = int.Parse(line);

			// 최대치
			data.SPMax = new Vector3[data.count];
			for ( int j = 0; j < data.count; ++j )
			{
				line    = reader.ReadLine();
				pos.x   = float.Parse(line, CultureInfo.InvariantCulture);
				line    = reader.ReadLine();
				pos.y   = float.Parse(line, CultureInfo.InvariantCulture);
				line    = reader.ReadLine();
				pos.z   = float.Parse(line, CultureInfo.InvariantCulture);

				data.SPMax[j] = pos;
			}

			// 최소치
			data.SPMin = new Vector3[data.count];
			for ( int j = 0; j < data.count; ++j )
			{
				line    = reader.ReadLine();
				pos.x   = float.Parse(line, CultureInfo.InvariantCulture);
				line    = reader.ReadLine();
				pos.y   = float.Parse(line, CultureInfo.InvariantCulture);
				line    = reader.ReadLine();
				pos.z   = float.Parse(line, CultureInfo.InvariantCulture);

				data.SPMin[j] = pos;
			}

			line    = reader.ReadLine();
			data.inTime = float.Parse(line, CultureInfo.InvariantCulture);

			line    = reader.ReadLine();
			data.outTime = float.Parse(line, CultureInfo.InvariantCulture);

			line    = reader.ReadLine();
			data.minSpeed = float.Parse(line, CultureInfo.InvariantCulture);

			line    = reader.ReadLine();
			data.maxSpeed = float.Parse(line, CultureInfo.InvariantCulture);

			line    = reader.ReadLine();
			data.throwSpeedRatio    = float.Parse(line, CultureInfo.InvariantCulture);

			if (!isAI)
			{
				this.ballList.Add(data);
			}
			else
			{
				this.aiBallList.Add(data);
			}
		}

		return true;
	}

	private bool TryGetData(int TID, bool isAI, out BallData data)
	{
		// The flag picks the list, so a TID can exist in one list and be absent from the other. If
		// TIDs repeat, the first match in list order wins.
		List<BallData> lstData = isAI ? Singleton<BallDataTBL>.Inst.aiBallList : Singleton<BallDataTBL>.Inst.ballList;
		for (int i = 0; i < lstData.Count; ++i)
		{
			if (TID == lstData[i].TID)
			{
				data = lstData[i];
				return true;
			}
		}

		data = null;
		return false;
	}

	/// <summary>
	/// On a miss it logs which list (AI or Non-AI) was searched and returns null, so callers must
	/// check the result.
	/// </summary>
	public static BallData GetBallData(int TID, bool isAI)
	{
		BallData data = null;

		if (!Singleton<BallDataTBL>.Inst.TryGetData(TID, isAI, out data))
		{
			Debug.LogErrorFormat("[TBL] {0} : {1} BallData({2}) is not exists!", Singleton<BallDataTBL>.Inst.ToString(), !isAI ? "Non-AI" : "AI", TID);
		}

		return data;
	}
}
