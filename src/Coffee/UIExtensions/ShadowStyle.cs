using UnityEngine;

namespace Coffee.UIExtensions
{
    /// <summary>
    /// UI shadow style.
    /// </summary>
    public enum ShadowStyle
    {
        None,
        Shadow,
        Outline,
        Outline8,
        Shadow3,
    }
}
