namespace User
{
    /// <summary>
    /// The union (club of users) the account belongs to; UID 0 is none.
    /// </summary>
    public class Union
    {
        public int UID { get; private set; }
        public string name { get; private set; }

        public void Reset()
        {
            UID = 0;
            name = string.Empty;
        }
    }
}
