// Stand-in for the long-press trigger script (LongPressEventTrigger): a pointer held down on the
// object for durationThreshold seconds is a long press; isLongPress then stays true until the next
// press begins, so the click that ends a long press can be told apart.
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class LongPressEventTrigger : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerExitHandler
{
    public float durationThreshold = 1f;
    public UnityEvent onLongPress = new UnityEvent();

    public bool isLongPress { get; private set; }

    bool isPointerDown;
    float timePressStarted;

    void Update()
    {
        if (isPointerDown && !isLongPress && Time.time - timePressStarted > durationThreshold)
        {
            isLongPress = true;
            onLongPress.Invoke();
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        timePressStarted = Time.time;
        isPointerDown = true;
        isLongPress = false;
    }

    public void OnPointerUp(PointerEventData eventData) => isPointerDown = false;

    public void OnPointerExit(PointerEventData eventData) => isPointerDown = false;
}
