using System;
using System.Reflection;
using UnityEngine;

/// <summary> The program's state at its start, for a test that runs scenes, the network or tables. </summary>
public static class TestWorld
{
    /// <summary>
    /// Closes the connection, clears the packet locks, destroys the UI root and every object and
    /// scene (engine settings back to their defaults), unloads the tables and drops every
    /// Singleton instance (the managers, the network's queues, the tables).
    /// </summary>
    public static void Reset()
    {
        Singleton<NetworkManager>.Inst.Release();
        Packet.UnlockAll(); Packet.UnlockAllAX(); Packet.UnlockAllCX(); Packet.UnlockAllChX();
        MainUI.Destroy();
        Engine.Reset();
        AppScene.Push(null);
        AppData.Destroy();
        foreach (Type t in typeof(AppData).Assembly.GetTypes())
            if (t.IsClass && !t.IsAbstract && !t.ContainsGenericParameters && t.GetConstructor(Type.EmptyTypes) != null)
                typeof(Singleton<>).MakeGenericType(t).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
    }
}
