/*
 * Reads the SeasonHomerunTournament table from the TBL folder into one list of rows, filling
 * round, index and two player numbers in that column order, and sorts the list with
 * SeasonHomerunTournament.Compare once all rows are in.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using System.Xml.Serialization;


public class SeasonHomerunTournamentTBL : Singleton<SeasonHomerunTournamentTBL>, ITable
{
	private List<SeasonHomerunTournament> lstData;
	
	public SeasonHomerunTournamentTBL()
	{
		lstData = new List<SeasonHomerunTournament>();
	}
	
	public string ToString()
	{
		return string.Format("SeasonHomerunTournamentTBL({0})", lstData.Count);
	}
	
	public bool Initialize()
	{
		return LoadData("TBL", "SeasonHomerunTournament");
	}

	public void Destroy()
	{
		lstData.Clear();
	}

	bool LoadData(string path, string file)
	{
		TableReader tb = new TableReader();
		if (tb.Open(path, file) == false)
		{
			return false;
		}

		string[] token;
		while (tb.ReadLine(out token) == true)
		{
			SeasonHomerunTournament data = new SeasonHomerunTournament();
			int tkn = 0;

		    data.round = int.Parse(token[tkn++]);
            data.index = int.Parse(token[tkn++]);
            data.player01 = int.Parse(token[tkn++]);
            data.player02 = int.Parse(token[tkn++]);
            
		    lstData.Add(data);
		}

	    lstData.Sort(SeasonHomerunTournament.Compare);
        
		tb.Close();
		return true;
	}

    /// <summary>
    /// Returns the singleton's own list, not a copy, so it is empty until Initialize has run and
    /// any change a caller makes alters the table for every other caller.
    /// </summary>
    public static List<SeasonHomerunTournament> GetDataList()
    {
	    return Singleton<SeasonHomerunTournamentTBL>.Inst.lstData;
    }
}
