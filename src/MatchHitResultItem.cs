/*
 * One result panel in a set, tied to a single turn result chosen in the inspector. It shows itself
 * only for that result, displays a player card and record text, and restarts its InactiveTimer
 * each time it is shown.
 */
using UnityEngine;
using UnityEngine.UI;

public class MatchHitResultItem : UIBase
{
    [SerializeField] 
    private Text text_Record = null;
    [SerializeField]
    private Text text_StreakRec = null;

    [SerializeField]
    private GameObject go_CardRoot = null;
    [SerializeField]
    private GameObject go_Record = null;

    private PlayerCard_Normal uiCard = null;

    [SerializeField]
    private Match.TurnResult enum_Result = Match.TurnResult.Max;

    /// <summary>
    /// teamID is not read; only the player's base data reaches the card.
    /// </summary>
    public void Set(Match.Player player, int teamID)
    {
        if (null == player)
            return;

        ApplyCard(player.playerBase);
    }
    private void ApplyCard(PlayerBase playerBase)
    {
        // The card is instantiated once under go_CardRoot and reused on later calls.
        if(null != go_CardRoot && null == uiCard)
        {
            uiCard = Instantiate(AppResc.playerCard_Small);
            uiCard.rectTransform.SetParent(go_CardRoot.transform);
            uiCard.rectTransform.localScale = Vector3.one;
            uiCard.rectTransform.anchoredPosition = Vector3.zero;
        }
        if (null != uiCard)
        {
            uiCard.SetPlayer(playerBase);
        }
    }

    public override void SetActive(bool value)
    {
        base.SetActive(value);
        if(value)
        {
            // Calling OnDisable and then OnEnable on the timer restarts it each time the panel is
            // shown.
            InactiveTimer _timer = GetComponent<InactiveTimer>();
            if(null != _timer)
            {
                _timer.OnDisable();
                _timer.OnEnable();
            }
        }
    }
    public void SetActive(Match.TurnResult _res)
    {
        if(_res == Match.TurnResult.Max)
        {
            SetActive(false);
        }

        // This last call decides the final state: the panel ends visible exactly when _res equals
        // enum_Result.
        SetActive(_res == enum_Result);
    }
    public void SetActiveRecord(Match.TurnResult _res, bool bActive)
    {
        // Panels for other results ignore the call, so it can be sent to the whole set.
        if(_res == enum_Result)
        {
            UIUtil.SetActive(go_Record, bActive);
        }
    }
    public void SetRecord(string recString, string streakRecString)
    {
        UIUtil.SetText(text_Record, recString);
        UIUtil.SetText(text_StreakRec, streakRecString);
    }
    public void EndAnimation()
    {
        SetActive(false);
    }
}
