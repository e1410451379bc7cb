using UnityEngine;

/// <summary>The challenge scene's screen: each part's screen in its own slot.</summary>
public class ChallengeSceneUI : UIManager
{
    public enum UIType
    {
        LobbySceneUI,
        TieBreakDailySceneUI,
        TieBreakDailyMatchResultSceneUI,
        TieBreakWeeklySceneUI,
        TieBreakWeeklyMatchResultSceneUI,
        HomerunRaceSceneUI,
        Max
    }

    public override void Init()
    {
        NewBases((int)UIType.Max);
        base.Init();
    }

    /// <summary>Shows the part's screen (made from its prefab under "Challenge" the first time), or keeps it hidden when _active is false.</summary>
    public T ActiveSubSceneUI<T>(UIType type, bool _active = true) where T : UIBase
    {
        T ui = Active<T>((int)type, new UIResc("Challenge", typeof(T).Name), gameObject);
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
