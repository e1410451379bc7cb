/*
 * Loads the user level table, derives each level's cumulative experience threshold while reading,
 * and maps a total experience amount back to a level row. LoadData must run first so that accExp
 * and maxLevel are filled; GetLevel goes through GetData, which falls back to GetDataByLevel for
 * the top level.
 */
using UnityEngine;
using System.Collections.Generic;

public class UserLevelData
{
	public int level;			// 현재 레벨
	public long exp;				// 요구량
	public long accExp;				// 누적량
	public int giftItemID;		// 우편 아이템 ID
	public int giftItemValue;	// 우편 아이템 양
	public int getMCPoint;		// 획득 메인 컨텐츠 포인트
	public int getLMPoint;		// 획득 라이브 포인트
	public int getPMPoint;		// 획득 Special 포인트
}


public class UserLevelTBL : Singleton<UserLevelTBL>, ITable
{
	/// ---------------------------------------------------
	private List<UserLevelData> lst;
	private int mMaxLevel;

	/// ---------------------------------------------------
	/// constructor
	public UserLevelTBL() : base()
	{
		lst = new List<UserLevelData>();
	}

	/// ---------------------------------------------------
	public int maxLevel		{ get { return mMaxLevel; } }


	/// ---------------------------------------------------
	/// ITable
	public bool Initialize()
	{
		return LoadData("TBL", "UserLevel");
	}

	public void Destroy()
	{
		lst.Clear();
	}

	private bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader();
		if ( reader.Open(path, file) == false )
		{
			return false;
		}


		// Running total carried across rows in file order: exp values 100, 200, 300 give the rows
		// accExp 100, 300, 600.
		long accExp = 0;
		string[] parts;
		while ( reader.ReadLine(out parts) )
		{
			UserLevelData data = new UserLevelData();

			int n = 0;
			data.level					= int.Parse(parts[n++]);
			data.exp					= long.Parse(parts[n++]);
			data.accExp					= (accExp += data.exp);
			data.giftItemID				= int.Parse(parts[n++]);
			data.giftItemValue			= int.Parse(parts[n++]);
			data.getMCPoint				= int.Parse(parts[n++]);
			data.getLMPoint				= int.Parse(parts[n++]);
			data.getPMPoint				= int.Parse(parts[n++]);

			// get max level
			if ( mMaxLevel <= data.level )
			{
				mMaxLevel	= data.level;
			}

			lst.Add(data);
		}

		reader.Close();

		return true;
	}


	//------------------------------------------------
	/// method
	/// 경험치로 레벨 가져오기.
	public static int GetLevel(long exp)
	{
		int level = 1;

		UserLevelData lvData = GetData (exp);
		if (lvData != null)
			level = lvData.level;
			
		// Clamps to maxLevel; with an empty table maxLevel stays 0 and GetData returns null, so
		// the result is Mathf.Min(1, 0) = 0.
		return Mathf.Min (level, Inst.maxLevel);
	}

	/// 경험치 경산하여 UserLevelData 반환.
	public static UserLevelData GetData(long exp)
	{
		// Returns the first row whose accExp exceeds exp: with accExp 100, 300, 600, an exp of 250
		// picks the second row and exactly 300 picks the third.
		foreach (UserLevelData it in Inst.lst)
		{
			if ( exp < it.accExp )
				return it;
		}
		
		// Experience at or above the last threshold lands on the maxLevel row.
		return GetDataByLevel( Inst.maxLevel );
	}

	/// level 와 일치하는 UserLevelData 반환.
	public static UserLevelData GetDataByLevel(int level)
	{
		foreach (UserLevelData it in Inst.lst)
		{
			if (level == it.level)
				return it;
		}

		return null;
	}
}
