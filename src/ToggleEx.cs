/*
 * Extends the UI toggle so that its on/off state drives a text colour through ColorSetter and the
 * active state of a linked object. The new isOn setter, the onValueChanged listener and Start all
 * lead into OnToggle, which also sets isInit.
 */
using UnityEngine;
using UnityEngine.UI;

public class ToggleEx : Toggle
{
    [SerializeField]
    ColorSetter mTextColor;
    [SerializeField]
    private GameObject mObject;

    private bool isInit = false;

    [SerializeField]
    private ColorSetter.State mOffState = ColorSetter.State.Custom0;
    [SerializeField]
    private ColorSetter.State mOnState = ColorSetter.State.Custom1;

    public new bool isOn
    {
        get { return base.isOn; }
        set
        {
            if (base.isOn != value)
            {
                base.isOn = value;
            }

            // This runs even when the value did not change, so assigning the same value still
            // reapplies the colour and the object state. A real change can also reach OnToggle a
            // second time through the listener added in Start.
            OnToggle(value);
        }

    }

    /// <summary>
    /// The listener is added only in play mode. If nothing has set isOn before Start, isInit is
    /// still false and the current state is applied once here.
    /// </summary>
    protected override void Start()
    {
        base.Start();

        //再生中の場合
        if (Application.isPlaying)
        {

            //監視
            onValueChanged.AddListener(OnToggle);

        }

        //変わらず初期化されていない
        if (isInit == false)
        {
            //現在の状態で処理
            OnToggle(base.isOn);
        }
    }

    void Update() { }

    private void OnToggle(bool isOn)
    {
        //初期化化完了
        isInit = true;

        if (mTextColor != null)
        {
            //OnOff処理
            mTextColor.SetColor(isOn == false ? mOffState : mOnState);
        }

        //かつオブジェクトが存在し、状態が違う
        if (mObject != null && mObject.activeSelf != isOn)
        {

            //UIBaseコンポーネントあり
            UIBase ui = mObject.GetComponent<UIBase>();
            // If the object has a UIBase, that component handles activation; otherwise the object
            // is toggled directly. This step is skipped when activeSelf already matches.
            if (ui != null)
            {
                //UIBaseの設定
                ui.SetActive(isOn);
            }
            else
            {
                //SetActive処理
                mObject.SetActive(isOn);
            }
        }
    }
}
