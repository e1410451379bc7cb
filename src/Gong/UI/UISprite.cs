/*
 * An Image that passes sprite setting to UIUtil and state coloring to ColorUnit; its two color
 * methods do the same thing.
 */
using UnityEngine.UI;
using UnityEngine.U2D;

namespace Gong.UI
{
    /// <summary>상태별 색(ColorUnit)을 갖는 Image</summary>
    public class UISprite : Image
    {
        public void SetImage(SpriteAtlas atlas, string spriteName) { UIUtil.SetImage(this, atlas, spriteName); }

        public void SetColorOption(ColorUnit.State state) { ColorUnit.SetColor(this, state); }

        public void SetColorUnit(ColorUnit.State state) { ColorUnit.SetColor(this, state); }
    }
}
