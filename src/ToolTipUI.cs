/*
 * Shows or hides a ToolTipRC box when the button is pressed. Init wires the button and starts the
 * box empty and hidden, SetString and Apply fill its text (Apply also sets its pivot), and each
 * press flips the box between shown and hidden.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>버튼을 누를 때마다 툴팁 상자(ToolTipRC)를 열고 닫는다.</summary>
public class ToolTipUI : MonoBehaviour
{
    [SerializeField] Button button_ToolTip = null;
    [SerializeField] ToolTipRC toolTip = null;

    public void Init()
    {
        UIUtil.SetButtonAction(button_ToolTip, OnClickToolTip);
        if (null != toolTip) toolTip.Init();
    }

    public void SetString(string desc)
    {
        if (null != toolTip) toolTip.SetDesc(desc);
    }

    public void SetString(int stringID, params object[] args)
    {
        SetString(Manage.Utility.GetStringFormat(stringID, args));
    }

    public void Apply(int stringID, ToolTipRC.Pivot pivot)
    {
        SetString(stringID);
        if (null != toolTip) toolTip.pivot = pivot;
    }

    void OnClickToolTip()
    {
        if (null != toolTip) UIUtil.SetActive(toolTip.gameObject, !toolTip.gameObject.activeSelf);
    }
}
