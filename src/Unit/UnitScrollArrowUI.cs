/*
 * Shows or hides two "more" indicators depending on whether a ScrollRect's content can still
 * scroll toward its start or end. Init caches the viewport rect and the rects of the content's
 * first and last child. Init runs from Start unless isPlayOnStart is off, in which case a caller
 * has to invoke it. Each FixedUpdate then sets moreMinObject and moreMaxObject from IsMoreMin and
 * IsMoreMax. An end counts as reached once the content is within half of that end item's size of
 * it.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Unit
{
	public class UnitScrollArrowUI : UIBase
	{
		public enum Direction
		{
			Horizontal,
			Vertical,
			Both,
		}

		[SerializeField] ScrollRect	targetScroll	= null;
		[SerializeField] GameObject	moreMinObject	= null;
		[SerializeField] GameObject	moreMaxObject	= null;

		private RectTransform		targetContent	= null;
		[SerializeField] bool		isPlayOnStart	= true;
		public bool isInit { get; private set; }

		public bool isValid { get { return null != targetScroll ? true : false; } }

		Vector2	minPosition	= Vector2.zero;
		Vector2	maxPosition	= Vector2.one;

		Rect minItemRect	= new Rect();
		Rect maxItemRect	= new Rect();
		Rect scrollRect		= new Rect();

		void Awake()
		{
			isInit = false;
		}

		void Start()
		{
			if (false == isPlayOnStart)
				return;

			Init();
		}
		
		void FixedUpdate()
		{
			if (false == isValid || null == targetContent)
				return;

			UIUtil.SetActive(moreMinObject, IsMoreMin());
			UIUtil.SetActive(moreMaxObject, IsMoreMax());
		}

		/// <summary>
		/// Once a run succeeds, later calls return at once, so the cached rects are not refreshed
		/// if the layout or the children change afterwards.
		/// </summary>
		public override void Init()
		{
			if (isInit)
				return;

			if (null == targetScroll)
			{
				Debug.LogError("[ UnitScrollArrowUI ] Please setting target scroll !!");
				return;
			}

			RectTransform scrollRectTransform	= targetScroll.GetComponent<RectTransform>();
			if (null == scrollRectTransform)
			{
				Debug.LogError("[ UnitScrollArrowUI ] Please setting target scroll RectTransform !!");
				return;
			}
			
			scrollRect		= scrollRectTransform.rect;

			targetContent	= targetScroll.content;
			if (null == targetContent)
			{
				Debug.LogError("[ UnitScrollArrowUI ] Please setting target scroll's content !!");
				return;
			}

			// The first child's size sets the tolerance for the start edge, and the last child's
			// size sets it for the end edge.
			Transform child	= 0 < targetContent.childCount ? targetContent.GetChild(0) : null;
			if (null == child)
			{
				Debug.LogError("[ UnitScrollArrowUI ] Please setting target scroll's child item !!");
				return;
			}

			RectTransform childRect	= child.GetComponent<RectTransform>();
			if (null == childRect)
			{
				Debug.LogError("[ UnitScrollArrowUI ] Please setting target scroll's child item recttransfom !!");
				return;
			}

			minItemRect = childRect.rect;

			child	= targetContent.GetChild(targetContent.childCount - 1);
			if (null == child)
			{
				Debug.LogError("[ UnitScrollArrowUI ] Please setting target scroll's child item !!");
				return;
			}

			childRect	= child.GetComponent<RectTransform>();
			if (null == childRect)
			{
				Debug.LogError("[ UnitScrollArrowUI ] Please setting target scroll's child item UI !!");
				return;
			}
			
			maxItemRect = childRect.rect;

			isInit = true;
		}

		public bool IsMoreMin()
		{
			if (false == isValid)
				return false;

			// Only scrolls locked to one axis are judged. With both axes or neither enabled, both
			// indicators stay hidden.
			if (targetScroll.horizontal && false == targetScroll.vertical)		return !IsMinHorizontal();
			if (false == targetScroll.horizontal && targetScroll.vertical)		return !IsMinVertical();

			return false;
		}

		public bool IsMoreMax()
		{
			if (false == isValid)
				return false;

			if (targetScroll.horizontal && false == targetScroll.vertical)		return !IsMaxHorizontal();
			if (false == targetScroll.horizontal && targetScroll.vertical)		return !IsMaxVertical();
			
			return false;
		}

		bool IsMinHorizontal()
		{
			if (false == isValid || false == targetScroll.horizontal)
				return false;

			float childHalfWidth	= minItemRect.size.x * 0.5f;
			// Example: a first item 100 wide gives a half width of 50, so the start counts as
			// reached while x is at or above -50.
			return targetContent.anchoredPosition.x >= -childHalfWidth ? true : false;
		}
		
		bool IsMaxHorizontal()
		{
			if (false == isValid || false == targetScroll.horizontal)
				return false;

			float scrollWidth		= scrollRect.size.x;
			float contentWidth		= targetContent.rect.size.x;
			float offset			= scrollWidth - contentWidth;

			float childHalfWidth	= maxItemRect.size.x * 0.5f;
			float adjust			= childHalfWidth + offset;
			// Example: a viewport 400 wide with content 1000 wide gives an offset of -600. With a
			// last item 100 wide, adjust is -550, so the end counts as reached once x is at or
			// below -550, within 50 of the full scroll.
			return adjust >= targetContent.anchoredPosition.x ? true : false;
		}
		
		bool IsMinVertical()
		{
			if (false == isValid || false == targetScroll.vertical)
				return false;

			float childHalfHeight	= minItemRect.size.y * 0.5f;

			// Vertical content moves up (positive y) to scroll forward, so the start is the
			// near-zero side.
			return targetContent.anchoredPosition.y <= childHalfHeight ? true : false;
		}

		bool IsMaxVertical()
		{
			if (false == isValid || false == targetScroll.vertical)
				return false;

			float scrollHeight		= scrollRect.size.y;
			float contentHeight		= targetContent.rect.size.y;
			float offset			= scrollHeight - contentHeight;

			float childHalfHeight	= maxItemRect.size.y * 0.5f;
			float adjust			= childHalfHeight + offset;
			// Example: a viewport 400 high with content 1000 high and a last item 100 high gives
			// adjust -550. The end therefore counts as reached once y is at least 550.
			return -adjust <= targetContent.anchoredPosition.y ? true : false;
		}
	}
}
