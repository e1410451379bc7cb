/*
 * Drives the computer side's in-game choices from live match state, read through a GameManager
 * given at construction. The substitution checks for pitcher, batter, runner and defender each
 * return null, so callers get no change. CalcAIContactMiss rolls whether a swing misses the
 * current pitch. ConvertIndex_HitPos maps a point to one of 25 cells around the strike zone.
 */
using System.Collections.Generic;
using UnityEngine;
using Match;

public class AIPlayerFunction 
{
    /// <summary>
    /// Set only in the constructor. The properties below read through it on every access, so they
    /// follow whichever team is attacking or defending at that moment.
    /// </summary>
    private Match.GameManager gameMgr { get; set; }
    public Match.GameInfo gameInfo { get { return gameMgr.gameInfo; } }
    public PlayerManager playerMgr { get { return gameMgr.playerMgr; } }
    public Match.Player pitcher { get { return gameMgr.defenseTeam.pitcher; } }
    public Match.Player batter { get{ return gameMgr.attackTeam.curBatter; } }
    public AIPlayerFunction(Match.GameManager gm)
    {
        this.gameMgr = gm;
    }

    /// <summary>
    /// AI 투수 교체.
    /// </summary>
    /// <returns>교체하는 투수 포인터.</returns>
    public Match.Player CheckPitcherChange()
    {
        return null;
    }

    public Match.Player CheckPitcherChange_AllStar()
    {
        return null;
    }

    /// <summary>
    /// AI 타자 교체. ( 대타 )
    /// </summary>
    /// <returns>다음 타자 포인터.</returns>
    public Match.Player CheckBatterChange()
    {
        return null;
    }

    /// <summary>
    /// AI 주루 대주자.
    /// </summary>
    /// <param name="outPlayer">아웃되는 선수.</param>
    /// <returns>교체할 선수 포인터.</returns>
    public Match.Player CheckRunnerChange(out Match.Player outPlayer)
    {
        outPlayer = null;
        return null;
    }

    /// <summary>
    /// AI 수비수 교체. ( 대수비 )
    /// </summary>
    /// <param name="outPlayer">아웃되는 수비수.</param>
    /// <returns>교체할 수비수 포인터.</returns>
    public Match.Player CheckDefenderChange(out Match.Player outPlayer)
    {
        List<AIDefenseChangeData> data = AIDefenseChangeConstTBL.GetData();

        outPlayer = null;
        return null;
    }

    public bool CalcAIContactMiss()
    {
        // A pitch ID below 1 means no pitch is selected, so there is nothing to roll against and
        // the swing does not miss.
        if (gameInfo.pitchTID < 1)
        {
            return false;
        }
        var pitch = pitcher.playerAttribute.GetPitch(gameInfo.pitchTID);
        if (pitch == null)
        {
            return false;
        }

        // The chance is the sum of three MatchUtility.LerpByStat terms. Each takes a MAX and a MIN
        // table constant plus a stat: the pitch velocity, a fixed 1 for contact, and movement
        // scaled by 0.01 (movement 80 passes 0.8).
        float fPer =  MatchUtility.LerpByStat(GlobalConstTBL.GetValue(GlobalConstType.MissSwing_SPD_MAX), GlobalConstTBL.GetValue(GlobalConstType.MissSwing_SPD_MIN), pitch.velocity) +
                      MatchUtility.LerpByStat(GlobalConstTBL.GetValue(GlobalConstType.MissSwing_CON_MAX), GlobalConstTBL.GetValue(GlobalConstType.MissSwing_CON_MIN), 1f) +
                      MatchUtility.LerpByStat(GlobalConstTBL.GetValue(GlobalConstType.MissSwing_MOV_MAX), GlobalConstTBL.GetValue(GlobalConstType.MissSwing_MOV_MIN), pitch.movement * 0.01f);

        // Fail and Normal releases scale the chance by their table factors; any other release
        // leaves it unscaled.
        switch (gameInfo.pitchRelease)
        {
            case PitchRelease.Fail:
                fPer *= GlobalConstTBL.GetValue(GlobalConstType.AIPitchControl_FAIL);
                break;
            case PitchRelease.Normal:
                fPer *= GlobalConstTBL.GetValue(GlobalConstType.AIPitchControl_Normal);
                break;
        }

        if (MatchUtility.CheckRandomPer100(fPer) == true)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Splits the strike zone into thirds and adds a one-third band on every side, giving a 5x5
    /// grid numbered row*5+column. Rows run top to bottom, so rows 0 and 4 and columns 0 and 4 lie
    /// outside the zone. Columns are measured from x=0 rather than from the zone centre. A point at
    /// the zone centre is below centre+0.5·h/3, so it falls in row 2, and left of 0.5·w/3, so
    /// column 2, giving index 12.
    /// </summary>
    private int ConvertIndex_HitPos(Vector2 hitPos)
    {
        float fZoneY;
        var zoneCenter = MatchUtility.strikeZoneCenter;
        fZoneY = zoneCenter.y;
        float fZoneX;
        var zoneSize = MatchUtility.strikeZoneSize;
        fZoneX = zoneSize.width / 3;
        float fZoneDiffY = MatchUtility.strikeZoneSize.height / 3;

        for (int y = 0; y < 5; y++)
        { // 0 ~ 4 Y
            if (y == 4 || (fZoneY + (fZoneDiffY * 1.5f)) - (fZoneDiffY * y) < hitPos.y)
            {
                for (int x = 0; x < 5; x++)
                { // 0 ~ 4 X
                    if (x == 4 || hitPos.x < (fZoneX * -1.5f) + (fZoneX * x))
                    {
                        return (y * 5) + x;
                    }
                }
            }
        }
        return 0;
    }
}
