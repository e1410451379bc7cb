namespace Match
{
	/// <summary>
	/// One input controller of the match, as GameController keeps them; nothing reads its members.
	/// </summary>
	public class Controller
	{
	}
}
