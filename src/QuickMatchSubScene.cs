/// <summary>The quick match's parts that the mode select moves to (QuickMatchScene.OnMove).</summary>
public class QuickMatchSubScene
{
    /// <summary>Each part's number is its QuickMatchMode.</summary>
    public enum Type
    {
        Match_vsAI      = QuickMatchMode.VS_AI,
        Match_vsUser    = QuickMatchMode.VS_Random,
        Match_vsFriend  = QuickMatchMode.VS_Friend,
    }
}
