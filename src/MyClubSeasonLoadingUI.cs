/*
 * Shows a loading panel with a mode, a title and a status line. Enter hides the top bar, sets the
 * two texts and starts a coroutine that copies the latest message into the status text on every
 * fixed update, until SetDone(true) or Exit ends it.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class MyClubSeasonLoadingUI : UIBase
{
    [SerializeField] Text text_Mode;
    [SerializeField] Text text_Title;
    [SerializeField] Text text_State;
    
    bool isDone;
    string message;

    public void Enter(string mode, string title)
    {
        MainTopUI.Hide();
        isDone = false;
        UIUtil.SetText(text_Mode, mode);
        UIUtil.SetText(text_Title, title);
        // The coroutine is started by name so that Exit can stop it with StopCoroutine and the
        // same name.
        StartCoroutine("SeasonLoading");
    }
    public void Exit()
    {
        isDone = true;
        StopCoroutine("SeasonLoading");
    }
    public void SetDone(bool bDone)
    {
        isDone = bDone;
    }
    public void SetMessage(string message)
    {
        this.message = message;
    }
    IEnumerator SeasonLoading()
    {
        MyClub.SeasonLoadState loadState = Singleton<MyClubManager>.Inst.season.loadState;

        while(false == isDone)
        {
            // The text is rewritten each tick, so a SetMessage call made while loading shows up on
            // the next fixed update.
            UIUtil.SetText(text_State, message);

            yield return new WaitForFixedUpdate();
        }
    }
}
