/*
 * Runs a looping, page-snapping scroll of UnitLoopScrollItem entries and reports the scrollIndex
 * of the centred item through two events. Apply either builds count items through UnitScrollRectUI
 * or reuses the children already under the LoopScrollRect content, numbering each one by position.
 * It then wires the drag and page listeners and fires both events once with the start index. When
 * isAnimation is set, a timed NextScreen call advances the snap. Each settled page change restarts
 * that timer, and the start of a drag cancels it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;

namespace Unit
{
	public class UnitLoopScrollUI : UIBase
	{
		[SerializeField]
		private UnitScrollRectUI unitScroll = null;
		[SerializeField]
		private LoopScrollRect uiLoopScroll = null;
		[SerializeField]
		private ScrollSnap uiSnap = default(ScrollSnap);
		[SerializeField]
		private bool isAnimation = true;
		[SerializeField]
		private float animationTime = 2.0f;

		[System.Serializable]
		public class OnChangeItem : UnityEvent<int>
		{ } // end class
		/// <summary>
		/// onChangingItem fires when a page change begins, and onChangeItem fires once it has
		/// settled.
		/// </summary>
		public OnChangeItem onChangingItem = new OnChangeItem();
		public OnChangeItem onChangeItem = new OnChangeItem();

		/// <summary>
		/// Overwritten by every GetCenterIndex call. It is null when the page had no matching
		/// child.
		/// </summary>
		public GameObject centerObject { get; private set; }

		private bool mInit = false;

		public List<UnitLoopScrollItem> Apply(int count)
		{
			List<UnitLoopScrollItem> items = new List<UnitLoopScrollItem>();

			if (null != unitScroll)
			{
				// mInit makes unitScroll.Init run only on the first Apply.
				if (!mInit)
				{
					unitScroll.Init();
				}

				// Clearing first makes a repeated Apply replace the items instead of appending to
				// them.
				unitScroll.RemoveAll();
				unitScroll.SetEnable(true);

				for (int i = 0; i < count; ++i)
				{
					UnitLoopScrollItem item = unitScroll.AddItem<UnitLoopScrollItem>();
					// A null item is still added, so the list holds exactly count entries and each
					// entry's position matches i.
					items.Add(item);
					if (null != item)
					{
						item.Apply(i);
					}
				}

				// With zero or one item the scroll is disabled and dragging is blocked.
				if (count <= 1)
				{
					unitScroll.SetEnable(false);
				}

				// 1개일땐, 터치 방지
				if (null != uiSnap)
				{
					uiSnap.isDragBlocking = count <= 1;
				}
			}
			else if (null != uiLoopScroll)
			{
                // The existing children are reused. Children without the component are skipped,
                // but i still advances, so indexes follow child positions.
                for (int i = 0; i < uiLoopScroll.content.childCount; ++i)
				{
					Transform child = uiLoopScroll.content.GetChild(i);
					if (null == child)
					{
						return null;
					}

					UnitLoopScrollItem item = child.GetComponent<UnitLoopScrollItem>();
					if (null == item)
					{
						DebugBuildOnly.LogError("UnitLoopScrollItem is null");
						continue;
					}
					items.Add(item);
					item.Apply(i);
				}

			}

			// [caution] unitScroll는 pre-initialized

			if (null != this.uiLoopScroll)
			{
				this.uiLoopScroll.Initialize();

				// Listeners are removed before being added, so repeated Apply calls never stack
				// duplicate handlers.
				uiLoopScroll.onDragBegin.RemoveAllListeners();
				uiLoopScroll.onDragBegin.AddListener(OnBeginDrag);
			}

			int idx = 0;
			if (null != this.uiSnap)
			{
				this.uiSnap.onChangedPage.RemoveAllListeners();
				this.uiSnap.onChangedPage.AddListener(OnChangedPage);

				this.uiSnap.onChangingPage.RemoveAllListeners();
				this.uiSnap.onChangingPage.AddListener(OnChangeingPage);

				// A startPage with no matching item gives -1, which falls back to 0.
				idx = GetCenterIndex(this.uiSnap.startPage);
				if (idx < 0)
				{
					idx = 0;
				}
			}

			mInit = true;
			// Both events fire even without a snap component, in which case idx stays 0.
			this.onChangingItem.Invoke(idx);
			this.onChangeItem.Invoke(idx);

			if (isAnimation)
			{
				// Schedules the first auto-advance after animationTime seconds.
				Invoke("NextScreen", animationTime);
			}
			return items;                        
		}
		public void SetAnimation(bool bAni)
		{
			isAnimation = bAni;
		}
		public void ChangePage(int page)
		{
			this.uiSnap.ChangePage(page);
		}

		private void NextScreen()
		{
			// On the last item, the loop scroll is asked to update its next item before snapping
			// forward.
			if (null != uiLoopScroll && uiLoopScroll.IsLastItem())
			{
				uiLoopScroll.ForceUpdateNextItem();
			}
			this.uiSnap.NextScreen();
		}


		/// <summary>
		/// The page is a child position under content, while the result is the item's own
		/// scrollIndex. For example, page 3 with two children gives a null centerObject and returns
		/// -1.
		/// </summary>
		private int GetCenterIndex(int page)
		{
			// A page past the content's children has no centre object.
			this.centerObject = null != this.uiLoopScroll && page < this.uiLoopScroll.content.childCount ? this.uiLoopScroll.content.GetChild(page).gameObject : null;
			if (null == centerObject)
			{
				return -1;
			} // null == centerObject

			UnitLoopScrollItem item = centerObject.GetComponent<UnitLoopScrollItem>();
			if (null == item)
			{
				return -1;
			} // null == item

			return item.scrollIndex;
		}

		private void OnChangeingPage(int page)
		{
			int index = GetCenterIndex(page);
			// A negative index is dropped, so listeners never receive -1.
			if (index < 0)
			{
				return;
			}
			this.onChangingItem.Invoke(index);
		}

		private void OnChangedPage(int page)
		{
			// Cancelling before rescheduling restarts the timer from each settled page. It also
			// stops the timer once SetAnimation(false) has been called.
			CancelInvoke("NextScreen");
			if (isAnimation)
			{
				Invoke("NextScreen", animationTime);
			}

			int index = GetCenterIndex(page);
			if (index < 0)
			{
				return;
			}
			this.onChangeItem.Invoke(index);
		}

		private void OnBeginDrag()
		{
			// Auto-advance stays off until the next settled page change re-arms it.
			CancelInvoke("NextScreen");
		}
	} // end class UnitLoopScrollUI
} // end namespace Unit
