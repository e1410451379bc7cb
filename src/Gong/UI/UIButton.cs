/*
 * A Unity UI Button under the Gong.UI namespace that adds no behaviour.
 */
namespace Gong.UI
{
    public class UIButton : UnityEngine.UI.Button
    {
    }
}
