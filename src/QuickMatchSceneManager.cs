/// <summary>The quick match scene's state as the protocol asks about it.</summary>
public class QuickMatchSceneManager
{
    /// <summary>True while the result of a played match is on screen.</summary>
    public bool IsStayingResultScene()
    {
        switch (Singleton<QuickMatchManager>.Inst.state)
        {
            case QuickMatch.QuickMatchState.AI_Result:
            case QuickMatch.QuickMatchState.Random_Result:
            case QuickMatch.QuickMatchState.Friend_Result:
                return true;
        }
        return false;
    }
}
