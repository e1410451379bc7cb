/*
 * Shows one shared alarm popup through the static instance, which must be assigned before any
 * static method runs. Each opener stores the caller's callback and sets the button frame and the
 * texts from string-table IDs. It then either sets a fixed auto-close delay or starts a countdown,
 * and finally plays the open tween. When the forward tween finishes, OnTweenComplete schedules the
 * close tween after delayTime; when the reverse tween finishes, the object is deactivated. Button
 * clicks and countdown expiry report back through the stored callback as a ButtonID.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

using Unit;
using Manage;

/// <summary>
/// ※ 정적 함수를 사용하려면 먼져 instance에 해당 오브젝트를 대입해야 한다.
/// </summary>
public class AlarmBoxUI : UIBase
{
    /// <summary>
    /// Seconds a mission or achievement popup stays fully open before closing; the mission openers
    /// copy it into delayTime.
    /// </summary>
    public const float MISSION_POPUP_DURATION = 3f;

    /// <summary>
    /// Common
    /// </summary>
    [Header("COMMON")]
    [SerializeField] UnitTweener unit_Tweener;
    /// <summary>
    /// Wait after the open tween finishes before the close tween starts; 0 or less closes at once.
    /// Every static opener overwrites it, either with MISSION_POPUP_DURATION or, through
    /// ApplyTimer, with the countdown length.
    /// </summary>
    [SerializeField] float delayTime = 0f; // 지연시간.

    /// <summary>
    /// Frame
    /// </summary>
    [Header("FRAME")]
    [SerializeField] GameObject onlyTextGroup = null;
    [SerializeField] GameObject buttonOnlytext = null;
    [SerializeField] Button button_Ok;
    [SerializeField] Text text_OkButton;
    [SerializeField] Button button_Cancel;
    [SerializeField] Text text_CancelButton;
    [SerializeField] Text[] text_Descs;

    /// <summary>
    /// Action
    /// </summary>
    Action<AlarmBox.ButtonID> onAction = null;

    #region [Timer]
    [SerializeField] GameObject group_Timer;
    [SerializeField] UnityEngine.UI.Text text_RemainSec;

    /// <summary>
    /// Handle of the running RunTimer countdown, which StopTimer uses to stop it.
    /// </summary>
    private Coroutine coroutine;
    #endregion


    /// <summary>
    /// static 함수는 instance에 해당 프리팹을 대입해야 사용할 수 있다.
    /// </summary>
    #region [Static]
    public static void OnAchievementComplete( Achievement.Item achivementItem, Action<AlarmBox.ButtonID> onAction )
    {
        // A null item returns before anything is shown, so the callback and delay from the
        // previous popup stay in place.
        if( null == achivementItem )
            return;

        instance.SetActive(true);

        string title = achivementItem.title;
        instance.onAction = onAction;

        instance.ApplyFrame(AlarmBox.ButtonType.OkCancel, AlarmBox.TextType.OnlyText);
        instance.ApplyButtonName(Utility.GetString(990822), Utility.GetString(990823));
        instance.SetDesc(Utility.GetStringFormat(990973, Utility.GetString(990976), title));

        instance.delayTime = MISSION_POPUP_DURATION;
        instance.OnOpenTween();
    }

    public static void OnDailyMissionComplete(DailyMission.Item missionBase, Action<AlarmBox.ButtonID> onAction)
    {
        if (null == missionBase)
            return;

        instance.SetActive(true);

        string title = Utility.GetString(missionBase.missionTBLData.titleID);
        instance.onAction = onAction;

        instance.ApplyFrame(AlarmBox.ButtonType.OkCancel, AlarmBox.TextType.OnlyText);
        instance.ApplyButtonName(Utility.GetString(990822), Utility.GetString(990823));
        instance.SetDesc(Utility.GetStringFormat(990973, Utility.GetString(990974), title));

        instance.delayTime = MISSION_POPUP_DURATION;
        instance.OnOpenTween();
    }

    public static void OnMission_GrowthComplete( MissionGrowData data, Action<AlarmBox.ButtonID> onAction )
    {
        if (null == data)
            return;

        instance.SetActive(true);

        string growthName = string.Empty;
        string targetName = string.Empty;

        // Both names come back through out parameters and are joined with a single space to fill
        // the description.
        Mission.Utility.GetGrowthString(data, out growthName, out targetName);
        instance.onAction = onAction;

        instance.ApplyFrame(AlarmBox.ButtonType.OkCancel, AlarmBox.TextType.OnlyText);
        instance.ApplyButtonName(Utility.GetString(990822), Utility.GetString(990823));
        instance.SetDesc(Utility.GetStringFormat(990973, Utility.GetString(990975), string.Format("{0} {1}", growthName, targetName)));

        instance.delayTime = MISSION_POPUP_DURATION;
        instance.OnOpenTween();
    }

    public static void OnFriendVersus(string opponentName, Action<AlarmBox.ButtonID> onAction)
    {
        // The countdown length in seconds comes from the quick-match table, and ApplyTimer also
        // reuses it as the auto-close delay.
        int sec = QuickMatchCommonDefineTBL.GetData(QuickMatchCommonDefineData.FRIENDLY_INVITE_DELAY_TIME);

        // Any open message box is closed without a tween before this popup appears.
        MessageBoxUI.Close(false);

        // 열기.
        instance.SetActive(true);
        
        string name = opponentName;
        instance.onAction = onAction;

        instance.ApplyFrame(AlarmBox.ButtonType.OkCancel, AlarmBox.TextType.OnlyText);
        instance.ApplyButtonName(Utility.GetString(990822), Utility.GetString(990823));
        instance.SetDesc(Utility.GetStringFormat(991069, name));
        
        // This must come after ApplyFrame, which hides the timer group; ApplyTimer shows the group
        // again when sec is above 0.
        instance.ApplyTimer(sec);
        instance.OnOpenTween();
    }

    public static void OnFriendInvite(string friendName, string roomName, Action<AlarmBox.ButtonID> onAction)
    {
        // The invite countdown length comes from the championship table instead.
        int sec = ChampionshipDefineTBL.GetData(ChampionshipDefineData.ChampionshipInviteAcceptTime);

        MessageBoxUI.Close(false);

        // 열기.
        instance.SetActive(true);

        instance.onAction = onAction;

        instance.ApplyFrame(AlarmBox.ButtonType.OkCancel, AlarmBox.TextType.OnlyText);
        instance.ApplyButtonName(Utility.GetString(990822), Utility.GetString(990823));
        instance.SetDesc(Utility.GetStringFormat(950588, friendName, roomName));
        
        instance.ApplyTimer(sec);
        instance.OnOpenTween();
    }
    

    /// <summary>
    /// With isTween false the object is hidden at once. In either case the countdown and any
    /// pending auto-close are cancelled.
    /// </summary>
    public static void Close(bool isTween = true)
    {
        if (isTween)
            instance.OnCloseTween();
        else
            instance.SetActive(false);

        instance.StopTimer();
    }
    #endregion

    /// <summary>
    /// System
    /// </summary>
    #region [System]
    public static AlarmBoxUI instance { get; set; }

    public override void Init()
    {
        base.Init();

        if (null != unit_Tweener)
        {
            // Listeners are cleared first so that repeated Init calls leave exactly one
            // OnTweenComplete registration.
            unit_Tweener.onTweenComplete.RemoveAllListeners();
            unit_Tweener.onTweenComplete.AddListener(OnTweenComplete);
        }
    }

    private void ApplyFrame(AlarmBox.ButtonType buttonType, AlarmBox.TextType textType)
    {
        // Every shown opener passes OkCancel with OnlyText, which hides onlyTextGroup and shows
        // buttonOnlytext and both buttons. The timer group is always hidden here.
        UIUtil.SetActive(onlyTextGroup, buttonType == AlarmBox.ButtonType.None && textType == AlarmBox.TextType.OnlyText);

        UIUtil.SetActive(buttonOnlytext, buttonType != AlarmBox.ButtonType.None && textType == AlarmBox.TextType.OnlyText);

        UIUtil.SetActive(button_Ok, AlarmBox.ButtonType.None != buttonType);
        UIUtil.SetActive(button_Cancel, AlarmBox.ButtonType.OkCancel == buttonType);

        UIUtil.SetActive(group_Timer, false);
    }
    
    private void ApplyButtonName(string OkName, string cancelName)
    {
        UIUtil.SetText(text_OkButton, OkName);
        UIUtil.SetText(text_CancelButton, cancelName);
    }

    private void OnOpenTween()
    {
        // Cancels an auto-close left over from an earlier popup, so that it cannot close this one
        // partway through.
        CancelInvoke("OnCloseTween");
        if (null == unit_Tweener)
            return;

        // Resetting to the begin state restarts the open animation from the start, even if a
        // previous tween stopped partway.
        unit_Tweener.SetBeginState();
        unit_Tweener.PlayForward();
    }

    private void OnCloseTween()
    {
        if (null == unit_Tweener)
            return;

        unit_Tweener.PlayReverse();
    }

    private void OnTweenComplete(bool bForward)
    {
        // A forward completion means the box is fully open, so closing is scheduled for later. A
        // reverse completion means it is fully closed, so the object is deactivated.
        if (bForward)
        {
            if(delayTime <= 0)
                OnCloseTween();
            else
                Invoke("OnCloseTween", delayTime);
        }
        else
            SetActive(false);
    }

    /// <summary>
    /// Unity calls Reset in the editor when the component is added or reset; this snaps the tween
    /// back and hides the box.
    /// </summary>
    void Reset()
    {
        if (null != unit_Tweener)
            unit_Tweener.SetBeginState();

        SetActive(false);
    }
    #endregion

    private void SetDesc(string desc)
    {
        for (int i = 0; i < text_Descs.Length; i++)
            UIUtil.SetText(text_Descs[i], desc);
    }

    /// <summary>
    /// OnClick
    /// </summary>
    #region [OnCLick]
    public void OnClickClose()
    {
        // The Cancel callback fires before the tween check, so it still runs when the rest of the
        // click is ignored because a tween is playing.
        if ( onAction != null )
            onAction(AlarmBox.ButtonID.Cancel);

        // 트윈중이면 클릭 무시.
        if (null == unit_Tweener || unit_Tweener.isPlaying)
            return;

        OnCloseTween();
        StopTimer();
    }

    public void OnClickAction()
    {
        if( onAction != null )
            onAction(AlarmBox.ButtonID.Ok);
    }
    #endregion


    /// <summary>
    /// True only while RunTimer is counting down; StopTimer clears it.
    /// </summary>
    public bool isInviting { get; private set; } = false;
    private void ApplyTimer(int maximumSec)
    {
        // Stops any earlier countdown and any pending auto-close before a new countdown starts.
        StopTimer();
        // The countdown length also becomes the delay OnTweenComplete waits before the close
        // tween.
        delayTime = maximumSec;

        if (maximumSec > 0)
        {
            group_Timer.SetActive(true);

            coroutine = StartCoroutine(RunTimer(maximumSec));
        }
        else
        {
            group_Timer.SetActive(false);
            StopTimer();
        }
    }

    IEnumerator RunTimer(int maximumSec)
    {
        int remainSec = maximumSec;

        isInviting = true;

        while (remainSec > 0)
        {
            // The value is shown before it is decremented. For maximumSec 3 the display reads 3,
            // 2, 1, each for one second, and the loop ends after about 3 seconds.
            UIUtil.SetText(text_RemainSec, remainSec);
            remainSec--;
            yield return new WaitForSeconds(1f);
        }

        // StopTimer cancels the scheduled OnCloseTween. OnClickClose then reports Cancel to the
        // callback and starts the close tween unless a tween is still playing.
        StopTimer();
        OnClickClose();

        yield return null;
    }


    private void StopTimer()
    {
        if (coroutine != null)
            StopCoroutine(coroutine);

        // This also cancels the auto-close scheduled by OnTweenComplete, so a close from Close or
        // a click is not followed by a second close later.
        CancelInvoke("OnCloseTween");
        isInviting = false;
    }



}
