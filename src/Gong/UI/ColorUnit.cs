/*
 * Paints the Graphic on the same object with a color chosen by state. Options pair each State with
 * a color, and SetColor writes the color of the option matching a state. The static helpers let
 * callers holding any component on that object do the same. They do nothing when the component or
 * its ColorUnit is missing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Gong.UI
{
    /// <summary>
    /// 같은 오브젝트의 Graphic(UILabel, UISprite, 막대 그래프)에 상태별 색을 칠한다.
    /// </summary>
    public class ColorUnit : MonoBehaviour
    {
        public enum State { Normal, Press, Default, Custom0, Custom1, Custom2, Custom3, Up, Down, EVEN, ODD, LightGray, LightYellow }

        [Serializable]
        public class Option
        {
            public State state;
            public Color color = Color.white;
        }

        public List<Option> options = new List<Option>();

        public State state { get; private set; }

        /// <summary>state의 색이 없으면 색은 그대로 두고 상태만 기록한다.</summary>
        public void SetColor(State state)
        {
            this.state = state;
            // List.Find returns the first match, so when states repeat, the earliest option wins.
            Option option = options.Find(o => o.state == state);
            Graphic graphic = GetComponent<Graphic>();
            if (null != option && null != graphic) graphic.color = option.color;
        }

        public static void SetColor(Component comp, State state)
        {
            ColorUnit unit = null != comp ? comp.GetComponent<ColorUnit>() : null;
            if (null != unit) unit.SetColor(state);
        }
    }

    public static class ColorUnitUtility
    {
        public static void SetColorUnit(Component comp, ColorUnit.State state)
        {
            ColorUnit.SetColor(comp, state);
        }
    }
}
