/*
 * Base for a game mode's description. It returns Editor mode and empty strings, and Apply does
 * nothing; subclasses override these. Only derived classes can set awayValue and homeValue.
 */
using UnityEngine;

namespace Match
{
    public class GameModeInfo
    {
        public GameModeInfo() { }

        public int awayValue { get; protected set; }
        public int homeValue { get; protected set; }

        public string modeString { get { return GetModeString(); } }
        public string awayString { get { return GetValueString(true); } }
        public string homeString { get { return GetValueString(false); } }

        public virtual void Apply(params object[] parameters) { }
        public virtual GameMode GetGameMode() { return GameMode.Editor; }

        public virtual string GetModeString() { return string.Empty; }
        public virtual string GetValueString(bool isAway) { return string.Empty; }
    }
}
