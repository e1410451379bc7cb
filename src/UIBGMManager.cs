/*
 * Loads background music clips under a persistent "UIBGM" object and plays them in rotation.
 * Initialize registers each defined BGMSoundType from Main_1 up to Max whose sound data and
 * Resources clip both exist, and it picks a random starting track. PlayRandom then moves to the
 * next registered main track, passing 0.5f to Stop and Play.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// UI 배경음 관리자
/// </summary>
public class UIBGMManager : TSoundManager<BGMSoundType>
{
    private GameObject goUIBGMRoot;

    private BGMSoundType eCurPlayType = BGMSoundType.Max;
        
    /// <summary>
    /// 활성화
    /// </summary>
    public bool Initialize(GameObject goParent = null)
    {
        // 이펙트용 BGM 오브젝트 생성
        if (null == goUIBGMRoot)
        {
            goUIBGMRoot = new GameObject("UIBGM");
            GameObject.DontDestroyOnLoad(goUIBGMRoot);
            GameObjectUtil.AttachObject(goParent, goUIBGMRoot);
        }

        if (Initialize(goUIBGMRoot, KeyComparer.comparer) == true)
        {
            // BGM 등록
            for (var i = BGMSoundType.Main_1; i < BGMSoundType.Max; i++)
            {
                // 기획 데이터에 사용되지 않는 ID는 사용하지 않음
                if (Enum.IsDefined(i.GetType(), i) == false) {continue;}

                AddSound(i);
            }
        }
        
        // With integer arguments, Random.Range excludes the upper bound, so the start value is 1
        // or 2, cast to BGMSoundType.
        int startType = UnityEngine.Random.Range(1, 3);
        eCurPlayType = (BGMSoundType)startType;

        return true;
    }
    /// <summary>
    /// 비활성화
    /// </summary>
    public void Destroy()
    {
        base.Destroy();

        if (null != goUIBGMRoot)
        {
            goUIBGMRoot.transform.parent = null;
            UnityEngine.Object.Destroy(goUIBGMRoot);
            goUIBGMRoot = null;
        }
    }    
    
    /// <summary>
    /// 효과음 추가
    /// </summary>
    private void AddSound(BGMSoundType type)
    {
        SoundData data = AppSound.GetSound(SoundGroupType.BGM, (int)type);
        // When either the sound data or the clip is missing, that type is left unregistered, and
        // PlayRandom skips it.
        if (null == data) { return; }

        AudioClip sound = Resources.Load<AudioClip>(string.Format("Sound/{0}", data.filepath));
        if (null != sound)
        {
            // 조절 볼륨은 정수로 1~수백을 표현하나 : 실재 볼륨 사운드는 0~1의 범위를 값는다.
            Add(type, sound, data.adjustVolume / 100.0f, data.loop);
        }
    }

        
    public void PlayRandom()
    {
        var currentString = eCurPlayType;
        var testString = currentString;
        // Walks forward from the current track, wrapping from Main_3 to Main_1, and stops at the
        // first track registered in sounds; the loop runs at most (int)Main_3 times. Example: with
        // Main_1 current and Main_2 loaded, Main_2 is picked.
        for (int i = 1; i <= (int)BGMSoundType.Main_3; i++)
        {         
            testString++;
            if (testString > BGMSoundType.Main_3)
            {
                testString = BGMSoundType.Main_1;
            }

            if(sounds.ContainsKey(testString))
                break;
        }

        // The old track is stopped only when a different one was picked. With a single registered
        // track, that track keeps playing, and Play is skipped while it is still playing.
        if (testString != eCurPlayType)
        {
            if (IsPlaying(eCurPlayType))
            {
                Stop(eCurPlayType, 0.5f);
            }
        }

        eCurPlayType = testString;

        if (IsPlaying(testString) == false)
        {
            Play(testString, false, 0.5f);
        }        
    }

    public void StopBGM()
    {
        StopAll(0.5f);
    }

    #region SearchKey비교 - 문자열 낭비를 줄이기 위해 필요
    private class KeyComparer : IEqualityComparer<BGMSoundType>
    {
        public static KeyComparer comparer = new KeyComparer();

        int IEqualityComparer<BGMSoundType>.GetHashCode(BGMSoundType obj)
        {
            return (int)obj;
        }

        bool IEqualityComparer<BGMSoundType>.Equals(BGMSoundType x, BGMSoundType y)
        {
            return (x == y);
        }
    }

    #endregion
}
