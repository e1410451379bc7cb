namespace User
{
    /// <summary>
    /// A table row that FilterModule groups by its filter type (an emblem's or a skin's kind).
    /// </summary>
    public interface IFilter
    {
        int filterType { get; }
    }
}
