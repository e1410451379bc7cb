/// <summary>
/// Contract for any object that runs one parameterless Action step.
/// </summary>
public interface IAction
{
    void Action();
}
