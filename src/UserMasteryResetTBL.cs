/*
 * Loads the UserMasteryReset table, a currency type and amount for each type value, into a public
 * list and looks rows up by predicate. Initialize must succeed before GetData finds anything, and
 * Destroy clears the list.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class UserMasteryResetTBLData
{
	public int		type;
	public int		currencyType;
	public long		currencyValue;			
}

public class UserMasteryResetTBL : Singleton<UserMasteryResetTBL>, ITable
{
	public UserMasteryResetTBL() : base()
	{
		lst	= new List<UserMasteryResetTBLData>();
	}

	/// ---------------------------------------------------
	/// 프로퍼티
	/// ---------------------------------------------------
	public List<UserMasteryResetTBLData> lst { get; private set; }

	/// ---------------------------------------------------
	/// ITable
	/// ---------------------------------------------------
	public new string ToString()
	{
		return string.Format("UserMasteryReset({0})", lst.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "UserMasteryReset");
	}

	public void Destroy()
	{
		lst.Clear();
	}

	/// <summary>
	/// Reads three columns per row; the amount is parsed as long, so it may exceed the int range
	/// the other two columns are held to. A bad cell throws from Parse.
	/// </summary>
	private bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader();
		if(reader.Open(path, file) == false)
		{
			return false;
		}

		string[] parts;
		while(reader.ReadLine(out parts))
		{
			int n = 0;
			UserMasteryResetTBLData data = new UserMasteryResetTBLData();

			data.type			= int.Parse(parts[n++]);
			data.currencyType	= int.Parse(parts[n++]);
			data.currencyValue	= long.Parse(parts[n++]);

			lst.Add(data);
		}

		reader.Close();

		return true;
	}

	/// ---------------------------------------------------
	/// method
	/// ---------------------------------------------------
	public static UserMasteryResetTBLData GetData(Predicate<UserMasteryResetTBLData> lamda)
	{
		// Gives the first row matching the predicate; a null predicate or no match both yield
		// null.
		List<UserMasteryResetTBLData> tmpLst = Inst.lst;
		if (lamda == null || tmpLst == null)
			return null;

		return tmpLst.Find(lamda);
	}
}
