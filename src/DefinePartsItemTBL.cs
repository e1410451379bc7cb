/*
 * Loads part definitions from the DefinePatsItem table into a dictionary keyed by TID. Each row
 * gives TID, name, a numeric parts type, race and resource name. GetData looks up a single entry,
 * and GetDicData exposes the whole dictionary.
 */
using System.Collections.Generic;


public class DefinePartsItemData
{
	public int			TID;
	public string		name;
	public partsType     type;
	public int			race;
	public string		resource;
}


public class DefinePartsItemTBL : Singleton<DefinePartsItemTBL>, ITable
{
	private Dictionary<int, DefinePartsItemData> dicData	= null;

	public DefinePartsItemTBL()
	{
		dicData = new Dictionary<int, DefinePartsItemData>();
	}

	public override string ToString()
	{
		return string.Format("DefinePatsItemTBL({0})", dicData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "DefinePatsItem");
	}

	public void Destroy()
	{
		dicData.Clear();
	}

	private bool LoadData(string path, string file)
	{
		TableReader tblReader = new TableReader();
		if (!tblReader.Open(path, file))
		{
			return false;
		}

		string[] arrayString;
		while (tblReader.ReadLine(out arrayString))
		{
			int index	= 0;

			DefinePartsItemData data	= new DefinePartsItemData();
			data.TID		= int.Parse(arrayString[index++]);
			data.name		= arrayString[index++];
			// The type column holds a number, which is cast to partsType without checking that it
			// is a defined value.
			data.type        = (partsType)int.Parse(arrayString[index++]);
			data.race		= int.Parse(arrayString[index++]);
			data.resource	= arrayString[index++];

			// Dictionary.Add throws on a repeated TID, which ends the load at that row.
			dicData.Add(data.TID, data);
		}

		tblReader.Close();
		return true;
	}

	public static bool GetData(int TID, out DefinePartsItemData data)
	{
		// On a miss this returns false and data comes back null.
		return Singleton<DefinePartsItemTBL>.Inst.dicData.TryGetValue(TID, out data);
	}

	/// <summary>
	/// Returns the live dictionary, so changes the caller makes affect every later lookup.
	/// </summary>
	public static Dictionary<int, DefinePartsItemData> GetDicData()
	{
		return Singleton<DefinePartsItemTBL>.Inst.dicData;
	}
}
