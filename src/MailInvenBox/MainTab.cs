/*
 * Mail box main tabs: Mail = 0 and Inven = 1.
 */
namespace MailInvenBox
{
	public enum MainTab
	{
		Mail = 0,
		Inven
	}
}
