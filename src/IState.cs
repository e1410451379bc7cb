/// <summary>
/// State contract with Enter, Execute and Exit hooks, as driven through a state manager.
/// </summary>
public interface IState
{
    void Enter();
    void Execute();
    void Exit();
}
