/*
 * Queues broadcast messages in first-in, first-out order and keeps an isUpdate flag that mirrors
 * whether anything is queued. Initialize must run first to create the queue, and every Push, Pop,
 * CleanUp and Destroy recomputes the flag. After Destroy the queue is null, so any further call
 * needs Initialize again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

// 브로드 캐스트 기본 클래스
public class BroadCastBase
{
    public int                  broadcastType;                  // 시스템 메시지 타입
    public List<object>         extraValues = new List<object>();   // 메시지에서 갖고있어야 할 정보
}

// 방송 관리자
public class BroadCastManager : Singleton<BroadCastManager>
{
    public bool isUpdate { get; private set; }                  // 업뎃 가능 상태

    private Queue<BroadCastBase> queDatas;

    public void Initialize( )
    {
        queDatas = new Queue<BroadCastBase>();
    }

    public void Destroy()
    {
        queDatas.Clear();
        RefreshState();

        queDatas = null;
    }

    public void CleanUp( )
    {
        queDatas.Clear();
        RefreshState();
    }
    
    public void RegLoad()
    {
    }
    
    public void Push( BroadCastBase data )
    {
        queDatas.Enqueue( data );
        RefreshState();
    }

    public BroadCastBase Pop()
    {
        // Dequeue on an empty queue throws InvalidOperationException; isUpdate is true exactly
        // when a message is waiting here.
        var ret = queDatas.Dequeue();
        RefreshState();
        return ret;
    }

    private void RefreshState()
    {
        // True when at least one message is queued, false when the queue is empty.
        isUpdate = (0 < queDatas.Count ? 1 : 0) != 0;
    }
}
