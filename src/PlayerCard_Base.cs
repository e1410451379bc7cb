/*
 * Base player card that tells a tap from a long press. Pointer down schedules OnLongPress after
 * longPressTime, shows the LongTouchUI highlight if long-press listeners exist, and plays the
 * tweener. Up, exit, click and the long press itself each stop the tweener, cancel the pending
 * call and hide the highlight. A click that follows a fired long press is dropped. Every handler
 * returns early unless at least one listener is counted.
 */
using Unit;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;

public class PlayerCard_Base : UIBase, IPointerDownHandler, IPointerUpHandler, IPointerExitHandler, IPointerClickHandler
{
    /// <summary>
    /// UnityEvent exposes no listener count, so these hiding methods keep one. Calls made through a
    /// UnityEvent-typed reference, and listeners set in the inspector, skip the count.
    /// </summary>
    [System.Serializable]
    public class CardEvent : UnityEvent<PlayerBase>
    {
        public int Count { get; private set; }

        new public void RemoveListener(UnityAction<PlayerBase> action)
        {
            base.RemoveListener(action);
            // The count drops even when the action was never registered, but it is clamped at 0.
            Count = Mathf.Max(0, Count - 1);
        }

        new public void AddListener(UnityAction<PlayerBase> action)
        {
            base.AddListener(action);
            Count++;
        }

        new public void RemoveAllListeners()
        {
            base.RemoveAllListeners();
            Count = 0;
        }

        /// <summary>
        /// Replaces every listener with one action, leaving Count at 1.
        /// </summary>
        public void Set(UnityAction<PlayerBase> action)
        {
            RemoveAllListeners();
            AddListener(action);
        }
    }

    /// <summary>
    /// True only when a click or long-press listener is counted, and all pointer handlers use it as
    /// their gate.
    /// </summary>
    private bool mInteractable { get { return 0 < onClickCard.Count || 0 < onLongPress.Count ? true : false; } }

    public PlayerBase playerBase { get; protected set; }

    public PlayerData playerData
    {
        get { return playerBase.playerData; }
    }

    public CardEvent onClickCard = new CardEvent();
    public CardEvent onLongPress = new CardEvent();
    public float longPressTime = 1.5f;

    private bool mLongPress = false;
    private bool mPlayTweener = true;

    private UnitTweener mTweener;

    /// <summary>
    /// The tweener is optional; every use checks it for null.
    /// </summary>
    void Start()
    {
        mTweener = GetComponent<UnitTweener>();
    }

    public virtual void SetPlayer(int cardTID)
    {
        SetPlayer(PlayerFactory.BuildNewCard(cardTID));
    }

    public virtual void SetPlayer(PlayerBase pb)
    {
        playerBase = pb;
    }

    protected void SetPlayTween(bool bPlayTween)
    {
        mPlayTweener = bPlayTween;
    }

    #region IPointerHandler
    public void OnPointerDown(PointerEventData eventData)
    {
        if (!mInteractable)
            return;

        mLongPress = false;

        // While another long-touch highlight is playing, the press schedules nothing and plays no
        // tween.
        if (!LongTouchUI.instance.isPlay)
        {
            // Invoke takes the method name as a string, so renaming OnLongPress would silently
            // stop long presses.
            Invoke("OnLongPress", longPressTime);

            if (0 < onLongPress.Count)
            {
                // The rect size is multiplied by the parents' scale so the highlight matches the
                // size shown on screen.
                var scale = rectTransform.GetParentsScale();
                float width = rectTransform.rect.width * scale.x;
                float height = rectTransform.rect.height * scale.y;

                LongTouchUI.Active(rectTransform.position, width, height, 0.7f, 0.3f, true);
            }

            if (mPlayTweener && null != mTweener)
            {
                mTweener.PlayForward();
            }
        }
    }
    
    public void OnPointerUp(PointerEventData eventData)
    {
        if (!mInteractable)
            return;

        if (null != mTweener)
        {
            mTweener.Stop();
            mTweener.SetBeginState();
        }

        CancelInvoke("OnLongPress");
        LongTouchUI.Inactive();
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (!mInteractable)
            return;

        if (null != mTweener)
        {
            mTweener.Stop();
            mTweener.SetBeginState();
        }

        CancelInvoke("OnLongPress");
        LongTouchUI.Inactive();

        // A click arriving after the long press fired must not also count as a tap.
        if (mLongPress)
            return;

        onClickCard.Invoke(playerBase);
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        if (!mInteractable)
            return;

        if (null != mTweener)
        {
            mTweener.Stop();
            mTweener.SetBeginState();
        }

        CancelInvoke("OnLongPress");
        LongTouchUI.Inactive();
    }

    void OnLongPress()
    {
        if (!mInteractable)
            return;

        if (null != mTweener)
        {
            mTweener.Stop();
            mTweener.SetBeginState();
        }

        CancelInvoke("OnLongPress");
        LongTouchUI.Inactive();

        // Set before invoking so the click event after release is dropped.
        mLongPress = true;
        onLongPress.Invoke(playerBase);
    }
    #endregion
}
