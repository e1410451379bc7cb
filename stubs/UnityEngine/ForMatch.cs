// Stand-in for the engine's editor-menu attribute that match components carry; the stand-in has
// no editor, so it only records the menu path.
namespace UnityEngine
{
    [System.AttributeUsage(System.AttributeTargets.Class)]
    public sealed class AddComponentMenuAttribute : System.Attribute
    {
        public AddComponentMenuAttribute(string menuName) { componentMenu = menuName; }
        public string componentMenu { get; }
    }
}
