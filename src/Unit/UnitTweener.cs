/*
 * Drives a list of UI tweens with DOTween, where each entry animates one of these on a
 * RectTransform between a from value and a to value: scale, anchored position, rotation, Graphic
 * color, sizeDelta or CanvasGroup alpha. The public Play, PlayForward and PlayReverse calls start
 * every entry, or one entry by index. They start at once, or after a delay through a coroutine
 * started by name; forward heads to the to values and reverse to the from values. In Once mode
 * each started tween raises a shared running count and reports to OnCompleteTween, which fires the
 * completion event with the direction when the count reaches zero; in Loop mode tweens yoyo
 * forever and never report. Stop kills tweens and pending delays and resets that shared state, and
 * OnEnable stops, snaps every entry to its forward start and replays when play-on-start is set.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using DG.Tweening;

namespace Unit
{
    public class UnitTweener : MonoBehaviour
    {
        #region SerializeField
        /// <summary>
        /// Loop makes every tween repeat without end and never raises the completion event; Once
        /// runs each tween a single time and reports its end.
        /// </summary>
        [SerializeField, HideInInspector] private LoopType mLoopType = LoopType.Once;          // 播放类型
        [SerializeField, HideInInspector] private float mDelayTime = 0.0f;                                    // 播放延时时长
        /// <summary>
        /// These fields are still serialized with the component even though the default inspector
        /// hides them.
        /// </summary>
        [SerializeField, HideInInspector] private List<TweenData> mList = new List<TweenData>();
        [SerializeField, HideInInspector] private bool mPlayOnStart = true;                             // 是否播放
        /// <summary>
        /// Fired by OnCompleteTween with the direction of the finished run, only in Once mode.
        /// </summary>
        [SerializeField, HideInInspector] private TweenCompete mOnTweenComplete = new TweenCompete();   //一次性播放动画回调
        #endregion

        #region Property
        /// <summary>
        /// Returns the serialized list itself, not a copy, so adding or removing entries through it
        /// changes what later Play and Stop calls touch.
        /// </summary>
        public List<TweenData> tweenList { get { return mList; } }
        public bool playOnStart { get { return mPlayOnStart; } set { mPlayOnStart = value; } }
        public LoopType loopType { get { return mLoopType; } set { mLoopType = value; } }
        public float delayTime { get { return mDelayTime; } set { mDelayTime = value; } }
        public TweenCompete onTweenComplete { get { return mOnTweenComplete; } set { mOnTweenComplete = value; } }
        /// <summary>
        /// Every Play call sets this to true, even while its delay is still pending; it turns false
        /// only through Stop or when the last one-shot tween ends.
        /// </summary>
        public bool isPlaying { get; private set; }
        #endregion

        #region Class
        [Serializable]
        public class TweenColorData
        {
            /// <summary>
            /// Read only when the owning entry's isUseID is set, and then passed to
            /// ColorRegister.GetColor.
            /// </summary>
            public int ID;
            /// <summary>
            /// When isUseID is off, a Color tween uses this value as it is, including its own
            /// alpha, and the alpha field below is ignored.
            /// </summary>
            public Color color = Color.white;                                               // 临时用于记录或读取Color值
            public int alpha = 255;                                                              // 临时用于记录或读取透明度值, 之所以使用亮度值是填写配置方便

            /// <summary>
            /// Maps the 0 to 255 alpha onto 0 to 1, so 255 gives 1.0, 128 gives about 0.502 and 0
            /// gives 0.
            /// </summary>
            public float colorA { get { return (float)alpha / 255.0f; } }
        }

        [Serializable]
        public class TweenData
        {
            public RectTransform target;                                                        // 被变换目标
            public TweenType tweenType;                                                         // 变换类型
            public bool isUseID;                                                                    // 是否使用颜色ID的亮度做为Alpha值，无须配置Color
            /// <summary>
            /// Reverse tweens head here and forward start states are set from it; Size also reads
            /// only x and y, since the value is converted to Vector2.
            /// </summary>
            public Vector3 vecFrom = Vector3.zero;                                              // position使用x/y， rotation/scale使用xyz
            public Vector3 vecTo = Vector3.zero;                                                // position使用x/y， rotation/scale使用xyz
            public TweenColorData fromColor = new TweenColorData();                                // Color类型数据从此出发
            public TweenColorData toColor = new TweenColorData();                                // Color类型数据向此走
            /// <summary>
            /// Seconds for one pass in either direction; in Loop mode it is the length of each half
            /// of the yoyo.
            /// </summary>
            public float duration = 1.0f;                                                       // 动画执行时长
        }

        public enum LoopType
        {
            Once,       // 单次播放结束回调
            Loop,      // 循环播放
        }

        public enum TweenType
        {
            Scale,      // 缩放
            Position,   // 偏移
            Rotation,   // 旋转
            Color,      // 颜色
            Size,       // 尺寸
            Canvas_A,   // 画布透明度

            /// <summary>
            /// No switch in this class has a case for this value, so an entry set to it is skipped
            /// by play, set and stop.
            /// </summary>
            Max,        //类型数量
        }

        [Serializable]
        public class TweenCompete : UnityEvent<bool> //单次播放且播放完成时的回调函数接口
        {
            /// <summary>
            /// Both operators change the event in place and return the same instance, so
            /// "onTweenComplete += handler" adds to the existing event rather than replacing it.
            /// </summary>
            public static TweenCompete operator +(TweenCompete iuEvent, UnityAction<bool> action) { iuEvent.AddListener(action); return iuEvent; }
            public static TweenCompete operator -(TweenCompete iuEvent, UnityAction<bool> action) { iuEvent.RemoveListener(action); return iuEvent; }
            public void Action(bool bForward) { Invoke(bForward); }
            /// <summary>
            /// RemoveAllListeners removes only listeners added at run time, through AddListener or
            /// the + operator; persistent listeners set in the inspector stay.
            /// </summary>
            public void Clear() { RemoveAllListeners(); }
        }
        #endregion

        private void Start()
        {
        }

        /// <summary>
        /// Unity calls this before Start and again on every reactivation, so play-on-start replays
        /// each time the object is enabled.
        /// </summary>
        private void OnEnable()
        {
            // Stop always leaves isPlaying false, so the check below comes down to mPlayOnStart
            // alone.
            Stop();

            // 设置为开始状态
            if (mPlayOnStart && !isPlaying)
            {
                // Snapping to the from values first makes the tween cover the whole from-to path
                // instead of starting wherever an earlier run left the target.
                SetBeginState();

                PlayForward();
            }
        }

        private void OnDisable()
        {
            // Stops tweens and pending delays and clears isPlaying when the object is disabled.
            Stop();
        }

        // 设置开始状态
        public void SetBeginState()
        {
            for (int i = 0; i < mList.Count; i++)
            {
                // Passing true picks the forward start, which is the from values (fromColor for
                // Color and Canvas_A).
                SetStart(mList[i], true);
            }
        }

        // 立即设置为结束状态
        public void Set(bool bForward)
        {
            foreach (var data in mList)
            {
                // Values are assigned directly: running tweens are not killed, isPlaying is left
                // as it is and no completion event fires.
                SetEnd(data, bForward);
            }
        }

        public void Play(bool bForward)
        {
            if (bForward)
            {
                PlayForward();
            }
            else
            {
                PlayReverse();
            }
        }

        /// <summary>
        /// Plays only the entry at index; an index not below the list count starts nothing but
        /// still sets isPlaying.
        /// </summary>
        public void Play(int index, bool bForward)
        {
            if (bForward)
            {
                PlayForward(index);
            }
            else
            {
                PlayReverse(index);
            }
        }

        /// <summary>
        /// Every entry type is killed, and a pending delayed start is cancelled. Tweens are killed
        /// without completing, so OnCompleteTween is not called.
        /// </summary>
        public void Stop()
        {
            // State is reset before tweens are killed; because DOKill(false) never calls
            // OnCompleteTween, the count would otherwise keep stale values from the killed run.
            isPlaying = false;
            runningCount = 0;
            // Cancels any delayed-play coroutine before it starts tweens; it also stops every
            // other coroutine running on this behaviour.
            StopAllCoroutines();

            for (int i = 0; i < mList.Count; i++)
            {
                switch (mList[i].tweenType)
                {
                    case TweenType.Scale:
                    case TweenType.Position:
                    case TweenType.Rotation:
                    case TweenType.Size:
                        {
                            // Shortcut tweens for these four types use the RectTransform as their
                            // DOTween target, so one kill on it ends all of them, including tweens
                            // other code started on the same transform.
                            mList[i].target.DOKill(false);
                        }
                        break;
                    case TweenType.Color:
                        {
                            // Color tweens are targeted at the Graphic, not the transform, so the
                            // kill has to go through that same component.
                            Graphic graphic = mList[i].target.GetComponent<Graphic>();
                            if (null != graphic)
                            {
                                graphic.DOKill(false);
                            }
                        }
                        break;
                    case TweenType.Canvas_A:
                        {
                            // Fade tweens are targeted at the CanvasGroup, so they are killed
                            // through it.
                            CanvasGroup canvasGroup = mList[i].target.GetComponent<CanvasGroup>();
                            if (null != canvasGroup)
                            {
                                canvasGroup.DOKill(false);
                            }
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Static helpers look up the UnitTweener on the given object itself and do nothing if the
        /// object is null or has none.
        /// </summary>
        public static void Play(GameObject go, bool bForward)
        {
            if (bForward)
            {
                PlayForward(go);
            }
            else
            {
                PlayReverse(go);
            }
        }

        public static void PlayForward(GameObject go)
        {
            if (null == go)
            {
                return;
            }

            // GetComponent checks only this object, not its children or parents.
            UnitTweener tweener = go.GetComponent<UnitTweener>();
            if (null == tweener)
            {
                return;
            }

            tweener.PlayForward();
        }

        public static void PlayReverse(GameObject go)
        {
            if (null == go)
            {
                return;
            }

            UnitTweener tweener = go.GetComponent<UnitTweener>();
            if (null == tweener)
            {
                return;
            }

            tweener.PlayReverse();
        }

        public static void Stop(GameObject go)
        {
            if (null == go)
            {
                return;
            }

            UnitTweener tweener = go.GetComponent<UnitTweener>();
            if (null == tweener)
            {
                return;
            }

            tweener.Stop();
        }

        public void PlayForward()
        {
            // Set before any delay, so isPlaying reads true during the wait as well.
            isPlaying = true;

            if (mDelayTime <= 0.0f)
            {
                PlayForwardEx();
            }
            else
            {
                // The coroutine is found by its name at run time, so renaming DelayedPlayForward
                // without changing this string would stop the delayed path from working.
                StartCoroutine("DelayedPlayForward");
            }
        }

        public void PlayForward(int index)
        {
            // Kept in a field because the coroutine started by name takes no argument; it is read
            // when the delay ends, so a second call in the meantime makes both pending coroutines
            // play the later index.
            argIndex = index;
            isPlaying = true;

            if (mDelayTime <= 0.0f)
            {
                PlayForwardIndex(index);
            }
            else
            {
                StartCoroutine("DelayedPlayForwardIndex");
            }
        }

        public void PlayReverse()
        {
            isPlaying = true;

            if (mDelayTime <= 0.0f)
            {
                PlayReverseEx();
            }
            else
            {
                StartCoroutine("DelayedPlayReverse");
            }
        }

        public void PlayReverse(int index)
        {
            argIndex = index;
            isPlaying = true;

            if (mDelayTime <= 0.0f)
            {
                PlayReverseIndex(index);
            }
            else
            {
                StartCoroutine("DelayedPlayReverseIndex");
            }
        }

        #region private
        /// <summary>
        /// With an empty list, or when every entry is skipped for a missing target or component, no
        /// tween reports back, so in Once mode isPlaying stays true until Stop.
        /// </summary>
        private void PlayForwardEx()
        {
            foreach (TweenData data in mList)
            {
                PlayForward(data);
            }
        }

        private void PlayForwardIndex(int index)
        {
            // Indexes not below the count are ignored.
            if (index < mList.Count)
            {
                PlayForward(mList[index]);
            }
        }

        private void PlayForward(TweenData tweener)
        {
            if (tweener.target == null)
            {
                return;
            }

            // A single field for the whole component; OnCompleteTween reports whatever the last
            // started or set entry wrote here.
            isForward = true;
            // Read again for each entry, so changing loopType between calls affects only the
            // tweens started afterwards.
            bool bLoop = (mLoopType == LoopType.Loop);

            // 执行动画
            switch (tweener.tweenType)
            {
                case TweenType.Scale:                                                   // 缩放
                    {
                        if (bLoop)
                        {
                            // SetLoops(-1, Yoyo) repeats forever, going back and forth between the
                            // value at start and vecTo; no OnComplete is attached and the count is
                            // not raised.
                            tweener.target.DOScale(tweener.vecTo, tweener.duration).SetLoops(-1, DG.Tweening.LoopType.Yoyo);
                        }
                        else
                        {
                            // The count goes up before the tween is made, so the completion that
                            // later lowers it always matches an increase.
                            ++runningCount;
                            tweener.target.DOScale(tweener.vecTo, tweener.duration).OnComplete(OnCompleteTween);
                        }
                    }
                    break;
                case TweenType.Position:                                                // 偏移
                    {
                        if (bLoop)
                        {
                            // The z component is dropped, and snapping set to true rounds the
                            // animated position to whole values.
                            tweener.target.DOAnchorPos((Vector2)tweener.vecTo, tweener.duration, true).SetLoops(-1, DG.Tweening.LoopType.Yoyo);
                        }
                        else
                        {
                            ++runningCount;
                            tweener.target.DOAnchorPos((Vector2)tweener.vecTo, tweener.duration, true).OnComplete(OnCompleteTween);
                        }
                    }
                    break;
                case TweenType.Rotation:                                                // 旋转
                    {
                        if (bLoop)
                        {
                            // DORotate works on world-space Euler angles, which matches the world
                            // rotation written by SetStart and SetEnd.
                            tweener.target.DORotate(tweener.vecTo, tweener.duration).SetLoops(-1, DG.Tweening.LoopType.Yoyo);
                        }
                        else
                        {
                            ++runningCount;
                            tweener.target.DORotate(tweener.vecTo, tweener.duration).OnComplete(OnCompleteTween);
                        }
                    }
                    break;
                case TweenType.Color:                                                   // 颜色
                    {
                        // Without a Graphic nothing is started and the count is left as it is.
                        Graphic graphic = tweener.target.GetComponent<Graphic>();
                        if (null != graphic)
                        {
                            // Forward targets toColor, either its stored color or the registered
                            // color for its ID with its alpha.
                            Color color = GetRealColor(tweener, true);
                            if (bLoop)
                            {
                                graphic.DOColor(color, tweener.duration).SetLoops(-1, DG.Tweening.LoopType.Yoyo);
                            }
                            else
                            {
                                ++runningCount;
                                graphic.DOColor(color, tweener.duration).OnComplete(OnCompleteTween);
                            }
                        }

                    }
                    break;
                case TweenType.Size:                                                    // 尺寸
                    {
                        if (bLoop)
                        {
                            // vecTo converts implicitly to Vector2, so z is ignored; snapping is
                            // off here, unlike Position.
                            tweener.target.DOSizeDelta(tweener.vecTo, tweener.duration, false).SetLoops(-1, DG.Tweening.LoopType.Yoyo);
                        }
                        else
                        {
                            ++runningCount;
                            tweener.target.DOSizeDelta(tweener.vecTo, tweener.duration, false).OnComplete(OnCompleteTween);
                        }
                    }
                    break;
                case TweenType.Canvas_A:                                                // 画布透明度
                    {
                        // Fades read only the alpha field of toColor; color, ID and isUseID play
                        // no part.
                        CanvasGroup canvasGroup = tweener.target.GetComponent<CanvasGroup>();
                        if (null != canvasGroup)
                        {
                            if (bLoop)
                            {
                                canvasGroup.DOFade(tweener.toColor.colorA, tweener.duration).SetLoops(-1, DG.Tweening.LoopType.Yoyo);
                            }
                            else
                            {
                                ++runningCount;
                                canvasGroup.DOFade(tweener.toColor.colorA, tweener.duration).OnComplete(OnCompleteTween);
                            }
                        }
                    }
                    break;
            }
        }

        private void PlayReverseEx()
        {
            foreach (TweenData data in mList)
            {
                PlayReverse(data);
            }
        }

        private void PlayReverseIndex(int index)
        {
            if (index < mList.Count)
            {
                PlayReverse(mList[index]);
            }
        }

        /// <summary>
        /// The mirror of the forward path: every type heads to the from values instead of the to
        /// values, starting from whatever the target shows now.
        /// </summary>
        private void PlayReverse(TweenData tweener)
        {
            if (tweener.target == null)
            {
                return;
            }

            // Recorded as false so that the completion event reports a reverse run.
            isForward = false;
            bool bLoop = (mLoopType == LoopType.Loop);

            // 执行动画
            switch (tweener.tweenType)
            {
                case TweenType.Scale:                                                   // 缩放
                    {
                        if (bLoop)
                        {
                            tweener.target.DOScale(tweener.vecFrom, tweener.duration).SetLoops(-1, DG.Tweening.LoopType.Yoyo);
                        }
                        else
                        {
                            ++runningCount;
                            tweener.target.DOScale(tweener.vecFrom, tweener.duration).OnComplete(OnCompleteTween);
                        }
                    }
                    break;
                case TweenType.Position:                                                // 偏移
                    {
                        if (bLoop)
                        {
                            tweener.target.DOAnchorPos((Vector2)tweener.vecFrom, tweener.duration, true).SetLoops(-1, DG.Tweening.LoopType.Yoyo);
                        }
                        else
                        {
                            ++runningCount;
                            tweener.target.DOAnchorPos((Vector2)tweener.vecFrom, tweener.duration, true).OnComplete(OnCompleteTween);
                        }
                    }
                    break;
                case TweenType.Rotation:                                                // 旋转
                    {
                        if (bLoop)
                        {
                            tweener.target.DORotate(tweener.vecFrom, tweener.duration).SetLoops(-1, DG.Tweening.LoopType.Yoyo);
                        }
                        else
                        {
                            ++runningCount;
                            tweener.target.DORotate(tweener.vecFrom, tweener.duration).OnComplete(OnCompleteTween);
                        }
                    }
                    break;
                case TweenType.Color:                                                   // 颜色
                    {
                        Graphic graphic = tweener.target.GetComponent<Graphic>();
                        if (null != graphic)
                        {
                            // Passing false makes GetRealColor pick fromColor.
                            Color color = GetRealColor(tweener, false);
                            if (bLoop)
                            {
                                graphic.DOColor(color, tweener.duration).SetLoops(-1, DG.Tweening.LoopType.Yoyo);
                            }
                            else
                            {
                                ++runningCount;
                                graphic.DOColor(color, tweener.duration).OnComplete(OnCompleteTween);
                            }
                        }
                    }
                    break;
                case TweenType.Size:                                                    // 尺寸
                    {
                        if (bLoop)
                        {
                            tweener.target.DOSizeDelta(tweener.vecFrom, tweener.duration, false).SetLoops(-1, DG.Tweening.LoopType.Yoyo);
                        }
                        else
                        {
                            ++runningCount;
                            tweener.target.DOSizeDelta(tweener.vecFrom, tweener.duration, false).OnComplete(OnCompleteTween);
                        }
                    }
                    break;
                case TweenType.Canvas_A:                                                // 画布透明度
                    {
                        CanvasGroup canvasGroup = tweener.target.GetComponent<CanvasGroup>();
                        if (null != canvasGroup)
                        {
                            if (bLoop)
                            {
                                // The reverse fade heads to fromColor's alpha; for example, an
                                // alpha of 0 there fades the group fully out.
                                canvasGroup.DOFade(tweener.fromColor.colorA, tweener.duration).SetLoops(-1, DG.Tweening.LoopType.Yoyo);
                            }
                            else
                            {
                                ++runningCount;
                                canvasGroup.DOFade(tweener.fromColor.colorA, tweener.duration).OnComplete(OnCompleteTween);
                            }
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Jumps an entry straight to the end of a run: the to values when bForward is true, and
        /// the from values when it is false.
        /// </summary>
        private void SetEnd(TweenData tweener, bool bForward)
        {
            if (tweener.target == null)
            {
                return;
            }

            // Updated even though no event fires here, so a later completion could report this
            // direction.
            isForward = bForward;

            switch (tweener.tweenType)
            {
                case TweenType.Scale:                                                   // 缩放
                    {
                        tweener.target.localScale = (true == bForward) ? tweener.vecTo : tweener.vecFrom;
                    }
                    break;
                case TweenType.Position:                                                // 偏移
                    {
                        tweener.target.anchoredPosition = (Vector2)((true == bForward) ? tweener.vecTo : tweener.vecFrom);
                    }
                    break;
                case TweenType.Rotation:                                                // 旋转
                    {
                        Vector3 euler = (true == bForward) ? tweener.vecTo : tweener.vecFrom;
                        // Writes the world rotation, built from the stored Euler angles in the
                        // same axis order that Quaternion.Euler uses.
                        tweener.target.rotation = Quaternion.Euler(euler.x, euler.y, euler.z);
                    }
                    break;
                case TweenType.Color:                                                   // 颜色
                    {
                        Graphic graphic = tweener.target.GetComponent<Graphic>();
                        if (null != graphic)
                        {
                            // GetRealColor picks toColor for a forward end and fromColor for a
                            // reverse end, the same choice the tweens use.
                            graphic.color = GetRealColor(tweener, bForward);
                        }
                    }
                    break;
                case TweenType.Size:                                                    // 尺寸
                    {
                        tweener.target.sizeDelta = (true == bForward) ? tweener.vecTo : tweener.vecFrom;
                    }
                    break;
                case TweenType.Canvas_A:                                                // 画布透明度
                    {
                        CanvasGroup canvasGroup = tweener.target.GetComponent<CanvasGroup>();
                        if (null != canvasGroup)
                        {
                            TweenColorData colorData = (true == bForward) ? tweener.toColor : tweener.fromColor;
                            // Sets the end alpha at once; for example, an alpha of 255 gives a
                            // fully visible group.
                            canvasGroup.alpha = colorData.colorA;
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// The opposite of SetEnd: a forward start takes the from values and a reverse start takes
        /// the to values.
        /// </summary>
        private void SetStart(TweenData tweener, bool bForward)
        {
            if (tweener.target == null)
            {
                return;
            }

            isForward = bForward;

            switch (tweener.tweenType)
            {
                case TweenType.Scale:                                                   // 缩放
                    {
                        tweener.target.localScale = (true == bForward) ? tweener.vecFrom : tweener.vecTo;
                    }
                    break;
                case TweenType.Position:                                                // 偏移
                    {
                        tweener.target.anchoredPosition = (Vector2)((true == bForward) ? tweener.vecFrom : tweener.vecTo);
                    }
                    break;
                case TweenType.Rotation:                                                // 旋转
                    {
                        Vector3 euler = (true == bForward) ? tweener.vecFrom : tweener.vecTo;
                        tweener.target.rotation = Quaternion.Euler(euler.x, euler.y, euler.z);
                    }
                    break;
                case TweenType.Color:                                                   // 颜色
                    {
                        Graphic graphic = tweener.target.GetComponent<Graphic>();
                        if (null != graphic)
                        {
                            // The flag is flipped because GetRealColor returns toColor when its
                            // flag is true, and a forward start needs fromColor.
                            graphic.color = GetRealColor(tweener, !bForward);
                        }
                    }
                    break;
                case TweenType.Size:                                                    // 尺寸
                    {
                        tweener.target.sizeDelta = (true == bForward) ? tweener.vecFrom : tweener.vecTo;
                    }
                    break;
                case TweenType.Canvas_A:                                                // 画布透明度
                    {
                        CanvasGroup canvasGroup = tweener.target.GetComponent<CanvasGroup>();
                        if (null != canvasGroup)
                        {
                            // A forward start uses fromColor's alpha and a reverse start uses
                            // toColor's alpha, matching the fade that follows.
                            TweenColorData colorData = (true == bForward) ? tweener.fromColor : tweener.toColor;
                            canvasGroup.alpha = colorData.colorA;
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Picks toColor when bForward is true and fromColor when it is false, then builds the
        /// color from the chosen data.
        /// </summary>
        private Color GetRealColor(TweenData data, bool bForward)
        {
            TweenColorData colorData = (true == bForward) ? data.toColor : data.fromColor;
            if (data.isUseID)
            {
                // The registered color for the ID gives the RGB, and its alpha is then replaced by
                // the entry's own 0 to 255 value; for example, an alpha of 128 gives about 0.502.
                Color c = ColorRegister.GetColor(colorData.ID);
                c.a = (float)colorData.alpha / 255.0f;
                return c;
            }
            else
            {
                // Returned exactly as stored, alpha included.
                return colorData.color;
            }
        }

        private void OnCompleteTween()
        {
            // Each entry's tween calls this as it ends; the run ends, isPlaying turns false and the
            // callback fires once, when the last of the running tweens has ended.
            if (--runningCount > 0)
            {
                // With three one-shot entries, the first two completions lower the count to 2 and
                // then 1 and leave here; the third reaches 0 and goes on.
                return;
            }

            isPlaying = false;
            // Loop tweens never call this method, so the loop check only matters if loopType
            // changed during a run; the null check covers the setter, which accepts null.
            if (mLoopType != LoopType.Loop && onTweenComplete != null)
            {
                // Reports the direction last recorded by a Play, Set or SetBeginState call.
                onTweenComplete.Action(isForward);
            }
        }
        #endregion

        #region Coroutine
        private System.Collections.IEnumerator DelayedPlayForward()
        {
            // WaitForSeconds uses scaled time, and Stop or disabling the object ends the wait
            // without ever playing.
            yield return new WaitForSeconds(mDelayTime);

            PlayForwardEx();
        }

        private System.Collections.IEnumerator DelayedPlayForwardIndex()
        {
            yield return new WaitForSeconds(mDelayTime);

            // Reads argIndex only now, after the delay, and not when the play call was made.
            PlayForwardIndex(argIndex);
        }

        private System.Collections.IEnumerator DelayedPlayReverse()
        {
            yield return new WaitForSeconds(mDelayTime);

            // Starts all entries in reverse once the delay has passed.
            PlayReverseEx();
        }

        private System.Collections.IEnumerator DelayedPlayReverseIndex()
        {
            yield return new WaitForSeconds(mDelayTime);

            // Uses whichever index the most recent index play call stored.
            PlayReverseIndex(argIndex);
        }
        #endregion

        #region ExtraField
        /// <summary>
        /// Shared by every entry; play, set and start calls overwrite it, and the completion event
        /// reads it.
        /// </summary>
        private bool isForward = false;   // 记录动画是否为正向播放
        /// <summary>
        /// Holds the index for the delayed index coroutines, which take no parameter.
        /// </summary>
        private int argIndex = 0;
        /// <summary>
        /// The one-shot tweens started and not yet ended; Stop, which kills them, sets it back to 0.
        /// </summary>
        private int runningCount = 0;
        #endregion
    }
}
