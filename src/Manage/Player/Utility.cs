/*
 * Predicates over PlayerBase cards that sort them by pitcher role and roster membership, combining
 * the card's IsPitcher and IsIncludeToRoster results.
 */
using User;


namespace Manage.Player
{
	public static class  Utility
	{
		public static bool		IsPlayer( PlayerBase card )
		{	
			// Accepts every card without looking at it.
			return true;
		}
		public static bool		IsBatter( PlayerBase card)
		{	
			bool isBatter = true;
			// isBatter != IsPitcher() works out to !IsPitcher(), so this is true for any
			// non-pitcher.
			return isBatter != card.IsPitcher();
		}
		public static bool		IsPitcher( PlayerBase card )
		{	
			bool isBatter = true;
			return isBatter == card.IsPitcher();
		}

		public static bool		IsNonRostetPlayer( PlayerBase card )
		{	
			return !card.IsIncludeToRoster();
		}
		public static bool		IsNonRostetBatter( PlayerBase card)
		{
			return		( card.IsIncludeToRoster() == false ) && ( card.IsPitcher() == false );
		}
		public static bool		IsNonRostetPitcher( PlayerBase card)
		{
			return		( card.IsIncludeToRoster() == false ) && ( card.IsPitcher() == true );
		}
	}

}
