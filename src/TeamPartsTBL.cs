/*
 * Loads the TeamParts table: each row becomes one TeamPartsData of part TIDs, split into common,
 * batter, defense and catcher groups plus one uniform entry per body type, keyed by TID. Every
 * per-body-type array takes its length from bodyType.total, so the number of cells a row needs
 * grows with it. Rows are read strictly left to right by a single running index, so the cell order
 * in the file must match the order of the parse steps exactly. An unknown TID logs an error and
 * returns null.
 */
using System.Collections.Generic;
using UnityEngine;

public class TeamPartsCommon
{
    public int spike;
    /// <summary>
    /// Indexed by body type; one cell per body type is read for each of these arrays.
    /// </summary>
    public int[] undershirtL = new int[(int)bodyType.total];
    public int[] undershirtR = new int[(int)bodyType.total];
    public int[] undershirtHalfL = new int[(int)bodyType.total];
    public int[] undershirtHalfR = new int[(int)bodyType.total];
}

public class TeamPartsBatter
{
    public int batL;
    public int batR;
    public int helmetBoth;
    public int helmetGuardL;
    public int helmetGuardR;
    public int helmetNormalL;
    public int helmetNormalR;
}

public class TeamPartsDefense
{
    public int capNormal;
    public int capSnapback;
    public int pitcherGloveL;
    public int pitcherGloveR;
    public int fbGloveL;
    public int fbGloveR;
    public int infieldGloveL;
    public int infieldGloveR;
    public int outfieldGloveL;
    public int outfieldGloveR;
}

public class TeamPartsCatcher
{
    public int catcherHelmet;
    public int catcherBody;
    public int catcherGuard;
    public int catcherGlove;
}

/// <summary>
/// The uniform parts of one body type.
/// </summary>
public class TeamPartsUniform
{
    public int upperBody;
    public int lowerNormal;
    public int lowerSocks;
    public int lowerGuardL;
    public int lowerGuardR;
}

public class TeamPartsData
{
    public int TID;
    public string res_dugout;
    public TeamPartsCommon common = new TeamPartsCommon();
    public TeamPartsBatter batter = new TeamPartsBatter();
    public TeamPartsDefense defense = new TeamPartsDefense();
    public TeamPartsCatcher catcher = new TeamPartsCatcher();
    /// <summary>
    /// Starts as nulls; LoadData fills every slot with a new TeamPartsUniform.
    /// </summary>
    public TeamPartsUniform[] uniform = new TeamPartsUniform[(int)bodyType.total];
}

/// <summary>
/// The equipment parts that a team (uniform) dresses its players in. Loaded from TBL/TeamParts,
/// one row each, all part TIDs but res_dugout: TID, res_dugout, spike, undershirtL,
/// undershirtR, undershirtHalfL, undershirtHalfR (one per body type each), batL, batR, helmetBoth,
/// helmetGuardL, helmetGuardR, helmetNormalL, helmetNormalR, capNormal, capSnapback,
/// pitcherGloveL/R, fbGloveL/R, infieldGloveL/R, outfieldGloveL/R, catcherHelmet, catcherBody,
/// catcherGuard, catcherGlove, then per body type upperBody, lowerNormal, lowerSocks, lowerGuardL,
/// lowerGuardR.
/// </summary>
public class TeamPartsTBL : Singleton<TeamPartsTBL>, ITable
{
    private Dictionary<int, TeamPartsData> dicData = new Dictionary<int, TeamPartsData>();

    public override string ToString()
    {
        return string.Format("TeamPartsTBL({0})", dicData.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "TeamParts");
    }

    public void Destroy()
    {
        dicData.Clear();
    }

    private bool LoadData(string path, string file)
    {
        TableReader reader = new TableReader();
        if (false == reader.Open(path, file, false))
            return false;

        string[] line;
        while (reader.ReadLine(out line))
        {
            TeamPartsData data = new TeamPartsData();
            // A row needs 24 + 9 × bodyType.total cells: three leading, four undershirt arrays, 21
            // batter, defense and catcher parts, then five per uniform; with a total of 2 that is
            // 42. A shorter row throws IndexOutOfRangeException out of Initialize, and extra cells
            // are ignored.
            int i = 0;
            data.TID = int.Parse(line[i++]);
            // res_dugout is the one cell kept as text.
            data.res_dugout = line[i++];
            data.common.spike = int.Parse(line[i++]);
            // Fills whole arrays one after another, so the columns run through all body types of
            // undershirtL, then all of undershirtR, and so on; with two body types the order is L0
            // L1 R0 R1 HalfL0 HalfL1 HalfR0 HalfR1.
            foreach (int[] list in new int[][] { data.common.undershirtL, data.common.undershirtR, data.common.undershirtHalfL, data.common.undershirtHalfR })
            {
                for (int k = 0; k < list.Length; k++)
                    list[k] = int.Parse(line[i++]);
            }
            data.batter.batL = int.Parse(line[i++]);
            data.batter.batR = int.Parse(line[i++]);
            data.batter.helmetBoth = int.Parse(line[i++]);
            data.batter.helmetGuardL = int.Parse(line[i++]);
            data.batter.helmetGuardR = int.Parse(line[i++]);
            data.batter.helmetNormalL = int.Parse(line[i++]);
            data.batter.helmetNormalR = int.Parse(line[i++]);
            data.defense.capNormal = int.Parse(line[i++]);
            data.defense.capSnapback = int.Parse(line[i++]);
            data.defense.pitcherGloveL = int.Parse(line[i++]);
            data.defense.pitcherGloveR = int.Parse(line[i++]);
            data.defense.fbGloveL = int.Parse(line[i++]);
            data.defense.fbGloveR = int.Parse(line[i++]);
            data.defense.infieldGloveL = int.Parse(line[i++]);
            data.defense.infieldGloveR = int.Parse(line[i++]);
            data.defense.outfieldGloveL = int.Parse(line[i++]);
            data.defense.outfieldGloveR = int.Parse(line[i++]);
            data.catcher.catcherHelmet = int.Parse(line[i++]);
            data.catcher.catcherBody = int.Parse(line[i++]);
            data.catcher.catcherGuard = int.Parse(line[i++]);
            data.catcher.catcherGlove = int.Parse(line[i++]);
            // Each body type's five uniform cells are read together, body type by body type,
            // unlike the undershirts, which are grouped by part.
            for (int k = 0; k < data.uniform.Length; k++)
            {
                TeamPartsUniform uniform = new TeamPartsUniform();
                uniform.upperBody = int.Parse(line[i++]);
                uniform.lowerNormal = int.Parse(line[i++]);
                uniform.lowerSocks = int.Parse(line[i++]);
                uniform.lowerGuardL = int.Parse(line[i++]);
                uniform.lowerGuardR = int.Parse(line[i++]);
                data.uniform[k] = uniform;
            }
            // A TID read twice makes Add throw ArgumentException and stops the load.
            dicData.Add(data.TID, data);
        }

        reader.Close();
        return true;
    }

    public static TeamPartsData GetData(int TID)
    {
        TeamPartsData data = null;
        // Null comes back for an unknown TID, so callers must check it before reading the groups.
        if (false == Singleton<TeamPartsTBL>.Inst.dicData.TryGetValue(TID, out data))
            Debug.LogErrorFormat("[TBL] {0} : TID({1}) is not exists!", Singleton<TeamPartsTBL>.Inst.ToString(), TID);
        return data;
    }
}
