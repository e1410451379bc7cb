namespace Net
{
    /// <summary>
    /// Protocol of the match-making server (SERVER_TYPE.CSERVER). The client sends and reads
    /// none of its packets by name yet; the type carries the packet ids of that server's replies.
    /// </summary>
    public enum PROTOCOL_TYPE_CX
    {
    }
}
