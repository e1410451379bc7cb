/*
 * Wraps a ScrollRect whose content children are spawned from a GameObjectPool built around one
 * item prefab. Init, called from Start, builds the pool and the tracking list and looks up a
 * layout group on the content. If no prefab is assigned, it is loaded from itemResc first. AddItem
 * takes an object from the pool, parents it under content and records it in list. The remove
 * methods return children to the pool through DestroyItem, which also drops them from list. Most
 * methods do nothing, or return null or false, while isValid is false.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Unit
{
	[System.Serializable]
	public class UnitScrollRectUI : UIBase
	{
		[SerializeField] private ScrollRect	scrollRectObject		= null;
		public ScrollRect scrollRect { get { return scrollRectObject; } }
		public RectTransform content { get { return null == scrollRect ? null : scrollRect.content; } }

		[SerializeField] private GameObject itemPrefab				= null;
		[SerializeField] private UIResc		itemResc				= null;
		public GameObject itemObject { get { return itemPrefab; } }
		public GameObjectPool goPool { get; private set; }
		/// <summary>
		/// The pool exists only after MakeGameObjectPool succeeds, so isValid stays false until
		/// then.
		/// </summary>
		public bool isValid { get { return null != goPool && null != content && null != itemObject ? true : false; } }
		
		public List<GameObject> list { get; private set; }
		public int count { get { return list.Count; } }
		
		private float startPosition	= 0;
		private float endPosition	= 0;

		public UnityEngine.UI.ScrollRect ScrollRectObject
		{
			set { scrollRectObject = value; }
		}

		private HorizontalOrVerticalLayoutGroup layoutGroup { get; set; }

		public void Start()
		{
			Init();
		}
		
		public override void Init()
		{
			base.Init();
			MakeGameObjectPool();

			layoutGroup	= null == content ? null : content.GetComponent<UnityEngine.UI.HorizontalOrVerticalLayoutGroup>();
		}

		/// <summary>
		/// initCnt and stepCnt go to the pool, and initCnt also sizes the list. Both are created
		/// only when null, so a later call with other counts changes nothing.
		/// </summary>
		public void MakeGameObjectPool(int initCnt = 10, int stepCnt = 5)
		{
			if (null == itemPrefab)
			{
				GameObject go	= itemResc.GetObject();
				if (null == go)
				{
					Debug.LogError("[SCROLLRECT] Not Found ItemUI !!!!!!");
					return;
				} 

				itemPrefab		= go;
			}

			if (null == goPool)			goPool	= GameObjectPool.MakeComponent(gameObject, itemPrefab, initCnt, stepCnt);
			if (null == list)			list	= new List<GameObject>(initCnt);
		}

		public T AddItem<T>() where T: MonoBehaviour
		{
			GameObject go	= AddItem();
			return null != go ? go.GetComponent<T>() : null;
		}

		public GameObject AddItem()
		{
			if (false == isValid)
			{
				// Builds the pool lazily, so items can be added even before Init has run.
				MakeGameObjectPool();
				if (false == isValid)
					return null;
			}
			
			GameObject go	= goPool.AddChild(content.gameObject);
			if (null == go)
				return null;

			Transform t		= go.transform;
			t.SetParent(content.transform);
			// The item takes this object's layer, whatever layer the prefab had.
			go.layer	= gameObject.layer;

			list.Add(go);
			return go;
		}

		public void CalcEndPosition()
		{
		}

		public bool IsStartPosition()
		{
			if (false == isValid)
				return false;

			RectTransform itemTr	= itemPrefab.GetComponent<RectTransform>();
		
			if (scrollRect.horizontal)
			{
				float size	= itemTr.rect.size.x * 0.5f;
				// Example: an item 200 wide gives 100, so this is true while content x is at or
				// above -100.
				return content.anchoredPosition.x >= -size ? true : false;
			}
			else if (scrollRect.vertical)
			{
			}

			return false;
		}

		public bool IsEndPosition()
		{
			if (false == isValid)
				return false;

			RectTransform scrollRectTr	= scrollRect.GetComponent<RectTransform>();
			RectTransform itemTr	= itemPrefab.GetComponent<RectTransform>();
		
			if (scrollRect.horizontal)
			{
				float scrollSize	= scrollRectTr.rect.size.x;
				float contentSize	= content.rect.size.x;
				float offset		= scrollSize - contentSize;

				// The same rule as the scroll-arrow check, using the prefab's width. A 400
				// viewport, 1000 content and 200 item give -500, so the end counts as reached once
				// x is at or below -500.
				float itemSize	= itemTr.rect.size.x * 0.5f + offset;
				return itemSize >= content.anchoredPosition.x ? true : false;
			}
			else if (scrollRect.vertical)
			{
			}
			
			return false;
		}
		
		public void RemoveItem(int idx)
		{
			if (false == isValid)
				return;

			// idx counts content's children in sibling order, not entries in list.
			if (idx < 0 || idx >= content.childCount)
				return;

			DestroyItem(content.GetChild(idx));
		}

		public void RemoveItem<T>(T component) where T: MonoBehaviour
		{
			if (false == isValid)
				return;

			for (int i = 0; i < content.childCount; ++i)
			{
				Transform t	= content.GetChild(i);

				T tComponent	= t.GetComponent<T>();
				if (tComponent.Equals(component))
				{
					DestroyItem(t);
					return;
				}
			}
		}

		public void RemoveAll()
		{
			if (false == isValid)
				return;

			// Always takes child 0, so the loop ends only when each pooled Delete removes that
			// child from content at once.
			while (content.childCount > 0)
				DestroyItem(content.GetChild(0));
		}

		private void DestroyItem(Transform t)
		{
			if (false == isValid)
				return;

			if (null != t)
			{
				list.Remove(t.gameObject);
				goPool.Delete(t.gameObject);
			}
		}

		public void Reposition()
		{
			if (false == isValid)
				return;

			scrollRect.content.anchoredPosition = new Vector2(0, 0);
			CalcEndPosition();
		}
		
		public void Reposition_Vertical()
		{
			if (false == isValid)
				return;
			
			content.anchoredPosition = new Vector2(0, content.anchoredPosition.y);
		}

		public void ResetPosition()
		{
			if (false == isValid)
				return;

			// Only the scrolled axis is reset. Any scroll that is not horizontal has its y reset.
			if (scrollRect.horizontal)
			{
				content.anchoredPosition = new Vector2(0, content.anchoredPosition.y);
			}
			else
			{
				content.anchoredPosition = new Vector2(content.anchoredPosition.x, 0);
			}
		}

		public void SetEnable(bool bEnable)
		{
			if (null != scrollRect)
				scrollRect.enabled	= bEnable;
		}

		public T FindItem<T>(int idx) where T: MonoBehaviour
		{
			if (false == isValid)
				return null;

			GameObject go	= FindItem(idx);
			return null != go ? go.GetComponent<T>() : null;
		}
		
		public GameObject FindItem(int idx)
		{
			if (false == isValid)
				return null;

			// Looks up content's children directly rather than list, matching RemoveItem's
			// indexing.
			if (idx < 0 || idx >= content.childCount)
				return null;

			return content.GetChild(idx).gameObject;
		}
	}
}
