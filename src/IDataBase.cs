/// <summary>
/// Contract for a database module set up against a scene and given records by key.
/// </summary>
public interface IDataBase
{
    bool Initialize(IScene obj);
    void Destroy();
    void OnReadDataBase(int key, Gong.DB.DataBaseReader reader);
}
