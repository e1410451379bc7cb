/*
 * Two shortcuts that wrap a numeric template ID in a UIResc and pass it to MainUI.ActiveUI or to a
 * UIManager's Active, returning the result typed as the caller's UIBase subclass.
 */
using UnityEngine;

namespace BundleResc
{
	public static class Utility
	{
		public static T Get<T>(UI ui, int tID, int depth, bool isActive = true) where T : UIBase
		{
			return MainUI.ActiveUI<T>(ui, new UIResc(tID), depth, isActive, false);
		}

		public static T Get<T>(int type, int tID, UIManager uiMgr, GameObject goParent, bool _find = false, bool _make = false) where T : UIBase
		{
			return uiMgr.Active<T>(type, new UIResc(tID), goParent, _find, _make);
		}
	}
}
