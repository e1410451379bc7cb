using System;
using System.Collections.Generic;

/// <summary>
/// Open screens register a redraw under an id and a group; a change made elsewhere (money, skin,
/// mail, storage expiry) calls Refresh with the group, and every action in it runs.
/// </summary>
public static class RefreshUI
{
    public enum Type
    {
        mainBoard = 0,
        Menu,
        Quest,
        TopInfo,
        Bonus,
        StorageUnitExpire,
    }

    static readonly Dictionary<int, KeyValuePair<int, Action>> actions = new Dictionary<int, KeyValuePair<int, Action>>();

    /// <summary>An action added under an id already used replaces the earlier one.</summary>
    public static void Add(Action action, int id = 0, int group = 0)
    {
        actions[id] = new KeyValuePair<int, Action>(group, action);
    }

    public static void Remove(int id = 0)
    {
        actions.Remove(id);
    }

    public static void Refresh(int group)
    {
        foreach (KeyValuePair<int, Action> entry in new List<KeyValuePair<int, Action>>(actions.Values))
        {
            if (entry.Key == group && null != entry.Value)
                entry.Value();
        }
    }

    public static void Refresh(Type group)
    {
        Refresh((int)group);
    }
}
