/*
 * Holds the background colour and video name for each top-level card class. Rows are loaded from
 * the MyClubCardTree table into a flat list and searched by card class on request.
 */
using System.Collections.Generic;

/// <summary>
/// One row of the table, with three columns in file order: cardClassTID, colorTID and bgName.
/// </summary>
public class MyClubCardTreeData {
	public int							cardClassTID;		// 최상위 부모 카드 클래스
	public int							colorTID;			// 배경색 컬러
	public string						bgName;				// 배경 영상 이름
}

public class MyClubCardTreeTBL : Singleton<MyClubCardTreeTBL>, ITable {
	private List<MyClubCardTreeData>		lst;

	//-----------------------------------------------------------------------------
	// constructor & destructor
	//-----------------------------------------------------------------------------
	public MyClubCardTreeTBL() {
		lst = new List<MyClubCardTreeData>();
	}

	//-----------------------------------------------------------------------------
	// ITable override
	//-----------------------------------------------------------------------------
	public bool Initialize() {
		return LoadData("TBL", "MyClubCardTree");
	}

	public void Destroy() {
		// Clears the list. Without this, a second Initialize would append a second copy of every
		// row.
		lst.Clear();
	}

	//-----------------------------------------------------------------------------
	// load functions
	//-----------------------------------------------------------------------------
	private bool LoadData(string path, string file) {
		TableReader tr = new TableReader();
		if (!tr.Open(path, file, false)) {
			return false;
		}

		string[] strTemp;
		while (tr.ReadLine(out strTemp)) {
			MyClubCardTreeData data = new MyClubCardTreeData();
			int i = 0;
			data.cardClassTID					= int.Parse(strTemp[i++]);
			data.colorTID						= int.Parse(strTemp[i++]);
			// The third column is kept as raw text with no parsing.
			data.bgName							= strTemp[i++];
			lst.Add(data);
		}
		tr.Close();
		return true;
	}

	//-----------------------------------------------------------------------------
	// static functions
	//-----------------------------------------------------------------------------
	public static MyClubCardTreeData GetData(int cardClassTID) {
		// Linear search in file order. The first row with the class wins, and an unknown class
		// returns null without logging.
		foreach(MyClubCardTreeData data in Singleton<MyClubCardTreeTBL>.Inst.lst)
		{
			if(data.cardClassTID == cardClassTID)
			{
				return data;
			}
		}

		return null;
	}
}
