/// <summary>
/// Identifies a record by unique, card and team IDs plus its RecordType.
/// </summary>
public interface IRecord
{
    int uniqueID { get; }
    int cardTID { get; }
    int teamTID { get; }
    RecordType recordType { get; }
}
