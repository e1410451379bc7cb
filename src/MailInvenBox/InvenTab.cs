/*
 * Inventory tabs: All = 0, then MyClub, League and Common.
 */
namespace MailInvenBox
{
	public enum InvenTab
	{
		All = 0,
		MyClub,
		League,
		Common
	}
}
