/*
 * Shows the pressed image only while a pointer is held down on the button: it is hidden at Start,
 * shown on pointer down and hidden on pointer up.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class MatchPausePopupButtonUI : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
	[SerializeField]
	private Image imgDown;

	private void Start()
	{
		UIUtil.SetActive(imgDown, false);
	}

	public void OnPointerDown(PointerEventData eventData)
	{
		UIUtil.SetActive(imgDown, true);
	}

	public void OnPointerUp(PointerEventData eventData)
	{
		UIUtil.SetActive(imgDown, false);
	}
}
