namespace Manage
{
    /// <summary>
    /// An entry that User.FilterModule sorts into filters by its filterType.
    /// </summary>
    public interface IFilter
    {
        int filterType { get; }
    }
}
