using UnityEngine;

/// <summary>
/// The championship room's test-tool pop-up: the room's cheat button opens it and the
/// championship replies close it.
/// </summary>
public class EventModeChampionshipCheatBoxUI : UIBase
{
    public static EventModeChampionshipCheatBoxUI Open()
    {
        return MainUI.ActiveUI<EventModeChampionshipCheatBoxUI>(UI.EventModeChampionshipCheatBoxUI,
            new UIResc("EventMode", "Championship", "EventModeChampionshipCheatBoxUI"), 920, true, false);
    }

    public static void Close()
    {
        MainUI.InactiveUI<EventModeChampionshipCheatBoxUI>(UI.EventModeChampionshipCheatBoxUI);
    }
}
