using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The overlay that blocks input while the game waits for the server or a scene; made once by
/// MainUI.SettingUI into the main UI's slot 5 (UI.Waiting).
/// </summary>
public class WaitingUI : UIBase
{
	[SerializeField] Text text_Message = null;

	public static WaitingUI main { get; set; }

	/// <summary>Shows or hides the overlay, with an optional message; nothing happens before SettingUI made it.</summary>
	public static void Active(bool _active = true, string message = null)
	{
		if (null == main)
			return;
		if (null != main.text_Message)
			main.text_Message.text = message ?? string.Empty;
		main.SetActive(_active);
	}
}
