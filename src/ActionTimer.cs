/*
 * Runs a callback once a countdown held in an ExpireTimer runs out, with Action polled each frame
 * or tick. The constructor arms the timer at once through Refresh, and on expiry the timer either
 * re-arms with the same seconds when isRepeat is set or disarms itself through Expire.
 */
using UnityEngine;

/// <summary>
/// remainTimer 활성화는 자동이며
/// 만료시 Action이 호출된다. 
/// isRepeat이 false인 경우 만료되면 타이머는 비활성화 된다
/// false로 설정 필요시 isRepeat = false로 해서 생성하면 된다.
/// </summary>
public class ActionTimer 
{
    #region 멤버 변수
    private int timeSec;
    private bool isStart;

    public ExpireTimer remainTimer = new ExpireTimer();

    private System.Action action;
    #endregion

    #region 멤버 변수 : 프로퍼티
    /// <summary>
    /// A positive period is required, so after Expire zeroes timeSec, or when the timer is built
    /// with 0 or a negative value, this stays false and Action does nothing.
    /// </summary>
    public bool isExpire { get { return 0 < this.timeSec && this.remainTimer.isExpire; } }
    public bool isRepeat { get; private set; }
    #endregion

    #region 멤버 함수
    public ActionTimer(int timeSec, System.Action action, bool isRepeat = false)
    {
        this.timeSec = timeSec;
        this.isRepeat = isRepeat;

        this.Refresh(timeSec, action);
    }

    public void Action()
    {
        if (true == this.isStart && true == this.isExpire)
        {         
            // The repeat branch reads this.timeSec only after the callback returns, so a Refresh
            // called inside the callback sets the period used for re-arming.
            if (null != this.action) { this.action(); }

            if(true == this.isRepeat)
            {
                this.Refresh(this.timeSec, this.action);
            }
            else
            {
                this.Expire();
            }
        }
    }

    public void Refresh(int timeSec, System.Action action)
    {
        this.timeSec = timeSec;
        this.action = action;

        this.isStart = true;
        this.remainTimer.Active(timeSec);
    }

    private void Expire()
    {
        this.timeSec = 0;
        this.isStart = false;
        this.action = null;
        this.remainTimer.Active(0);
    }
    #endregion
}
