/*
 * Moves a card's RectTransform vertically with short DOTween animations. A press dips it by
 * clickedOffset, selection raises it by selectedOffset above its resting y, and release or
 * deselection returns it to that resting y. The resting position is captured lazily on the first
 * tween after Init and is reused until Init runs again. Init must run before OnPressed or
 * OnReleased, because both read option.
 */
using DG.Tweening;
using UnityEngine;

public class CardSelect : MonoBehaviour
{
    private RectTransform rectTransform;
    private Option option;
    private bool isInitPos = false;
    private float endValue = 0f;

    [SerializeField] private float clickedOffset = -10f;
    [SerializeField] private float selectedOffset = 10f;

    public class Option
    {
        public bool interactable = true;
    }

    private Vector3 initPosition = Vector3.zero;
    private bool isSelected = false;

    public void Init(Option option = null)
    {
        this.option = option;
        if (this.option == null)
            this.option = new Option();

        if (null == rectTransform)
            rectTransform = GetComponent<RectTransform>();

        isInitPos = false;
    }

    public void OnPressed()
    {
        if (!option.interactable)
            return;

        SetTweenOnItemClick();
        PlayTween();
    }

    public void OnReleased()
    {
        if (!option.interactable)
            return;

        SetTweenOnItemReset();
        PlayTween();
    }

    public void SetSelected(bool bSelected)
    {
        if (!isSelected && bSelected == true)
        {
            SetTweenOnItemSelect();
        }
        else if (isSelected && !bSelected)
        {
            SetTweenOnItemReset();
        }

        // Calling with an unchanged state leaves endValue as it was and replays the last tween
        // target.
        isSelected = bSelected;

        PlayTween();
    }

    public void ResetPosition()
    {
        SetInitPos();

        if (isInitPos)
            rectTransform.anchoredPosition = initPosition;
    }

    private void SetTweenOnItemClick()
    {
        SetInitPos();
        // The dip is relative to the current y, not the resting one: with the default offsets and
        // a rest of 0, a card raised to 10 dips to 0 when pressed.
        endValue = rectTransform.anchoredPosition.y + clickedOffset;
    }

    private void SetTweenOnItemSelect()
    {
        SetInitPos();
        endValue = initPosition.y + selectedOffset;
    }

    private void SetTweenOnItemReset()
    {
        SetInitPos();
        endValue = initPosition.y;
    }

    private void PlayTween()
    {
        // Uses a 0.1-second tween with snapping to whole values.
        rectTransform.DOAnchorPosY(endValue, 0.1f, true);
    }

    private void SetInitPos()
    {
        if (isInitPos)
            return;

        initPosition = rectTransform.anchoredPosition;
        isInitPos = true;
    }
}
