/*
 * Shows one defensive lineup row: a title text, a key marker shown when isKey is true, and the
 * player's card placed under goCardRoot.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameDefLineupItem : UIBase 
{
	#region Variable
	// Item
	[SerializeField]
	private Text txtKeyTitle = null;

	[SerializeField]
	private GameObject goKeyGroup = null;

	[SerializeField]
	private GameObject goCardRoot = null;
	#endregion

	#region Interface 
	public void Apply(PlayerBase playerBase, bool isKey)
	{
		// A null player returns before anything changes, so the row keeps its previous content.
		if (playerBase == null) {
			return;
		}

		// Key Title
		UIUtil.SetText (txtKeyTitle, 910032);

		// Key Group
		UIUtil.SetActive (goKeyGroup, isKey);

		// The card is created on the first Apply and reused afterwards.
		if (uiCard == null) {
			uiCard = GameObject.Instantiate<PlayerCard_Normal>(AppResc.playerCard_Small);
			uiCard.rectTransform.SetParent (goCardRoot.transform);
			// Scale and position are reset after parenting so the card sits at the root's origin.
			uiCard.rectTransform.localScale = Vector3.one;
			uiCard.rectTransform.anchoredPosition = Vector3.zero;
		}

		if (uiCard != null) {
			uiCard.SetPlayer (playerBase);
		}
	}
	#endregion

	// Item
	PlayerCard_Normal uiCard = null;
}
