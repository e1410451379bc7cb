using System;
using UnityEngine;

/// <summary>
/// Holds RGBA as bytes from 0 to 255.
/// </summary>
[Serializable]
public class UIColor {

    /// <summary>
    /// 初期化
    /// </summary>
	public UIColor() { Set(0, 0, 0, 255); }

    /// <summary>
    /// 初期化
    /// </summary>
    /// <param name="r"></param>
    /// <param name="g"></param>
    /// <param name="b"></param>
    public UIColor(int r, int g, int b) { Set(r, g, b, 255); }

    /// <summary>
    /// 初期化
    /// </summary>
    /// <param name="r"></param>
    /// <param name="g"></param>
    /// <param name="b"></param>
    /// <param name="a"></param>
    public UIColor(int r, int g, int b, int a) { Set(r, g, b, a); }

    /// <summary>
    /// 初期化
    /// </summary>
    /// <param name="r"></param>
    /// <param name="g"></param>
    /// <param name="b"></param>
    public UIColor(float r, float g, float b) { Set((int)(r * 255f), (int)(g * 255f), (int)(b * 255f), 255); }

    /// <summary>
    /// 初期化
    /// </summary>
    /// <param name="r"></param>
    /// <param name="g"></param>
    /// <param name="b"></param>
    /// <param name="a"></param>
    public UIColor(float r, float g, float b, float a) { Set((int)(r * 255f), (int)(g * 255f), (int)(b * 255f), (int)(a * 255f)); }


    /// <summary>
    /// 赤
    /// </summary>
    public byte r { get; private set; }
    /// <summary>
    /// 緑
    /// </summary>
    public byte g { get; private set; }
    /// <summary>
    /// 青
    /// </summary>
    public byte b { get; private set; }
    /// <summary>
    /// アルファ
    /// </summary>
    public byte a { get; private set; }

    /// <summary>
    /// UIColorからUnityColorへの暗黙的キャスト
    /// </summary>
    /// <param name="c"></param>
    public static implicit operator Color(UIColor c) { return new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f); }

    /// <summary>
    /// UnityColorからUIColorへの暗黙的キャスト
    /// </summary>
    /// <param name="c"></param>
    public static implicit operator UIColor(Color c) { return new UIColor(c.r, c.g, c.b, c.a); }

    /// <summary>
    /// UIColorからstringへの暗黙的キャスト
    /// </summary>
    /// <param name="c"></param>
    public static implicit operator string(UIColor c) { return c.ToString(); }

    /// <summary>
    /// 値のセット
    /// </summary>
    /// <param name="r"></param>
    /// <param name="g"></param>
    /// <param name="b"></param>
    /// <param name="a"></param>
    void Set(int r, int g, int b, int a)
    {
        // Only the upper bound is clamped, so 300 becomes 255.
        if (r > 255) r = 255;
        this.r = (byte)r;
        if (g > 255) g = 255;
        this.g = (byte)g;
        if (b > 255) b = 255;
        this.b = (byte)b;
        if (a > 255) a = 255;
        this.a = (byte)a;
    }

    /// <summary>
    /// 16進数の文字列として返す
    /// </summary>
    /// <returns></returns>
    public override string ToString() { return string.Format("{0:X2}{1:X2}{2:X2}", r, g, b); }

    /// <summary>
    /// 文字列に16進数色情報を付加して返す
    /// </summary>
    /// <param name="contents"></param>
    /// <returns></returns>
    public string ToString(string contents) { return string.Format("[{0:X2}{1:X2}{2:X2}]{3}[-]", r, g, b, contents); }

    /// <summary>
    /// 文字列に16進数色情報を付加して返す
    /// </summary>
    /// <param name="stringUID"></param>
    /// <returns></returns>
    public string ToString(int stringUID) { return string.Format("[{0:X2}{1:X2}{2:X2}]{3}[-]", r, g, b, Manage.Utility.GetString(stringUID)); }
}
