/*
 * Keeps one TestDBData row in PlayerPrefs. The constructor builds the int and float holders with
 * keys from genkey(uniqueKey, "I") and genkey(uniqueKey, "F"). Load reads both prefs into them,
 * Save writes their values back under their keys, and Clear deletes both prefs and then calls Set
 * on each holder with only its key. Apply and OverLay copy a TestDBData row into data and skip
 * rows of other types. No method reads its flag argument.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The client's test database (EClientDB.TestDB): one TestDBData row whose int and float are kept
/// in PlayerPrefs under keys made by genkey.
/// </summary>
public class TestDB : IClientDB
{
	public string uniqueKey;
	public event GenerateKeyHandler genkey;
	public TestDBData data = new TestDBData();

	public TestDB(string _uniqueKey, GenerateKeyHandler handler)
	{
		uniqueKey = _uniqueKey;
		// The handler must be stored before the holders are built below, because GetKey invokes
		// genkey directly.
		genkey = handler;
		data.testValue_I = new IntDB(GetKey("I"));
		data.testValue_F = new FloatDB(GetKey("F"));
	}

	string GetKey(string key) { return genkey(uniqueKey, key); }

	public void Load(int flag = -1)
	{
		data.testValue_I.Set(GetKey("I"), PlayerPrefs.GetInt(GetKey("I")));
		data.testValue_F.Set(GetKey("F"), PlayerPrefs.GetFloat(GetKey("F")));
	}

	public void Save(int flag = -1)
	{
		PlayerPrefs.SetInt(data.testValue_I.key, data.testValue_I.value);
		PlayerPrefs.SetFloat(data.testValue_F.key, data.testValue_F.value);
	}

	public void Clear(int flag = -1)
	{
		PlayerPrefs.DeleteKey(GetKey("I"));
		PlayerPrefs.DeleteKey(GetKey("F"));
		data.testValue_I.Set(GetKey("I"));
		data.testValue_F.Set(GetKey("F"));
	}

	public void Apply(DBBase _data, int flag = -1)
	{
		TestDBData row = _data as TestDBData;
		if (null != row)
			data.Set(row);
	}

	public void Apply(List<DBBase> list, int flag = -1)
	{
		foreach (DBBase row in list)
			Apply(row, flag);
	}

	public void OverLay(DBBase _data, int flag = -1)
	{
		Apply(_data, flag);
	}
}
