/*
 * Singleton that owns the championship manager; champMgr stays null until Initialize creates and
 * initializes it.
 */
using UnityEngine;

public class EventModeManager : Singleton<EventModeManager>
{
    public EventModeManager()
    {
    }

    public EventMode.ChampionshipManager champMgr { get; private set; }

    public void Initialize()
    {
        champMgr = new EventMode.ChampionshipManager();
        champMgr.Initialize();
    }
}
