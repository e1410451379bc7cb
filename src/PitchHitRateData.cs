/*
 * Keeps one batting-average entry per pitch type in a list. AddPitchType registers a type once
 * with rate 0 and ignores repeats. SetHitRate overwrites the rate only for a type already
 * registered and otherwise does nothing. GetPitchHitRate returns the stored rate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class PitchHitRateData
{
    public PitchType type;   // 구질
    public float rate;       // 타율

    public PitchHitRateData()
    {
    }
}

public class PitchHitRate
{
    public List<PitchHitRateData> pitchData = new List<PitchHitRateData>();

    public PitchHitRate()
    {
    }

    public void AddPitchType(PitchType type)
    {
        foreach( PitchHitRateData pitch in pitchData )
        {
            if( pitch.type == type ) return;
        }

        PitchHitRateData data = new PitchHitRateData();
        data.rate = 0.0f;
        data.type = type;
        pitchData.Add(data);
    }

    public void SetHitRate(PitchType type, float rate)
    {
        foreach (PitchHitRateData pitch in pitchData)
        {
            if (pitch.type == type)
            {
                pitch.rate = rate;
                return;
            }
        }
    }

    public float GetPitchHitRate( PitchType type )
    {
        if( null != this.pitchData
            && 0 < this.pitchData.Count )
        {
            foreach( PitchHitRateData pitch in this.pitchData )
            {
                if( pitch.type == type )
                    return pitch.rate;
            }
        }
        // -1 marks a type that was never registered or an empty list, which keeps it distinct from
        // a registered rate of 0.
        return -1.0f;
    }
}
