/// <summary>
/// Contract for an event started with a finish callback and stopped by Break.
/// </summary>
public interface IEvent
{
    bool Active(dgEventFinish onFinish);
    void Break();
}
