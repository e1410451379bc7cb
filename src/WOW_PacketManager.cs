/*
 * Tracks in-flight requests as static per-protocol lock lists and flags when locks stay held too
 * long. Packet.Lock adds a protocol value if it is absent and stamps one shared lockedTime; Unlock
 * removes it. PacketChecker runs a once-per-second coroutine that asks Packet.IsDisorder against
 * its normalTime threshold. On a hit it logs and clears the locks, then calls the registered
 * callback. PacketHandler<T> is a separate dispatch table mapping enum values to receive actions.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PacketChecker : MonoBehaviour
{
    /// <summary>
    /// Callback raised after a disorder is detected and the locks have been cleared.
    /// </summary>
    public delegate void	dgOnDisorder();
    dgOnDisorder			onDisorder;

    /// <summary>
    /// Threshold in seconds handed to Packet.IsDisorder.
    /// </summary>
    float					normalTime;

    /// <summary>
    /// While true, Checking does nothing; OnApplicationPause sets it.
    /// </summary>
    bool					pauseState;

    void Awake()
    {
        // The coroutine loops forever and is tied to this component's lifetime.
        StartCoroutine(Doing());
    }
    IEnumerator Doing()
    {
        while(true)
        {
            Checking();
            // Checks happen about once per second, so detection can lag the threshold by up to a
            // second.
            yield return new WaitForSeconds(1.0f);
        }
    }
    void Checking()
    {
        if(pauseState == true)
        {
            return;
        }

        if(Packet.IsDisorder(normalTime))
        {
            Debug.LogError("~~~~~~~~~~~~ Network packet disorder ~~~~~~~~~~~~");
            // Locks are cleared before the callback, so the callback already sees the emptied
            // lists.
            UnlockAll();

            if(onDisorder != null)
            {
                onDisorder();
            }
        }
    }

    void OnApplicationPause(bool pauseStatus)
    {
        pauseState              = pauseStatus;
        if(pauseStatus == false)
        {            
            // Restamping on resume keeps time spent paused from counting toward the disorder
            // threshold.
            Packet.RefreshLockTime();
        }        
    }

    /// <summary>
    /// Reuses an existing component on the GameObject and overwrites its callback and threshold. A
    /// second call replaces the first callback rather than adding to it.
    /// </summary>
    public static PacketChecker		Active(GameObject go, float _normalTime, dgOnDisorder _onDisorder)
    {
        PacketChecker pkChecker = go.GetComponent<PacketChecker>();
        if(pkChecker == null)
        {
            pkChecker           = go.AddComponent<PacketChecker>();
        }

        if(pkChecker != null)
        {
            pkChecker.onDisorder    = _onDisorder;
            pkChecker.normalTime    = _normalTime;
        }

        return pkChecker;
    }

    public static void Refresh(float _normalTime)
    {
        // Finds a PacketChecker in the scene. Nothing happens if none exists.
        PacketChecker pk        = GameObject.FindObjectOfType<PacketChecker>();
        if(pk != null)
        {
            pk.normalTime       = _normalTime;
        }
    }
    public static void UnlockAll()
    {
        // Logs before clearing so the held protocols still show up in the log.
        Packet.LogLockedPacket();
        Packet.UnlockAll();
        Packet.UnlockAllAX();
    }
}

public class Packet
{
    /// <summary>
    /// One list per protocol enum family. Each value appears at most once because Lock refuses
    /// duplicates.
    /// </summary>
    static private List<Net.PROTOCOL_TYPE>		packetLock		= new List<Net.PROTOCOL_TYPE>();
    static private List<Net.PROTOCOL_TYPE_AX>	packetAXLock	= new List<Net.PROTOCOL_TYPE_AX>();
	static private List<Net.PROTOCOL_TYPE_CX>	packetCXLock	= new List<Net.PROTOCOL_TYPE_CX>();
	static private List<Net.PROTOCOL_TYPE_CHX>	packetChXLock	= new List<Net.PROTOCOL_TYPE_CHX>();
	/// <summary>
	/// A single timestamp shared by all lists. Any new lock restarts the clock for locks taken
	/// earlier. Example: a lock at t=0 and another at t=20 with normalTime 30 is not reported until
	/// about t=50.
	/// </summary>
	static System.DateTime			lockedTime		= System.DateTime.Now;

	// 게임서버 패킷 락
	static public bool IsLock(Net.PROTOCOL_TYPE type)
    {
        // Linear scan; the lists hold only the requests currently in flight.
        foreach(Net.PROTOCOL_TYPE lockType in packetLock)
        {
            if(lockType == type)
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Returns false without restamping lockedTime when the type is already locked, so the caller
    /// can skip a duplicate request.
    /// </summary>
    static public bool Lock(Net.PROTOCOL_TYPE type)
    {
        if(IsLock(type) == true)
        {
            return false;
        }

        packetLock.Add(type);
        RefreshLockTime();
        return true;
    }
    static public void Unlock(Net.PROTOCOL_TYPE type)
    {
        // List.Remove ignores an absent value, so unlocking twice is harmless.
        packetLock.Remove(type);
    }
    static public void UnlockAll()
    {
        packetLock.Clear();
    }

	// 에이젼트 서버 패킷 락
	static public bool IsLock(Net.PROTOCOL_TYPE_AX type)
	{
		foreach (Net.PROTOCOL_TYPE_AX lockType in packetAXLock)
		{
			if (lockType == type)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Same pattern as the PROTOCOL_TYPE overload, on packetAXLock.
	/// </summary>
	static public bool Lock(Net.PROTOCOL_TYPE_AX type)
	{
		if (IsLock(type) == true)
		{
			return false;
		}

		packetAXLock.Add(type);
		RefreshLockTime();

		return true;
	}

	static public void Unlock(Net.PROTOCOL_TYPE_AX type)
	{
		packetAXLock.Remove(type);
	}

	static public void UnlockAllAX()
	{
		packetAXLock.Clear();
	}

	// 매치메이킹 서버 패킷 락	
	static public bool IsLock(Net.PROTOCOL_TYPE_CX type)
	{
		foreach (Net.PROTOCOL_TYPE_CX lockType in packetCXLock)
		{
			if (lockType == type)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Same pattern, on packetCXLock.
	/// </summary>
	static public bool Lock(Net.PROTOCOL_TYPE_CX type)
	{
		if (IsLock(type) == true)
		{
			return false;
		}

		packetCXLock.Add(type);
		RefreshLockTime();

		return true;
	}

	static public void Unlock(Net.PROTOCOL_TYPE_CX type)
	{
		packetCXLock.Remove(type);
	}

	static public void UnlockAllCX()
	{
		packetCXLock.Clear();
	}

	// 챔피언 서버 패킷 락
	static public bool IsLock(Net.PROTOCOL_TYPE_CHX type)
	{
		foreach (Net.PROTOCOL_TYPE_CHX lockType in packetChXLock)
		{
			if (lockType == type)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Same pattern, on packetChXLock.
	/// </summary>
	static public bool Lock(Net.PROTOCOL_TYPE_CHX type)
	{
		if (IsLock(type) == true)
		{
			return false;
		}

		packetChXLock.Add(type);
		RefreshLockTime();

		return true;
	}

	static public void Unlock(Net.PROTOCOL_TYPE_CHX type)
	{
		packetChXLock.Remove(type);
	}

	static public void UnlockAllChX()
	{
		packetChXLock.Clear();
	}


	/// <summary>
	/// Returns true when packetLock or packetAXLock holds an entry and at least normalTime seconds
	/// have passed since lockedTime. Example with normalTime 30: false at 29 s, true at 31 s.
	/// </summary>
	static public bool IsDisorder(float normalTime)
    {
        if((packetLock.Count == 0) && (packetAXLock.Count == 0))
        {
            return false;
        }
        if((System.DateTime.Now - lockedTime).TotalSeconds < normalTime)
        {
            return false;
        }
        return true;
    }
    static public void RefreshLockTime()
    {
        lockedTime      = System.DateTime.Now;
    }

    static public void LogLockedPacket()
    {
        if(0 < packetLock.Count)
        {
            foreach(Net.PROTOCOL_TYPE type in packetLock)
            {
				// Each entry is logged as its numeric value and its enum name.
				Debug.LogErrorFormat(" >> [{0}].{1}", (int)type, type.ToString());
            }
        }
        if(0 < packetAXLock.Count)
        {
            foreach(Net.PROTOCOL_TYPE_AX type in packetAXLock)
            {
				Debug.LogErrorFormat(" >> [{0}].{1}", (int)type, type.ToString());
            }
        }
		if(0 < packetCXLock.Count)
		{
			foreach (Net.PROTOCOL_TYPE_CX type in packetCXLock)
			{
				Debug.LogErrorFormat(" >> [{0}].{1}", (int)type, type.ToString());
			}
		}
    }

};

/// <summary>
/// Maps each key to exactly one action. A second Register for the same key logs and asserts, and
/// the first action is kept.
/// </summary>
public class PacketHandler<T> where T : struct
{
    Dictionary<T, System.Action<PacketRead>>    dicAction   = new Dictionary<T, System.Action<PacketRead>>();

    public void Register(T type, System.Action<PacketRead> action)
    {
        if(dicAction.ContainsKey(type) == true)
        {
            Debug.LogErrorFormat("[Recv.Packet] It already exists!!! : {0}", type);
            Debug.Assert(false);
            return;
        }
        dicAction.Add(type, action);
    }

    public void Cleanup()
    {
        dicAction.Clear();
    }
    /// <summary>
    /// Returns false without invoking when the key is missing or its action is null; logging of
    /// that case can be turned off with log_error. Otherwise the action runs synchronously, and any
    /// exception it throws reaches the caller.
    /// </summary>
    public bool OnRecvMessage(T type, PacketRead reader, bool log_error = true)
    {
        System.Action<PacketRead> action        = null;
        if(dicAction.TryGetValue(type, out action) == false)
        {
            if(log_error == true)
            {
                Debug.LogErrorFormat("[Recv.Packet] protocol({0}) function find is failed!", type);
            }
            return false;
        }

        if(action == null)
        {
            if(log_error == true)
            {
                Debug.LogErrorFormat("[Recv.Packet] protocol({0}) function is null pointer!", type);
            }
            return false;
        }

        Debug.LogFormat("[NET] procotol receive!!! : {0}", type);
        action(reader);
        return true;
    }
};
