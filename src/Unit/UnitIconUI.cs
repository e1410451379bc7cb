/*
 * Sets one icon image: Apply passes the sprite and the native-size choice to UIUtil.SetImage.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Unit
{
    /// <summary>아이템/재화 아이콘 하나</summary>
    public class UnitIconUI : UIBase
    {
        [SerializeField] Image image_Icon = null;

        public void Apply(Sprite icon, bool bNativeSize)
        {
            UIUtil.SetImage(image_Icon, icon, bNativeSize);
        }
    }
}
