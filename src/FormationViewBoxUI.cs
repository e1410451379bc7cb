/*
 * A framed popup that hosts a FormationViewUI. Open activates the popup through MainUI and passes
 * it a SetInfo. Apply sets the frame title, loads the formation view as a child on first use, and
 * forwards the SetInfo. The static setInfo property returns the open popup's stored info when
 * there is one, otherwise a new object. Close, Shuts and the close button all deactivate the
 * popup, while Clear tears down the child view and drops the references.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class FormationViewBoxUI : UIManager
{
    [SerializeField]
    private PopupFrameUI frameUI;

    private FormationViewUI formationUI { get; set; }
    private FormationViewUI.SetInfo mSetInfo { get; set; }

    public static FormationViewUI.SetInfo setInfo
    {
        get
        {
            FormationViewBoxUI box = MainUI.GetUI<FormationViewBoxUI>(UI.FormationBoxUI);

            if (null != box && box.mSetInfo != null)
            {
                return box.mSetInfo;
            }

            // With no popup found, or no stored info, callers get a fresh SetInfo to fill and pass
            // to Open.
            return new FormationViewUI.SetInfo();
        }
    }

    public static FormationViewBoxUI Open(FormationViewUI.SetInfo setInfo)
    {
        if (setInfo == null)
        {
            return null;
        }
        // Open returns null when setInfo is null, and skips Apply if MainUI returns no UI.
        FormationViewBoxUI ui = MainUI.ActiveUI<FormationViewBoxUI>(UI.FormationBoxUI, new UIResc("Common", "Roster/FormationViewBoxUI"), 920, true);
        if (null != ui)
        {
            ui.Apply(setInfo);
        }
        return ui;
    }

    public static void Close()
    {
        FormationViewBoxUI ui = MainUI.GetUI<FormationViewBoxUI>(UI.FormationBoxUI);
        if (null != ui)
        {
            ui.ClosePopup();
        }
    }

    public override void Init()
    {
        // Runs before base.Init; ActiveFormation later loads the child view at index 0 through
        // Active.
        NewBases(1);

        base.Init();

        if (frameUI != null)
        {
            frameUI.Init();
        }
    }

    public override void Clear()
    {
        if (formationUI != null)
        {
            formationUI.Clear();
        }

        // Nulling formationUI here makes the next ApplyFormationUI load and Init a new child view.
        frameUI = null;
        formationUI = null;

        base.Clear();
    }

    public override bool Shuts()
    {
        ClosePopup();

        return true;
    }

    public void Apply(FormationViewUI.SetInfo setInfo)
    {
        if (setInfo == null)
        {
            return;
        }

        ApplyFrame();
        ApplyFormationUI(setInfo);
    }

    private void ApplyFrame()
    {
        if (frameUI == null)
        {
            return;
        }
        frameUI.SetTitle(990201);
    }

    private void ApplyFormationUI(FormationViewUI.SetInfo setInfo)
    {
        if (formationUI == null)
        {
            // The child view is created on first Apply and then reused, with only its SetInfo
            // replaced.
            formationUI = ActiveFormation(true);
        }
        formationUI.Apply(setInfo);
    }

    private FormationViewUI ActiveFormation(bool bActive)
    {
        if (formationUI == null)
        {
            // Loaded under this popup's GameObject and initialized once, right after creation.
            formationUI = Active<FormationViewUI>(0, new UIResc("Lineup", "FormationViewUI"), base.gameObject);
            formationUI.Init();
        }

        if (formationUI != null)
        {
            formationUI.SetActive(bActive);
        }

        return formationUI;
    }

    private void ClosePopup()
    {
        SetActive(false);
    }

    public void OnClickClose()
    {
        ClosePopup();
        
        AppSound.PlayUISound( UIEffectSound.Cancel);
    }
}
