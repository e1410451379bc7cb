using UnityEngine;

/// <summary>
/// Elapsed-time counter that callers tick themselves. Turning it on or off leaves Time alone;
/// callers reset Time where they need a fresh count.
/// </summary>
public class CustomTimer
{
    public bool Active { get; set; }
    public float Time { get; set; }

    public void AddDeltaTime()
    {
        Time += UnityEngine.Time.deltaTime;
    }
}
