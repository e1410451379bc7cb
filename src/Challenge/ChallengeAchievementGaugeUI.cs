/*
 * Places reward markers along a challenge achievement slider and sets how full the slider is. Init
 * creates a GameObjectPool on this object from poolPrefab, once. Apply takes one point value per
 * marker and the gauge maximum, spawns one item of the caller's UIBase type per point under
 * startPoint from that pool, and shifts each item right by its share of the gauge width. Init must
 * run before Apply, which returns null while there is no pool. The same source also declares the
 * Challenge table record Content, the ContentBase wrapper and ContentList, a generic list that
 * finds entries by tID.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class ChallengeAchievementGaugeUI : UIBase
{
	[SerializeField] private Slider gaugeUI = null;
	[SerializeField] private GameObject startPoint = null;
	[SerializeField] private GameObject poolPrefab = null;

	private GameObjectPool pool = null;
	private int count = 0;
	private float distance = 0f;
	
	/// <summary>
	/// Null when no slider is assigned. gaugeWidth is then 0, so Apply puts every marker at x 0.
	/// </summary>
	public RectTransform gaugeRect => (null != gaugeUI) ? gaugeUI.transform as RectTransform : null;
	public float gaugeWidth => (null != gaugeRect) ? gaugeRect.rect.width : 0f;

	public override void Init()
	{
		base.Init();

		// The null check keeps a second Init call from making a second pool.
		if (null == pool)
		{
			this.pool = GameObjectPool.MakeComponent(gameObject, poolPrefab);
		}
	}

	/// <summary>
	/// Returns null for a missing pool, a null list or a max of 0; the max check also keeps the
	/// percent division below from dividing by zero. An empty pointList gives an empty list, not
	/// null.
	/// </summary>
	public List<T> Apply<T>(List<int> pointList, int max) where T : UIBase
	{
		if ((null == pool) || (null == pointList) || (0 == max))
		{
			return null;
		}

		this.count = pointList.Count;
		pool.Remove(startPoint);

		List<T> itemUIList = new List<T>();

		for (int i = 0; i < pointList.Count; i++)
		{
			T itemUI = pool.AddChild<T>(startPoint);

			// If any spawn fails, the caller gets null rather than a partial list.
			if (null == itemUI)
			{
				itemUIList.Clear();
				itemUIList = null;

				return null;
			}

			// Both operands are cast to float, so a point of 30 with max 100 gives 0.3 instead of
			// integer 0. On a 500-wide gauge that marker lands at x 150, and a point of 100 lands
			// at the far end, x 500.
			float percent = (float)pointList[i] / (float)max;
			itemUI.transform.localPosition = new Vector3(gaugeWidth * percent, 0f, 0f);

			itemUIList.Add(itemUI);
		}

		return itemUIList;
	}

	public void SetValue(float value)
	{
		if(null != gaugeUI)
		{ 
			this.gaugeUI.value = value;
		}
	}
}

namespace Challenge
{
    /// <summary>
    /// Read-only row of challenge content settings; modeType selects the challenge mode, such as
    /// Mode.Daily.
    /// </summary>
    public struct Content
    {
        public readonly int tID;
        public readonly Mode modeType;
        public readonly int nameStringTID;
        public readonly int contentKind;
        public readonly int basePlayCount;
        public readonly int playCountBuyType;
        public readonly int playCountBuyPrice;
        public readonly bool allTimeOpenState;
        public readonly bool openState;
        public readonly int displayPriority;
        public readonly int stageTID;
        public readonly int uiSettingTID;

        public Content(int tID, Mode modeType, int nameStringTID, int contentKind, int basePlayCount, int playCountBuyType,
                      int playCountBuyPrice, int allTimeOpenState, int openState, int displayPriority, int stageTID, int uiSettingTID)
        {
            this.tID = tID;
            this.modeType = modeType;
            this.nameStringTID = nameStringTID;
            this.contentKind = contentKind;
            this.basePlayCount = basePlayCount;
            this.playCountBuyType = playCountBuyType;
            this.playCountBuyPrice = playCountBuyPrice;
            // The flags arrive as ints and only exactly 1 becomes true, so 0, 2 or -1 all give
            // false.
            this.allTimeOpenState = (1 == allTimeOpenState) ? true : false;
            this.openState = (1 == openState) ? true : false;
            this.displayPriority = displayPriority;
            this.stageTID = stageTID;
            this.uiSettingTID = uiSettingTID;
        }

        /// <summary>
        /// Any tID of 0 or above counts as valid. empty is the all-default struct with tID 0, so
        /// empty.isValid is true.
        /// </summary>
        public bool isValid => (-1 < tID);
        public static Content empty => default(Content);
    }

    public class ContentBase
    {
        public readonly Content attribute;
        public int tID => attribute.tID;
        public ContentBase(Content attribute)
        {
            this.attribute = attribute;
        }
    }

    /// <summary>
    /// Base for per-mode content lists. Add appends without checking for an existing tID. GetData
    /// scans in insertion order and returns the first match.
    /// </summary>
    public class ContentList<T> where T : ContentBase
    {
        public List<T> lst { get; protected set; }

        public ContentList()
        {
            lst = new List<T>();
        }

        public bool isValid => null != lst;

        /// <summary>
        /// After Destroy, lst is null, isValid turns false, Add returns false and GetData finds
        /// nothing.
        /// </summary>
        public virtual void Destroy()
        {
            if (null != lst)
            {
                lst.Clear();
                lst = null;
            }
        }

        public virtual void Initialize() { }

        public virtual bool Add(T Content)
        {
            if (null != lst)
            {
                lst.Add(Content);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Linear search by attribute.tID. On a miss, or after Destroy, Content is set to null and
        /// the method returns false.
        /// </summary>
        public virtual bool GetData(int tID, out T Content)
        {
            if (null != lst)
            {
                foreach (var data in lst)
                {
                    if (tID == data.attribute.tID)
                    {
                        Content = data;
                        return true;
                    }
                }
            }

            Content = null;
            return false;
        }
    }

}
