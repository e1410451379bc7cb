/*
 * Loads defensive formations from the DefenseFormation table and indexes them by stadium. Each row
 * gives IDs, a map icon name, nine field positions as x/z pairs, an order number, and two runner
 * entries, each with its own x/z position; every position gets y = 0. LoadData adds each formation
 * to a flat list and to a per-stadium list, both in row order. The static getters read only the
 * per-stadium dictionary: one returns a stadium's whole list, the other the first formation in it
 * with a given group TID, and both return null when nothing is found.
 */
using System.Collections.Generic;
using UnityEngine;

public class FormationData
{
	/// <summary>
	/// Stays -1 until a row sets it.
	/// </summary>
	public int			TID	= -1;
	public int			stadiumTID;
	public int			groupTID;
	public string		mapIcon;
	public int			formNameTID;
	public Vector3[]	position;
	public int			orderNo;
	public int 			runner1B;
	public Vector3		positionFB;
	public int			runner3B;
	public Vector3		positionTB;
	

	public FormationData()
	{
		// Nine slots, filled from the nine x/z pairs in each row.
		position = new Vector3[9];
	}
}

public class DefenseFormationTBL : Singleton<DefenseFormationTBL>, ITable
{
	private List<FormationData>	lstData				= null;
	/// <summary>
	/// Maps a stadium TID to its formations in table order. It is public, so callers can read and
	/// change it directly.
	/// </summary>
	public Dictionary<int, List<FormationData>> List_ByStadiumTID;

	public DefenseFormationTBL()
	{
		this.lstData	= new List<FormationData>();
		List_ByStadiumTID = new Dictionary<int, List<FormationData>>();
	}

	public override string ToString()
	{
		return string.Format("DefenseFormationTBL({0})", this.lstData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "DefenseFormation");
	}

	public void Destroy()
	{
		lstData.Clear();
		List_ByStadiumTID.Clear();
	}

	private bool LoadData(string path, string file)
	{
		TableReader tblReader	= new TableReader();
		if (!tblReader.Open(path, file))
		{
			return false;
		}

		string[] arrayString;

		while (tblReader.ReadLine(out arrayString))
		{
			FormationData data	= new FormationData();
			int index	= 0;
			// Columns in order: TID, stadiumTID, groupTID, formNameTID, mapIcon. Note that the
			// icon comes after the name TID.
			data.TID			= int.Parse(arrayString[index++]);
			data.stadiumTID		= int.Parse(arrayString[index++]);
			data.groupTID		= int.Parse(arrayString[index++]);
			data.formNameTID	= int.Parse(arrayString[index++]);
			data.mapIcon		= arrayString[index++];

			// A row uses 30 columns: 5 leading, 18 for the nine x/z pairs, orderNo, then runner1B
			// with x/z and runner3B with x/z.
			float posX, posZ;
			for (int i = 0; i < 9; ++i)
			{
				posX	= float.Parse(arrayString[index++], System.Globalization.CultureInfo.InvariantCulture);
				posZ	= float.Parse(arrayString[index++], System.Globalization.CultureInfo.InvariantCulture);

				data.position[i]		= new Vector3(posX, 0.0f, posZ);
			}

			data.orderNo		= int.Parse(arrayString[index++]);
			data.runner1B		= int.Parse(arrayString[index++]);
			posX				= float.Parse(arrayString[index++], System.Globalization.CultureInfo.InvariantCulture);
			posZ				= float.Parse(arrayString[index++], System.Globalization.CultureInfo.InvariantCulture);
			data.positionFB	 = new Vector3(posX, 0.0f, posZ);
			data.runner3B		= int.Parse(arrayString[index++]);
			posX				= float.Parse(arrayString[index++], System.Globalization.CultureInfo.InvariantCulture);
			posZ				= float.Parse(arrayString[index++], System.Globalization.CultureInfo.InvariantCulture);
			data.positionTB	 = new Vector3(posX, 0.0f, posZ);

			lstData.Add(data);

			// The first formation for a stadium creates that stadium's list, and later ones are
			// appended to it.
			if (true == List_ByStadiumTID.ContainsKey(data.stadiumTID))
			{
				List<FormationData> lstFData;
				if (List_ByStadiumTID.TryGetValue(data.stadiumTID, out lstFData) == true)
				{
					lstFData.Add(data);
				}
			}
			else
			{
				//없는 경우 새로 추가
				List<FormationData> lstTempF = new List<FormationData>();
					lstTempF.Add(data);
				List_ByStadiumTID.Add(data.stadiumTID, lstTempF);
			}
		}

		tblReader.Close();
		
		return true;
	}

	/// <summary>
	/// Searches the flat list by TID; the first match wins.
	/// </summary>
	private bool TryGetValue(int TID, out FormationData data)
	{
		data	= null;
		for (int i = 0; i < lstData.Count; ++i)
		{
			if (TID == lstData[i].TID)
			{
				data	= lstData[i];
				return true;
			}
		}

		return false;
	}
	
	/// <summary>
	/// Returns the stored list, not a copy, or null for an unknown stadium.
	/// </summary>
	public static List<FormationData> GetDataList_ByStadium (int stadiumTID)
	{
		DefenseFormationTBL tbl = Singleton<DefenseFormationTBL>.Inst;
		List<FormationData> lstData;
		if (tbl.List_ByStadiumTID.ContainsKey(stadiumTID))
		{
			if (tbl.List_ByStadiumTID.TryGetValue(stadiumTID, out lstData))
			{
				return lstData;
			}
		}
		return null;
	}
	
	/// <summary>
	/// Example: for a stadium whose formations have groups 1, 2, 2, asking for group 2 returns the
	/// first of the two group 2 entries.
	/// </summary>
	public static FormationData GetFormationData_ByGroupTID (int stadiumTID, int GroupTID)
	{
		DefenseFormationTBL tbl = Singleton<DefenseFormationTBL>.Inst;
		List<FormationData> lstData;
		if (tbl.List_ByStadiumTID.ContainsKey(stadiumTID))
		{
			if (tbl.List_ByStadiumTID.TryGetValue(stadiumTID, out lstData))
			{
				for (int i=0;i<lstData.Count;++i)
				{
					if (lstData[i].groupTID == GroupTID)
					{
						return lstData[i];
					}
				}
			}
		}
		
		return null;
	}
}
