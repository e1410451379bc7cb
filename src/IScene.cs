/// <summary>
/// Scene navigation contract: handle back, or move to a sub-scene and tab (default 0).
/// </summary>
public interface IScene
{
    bool OnBack();
    bool OnMove(int subScene, int subTab = 0);
}
