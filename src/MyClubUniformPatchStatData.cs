using UnityEngine;

/// <summary>
/// Stat bonus granted by one uniform patch.
/// </summary>
public class MyClubUniformPatchStatData
{
    public int tID;                 // 유니폼 패치 TID
    public int stringID;            // 유니폼 패치 이름 TID
    public StatUnit addStat;        // 추가 능력치

    public MyClubUniformPatchStatData()
    {
        addStat = StatUnit.Build();
    }
}
