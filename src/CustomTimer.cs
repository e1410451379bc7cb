using UnityEngine;

/// <summary>
/// Elapsed-time counter that callers tick themselves. Turning it on starts a fresh count (a
/// runner's next leg, a steal's delay, a box's close delay each from 0; the accelerating run
/// turns it on only when it is off, and a run carrying time over sets Time after turning it on);
/// turning it off keeps Time.
/// </summary>
public class CustomTimer
{
    bool active;
    public bool Active
    {
        get { return active; }
        set { if (value) Time = 0f; active = value; }
    }
    public float Time { get; set; }

    public void AddDeltaTime()
    {
        Time += UnityEngine.Time.deltaTime;
    }
}
