/*
 * Recolours UI graphics by named state. Each ColorUnit pairs a state with a colour, fixed or
 * looked up by ID, and with the graphics to paint. SetColor applies every unit of a state to its
 * targets, while SetColorGraphics applies the first unit's colour to all graphics under the
 * object. The static and extension helpers find the component on an object first. A state with no
 * unit leaves the colours as they are.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 상태별 색상 목록을 가지고, 상태가 바뀌면 대상 그래픽의 색을 바꾼다.
/// </summary>
public class ColorSetter : MonoBehaviour
{
    public enum State
    {
        Normal, Select, Press, Disable, Disabled, Enable, Default, Focus, Idle, Lock, Highlight1, Attention,
        On, Off, ON, OPEN, NOT_OPEN, NONE, NORMAL, SELECT, NONSELECT, ACTIVE, INACTIVE, Active, Activation, TURNON,
        BRIGHT, DARK, Button_Dark, Button_Light, Btn_On, Btn_Off, BtnNormal, BtnSelect, TabOn, TabOff,
        NormalGraphic, DisableGraphic, NokmalPage, COMMON2, COMMON2_SELECTED, AccentFont_Basic_Def, AccentFont_Basic_Push,
        Custom0, Custom1, Custom2, Custom3, Custom4, Custom5, Custom_Yelloww, Color_00ffff,
        GrayScale3, GrayScale4, LightGray, LightYellow, RedS1, BlueS1, S4, S5, LC, LG, Left, Right,
        Tag1, Tag2, Title_Mission, FirstBase_On, Negative, Abnormal, Afterimage,
        Max,
    }

    /// <summary>CommonControlItemUI.cs_color의 인덱스</summary>
    public enum Target { Text }

    [Serializable]
    public class ColorUnit
    {
        public State state;
        /// <summary>비어 있으면 ColorSetter와 같은 오브젝트의 Graphic</summary>
        public Graphic[] targets;
        public Color color = Color.white;
        /// <summary>true면 color 대신 ColorRegister의 colorID 색을 쓴다.</summary>
        public bool isRegisterColor;
        public int colorID;

        public Color GetColor()
        {
            // When isRegisterColor is set, the fixed color is ignored and colorID is looked up
            // again on every call.
            return isRegisterColor ? ColorRegister.GetColor(colorID) : color;
        }

        public void SetColor(Color c) { color = c; }

        /// <summary>
        /// Sets only colorID, which changes the result only while isRegisterColor is true.
        /// </summary>
        public void SetColor(int id) { colorID = id; }
    }

    public List<ColorUnit> units = new List<ColorUnit>();

    public ColorUnit FindUnit(State state)
    {
        // Returns the first unit in list order, or null when no unit has the state.
        return units.Find(u => u.state == state);
    }

    public List<ColorUnit> FindUnits(State state)
    {
        return units.FindAll(u => u.state == state);
    }

    /// <summary>state의 색을 각 항목의 대상(없으면 자기 Graphic)에 칠한다. 항목이 없으면 그대로 둔다.</summary>
    public void SetColor(State state)
    {
        foreach (ColorUnit unit in FindUnits(state))
        {
            Color c = unit.GetColor();
            // No targets means this object's own Graphic, which may be null and is then skipped
            // below.
            Graphic[] targets = (null == unit.targets || 0 == unit.targets.Length) ? new Graphic[] { GetComponent<Graphic>() } : unit.targets;
            foreach (Graphic g in targets)
                if (null != g) g.color = c;
        }
    }

    /// <summary>state의 첫 색을 자식까지 모든 Graphic에 칠한다.</summary>
    public void SetColorGraphics(State state)
    {
        ColorUnit unit = FindUnit(state);
        if (null == unit) return;
        Color c = unit.GetColor();
        // The true argument includes inactive children, and this object's own Graphic is among
        // those painted.
        foreach (Graphic g in GetComponentsInChildren<Graphic>(true)) g.color = c;
    }

    public static void SetColor(GameObject go, State state)
    {
        // A null object, or one without a ColorSetter, is ignored, so callers need not check
        // first.
        ColorSetter cs = null != go ? go.GetComponent<ColorSetter>() : null;
        if (null != cs) cs.SetColor(state);
    }

    public static void SetColorGraphics(GameObject go, State state)
    {
        ColorSetter cs = null != go ? go.GetComponent<ColorSetter>() : null;
        if (null != cs) cs.SetColorGraphics(state);
    }
}

/// <summary>컴포넌트의 오브젝트에 붙은 ColorSetter를 상태로 바꾼다. ColorSetter가 없으면 아무것도 하지 않는다.</summary>
public static class ColorSetterUtil
{
    public static void SetColorSetter(this GameObject go, ColorSetter.State state)
    {
        ColorSetter.SetColor(go, state);
    }

    public static void SetColorSetter(this Component comp, ColorSetter.State state)
    {
        // The component is checked for null before its gameObject is read.
        if (null != comp) ColorSetter.SetColor(comp.gameObject, state);
    }

    public static void SetColorSetter_Graphics(this Component comp, ColorSetter.State state)
    {
        if (null != comp) ColorSetter.SetColorGraphics(comp.gameObject, state);
    }
}
