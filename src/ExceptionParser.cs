/// <summary>
/// Turns an exception raised while handling a packet into the text the scene shows or logs: its
/// type, message and where it was thrown.
/// </summary>
public class ExceptionParser
{
    readonly System.Exception e;

    public ExceptionParser(System.Exception e)
    {
        this.e = e;
    }

    public override string ToString()
    {
        return string.Format("{0}: {1}\n{2}", e.GetType().Name, e.Message, e.StackTrace);
    }
}
