/*
 * Snaps a horizontal ScrollRect so one child of its content settles against centerObject, and can
 * wrap children around for endless scrolling. The drag handlers only set flags and raise events.
 * Update does the work each frame while initialized and mUpdate is set: it measures each child's
 * distance to centerObject, tracks the nearest child as centerIndex, and after release eases the
 * content toward a chosen child through Snap. Init must run first, from Awake when initOnAwake is
 * set or by the caller, because Update, Move and Prev rely on the arrays it builds.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace Unit
{
    /// <summary>
    /// Loop 사용가능
    /// 스크롤뷰에 정렬된 모든 리스트의 가운데 있는 객체 변경 이벤트
    /// 이벤트 호출 순서 Begin > Drag  > End(Move) > Centering  > Center
    /// </summary>
    [RequireComponent(typeof(ScrollRect))]
    public class UnitScrollSnap : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        #region variable
        /// <summary>
        /// Scales the per-frame lerp factor in Snap, so higher values settle faster.
        /// </summary>
        public float speed = 5f;

        public ScrollRect scrollRect;
        public RectTransform centerObject;

        public OnCenter onCenter = new OnCenter();			// 가운데 객체가 결정 되었을 때 발생한다.
        public OnCentering onCentering = new OnCentering();	// 가운데 객체가 바뀔 때 발생한다.

        public OnDragBegin onBeginDrag = new OnDragBegin();	// 드래그를 시작했을 때 발생한다.
        public OnDragging onDrag = new OnDragging();		// 드래그 중에 발생한다.
        public OnDragEnd onEndDrag = new OnDragEnd();		// 드래그를 종료했을 때 발생한다.

        /// <summary>
        /// Index of the child being snapped to; -1 means no target yet, so Update does not snap.
        /// </summary>
        private int nearestIndex = -1;

        public int		centerIndex { get; private set; }	// 현재 중앙에 있는 객체의 인덱스
        public bool		initOnAwake;						// true = OnAwake, false = init 함수를 읽혀주어야 한다.
        public bool		loop;

        private RectTransform[] childs;						// 자식 객체
        public RectTransform content
        {
            get { return (null != scrollRect) ? scrollRect.content : null; }
        }
        private float[]	distances;
        private float[]	distReposition;
        private bool	mInit;			// 초기화 완료
        private bool	mDrag;			// 드래그 중
        private bool	mSendMsg;		// 중앙에 있는 객체 결정 이벤트 송신
        private bool	mUpdate;		// 스냅 처리
        private bool	mMove;			// 드래그 종료

        /// <summary>
        /// Spacing between neighbouring children, taken from the x gap of the first two children
        /// and truncated to int; 0 means not measured, and Update skips all work while it is at or
        /// below 0.
        /// </summary>
        private int		distOnChild;	//자식객체 떨어진 거리.
        #endregion


        /// <summary>
        /// Starts a new cycle: mUpdate restarts the per-frame work, clearing mSendMsg lets
        /// onCentering and onCenter fire again, and clearing nearestIndex stops any snap in
        /// progress.
        /// </summary>
        public void OnBeginDrag(PointerEventData eventData)
        {
            mDrag = true;
            mSendMsg = false;
            mUpdate = true;
            nearestIndex = -1;

            onBeginDrag.Invoke();
        }

        public void OnDrag(PointerEventData eventData)
        {
            onDrag.Invoke();
        }

        public void OnEndDrag(PointerEventData eventData)
        {
            // mMove tells Update to wait for the fling to slow down before it picks a snap target.
            mMove = true;
            mDrag = false;

            onEndDrag.Invoke();
        }

        void Awake()
        {
            if (true == initOnAwake)
            {
                Init();
            }
        }

        void Update()
        {
            if (false == mInit || false == mUpdate)
            {
                return;
            }

            // Retries the spacing measurement every frame while it is 0, so a gap that was 0 when
            // Init ran can still be picked up later; with a single child it never leaves 0 and
            // Update does nothing.
            if (1 < childs.Length && 0 == distOnChild)
                distOnChild = (int)Mathf.Abs(childs[1].anchoredPosition.x - childs[0].anchoredPosition.x);
    
            if (distOnChild <= 0)
                return;

            int oldCenterIndex = centerIndex;

            CalcDistance();

            centerIndex = GetNearestObjectIndex();

            if (true == mMove)
            {
                Vector2 velocity = scrollRect.velocity;
                // Once horizontal speed drops to 10 or below, the inertia is cut and the child
                // nearest centerObject becomes the target; a nearestIndex of 0 or more keeps this
                // from running twice.
                if (Mathf.Abs(velocity.x) <= 10f && nearestIndex < 0)
                {
                    scrollRect.StopMovement();
                    nearestIndex = GetNearestObjectIndex();
                }
            }

            if (false == mDrag && 0 <= nearestIndex)
            {
                // Negating the child's anchored x gives the content x that cancels that child's
                // own offset.
                Snap(-childs[nearestIndex].anchoredPosition.x);
            }

            // Fires only when the nearest child changes, and not after onCenter has already been
            // sent in this cycle.
            if (false == mSendMsg && oldCenterIndex != centerIndex)
            {
                onCentering.Invoke(centerIndex);
            }

            UpdateObject();
        }

        public void Init()
        {
            if (null == scrollRect)
            {
                scrollRect = GetComponent<ScrollRect>();
                if (null == scrollRect)
                {
                    return;
                }
            }

            // Children are captured once, in sibling order; children added or removed later are
            // not seen until Init runs again.
            int count = content.childCount;
            if (count <= 0)
            {
                return;
            }

            childs = new RectTransform[count];
            for (int i = 0; i < childs.Length; i++)
            {
                var child = content.GetChild(i);
                if (null != child)
                {
                    childs[i] = child.GetComponent<RectTransform>();
                }
            }

            distances = new float[childs.Length];
            distReposition = new float[childs.Length];

            if (1 < count && 0 == distOnChild)
                distOnChild = (int)Mathf.Abs(childs[1].anchoredPosition.x - childs[0].anchoredPosition.x);


            // Both events report index 0 at startup, before mInit is set.
            onCentering.Invoke(0);
            onCenter.Invoke(0);
            mInit = true;
        }

        void UpdateObject()
        {
            if (false == loop)
                return;

            for (int i = 0; i < childs.Length; i++)
            {
                // Example with 5 children 100 apart: a child whose distReposition is above 200
                // moves +500 along x, and one below -200 moves -500, so items leaving one side
                // reappear on the other.
                float childDist = (distOnChild * 2f);
               
                if (distReposition[i] > childDist)
                {
                    childs[i].anchoredPosition = new Vector2(childs[i].anchoredPosition.x + childs.Length * distOnChild, childs[i].anchoredPosition.y);
                }
                if (distReposition[i] < -childDist)
                {
                    childs[i].anchoredPosition = new Vector2(childs[i].anchoredPosition.x - childs.Length * distOnChild, childs[i].anchoredPosition.y);
                }
            }
        }

        private void CalcDistance()
        {
            for (int i = 0; i < childs.Length; i++)
            {
                distReposition[i] = centerObject.transform.position.x - childs[i].transform.position.x;
                distances[i] = Mathf.Abs(distReposition[i]);
            }
        }

        /// <summary>
        /// On ties the lowest index wins; the trailing 0 is returned only if no distance equals the
        /// minimum.
        /// </summary>
        private int GetNearestObjectIndex()
        {
            float minDistance = Mathf.Min(distances);

            for (int i = 0; i < childs.Length; i++)
            {
                if (distances[i] == minDistance)
                {
                    return i;
                }
            }

            return 0;
        }

        private void Snap(float position)
        {
            // Example: with content at 0, a target of -300, deltaTime 0.016 and speed 5, the
            // factor is 0.08 and x becomes -24. The gap shrinks by that factor each frame until it
            // is within 1 unit, at which point the position is set exactly and the cycle ends.
            float x = Mathf.Lerp(content.anchoredPosition.x, position, Time.deltaTime * speed);
            if (false == mSendMsg && Mathf.Abs(position - x) <= 1f)
            {
                // Clearing mUpdate halts Update until the next drag or Move, and mSendMsg limits
                // onCenter to one call per cycle.
                mUpdate = false;
                mSendMsg = true;
                mMove = false;

                centerIndex = nearestIndex;
                nearestIndex = -1;

                x = position;

                onCenter.Invoke(centerIndex);
            }
            content.anchoredPosition = new Vector2(x, content.anchoredPosition.y);
        }

        /// <summary>
        /// 해당 인덱스로 이동 시킨다.
        /// </summary>
        /// <param name="index"></param>
        public void Move(int index)
        {
            if (childs.Length <= 0)
                return;

            mSendMsg = false;
            mUpdate = true;
            // Wraps indices past the end, so Next from the last child goes to 0; the snap happens
            // on later frames and only while no drag is active.
            nearestIndex = index % childs.Length;
        }

        /// <summary>
        /// 다음 아이템으로 이동
        /// </summary>
        public void Next()
        {
            Move(centerIndex + 1);
        }

        /// <summary>
        /// 이전 아이템으로 이동
        /// </summary>
        public void Prev()
        {
            int index = centerIndex - 1;
            // From index 0 this gives childs.Length - 1, the last child.
            if (index < 0)
                index = childs.Length + index;

            Move(index);
        }
        [System.Serializable]
        public class OnDragBegin : UnityEvent { }
        [System.Serializable]
        public class OnDragging : UnityEvent { }
        [System.Serializable]
        public class OnDragEnd : UnityEvent { }

        [System.Serializable]
        public class OnCenter : UnityEvent<int> { }
        [System.Serializable]
        public class OnCentering : UnityEvent<int> { }
    }
}
