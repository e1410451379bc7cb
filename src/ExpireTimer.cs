using System;

/// <summary>
/// 만료 시각을 기억하는 타이머. Active(초)로 지금부터 그 시간 뒤에 만료된다.
/// 한 번도 Active하지 않았거나 0 이하로 Active하면 곧바로 만료 상태.
/// </summary>
public partial class ExpireTimer
{
    public DateTime expireTime { get; private set; } = DateTime.MinValue;

    public void Active(int seconds) { Active(TimeSpan.FromSeconds(seconds)); }

    public void Active(float seconds) { Active(TimeSpan.FromSeconds(seconds)); }

    public void Active(TimeSpan remain) { expireTime = DateTime.Now + remain; }

    public bool isExpire { get { return DateTime.Now >= expireTime; } }

    /// <summary>남은 시간. 만료되면 0.</summary>
    public TimeSpan remainTime { get { return isExpire ? TimeSpan.Zero : expireTime - DateTime.Now; } }

    public double totalSeconds { get { return remainTime.TotalSeconds; } }
    public int days { get { return remainTime.Days; } }
    public int hours { get { return remainTime.Hours; } }
    public int minutes { get { return remainTime.Minutes; } }
    public int seconds { get { return remainTime.Seconds; } }
}
