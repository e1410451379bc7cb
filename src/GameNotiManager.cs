/*
 * Tracks game notifications per type in two parallel maps, one for icons and one for message-box
 * entries. Each entry is a GameNotification holding a total count, a read count and an optional
 * expiry timer. UpdateNotification is the usual entry point: a positive count adds or refreshes
 * both entries, and zero or less removes both. The message counters walk the message map, counting
 * entries whose isShow holds and, among those, entries with unread items. ReadAll marks every
 * message as read.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameNotification
{
    public GameNotiType notiType;
    public int readCount;
    public int notiCount;
    /// <summary>
    /// -1 means no timer; isShow then depends only on notiCount.
    /// </summary>
    public int remainSec = -1;
    public ExpireTimer expireTimer = new ExpireTimer();

    /// <summary>
    /// Shown when there is a positive count and either no timer (remainSec below 0) or an expired
    /// timer; with remainSec 30 the entry stays hidden until the timer reports expiry.
    /// </summary>
    public bool isShow { get { return notiCount > 0 && (remainSec < 0 || expireTimer.isExpire); } }
    /// <summary>
    /// Clamped at zero: notiCount 5 with readCount 7 gives 0 rather than -2.
    /// </summary>
    public int newCount { get { return Mathf.Max(0, notiCount - readCount); } }

    public void Read()
    {
        // newCount becomes 0 until a later update raises notiCount above this value.
        readCount = notiCount;
    }
}

public class GameNotiManager : Singleton<GameNotiManager>
{
    private Dictionary<GameNotiType, GameNotification> dicIcons;
    private Dictionary<GameNotiType, GameNotification> dicMessages;

    public int notiIconCount { get { return dicIcons.Count; } }
    public int notiMessageCount { get { return dicMessages.Count; } }
    public int notiShowMsgCount { get { return GetMessageCount(); } }
    public int newNotiMessageCount { get { return GetNewMessageCount(); } }

    public void Initialize()
    {
        dicIcons = new Dictionary<GameNotiType, GameNotification>();
        dicMessages = new Dictionary<GameNotiType, GameNotification>();
    }

    public void UpdateNotification(GameNotiType notiType, int count, int remainSec)
    {
        if(count <= 0)
        {
            DelNotiIcon(notiType);
            DelNotiMessage(notiType);
        }
        else
        {
            AddNotiIcon(notiType, count, remainSec);
            AddNotiMessage(notiType, count, remainSec);
        }
    }

    #region Notification Icon
    public GameNotification AddNotiIcon(GameNotiType notiType, int count, int remainSec)
    {
        GameNotification noti = FindNotiIcon(notiType);
        if (noti == null)
        {
            noti = new GameNotification();
            noti.notiType = notiType;
            noti.notiCount = 0;
            dicIcons.Add(notiType, noti);
        }
        // A refresh overwrites the count and remainSec but keeps readCount, so unread items are
        // counted against the new total.
        noti.notiCount = count;
        noti.remainSec = remainSec;
        // A fresh timer is created only for non-negative remainSec; a negative value keeps the old
        // timer object, which isShow then ignores.
        if(0 <= remainSec)
        {
            noti.expireTimer = new ExpireTimer();
            noti.expireTimer.Active(remainSec);
        }
        return noti;
    }

    public GameNotification FindNotiIcon(GameNotiType notiType)
    {
        GameNotification noti = null;
        dicIcons.TryGetValue(notiType, out noti);
        return noti;
    }

    public GameNotification DelNotiIcon(GameNotiType notiType)
    {
        GameNotification noti = null;
        if (dicIcons.ContainsKey(notiType))
        {
            noti = dicIcons[notiType];
            dicIcons.Remove(notiType);
        }
        return noti;
    }

    public bool IsExpire(GameNotiType notiType)
    {
        GameNotification noti = FindNotiIcon(notiType);
        if (noti == null) return false;
        // Reads the icon's timer regardless of remainSec; an icon type not in the map gives false.
        return noti.expireTimer.isExpire;
    }
    #endregion Notification Icon

    #region Notification Message Box
    public GameNotification AddNotiMessage(GameNotiType notiType, int count, int remainSec)
    {
        GameNotification noti = FindNotiMessage(notiType);
        if (noti == null)
        {
            noti = new GameNotification();
            noti.notiType = notiType;
            noti.notiCount = 0;
            dicMessages.Add(notiType, noti);
        }
        noti.notiCount = count;
        noti.remainSec = remainSec;
        if (0 <= remainSec)
        {
            noti.expireTimer = new ExpireTimer();
            noti.expireTimer.Active(remainSec);
        }
        return noti;
    }

    public GameNotification FindNotiMessage(GameNotiType notiType)
    {
        GameNotification noti = null;
        dicMessages.TryGetValue(notiType, out noti);
        return noti;
    }

    public GameNotification GetNotiMessage(int index)
    {
        // Indexes follow the dictionary's enumeration order; a negative index or one past the last
        // entry gives null.
        int count = 0;
        foreach(var data in dicMessages)
        {
            if (count++ != index) continue;
            return data.Value;
        }
        return null;
    }

    public GameNotification DelNotiMessage(GameNotiType notiType)
    {
        GameNotification noti = null;
        if (dicMessages.ContainsKey(notiType))
        {
            noti = dicMessages[notiType];
            dicMessages.Remove(notiType);
        }
        return noti;
    }

    public void ClearNotiMessage()
    {
        dicMessages.Clear();
    }

    // 말풍선에 표기되는 개수를 반환(유효시간 체크)
    private int GetMessageCount()
    {
        // Counts only entries that pass isShow, so entries with a running timer or a zero count
        // are left out.
        int msgCount = 0;
        foreach(var data in dicMessages)
        {
            if (!data.Value.isShow) continue;
            msgCount++;
        }
        return msgCount;
    }

    public void ReadAll()
    {
        // Marks every entry as read, including entries that are currently hidden by their timer.
        foreach (var data in dicMessages)
            data.Value.Read();
    }

    private int GetNewMessageCount()
    {
        int newMsgCount = 0;
        // Counts entries, not items: two visible entries with 3 and 1 unread items give 2.
        foreach (var data in dicMessages)
        {
            if (!data.Value.isShow) continue;
            if(0 < data.Value.newCount)
                newMsgCount++;
        }
        return newMsgCount;
    }
    #endregion Notification Message Box
}
