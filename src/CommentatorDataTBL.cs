/*
 * Groups commentary entries from the CommentatorList table by group TID. Each row holds a group
 * TID followed by file name, situation, function and parameter. LoadData passes each row to
 * AddData, which remembers the current group's list and TID across rows, so consecutive rows of
 * one group skip the dictionary lookup. GetCommentatorListData returns a group's list, or logs and
 * returns null when the group is absent.
 */
using System.Collections.Generic;


/// <summary>
/// One row of the commentator list table.
/// </summary>
public class CommentatorListData
{
	public string					FileName;
	public CommentarySituation		type;
	public CommentatorFuncType		Func;
	public int						Param;
}


public class CommentatorListTBL : Singleton<CommentatorListTBL>, ITable
{
	private Dictionary<int, List<CommentatorListData>>	dicData	= null;
	
	public CommentatorListTBL()
	{
		this.dicData	= new Dictionary<int, List<CommentatorListData>>();
	}

	public override string ToString()
	{
		return string.Format("CommentatorListTBL({0})", this.dicData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "CommentatorList");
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
		
		// lstTID and lstData carry the current group from one AddData call to the next.
		int lstTID = 0;
		List<CommentatorListData> lstData	= null;
		
		string[] arrayString;
		while (tblReader.ReadLine(out arrayString))
		{
			int index		= 0;
			int groupTID	= int.Parse(arrayString[index++]);
			CommentatorListData data    = new CommentatorListData();
			data.FileName	= arrayString[index++];
			data.type		= (CommentarySituation)System.Enum.Parse(typeof(CommentarySituation), arrayString[index++]);
			data.Func		= (CommentatorFuncType)System.Enum.Parse(typeof(CommentatorFuncType), arrayString[index++]);
			data.Param		= int.Parse(arrayString[index++]);
			
			AddData(groupTID, data, ref lstTID, ref lstData);
		}
		
		tblReader.Close();
		
		return true;
	}
	
	private void AddData(int groupTID, CommentatorListData data, ref int lstID, ref List<CommentatorListData> lstData)
	{
		// Looks up or creates a list only when the group changes. Rows of one group need not be
		// adjacent, because a group that returns is found again in the dictionary and appended to.
		// For example, groups 5, 5, 7, 5 give list 5 three entries and list 7 one.
		if (null == lstData || lstID != groupTID)
		{
			if (!this.dicData.TryGetValue(groupTID, out lstData))
			{
				lstData	= new List<CommentatorListData>();
				dicData.Add(groupTID, lstData);
			}
		}
		
		if (null != lstData)
		{
			lstID	= groupTID;
			lstData.Add(data);
		}
	}

	/// <summary>
	/// Returns the stored list itself, so any change the caller makes also changes the table.
	/// </summary>
	public static List<CommentatorListData> GetCommentatorListData(int groupTID)
	{
		List<CommentatorListData> data	= null;

		if (!Singleton<CommentatorListTBL>.Inst.dicData.TryGetValue(groupTID, out data))
		{
			Debug.LogErrorFormat("[TBL] {0} : groupTID({1}) is not exists!", Singleton<CommentatorListTBL>.Inst.ToString(), groupTID);
		}

		return data;
	}
}
