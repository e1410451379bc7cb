/*
 * Defines small key/value holders for float, int, string and bool, an empty DBBase base type for
 * records, and the IClientDB contract of load, save, clear, apply and overlay calls that each take
 * an integer flag. ClientDBManager is a singleton whose constructor builds one IClientDB per
 * EClientDB slot and hands each its own GenerateKey as the key handler. Each manager method either
 * loops over every slot or checks one enum value against the array length and forwards to that
 * store. An out-of-range enum makes the single-store methods return without doing anything, and
 * makes GetDB return null.
 */
using System.Collections.Generic;
using UnityEngine;

#region Keyvalue

public class FloatDB
{
	public string key;
	public float value;

	/// <summary>
	/// The constructor goes through Set, so a new holder and a reused one get their key and value
	/// assigned the same way.
	/// </summary>
	public FloatDB(string _key, float _value = 0)
	{
		Set(_key, _value);
	}

	public void Set(string _key, float _value = 0)
	{
		key		= _key;
		value	= _value;
	}
}


public class IntDB
{
	public string key;
	public int value;

	public IntDB(string _key, int _value = 0)
	{
		Set(_key, _value);
	}

	public void Set(string _key, int _value = 0)
	{
		key		= _key;
		value	= _value;
	}
}


public class StringDB
{
	public string key;
	public string value;

	public StringDB(string _key, string _value = "")
	{
		Set(_key, _value);
	}

	public void Set(string _key, string _value = "")
	{
		key		= _key;
		value	= _value;
	}
}


public class BoolDB
{
	public string key;
	public bool value;

	public BoolDB(string _key, bool _value = false)
	{
		Set(_key, _value);
	}

	public void Set(string _key, bool _value = false)
	{
		key		= _key;
		value	= _value;
	}
}

#endregion

public class DBBase
{
	public DBBase()
	{

	}
}

/// <summary>
/// Signature of ClientDBManager.GenerateKey, which joins a store's unique key with a field key.
/// </summary>
public delegate string GenerateKeyHandler(string uniquekey, string key);

#region client db inteface

/// <summary>
/// Max (2) is the slot count and sizes the manager's array. The aliases after it reuse the same
/// numbers, so TestDB sits in slot 0 and InGameMissionDB in slot 1.
/// </summary>
public enum EClientDB
{
	ClientDB =0,
	EventDB,
	
	Max,

	TestDB = ClientDB,
	InGameMissionDB = EventDB,
	total = Max,
}

//--- interface ---
public interface IClientDB
{
	event GenerateKeyHandler genkey;

	void	Load			(int flag = -1);
	void	Save			(int flag = -1);
	void	Clear			(int flag = -1);
	void	Apply			(DBBase data, int flag = -1);
	void	Apply			(List<DBBase> list, int flag = -1);
	void	OverLay			(DBBase data, int flag = -1);
}
//--- interface ---

#endregion

#region client db manager

public class ClientDBManager : Singleton<ClientDBManager>
{

	public IClientDB[] db
	{
		get; private set;
	}

	public ClientDBManager()
	{
		// Both slots are filled right away, and the loops below index every slot from 0 to Max-1
		// without a null check.
		db = new IClientDB[(int)EClientDB.Max];
		db[(int)EClientDB.ClientDB] = new TestDB("TestDB", GenerateKey);
		db[(int)EClientDB.EventDB] = new InGameMissionDB("InGameMissionDB", GenerateKey);
	}

	public string GenerateKey(string uniquekey, string key)
	{
		// Example: GenerateKey("TestDB", "score") returns "TestDB_score".
		return string.Format("{0}_{1}", uniquekey, key);
	}

	#region load

	public void	Load		(int flag = -1)
	{
		for (int i = 0; i < (int)EClientDB.Max; i++)
		{
			db[i].Load(flag);
		}
	}

	public void	Load		(EClientDB eDB, int flag = -1)
	{
		if (false == IsVaild(eDB))
			return;

		db[(int)eDB]. Load(flag);
	}

	#endregion

	#region save

	public void	Save			(int flag = -1)
	{
		for (int i = 0; i < (int)EClientDB.Max; i++)
		{
			db[i].Save(flag);
		}
	}

	/// <summary>
	/// Unlike the other single-store overloads, flag has no default here, so every caller must pass
	/// it.
	/// </summary>
	public void	Save			(EClientDB eDB, int flag)
	{
		if (false == IsVaild(eDB))
			return;

		db[(int)eDB].Save(flag);
	}

	#endregion

	#region clear

	public void	Clear			(int flag = -1)
	{
		for (int i = 0; i < (int)EClientDB.Max; i++)
		{
			db[i].Clear(flag);
		}
	}

	public void	Clear		( EClientDB eDB, int flag = -1)
	{
		if (false == IsVaild(eDB))
			return;

		db[(int)eDB].Clear(flag);
	}

	#endregion

	#region apply

	public void	Apply		( EClientDB eDB, DBBase data, int flag = -1)
	{
		if (false == IsVaild(eDB))
			return;

		db[(int)eDB].Apply(data, flag);
	}

	public void	Apply		(EClientDB eDB, List<DBBase> lst, int flag = -1)
	{
		if (false == IsVaild(eDB))
			return;

		db[(int)eDB].Apply(lst, flag);
	}

	#endregion

	#region over lay

	/// <summary>
	/// The same record goes to every store. Each store checks the type itself, and InGameMissionDB
	/// ignores anything that is not an InGameMissionDBData.
	/// </summary>
	public void	OverLay			(DBBase data, int flag = -1)
	{
		for (int i = 0; i < (int)EClientDB.Max; i++)
		{
			db[i].OverLay(data, flag);
		}
	}

	public void	OverLay		(EClientDB eDB, DBBase data, int flag = -1)
	{
		if (false == IsVaild(eDB))
			return;

		db[(int)eDB].OverLay(data, flag);
	}

	#endregion


	public IClientDB GetDB(EClientDB eDB)
	{
		if (false == IsVaild(eDB))
			return null;

		return db[(int)eDB];
	}

	private bool IsVaild(EClientDB eDB)
	{
		// Only the upper bound is compared. ClientDB (0) and EventDB (1) pass, while Max and its
		// alias total (2) fail.
		return ((int)eDB < db.Length);
	}
}

#endregion
