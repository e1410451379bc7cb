/*
 * Plays UI effects and background music through two managers that Ready creates on the first play
 * call, loading the sound list just before; the volume calls push the current settings to those
 * managers and do nothing while they are not yet made.
 */
using UnityEngine;

/// <summary>
/// 앱 전체 사운드: 사운드 목록(SoundListTBL과 같은 TBL/SoundList), UI 효과음과 배경음.
/// 처음 쓰일 때 목록을 읽고 효과음/배경음 관리자를 만든다.
/// </summary>
public class AppSound : Singleton<AppSound>
{
    private SoundList lstSound = new SoundList("SoundListTBL", true);
    private UISoundManager uiSound = null;
    private UIBGMManager bgmSound = null;

    static AppSound Ready()
    {
        AppSound inst = Singleton<AppSound>.Inst;
        // A null uiSound marks first use, so the list load and both managers are set up only once.
        if (null == inst.uiSound)
        {
            // A failed load is only logged; the managers are built anyway.
            if (!inst.lstSound.Load("TBL", "SoundList", false))
                Debug.LogError("[TBL] SoundListTBL load failed!");

            inst.uiSound = new UISoundManager();
            inst.uiSound.Initialize();
            inst.bgmSound = new UIBGMManager();
            inst.bgmSound.Initialize();
            // Volumes are applied after both managers exist, since the apply methods skip a
            // missing manager.
            ApplyUIVolume();
            ApplyBGMVolume();
        }
        return inst;
    }

    /// <summary>groupType의 playType 소리 정보. 없으면 null.</summary>
    public static SoundData GetSound(SoundGroupType groupType, int playType)
    {
        return Singleton<AppSound>.Inst.lstSound.GetSound(groupType, playType);
    }

    public static void PlayUISound(UIEffectSound type, bool bOneShot = true, float fadeTime = 0f, float delay = 0f)
    {
        Ready().uiSound.Play(type, bOneShot, fadeTime, delay);
    }

    public static void PlayRandomBGM()
    {
        Ready().bgmSound.PlayRandom();
    }

    /// <summary>그룹 볼륨 × 사용자 설정(0~100). 끈 그룹은 볼륨 0.</summary>
    static float GetVolume(SettingType play, SettingType volume, SoundGroupType group)
    {
        if (!GameSetting.GetSetting_Bool(play)) return 0f;
        // Example: group volume 0.8 and setting 50 give 0.8 × 50 × 0.01 = 0.4.
        return SoundGroupTBL.GetData(group) * GameSetting.GetSetting_Float(volume) * 0.01f;
    }

    public static void ApplyUIVolume()
    {
        AppSound inst = Singleton<AppSound>.Inst;
        if (null != inst.uiSound)
            inst.uiSound.SetVolume(GetVolume(SettingType.Play_EFFECT, SettingType.Volume_EFFECT, SoundGroupType.Effect));
    }

    public static void ApplyBGMVolume()
    {
        AppSound inst = Singleton<AppSound>.Inst;
        if (null != inst.bgmSound)
            inst.bgmSound.SetVolume(GetVolume(SettingType.Play_BGM, SettingType.Volume_BGM, SoundGroupType.BGM));
    }
}
