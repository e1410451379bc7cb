/// <summary>
/// Named string-table ids: MakeKey.Key_N is the id N of a row in the string table (Utility.GetString).
/// </summary>
public static class MakeKey
{
    /// <summary>
    /// Each constant's value is the number in its own name, so the name adds nothing beyond the id
    /// itself, and what a key shows can only be found by looking that id up in the string table.
    /// </summary>
    public const int Key_900086 = 900086;
    /// <summary>
    /// The ids are not contiguous: the list jumps from 910011 to 910040 and from 910201 to 910204,
    /// and an id with no constant here can still be passed as a plain number.
    /// </summary>
    public const int Key_910007 = 910007;
    public const int Key_910008 = 910008;
    public const int Key_910009 = 910009;
    public const int Key_910010 = 910010;
    public const int Key_910011 = 910011;
    public const int Key_910040 = 910040;
    public const int Key_910201 = 910201;
    public const int Key_910204 = 910204;
    public const int Key_910206 = 910206;
    public const int Key_910207 = 910207;
    public const int Key_910208 = 910208;
    public const int Key_910209 = 910209;
    public const int Key_910210 = 910210;
    public const int Key_910211 = 910211;
    public const int Key_910212 = 910212;
    public const int Key_910213 = 910213;
    public const int Key_910214 = 910214;
    public const int Key_910215 = 910215;
    public const int Key_910216 = 910216;
    public const int Key_910217 = 910217;
    public const int Key_910218 = 910218;
    public const int Key_910219 = 910219;
    public const int Key_910220 = 910220;
    public const int Key_910221 = 910221;
    public const int Key_910222 = 910222;
    public const int Key_910223 = 910223;
    public const int Key_910224 = 910224;
    public const int Key_910228 = 910228;
}
