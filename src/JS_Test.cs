/*
 * On-screen joystick UI that moves its background to wherever the pointer goes down and turns drag
 * offsets from that point into inputVector, read as Horizontal and Vertical. Releasing the pointer
 * zeroes the vector. Game-state callbacks show or hide the whole UI through SetActive, depending
 * on which team in the match is the player's.
 */
using Match;
using UnityEngine;
using UnityEngine.EventSystems;

public class JS_Test : UIBase, IGameStateUI, IDragHandler, IPointerUpHandler, IPointerDownHandler
{
    public RectTransform background;

    public RectTransform handle;

    public float handleLimit = 1;

    Vector2 joystickCenter = Vector2.zero;

    public Vector2 inputVector = Vector2.zero;

    public float Horizontal { get { return inputVector.x; } }
    public float Vertical { get { return inputVector.y; } }

    private void Start()
    {
        background.gameObject.SetActive(true);
    }

    public void OnDrag(PointerEventData eventData)
    {
        Vector2 direction = eventData.position - joystickCenter;
        // Offsets are scaled by the background's half width, so the vector never exceeds length 1:
        // with a width of 200, a 50-pixel drag gives length 0.5, and any drag past 100 pixels is
        // normalized to 1.
        inputVector = (direction.magnitude > background.sizeDelta.x / 2f) ? direction.normalized : direction / (background.sizeDelta.x / 2f);
        handle.anchoredPosition = (inputVector * background.sizeDelta.x / 2f) * handleLimit;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        background.gameObject.SetActive(true);
        background.transform.position = eventData.position; 
        handle.anchoredPosition = Vector2.zero;
        joystickCenter = eventData.position;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        handle.anchoredPosition = Vector2.zero;
        joystickCenter = eventData.position;
        background.gameObject.SetActive(true);
        inputVector = Vector2.zero;
    }

    public void OnEnter(GameStateType state)
    {
        SetActive(state);
    }

    public void OnUpdate(GameStateType state)
    {
    }

    public void OnExit(GameStateType state)
    {
    }

    public void SetActive(GameStateType state)
    {
        bool isActive = false;
        switch (state)
        {
            // While waiting to hit, the stick shows for the player's attacking team only when auto
            // tracking is off, and it always shows when the player's team is defending.
            case GameStateType.Ready2Hit:   isActive = ((Match.Instance.attackTeam.isMyTeam) ? (!Match.Instance.MatchInfo.isAutoTracking) : (Match.Instance.defenseTeam.isMyTeam));    break;
            case GameStateType.ThrowWait:
            case GameStateType.ThrowStart:                
            case GameStateType.Throw:       isActive = ((Match.Instance.attackTeam.isMyTeam && !Match.Instance.MatchInfo.isAutoTracking) && Match.Instance.MatchInfo.hitResult != HitResult.Balls);    break;
        }

        base.SetActive(isActive);
    }
}
