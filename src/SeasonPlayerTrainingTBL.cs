/*
 * Holds the training stat rows for one season difficulty level at a time, one row per pitcher or
 * non-pitcher and training count. Initialize loads nothing; GetTraining calls LoadTraining, which
 * looks up the level's training file in SeasonSettingDifficultTBL and reloads the shared cache
 * only when that file name changes. Both GetTraining overloads read the same cached list, so a
 * later call for another level changes the contents of lists handed out earlier.
 */
using System.Collections.Generic;
using UnityEngine;

public class SeasonPlayerTrainingData
{
    public bool isPitcher;
    public int trainingCount;
    public int[] addStats;

    public SeasonPlayerTrainingData()
    {
    }
}


public class SeasonPlayerTrainingTBL : Singleton<SeasonPlayerTrainingTBL>, ITable
{
    public class SeasonPlayerTraining
    {
        public List<SeasonPlayerTrainingData> datas;
        public string fileName;
        public int level;

        public SeasonPlayerTraining()
        {
            datas = new List<SeasonPlayerTrainingData>();
            fileName = null;
            level = 0;
        }

        public int Count { get { return datas.Count; } }

        public void Clear()
        {
            datas.Clear();
            fileName = null;
            level = 0;
        }

        public void Add(SeasonPlayerTrainingData data)
        {
            datas.Add(data);
        }
    }

    SeasonPlayerTraining playerTraining;

    public SeasonPlayerTrainingTBL()
    {
        playerTraining = new SeasonPlayerTraining();
    }

    public string ToString()
    {
        return string.Format("SeasonPlayerTrainingTBL({0})", playerTraining.Count);
    }

    public bool Initialize()
    {
        return true;
    }

    public void Destroy()
    {
        playerTraining.Clear();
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
            SeasonPlayerTrainingData data = new SeasonPlayerTrainingData();
            int tkn = 0;

            // A 0 in the first column marks a pitcher row; any other value marks a non-pitcher.
            data.isPitcher = int.Parse(token[tkn++]) == 0 ? true : false;
            data.trainingCount = int.Parse(token[tkn++]);
            // The array has 21 slots but only 20 stat columns are read; slot 20 is skipped and
            // stays 0.
            data.addStats = new int[21];
            for (int i0 = 0; i0 < data.addStats.Length; ++i0)
            {
                if (i0 == 20)
                    continue;

                data.addStats[i0] = int.Parse(token[tkn++]);
            }

            playerTraining.Add(data);
        }

        tb.Close();
        return true;
    }

    public bool LoadTraining(int level)
    {
        if (playerTraining.level == level)
        {
            return true;
        }

        SeasonSettingDifficult dif = SeasonSettingDifficultTBL.GetData(level);
        if (dif == null)
        {
            return false;
        }

        // A training value of "0" means the level has no training file, which counts as a failure
        // and leaves the cache as it was.
        if (dif.training.Equals("0"))
        {
            return false;
        }

        // Levels that share a training file only update level; a different file clears the cache
        // first so rows from two files never mix.
        if (playerTraining.fileName != dif.training)
        {
            playerTraining.Clear();
            if (LoadData("TBL", dif.training) == false)
            {
                return false;
            }
            
            playerTraining.fileName = dif.training;
        }

        playerTraining.level = level;
        return true;
    }

    public static List<SeasonPlayerTrainingData> GetTraining(int level)
    {
        if (Singleton<SeasonPlayerTrainingTBL>.Inst.LoadTraining(level) == false)
        {
            Debug.LogErrorFormat("[TBL] {0} : season({1}) lineup load filed!", Singleton<SeasonScheduleTBL>.Inst.ToString(), level);
            return null;
        }

        return Singleton<SeasonPlayerTrainingTBL>.Inst.playerTraining.datas;
    }

    /// <summary>
    /// Returns the first row whose pitcher flag matches, or null when none does or the level cannot
    /// be loaded.
    /// </summary>
    public static SeasonPlayerTrainingData GetTraining(int level, bool bPitcher)
    {
        if (Singleton<SeasonPlayerTrainingTBL>.Inst.LoadTraining(level) == false)
        {
            Debug.LogErrorFormat("[TBL] {0} : season({1}) training load filed!", Singleton<SeasonPlayerTrainingTBL>.Inst.ToString(), level);
            return null;
        }

        foreach (SeasonPlayerTrainingData data in Singleton<SeasonPlayerTrainingTBL>.Inst.playerTraining.datas)
        {
            if (data.isPitcher == bPitcher)
                return data;
        }

        return null;
    }
}
