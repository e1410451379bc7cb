/*
 * Component that holds a serialized Text field for challenge content history.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChallengeContentHistoryUI : UIBase
{
    [SerializeField]
    private Text text_History;
}
