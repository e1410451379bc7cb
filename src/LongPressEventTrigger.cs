using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// 누른 채 duration초가 지나면 isLongPress가 켜진다. 다음에 누를 때 다시 꺼진다.
/// 클릭 처리 쪽은 isLongPress로 길게 누른 뒤의 클릭을 거른다.
/// </summary>
public class LongPressEventTrigger : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerExitHandler
{
    [SerializeField] float duration = 0.5f;

    bool isPressed = false;
    float pressTime = 0f;

    public bool isLongPress { get; private set; }

    public void OnPointerDown(PointerEventData eventData)
    {
        isPressed = true;
        isLongPress = false;
        pressTime = Time.time;
    }

    public void OnPointerUp(PointerEventData eventData) { Check(); isPressed = false; }

    public void OnPointerExit(PointerEventData eventData) { isPressed = false; }

    void Update() { Check(); }

    void Check()
    {
        if (isPressed && duration <= Time.time - pressTime) isLongPress = true;
    }
}
