/*
 * Loads the ChallengeAchievementString table as a flat list of tID and stringTID pairs and answers
 * lookups by scanning it. Each row supplies exactly two integer cells, tID then stringTID.
 */
using System.Collections.Generic;

public struct ChallengeAchievementStringData
{
    public readonly int tID;
    public readonly int stringTID;

    public ChallengeAchievementStringData(int tID, int stringTID)
    {
        this.tID = tID;
        this.stringTID = stringTID;
    }
}

public class ChallengeAchievementStringTBL : Singleton<ChallengeAchievementStringTBL>, ITable
{
    private List<ChallengeAchievementStringData> lst;

    public ChallengeAchievementStringTBL()
    {
    }

    public void Destroy()
    {
        if (lst != null)
        {
            lst.Clear();
            lst = null;
        }
    }

    public bool Initialize()
    {
        return LoadData("TBL", "ChallengeAchievementString");
    }

    bool LoadData(string path, string file)
    {
        var reader = new TableReader();
        if (!reader.Open(path, file))
            return false;

        lst = new List<ChallengeAchievementStringData>();

        string[] line;
        while (reader.ReadLine(out line))
        {
            int column = 0;
            lst.Add(new ChallengeAchievementStringData(
                  int.Parse(line[column++])
                , int.Parse(line[column++])
                ));
        }
        reader.Close();

        return true;
    }

    /// <summary>
    /// Linear scan in file order, so if several rows share a tID the first one wins. Returns 0 both
    /// when no row matches and when the table is not loaded, so callers cannot tell those cases
    /// apart.
    /// </summary>
    public static int GetAchievementStringTID(int achievementTID)
    {
        if (Singleton<ChallengeAchievementStringTBL>.Inst.lst != null)
        {
            foreach (var data in Singleton<ChallengeAchievementStringTBL>.Inst.lst)
            {
                if (data.tID == achievementTID)
                    return data.stringTID;
            }
        }

        return 0;
    }
}
