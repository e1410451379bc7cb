/*
 * Loads mastery step rows, each carrying two fixed groups of three TID columns, and queries them
 * by predicate. Rows go into a public list on Initialize and leave it on Destroy.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class UserMasteryStepData
{
	public int				slotNum;
	public int				type;
	public int				openUserLevel;
	public List<int>		lstMasteryListTID;
	public List<int>		lstRequiredMasterySkillTID;
}

public class UserMasteryStepTBL : Singleton<UserMasteryStepTBL>, ITable
{
	public UserMasteryStepTBL() : base()
	{
		lst = new List<UserMasteryStepData>();
	}

	/// ---------------------------------------------------
	/// 프로퍼티
	/// ---------------------------------------------------
	public List<UserMasteryStepData> lst { get; private set; }

	/// ---------------------------------------------------
	/// ITable
	/// ---------------------------------------------------
	public new string ToString()
	{
		return string.Format("UserMasterySlotTBL({0})", lst.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "UserMasteryStep");
	}

	public void Destroy()
	{
		lst.Clear();
	}

	/// <summary>
	/// After slotNum and type, reads exactly three mastery list TID columns and then three required
	/// mastery skill TID columns, keeping only positive values in each; openUserLevel is not read
	/// and stays 0.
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
			UserMasteryStepData data = new UserMasteryStepData();

			data.slotNum		= int.Parse(parts[n++]);
			data.type			= int.Parse(parts[n++]);

			data.lstMasteryListTID	= new List<int>();

			for(int i = n; i < (n + 3); ++i)
			{
				int val = int.Parse(parts[i]);
				if(val > 0)
					data.lstMasteryListTID.Add(val);
			}
			// The loop advances i, not n, so n must be moved past the three cells by hand or the
			// second group would reread the first.
			n += 3;				// col 다음으로 이동.


			// For cells 4, 0, 6, 11, 0, 0 after type, the mastery list becomes [4, 6] and the
			// required skills [11].
			data.lstRequiredMasterySkillTID	= new List<int>();

			for(int i = n; i < (n + 3); ++i)
			{
				int val = int.Parse(parts[i]);
				if(val > 0)
					data.lstRequiredMasterySkillTID.Add(val);
			}
			n += 3;				// col 다음으로 이동.


			lst.Add(data);
		}

		reader.Close();

		return true;
	}

	/// ---------------------------------------------------
	/// method
	/// ---------------------------------------------------
	public static UserMasteryStepData GetData(Predicate<UserMasteryStepData> lamda)
	{
		List<UserMasteryStepData> tmpLst = Inst.lst;
		if(lamda == null || tmpLst == null)
			return null;

		return tmpLst.Find(lamda);
	}


	public static List<UserMasteryStepData> GetList(Predicate<UserMasteryStepData> lamda)
	{
		List<UserMasteryStepData> tmpLst = Inst.lst;
		if(lamda == null || tmpLst == null)
			return null;

		return tmpLst.FindAll(lamda);
	}
}
