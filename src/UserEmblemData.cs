/*
 * Holds one emblem row as public fields and derives flags from TID, order and linkID.
 */
using Manage;
using User;

/// <summary>
/// One emblem entry; filterType exposes kind to Manage.IFilter.
/// </summary>
public class UserEmblemData : Manage.IFilter
{
    public int TID;
    public int order;
    public int kind;
    public int nameStringTID;
    public int descriptionStringTID;
    public int linkID;
    public int linkType;
    public string rescName;

    public int filterType { get { return this.kind; } }
    /// <summary>
    /// TIDs 0 and 1 are reserved: 0 marks the default emblem and 1 the AI one.
    /// </summary>
    public bool isDefault { get { return TID == 0; } }
    public bool isAI { get { return TID == 1; } }
    public bool isOnDisplay { get { return 0 < order ? true : false; } }
    /// <summary>
    /// True for a linkID of zero or below: -1 gives true, 5 gives false.
    /// </summary>
    public bool isReward { get { return linkID <= 0 ? true : false; } }
}
