/*
 * Loads an app string table into a StringList held by the singleton and serves lookups from it.
 * GetString tries StringTBL first and falls back to this table, while player strings go straight
 * to StringPlayerTBL. Initialize clears and then loads the list, so it must run before the
 * fallback can find anything, and Destroy empties it again.
 */
using UnityEngine;

/// <summary>
/// 앱 문자열 테이블 관리
/// </summary>
public class AppString : Singleton<AppString>
{
    private StringList lstString = new StringList("AppStringTBL", false);

    public static bool Initialize()
    {
        Singleton<AppString>.Inst.lstString.Clear();

        // On a failed load this logs and returns false, leaving the list as Load left it after the
        // Clear above.
        if (!Singleton<AppString>.Inst.lstString.Load("AppStringTBL", true))
        {
            Debug.LogError("[TBL] AppStringTBL load failed!");
            return false;
        }

        Debug.LogFormat("[TBL] Table load complete! : {0}", Singleton<AppString>.Inst.lstString.ToString());
        return true;
    }

    public static void Destroy()
    {
        Singleton<AppString>.Inst.lstString.Clear();
    }

    public static string GetString(int stringID, int contryType = 0)
    {
        string text = StringTBL.GetString(stringID, contryType);

        // A null or empty result from StringTBL counts as missing, so an empty entry there is also
        // replaced by the fallback table's value.
        if (string.IsNullOrEmpty(text))
        {
            text = Singleton<AppString>.Inst.lstString.GetString(stringID, contryType);
        }

        return text;
    }

    public static string GetPlayerString(int stringID, int contryType = 0)
    {
        return StringPlayerTBL.GetString(stringID, contryType);
    }
}
