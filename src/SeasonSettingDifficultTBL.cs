/*
 * Loads the season difficulty settings once at Initialize and keeps them sorted by level. Each row
 * names the lineup and training files that SeasonLineupTBL and SeasonPlayerTrainingTBL load for
 * that level, so those tables depend on this one being initialized first. GetData finds a level by
 * linear scan; GetList hands out the sorted list itself.
 */
using System.Collections.Generic;
using UnityEngine;

public class SeasonSettingDifficult
{
	public int level;
	public string levelName;
	public int descStringID;
    public int gameCount;
    public string gameCountString;
	public string lineup;
	public int trainingCount;
	public string training;
	public int aiLevel;
	public int openTerms;
	public int openTermsType;
	public int openTermsValue;
	public int openTermsStringID;
    public int homerunStadiumID;
	public string iconRescName;
	public bool isHasPostSeason;

	public SeasonSettingDifficult()
	{
	}

	/// <summary>
	/// Ascending by level, so after sorting, level 1 comes before level 2 whatever the file order.
	/// </summary>
	public static int Compare(SeasonSettingDifficult left, SeasonSettingDifficult right)
	{
		if (left.level < right.level) return -1;
		if (left.level > right.level) return 1;
		return 0;
    }
}


public class SeasonSettingDifficultTBL : Singleton<SeasonSettingDifficultTBL>, ITable
{
    List<SeasonSettingDifficult> lstData;

    public SeasonSettingDifficultTBL()
    {
        lstData = new List<SeasonSettingDifficult>();
    }

    public string ToString()
    {
        return string.Format("SeasonSettingDifficultTBL({0})", lstData.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "SeasonSettingDifficult");
    }

    public void Destroy()
    {
        lstData.Clear();
    }

    bool LoadData( string path, string file )
	{
		TableReader tb = new TableReader();
		if (tb.Open(path, file) == false)
		{
			return false;
		}

		string[] token;
		while (tb.ReadLine(out token) == true)
		{
			int tkn = 0;
            SeasonSettingDifficult data = new SeasonSettingDifficult();
			data.level = int.Parse(token[tkn++]);
			data.levelName = token[tkn++];
			data.descStringID = int.Parse(token[tkn++]);
			data.gameCount = int.Parse(token[tkn++]);
			data.gameCountString = token[tkn++];
			// Lineup and training are kept as file name strings; SeasonPlayerTrainingTBL reads a
			// training value of "0" as no training file.
			data.lineup = token[tkn++];
			data.trainingCount = int.Parse(token[tkn++]);
			data.training = token[tkn++];
			data.aiLevel = int.Parse(token[tkn++]);
			data.openTerms = int.Parse(token[tkn++]);
			data.openTermsType = int.Parse(token[tkn++]);
			data.openTermsValue = int.Parse(token[tkn++]);
			data.openTermsStringID = int.Parse(token[tkn++]);
            data.homerunStadiumID = int.Parse(token[tkn++]);
			data.iconRescName = token[tkn++];
			// Any positive value means the level has a postseason; 0 or a negative value means it
			// does not.
			data.isHasPostSeason = int.Parse(token[tkn++]) > 0 ? true : false;
			lstData.Add(data);
		}

		SortData();

		tb.Close();
		return true;
	}

		void SortData()
		{
			lstData.Sort(SeasonSettingDifficult.Compare);
		}

        /// <summary>
        /// Returns the first row with the level; List.Sort is not stable, so with duplicate levels
        /// which one comes first is not fixed.
        /// </summary>
        bool TryGetData(int difficult, out SeasonSettingDifficult data)
        {
            for (int i0 = 0; i0 < lstData.Count; ++i0)
            {
                if (lstData[i0].level == difficult)
                {
                    data = lstData[i0];
                    return true;
                }
            }

            data = null;
            return false;
        }

		/// <summary>
		/// Logs and returns null when the level is missing, which LoadLineup and LoadTraining treat
		/// as a failed load.
		/// </summary>
		public static SeasonSettingDifficult GetData(int difficult)
		{
            SeasonSettingDifficult diff;
            if (Singleton<SeasonSettingDifficultTBL>.Inst.TryGetData(difficult, out diff) == false)
            {
                Debug.LogErrorFormat("[TBL] {0} : level({1}) is not exists!", Singleton<SeasonSettingDifficultTBL>.Inst.ToString(), difficult);
            }

            return diff; 
		}

		public static List<SeasonSettingDifficult> GetList()
		{
			return Singleton<SeasonSettingDifficultTBL>.Inst.lstData;
        }
}
