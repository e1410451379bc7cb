/*
 * Builds four lists of animation state names, one each for attacker, defender, judge and coach,
 * from a two-column table of role number and state name, and answers whether a given state of a
 * given role is listed. Initialize fills the lists and IsUseShadowUpdate reads them; after Destroy
 * every query returns false until the table is loaded again.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Linq;

public class AnimationShadowTBL : Singleton<AnimationShadowTBL>, ITable
{
    #region data
    private List<string> listAttacker;
    private List<string> listDefender;
    private List<string> listJudge;
    private List<string> listCoach;

    public AnimationShadowTBL()
    {
        listAttacker = new List<string>();
        listDefender = new List<string>();
        listJudge = new List<string>();
        listCoach = new List<string>();
    }

    public override string ToString()
    {
        // Reports the combined name count across all four roles.
        return String.Format("AnimationShadowTBL({0})", listAttacker.Count + listDefender.Count + listJudge.Count + listCoach.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "AnimationShadowTBL");
    }

    public void Destroy()
    {
        listAttacker.Clear();
        listDefender.Clear();
        listJudge.Clear();
        listCoach.Clear();
    }
    #endregion

    #region TBL read
    private bool LoadData(string path, string file)
    {
        TableReader reader = new TableReader();
        if (false == reader.Open(path, file, false))
            return false;

        string[] split;
        while (reader.ReadLine(out split))
        {
            int cell = 0;
            // The first cell is the role number and the second the state name; any extra cells are
            // ignored.
            int type = Int32.Parse(split[cell++]);
            string stateName = split[cell++];


            List<string> list = null;
            // Role numbers outside the four cases leave list null, so such rows are dropped
            // without an error.
            switch ((AnimationShadowType)type)
            {
                case AnimationShadowType.attacker:
                    list = listAttacker;
                    break;
                case AnimationShadowType.defender:
                    list = listDefender;
                    break;
                case AnimationShadowType.judge:
                    list = listJudge;
                    break;
                case AnimationShadowType.coach:
                    list = listCoach;
                    break;
            }

            // Duplicates are skipped so each name appears once per role, though the same name may
            // be listed under several roles.
            if (list != null && !list.Contains(stateName))
            {
                list.Add(stateName);
            }
        }

        reader.Close();

        return true;
    }
    #endregion

    /// <summary>
    /// Membership uses exact, case-sensitive string equality, so "Run" and "run" are different
    /// states; a role outside the four cases returns false.
    /// </summary>
    public static bool IsUseShadowUpdate(AnimationShadowType type, string stateName)
    {
        switch (type)
        {
            case AnimationShadowType.attacker:
                return Singleton<AnimationShadowTBL>.Inst.listAttacker.Contains(stateName);
            case AnimationShadowType.defender:
                return Singleton<AnimationShadowTBL>.Inst.listDefender.Contains(stateName);
            case AnimationShadowType.judge:
                return Singleton<AnimationShadowTBL>.Inst.listJudge.Contains(stateName);
            case AnimationShadowType.coach:
                return Singleton<AnimationShadowTBL>.Inst.listCoach.Contains(stateName);
            default:
                return false;
        }
    }
}
