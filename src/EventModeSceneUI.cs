using UnityEngine;

/// <summary>The event mode scene's screen: each part's screen in its own slot.</summary>
public class EventModeSceneUI : UIManager
{
    public enum UIType
    {
        ChampionshipLobby,
        ChampionshipRoom,
        ChampionshipMatchStart,
        ChampionshipMatchResult,
        ChampionshipResult,
        Max
    }

    public override void Init()
    {
        NewBases((int)UIType.Max);
        base.Init();
    }

    /// <summary>Shows the part's screen (made from its prefab under "EventMode" the first time), or keeps it hidden when _active is false.</summary>
    public T ActiveSubSceneUI<T>(UIType type, bool _active = true) where T : UIBase
    {
        T ui = Active<T>((int)type, new UIResc("EventMode", typeof(T).Name), gameObject);
        if (null != ui)
            ui.SetActive(_active);
        return ui;
    }

    /// <summary>Hides the screen in the part's slot.</summary>
    public T InactiveSubSceneUI<T>(UIType type) where T : UIBase
    {
        return Inactive<T>((int)type);
    }
}
