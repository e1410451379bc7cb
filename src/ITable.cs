/// <summary>
/// Contract for a data table that reports whether it initialized and can be destroyed.
/// </summary>
public interface ITable
{
    bool Initialize();
    void Destroy();
}
