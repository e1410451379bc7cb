/*
 * Holds the state shared by the mail and inventory popup: the loaded mail list, its paging
 * counters and selection, the current tab and inventory filter, and a close callback. Reset
 * restores every default before the popup opens, while ResetInven clears only the inventory
 * fields.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MailInvenBox {
	public class SetInfo {
		public MainTab curMainTab;

		// 메일
		public List<MailBox.MailData> lstMail = new List<MailBox.MailData>();
		public List<int> selectedMail = new List<int>();
		public bool isResetList = true;
		public int curMailPage = 1;
		public int maxMailPage = 0;
		public int maxMailCount = 0;
		/// <summary>
		/// One-based index of the next mail to request. With 10 mails loaded it is 11.
		/// </summary>
		public int lastMailIndex { get { return lstMail.Count+1; } }
		/// <summary>
		/// Total reported minus loaded. For example, 25 total and 10 loaded gives 15, and
		/// isLastMail turns true once this reaches zero or below.
		/// </summary>
		public int remainMailCount { get { return maxMailCount - lstMail.Count; } }
		public bool isLastMail { get { return remainMailCount <= 0; } }
		public int viewMailCount { get { return 6; } }
		public int reqMailCount { get { return 10; } }

		// 인벤토리
		public InvenTab curInvenTab;
		public int curFilterType;
		/// <summary>
		/// Derived on each read from curInvenTab. All, and any tab without a case, map to
		/// ItemStorageCategory.None.
		/// </summary>
		public ItemStorageCategory curFilterTab { get { return ConvertToInvenTab(curInvenTab); } }
		public ItemBase curItemBase = null;

		public System.Action onClose = null;

		public void Reset() {
			curMainTab = MainTab.Mail;

			lstMail.Clear();
			selectedMail.Clear();
			this.isResetList = true;
			curMailPage = 1;
			maxMailPage = 0;

			curInvenTab = InvenTab.All;
			// -1 is the default filter value that both reset methods write.
			curFilterType = -1;
			curItemBase = null;

			onClose = null;
		}

		public void ResetInven() {
			curInvenTab = InvenTab.All;
			curFilterType = -1;
			curItemBase = null;
		}

		/// <summary>
		/// Removes only the first mail with a matching UID and lowers maxMailCount with it, so
		/// remainMailCount stays the same. An unknown UID changes nothing.
		/// </summary>
		public void RemoveMail(int mailUID) {
			for (int i=0; i<lstMail.Count; ++i) {
				if (lstMail[i].mailUID == mailUID) {
					lstMail.RemoveAt(i);
					--maxMailCount;
					break;
				}
			}
		}

		// 인벤 탭에 따른 보관 분류 변환
		private ItemStorageCategory ConvertToInvenTab(InvenTab invenTab) {
			switch (invenTab) {
			case InvenTab.MyClub: return ItemStorageCategory.MyClub;
			case InvenTab.League: return ItemStorageCategory.League;
			case InvenTab.Common: return ItemStorageCategory.Common;
			}
			return ItemStorageCategory.None;
		}
	}
}
