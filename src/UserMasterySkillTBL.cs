/*
 * Holds mastery skill rows, one per list TID and level, loaded from the UserMasterySkill table,
 * plus a key type pairing those two values. Rows are queried by predicate, and IsEqual gives a
 * ready test for a listTID and level pair that such a predicate can call.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Plain pair of a mastery list TID and a level; the two-argument constructor fills both, the empty
/// one leaves them at 0.
/// </summary>
public class UserMasterySkillCustomKey
{
	public int listTID;
	public int level;

	public UserMasterySkillCustomKey()
	{ }

	public UserMasterySkillCustomKey(int TID, int level)
	{
		this.listTID = TID;
		this.level = level;
	}
}

public class UserMasterySkillData
{
	public int			TID;
	public int			listTID;
	public int			level;
	public int			effectType;
	public int			requiredUserLevel;
	public int			requiredPoint;
	public int			effectDescStringID;
	public string		iconResource;
	public int			effectValue;

	/// <summary>
	/// Scales effectValue down by one million and truncates toward zero: 2500000 gives 2 and 999999
	/// gives 0.
	/// </summary>
	public int			effectValuePercentage	{ get { return (int)(effectValue * 0.000001); } }


	public bool IsEqual(int TID, int level)
	{
		return (this.listTID == TID) && (this.level == level);
	}
}

public class UserMasterySkillTBL : Singleton<UserMasterySkillTBL>, ITable
{
	public UserMasterySkillTBL() : base()
	{
		lst = new List<UserMasterySkillData>();
	}

	/// ---------------------------------------------------
	/// 프로퍼티
	/// ---------------------------------------------------
	public List<UserMasterySkillData> lst { get; private set; }

	/// ---------------------------------------------------
	/// ITable
	/// ---------------------------------------------------
	public new string ToString()
	{
		return string.Format("UserMasterySkillTBL({0})", lst.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "UserMasterySkill");
	}

	public void Destroy()
	{
		lst.Clear();
	}

	/// <summary>
	/// Reads six columns in order: TID, listTID, level, requiredPoint, effectDescStringID and
	/// effectValue. effectType, requiredUserLevel and iconResource are not read here, so they keep
	/// their defaults of 0, 0 and null.
	/// </summary>
	private bool LoadData (string path, string file)
	{
		TableReader reader = new TableReader ();
		if (reader.Open (path, file) == false)
		{
			return false;
		}

		string[] parts;
		while (reader.ReadLine (out parts) ) 
		{
			int n = 0;

			UserMasterySkillData data = new UserMasterySkillData ();

			data.TID					=	int.Parse (parts [n++]);
			data.listTID				=	int.Parse (parts [n++]);
			data.level					=	int.Parse (parts [n++]);
			data.requiredPoint			=	int.Parse (parts [n++]);
			data.effectDescStringID		=	int.Parse (parts [n++]);
			data.effectValue			=	int.Parse (parts [n++]);

			lst.Add (data);
		}

		reader.Close ();

		return true;
	}

	/// ---------------------------------------------------
	/// method
	/// ---------------------------------------------------
	public static UserMasterySkillData GetData(Predicate<UserMasterySkillData> lamda)
	{
		List<UserMasterySkillData> tmpLst = Inst.lst;
		if (lamda == null || tmpLst == null)
			return null;

		return tmpLst.Find (lamda);
	}

	public static List<UserMasterySkillData> GetList(Predicate<UserMasterySkillData> lamda)
	{
		List<UserMasterySkillData> tmpLst = Inst.lst;
		if (lamda == null || tmpLst == null)
			return null;

		return tmpLst.FindAll (lamda);
	}
}
