namespace Net
{
    /// <summary>
    /// Two public boolean flags, each false unless a caller sets it.
    /// </summary>
    public class LoginResult
    {
        public bool isNewAccount = false;
        public bool isRecommandUpdate = false;
    }
}
