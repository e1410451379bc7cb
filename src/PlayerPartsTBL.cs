/*
 * Reads each row of the parts table into one PlayerPartsData and keeps it in a dictionary by TID.
 * GetData is the only read path, and for an unknown TID it logs and answers null. Columns are
 * taken strictly by position, so the row layout and the order of the assignments below must change
 * together.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A card's own looks and equipment. Loaded from TBL/PlayerParts, one row each: TID, scaleTID,
/// specialMotionPath, specialMotion, type_arm, type_pants, type_helmet, type_cap (numbers), the
/// common parts (face, goggle, underShirtHalfL, underShirtHalfR, beard, hair, neckless, spike),
/// batter parts (batL, batR, armGuardL, armGuardR, elbowGuardL, elbowGuardR, footGuardL,
/// footGuardR, batGloveL, batGloveR), runner parts (runnerGloveL, runnerGloveR), defense parts
/// (pitcherGloveL/R, fbGloveL/R, infieldGloveL/R, outfieldGloveL/R) and catcher parts
/// (catcherHelmet, catcherBody, catcherGuard, catcherGlove).
/// </summary>
public class PlayerPartsTBL : Singleton<PlayerPartsTBL>, ITable
{
    /// <summary>
    /// Keyed by TID, so a card has at most one row.
    /// </summary>
    private Dictionary<int, PlayerPartsData> dicData = new Dictionary<int, PlayerPartsData>();

    public override string ToString()
    {
        return string.Format("PlayerPartsTBL({0})", dicData.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "PlayerParts");
    }

    public void Destroy()
    {
        dicData.Clear();
    }

    private bool LoadData(string path, string file)
    {
        TableReader reader = new TableReader();
        // On a failed open the method returns false before reading anything, and Initialize passes
        // that result on.
        if (false == reader.Open(path, file, false))
            return false;

        string[] line;
        while (reader.ReadLine(out line))
        {
            PlayerPartsData data = new PlayerPartsData();
            // i is the column cursor and each read takes the next column, so a row needs at least
            // 40 columns (8 leading, 8 common, 10 batter, 2 runner, 8 defense, 4 catcher). A
            // shorter row throws IndexOutOfRangeException, and extra columns are ignored.
            int i = 0;
            data.TID = int.Parse(line[i++]);
            data.scaleTID = int.Parse(line[i++]);
            // These two columns are kept as text without parsing.
            data.specialMotionPath = line[i++];
            data.specialMotion = line[i++];
            // Each type column is parsed as a number and cast to its enum unchecked.
            data.type_arm = (armType)int.Parse(line[i++]);
            data.type_pants = (pantsType)int.Parse(line[i++]);
            data.type_helmet = (helmetType)int.Parse(line[i++]);
            data.type_cap = (capType)int.Parse(line[i++]);

            // From here on every column is a part number, grouped by role; non-numeric text in any
            // of them makes int.Parse throw FormatException.
            data.common.face = int.Parse(line[i++]);
            data.common.goggle = int.Parse(line[i++]);
            data.common.underShirtHalfL = int.Parse(line[i++]);
            data.common.underShirtHalfR = int.Parse(line[i++]);
            data.common.beard = int.Parse(line[i++]);
            data.common.hair = int.Parse(line[i++]);
            data.common.neckless = int.Parse(line[i++]);
            data.common.spike = int.Parse(line[i++]);

            data.batter.batL = int.Parse(line[i++]);
            data.batter.batR = int.Parse(line[i++]);
            data.batter.armGuardL = int.Parse(line[i++]);
            data.batter.armGuardR = int.Parse(line[i++]);
            data.batter.elbowGuardL = int.Parse(line[i++]);
            data.batter.elbowGuardR = int.Parse(line[i++]);
            data.batter.footGuardL = int.Parse(line[i++]);
            data.batter.footGuardR = int.Parse(line[i++]);
            data.batter.batGloveL = int.Parse(line[i++]);
            data.batter.batGloveR = int.Parse(line[i++]);

            data.runner.runnerGloveL = int.Parse(line[i++]);
            data.runner.runnerGloveR = int.Parse(line[i++]);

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
            // A TID seen twice makes Add throw ArgumentException, which ends the load with the
            // earlier rows kept and the later ones unread. The same happens if Initialize runs
            // again without Destroy.
            dicData.Add(data.TID, data);
        }

        reader.Close();
        return true;
    }

    public static PlayerPartsData GetData(int TID)
    {
        PlayerPartsData data = null;
        if (false == Singleton<PlayerPartsTBL>.Inst.dicData.TryGetValue(TID, out data))
            Debug.LogErrorFormat("[TBL] {0} : TID({1}) is not exists!", Singleton<PlayerPartsTBL>.Inst.ToString(), TID);
        // data is null here when the lookup failed, so callers get null and not an exception.
        return data;
    }
}
