/*
 * Loads skin rows with their text, link and resource columns, and keeps a set of the distinct
 * positive skin kinds seen while loading. UserSkinListData adds derived flags and bounds-checked
 * resource access; UserSkinListTBL owns the rows and the kind set, filled by LoadData and emptied
 * by Destroy.
 */
using UnityEngine;
using System.Collections.Generic;
using Manage;
using User;

/// ---------------------------------------------------
/// Class : UserSkinListData
/// ---------------------------------------------------
public class UserSkinListData : IFilter
{
	// ------------------------------------------------------------------------
	// 필드
	public int TID;
	public int orderNo;
	public int skinKindTID;
	public int skinNameTID;
	public int skinDescTID;
	public int shopLinkTID;
	public int appMoveTID;
	public int colorSkinTID;
	public string iconRescName;
	public string previewResc;
	public string userInfoResc;
	public string bundelName;
	public List<string> resources	{ get; private set; }


	/// ---------------------------------------------------
	/// constructor
	public UserSkinListData() : base()
	{
		resources = new List<string>();
	}

	/// ---------------------------------------------------
	/// 프로퍼티
	public bool isDefault { get { return (0 == skinKindTID); } }
	public string skinName { get { return Utility.GetString(skinNameTID); } }
	/// <summary>
	/// Positive orderNo means on display; isReward below holds when shopLinkTID is 0 or negative.
	/// </summary>
	public bool isOnDisplay	{ get { return (orderNo > 0); } }
	public bool isReward	{ get { return (shopLinkTID <= 0); } }
	/// <summary>
	/// Exposes skinKindTID as the filter key, the same value LoadData gathers, when positive, into
	/// the kind set.
	/// </summary>
	public int filterType	{ get { return skinKindTID; } }
	

	/// ---------------------------------------------------
	/// 메소드
	public string GetResource(int index)
	{
		// Indexes below 0, or at or past the resource count, give null instead of throwing.
		return ((0 > index) || (index >= resources.Count)) ?
				 null : resources[index];
	}
}

/// ---------------------------------------------------
/// Class : UserSkinListTBL
/// ---------------------------------------------------
public class UserSkinListTBL : Singleton<UserSkinListTBL>, ITable
{
	private List<UserSkinListData> datas;
	private HashSet<int> groupData;			/// < 모든 스킨의 종류를 담을 공간.


	/// ---------------------------------------------------
	/// constructor
	public UserSkinListTBL() : base()
	{
		datas = new List<UserSkinListData>();
		groupData = new HashSet<int>();		/// < 모든 스킨의 종류를 담을 공간.
	}


	/// ---------------------------------------------------
	/// 프로퍼티
	public static int Count { get { return Inst.datas.Count; } }



	/// ---------------------------------------------------
	/// ITable
	new public string ToString()
	{
		return string.Format("UserSkinListTBL({0})", datas.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "UserSkinList");
	}

	public void Destroy()
	{
		groupData.Clear();	/// < 모든 스킨의 종류를 담을 공간.
		datas.Clear();
	}

	private bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader();
		if ( reader.Open(path, file) == false )
		{
			return false;
		}


		string[] parts;
		while ( reader.ReadLine(out parts) )
		{
			UserSkinListData data = new UserSkinListData();

			// Each row needs twelve fixed columns followed by exactly nineteen resource columns,
			// 31 in all; a shorter row throws IndexOutOfRangeException from parts[n++], and cells
			// past the 31st are ignored. Resource cells are stored as raw text, empty ones
			// included, so their positions match GetResource indexes.
			int n = 0;
			data.TID			= int.Parse(parts[n++]);
			data.orderNo		= int.Parse(parts[n++]);
			data.skinKindTID	= int.Parse(parts[n++]);
			data.skinNameTID	= int.Parse(parts[n++]);
			data.skinDescTID	= int.Parse(parts[n++]);
			data.shopLinkTID	= int.Parse(parts[n++]);
			data.appMoveTID		= int.Parse(parts[n++]);
			data.colorSkinTID	= int.Parse(parts[n++]);
			data.iconRescName	= parts[n++];
			data.previewResc	= parts[n++];
			data.userInfoResc	= parts[n++];
			data.bundelName		= parts[n++];

			// prefab
			for (int i = 0; i < 19; ++i)
				data.resources.Add( parts[n++] );

			/// < 모든 스킨의 종류를 담을 공간.
			if (0 < data.skinKindTID){
				// Kind 0, which isDefault treats as the default skin, and negative kinds stay out
				// of the set; the HashSet drops duplicates.
				groupData.Add( data.skinKindTID );
			}

			datas.Add(data);
		}

		reader.Close();

		return true;
	}
	#region GetData
	/// ---------------------------------------------------
	/// ROOT
	public static UserSkinListData GetData(int TID)
	{
		foreach ( UserSkinListData it in Inst.datas )
		{
			if ( it.TID == TID )
				return it;
		}
		
		// Missing TIDs log an error and return null.
		Debug.LogErrorFormat("[TBL] {0} : UserSkinListData({1}) is not exists!", Inst.ToString(), TID);

		return null;
	}

	public static UserSkinListData GetDefaultData()
	{
		// Looks up the row whose TID is 0, which need not be the row GetDefaultTID finds by
		// skinKindTID 0, and logs an error if no such TID exists.
		return GetData(0);
	}

	public static int GetDefaultTID()
	{
		foreach ( UserSkinListData it in Inst.datas )
		{
			if ( it.isDefault )
				return it.TID;
		}

		return 0;
	}

	public static List<UserSkinListData> GetList()
	{
		return Inst.datas;
	}

	/// ---------------------------------------------------
	/// NON CLASS-TABLE
	public static HashSet<int> GetSkinKindList()	/// < 모든 스킨의 종류를 담을 공간.
	{
		// Returns the live set, so callers' changes alter the table's kind set.
		return Inst.groupData;
	}
	#endregion
}
