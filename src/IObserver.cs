/// <summary>
/// Contract for an observer that is notified through a parameterless Update call.
/// </summary>
public interface IObserver
{
    void Update();
}
