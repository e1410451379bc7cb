// Stand-in for engine members that the match code calls and the rest of the stand-in lacks: the
// editor-menu attribute of match components (there is no editor, so it only records the menu path),
// Vector2's formatted ToString, which the match writes into its logs, the immediate-mode GUI
// label of the runner-path debug view, and the projector of the ball's landing marker (nothing is
// drawn; the projector keeps its size).
namespace UnityEngine
{
    [System.AttributeUsage(System.AttributeTargets.Class)]
    public sealed class AddComponentMenuAttribute : System.Attribute
    {
        public AddComponentMenuAttribute(string menuName) { componentMenu = menuName; }
        public string componentMenu { get; }
    }

    public static class Vector2FormatExtensions
    {
        public static string ToString(this Vector2 v, string format) => $"({v.x.ToString(format)}, {v.y.ToString(format)})";
    }

    public static class GUI
    {
        public static void Label(Rect position, string text) { }
    }

    public class Projector : Behaviour
    {
        public float orthographicSize { get; set; } = 2f;
    }
}
