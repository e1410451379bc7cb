/*
 * Loads one entry per commentary situation from the Commentator table: a priority and up to ten
 * commentator list IDs. LoadData ignores the second column, reads the priority, then fills
 * CommentatorList until it meets an empty cell or has ten IDs; unfilled slots stay 0.
 * GetCommentatorData returns the first entry for a situation, or logs and returns null.
 */
using System.Collections.Generic;


public class CommentatorData
{
	/// <summary>
	/// The capacity of CommentatorList.
	/// </summary>
	public const int	commentatorListMax	= 10;

	public CommentarySituation  Type;
	public int                  Priority;
	public int[]				CommentatorList	= new int[commentatorListMax];
}


public class CommentatorTBL : Singleton<CommentatorTBL>, ITable
{
	private List<CommentatorData>	lstData	= null;

	public CommentatorTBL()
	{
		this.lstData	= new List<CommentatorData>();
	}

	public override string ToString()
	{
		return string.Format("CommentatorTBL({0})", this.lstData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "Commentator");
	}

	public void Destroy()
	{
		lstData.Clear();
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
			CommentatorData data	= new CommentatorData();
			int index		    	= 0;
			data.Type				= (CommentarySituation)System.Enum.Parse(typeof(CommentarySituation), arrayString[index++]);
			// Moves past the second column without reading it.
			index++;
			data.Priority			= int.Parse(arrayString[index++]);
			
			for (int i = 0; i < data.CommentatorList.Length; ++i)
			{
				// An empty cell ends the list. For example, three IDs followed by an empty cell
				// leave slots 3 to 9 at 0.
				if (string.IsNullOrEmpty(arrayString[index]))
				{
					break;
				}
				data.CommentatorList[i]	= int.Parse(arrayString[index++]);
			}
			
			lstData.Add(data);
		}
		
		tblReader.Close();
		
		return true;
	}

	/// <summary>
	/// Linear search; when a situation appears more than once, the first entry wins.
	/// </summary>
	private bool TryGetValue(CommentarySituation type, out CommentatorData data)
	{
		data	= null;
		for (int i = 0; i < lstData.Count; ++i)
		{
			if (type == lstData[i].Type)
			{
				data	= lstData[i];
				return true;
			}
		}

		return false;
	}

	public static CommentatorData GetCommentatorData(CommentarySituation Situtation)
	{
		CommentatorData data = null;

		if (!Singleton<CommentatorTBL>.Inst.TryGetValue(Situtation, out data))
		{
			Debug.LogErrorFormat("[TBL] {0} : type({1}) is not exists!", Singleton<CommentatorTBL>.Inst.ToString(), Situtation);
		}

		return data;
	}
}
