/*
 * Counts how often each pitch type is thrown and turns those counts into percentages of all
 * throws. Each type is registered once with its pitch TID and a count of 0, and later
 * registrations of the same type are ignored. AddPitchCount only increments types that are already
 * registered. PlayerPitchUseRate seeds the list from a player's pitch attributes, so unregistered
 * pitches are never counted.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PitchUseRateData
{
    public PitchType type;   // 구질
    public int pitchTID;	 // 구종 TID
    public int count;		 // 사용 횟수

    public PitchUseRateData()
    {
    }
}

public class PitchUseRate
{
    public List<PitchUseRateData> pitchData = new List<PitchUseRateData>();

    public PitchUseRate()
    {
    }

    public void AddPitchType(PitchType type, int pitchTID)
    {
        foreach (PitchUseRateData pitch in pitchData)
        {
            if (pitch.type == type) return;
        }

        PitchUseRateData data = new PitchUseRateData();
        data.pitchTID = pitchTID;
        data.count = 0;
        data.type = type;
        pitchData.Add(data);
    }

    public void AddPitchCount(PitchType type)
    {
        foreach (PitchUseRateData pitch in pitchData)
        {
            if (pitch.type == type)
            {
                pitch.count = pitch.count + 1;
                return;
            }
        }
    }

    public float GetPitchUseRate(PitchType type)
    {
        int sumOfCount = GetAllPitchCount();
        int pitchCount = GetPitchUseCount(type);
        // The percentage is this type's count over the sum of all counts, times 100. Example:
        // counts of 3 and 1 give 3 / 4 * 100 = 75 for the first type. A zero count returns 0
        // before any division happens, which also covers a total of 0.
        return (pitchCount == 0) ? 0.0f : (float)pitchCount / (float)sumOfCount * 100.0f;
    }

    public int GetAllPitchCount()
    {
        int sumOfCount = 0;
        foreach (PitchUseRateData pitch in pitchData)
        {
            sumOfCount = sumOfCount + pitch.count;
        }

        return sumOfCount;
    }

    public int GetPitchUseCount(PitchType type)
    {
        foreach (PitchUseRateData pitch in pitchData)
        {
            if (pitch.type == type)
                return pitch.count;
        }
        return 0;
    }
}

public class PlayerPitchUseRate : PitchUseRate
{
    public PlayerPitchUseRate(Match.Player player)
    {
        // Checks PitchType values 0 through 7. It skips a pitch the player lacks or one whose TID
        // is 0 or below.
        for (int i = 0; i < 8; ++i)
        {
            PlayerPitchStat pitch = player.playerAttribute.GetPitch((PitchType)i);
            if (pitch == null || 0 >= pitch.pitchTID) continue;
            this.AddPitchType((PitchType)i, pitch.pitchTID);
        }
    }
}
