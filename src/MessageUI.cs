/// <summary>
/// The main UI's short message screen (UI.Message); MainUI.Destroy lets go of it with the main UI.
/// </summary>
public class MessageUI : UIBase
{
	public static MessageUI main { get; set; }
}
