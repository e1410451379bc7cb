namespace User
{
    /// <summary>
    /// The union (club) the account belongs to; UID 0 is none.
    /// </summary>
    public class Union
    {
        public int UID;
        public string name = string.Empty;

        public void Reset()
        {
            UID = 0;
            name = string.Empty;
        }
    }
}
