/// <summary>
/// Generic strategy contract whose Execute returns a value of type T.
/// </summary>
public interface ITendency<T>
{
    T Execute();
}
