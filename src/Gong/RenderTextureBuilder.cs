using UnityEngine;

namespace Gong
{
    /// <summary>
    /// The component on the render-texture builder prefabs (player name and number textures) that
    /// ResourceCacheManager instantiates and keeps; the match asks nothing of it.
    /// </summary>
    public class RenderTextureBuilder : MonoBehaviour
    {
    }
}
