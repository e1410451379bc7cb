/// <summary>
/// A login state that exposes its sequence state manager and its login scene.
/// </summary>
public interface ILoginSequence : IState
{
    TStateManager<LoginSequence> sequenceMgr { get; }
    LoginScene scene { get; }
}
