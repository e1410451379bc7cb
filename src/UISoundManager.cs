/*
 * Builds the UI effect-sound set under a persistent "UISound" object. Initialize creates the root
 * once, attaches it under goParent, and registers a clip for each defined UIEffectSound from
 * GameStart up to Max whose sound data and clip both load. Destroy releases the base manager
 * before detaching and destroying the root.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 인게임 전체 효과음 타입
/// </summary>
public class UISoundManager : TSoundManager<UIEffectSound>
{
    private GameObject goUISoundRoot;
        
    /// <summary>
    /// 활성화
    /// </summary>
    public bool Initialize(GameObject goParent = null)
    {
        // 이펙트용 Sound 오브젝트 생성
        if (null == goUISoundRoot)
        {
            goUISoundRoot = new GameObject("UISound");
            GameObject.DontDestroyOnLoad(goUISoundRoot);
            GameObjectUtil.AttachObject(goParent, goUISoundRoot);
        }

        if (Initialize(goUISoundRoot, KeyComparer.comparer) == true)
        {
            // 효과음 등록
            for (var i = UIEffectSound.GameStart; i < UIEffectSound.Max; i++)
            {
                // 기획 데이터에 사용되지 않는 ID는 사용하지 않음
                if (Enum.IsDefined(i.GetType(), i) == false) { continue; }

                AddSound(i);
            }
        }                
        
        // Returns true even when the base Initialize fails and no sounds are registered.
        return true;
    }
    /// <summary>
    /// 비활성화
    /// </summary>
    public void Destroy()
    {
        base.Destroy();

        if (null != goUISoundRoot)
        {
            goUISoundRoot.transform.parent = null;
            UnityEngine.Object.Destroy(goUISoundRoot);
            goUISoundRoot = null;
        }
    }    
    
    /// <summary>
    /// 효과음 추가
    /// </summary>
    private void AddSound(UIEffectSound type)
    {
        SoundData data = AppSound.GetSound(SoundGroupType.Effect, (int)type);
        if (null == data) { return; }

        AudioClip sound = Resources.Load<AudioClip>(string.Format("Sound/{0}", data.filepath));
        // An adjustVolume of 100 gives 1.0, and 50 gives 0.5.
        if (null != sound)
        {
            // 조절 볼륨은 정수로 1~수백을 표현하나 : 실재 볼륨 사운드는 0~1의 범위를 값는다.
            Add(type, sound, data.adjustVolume / 100.0f, data.loop);
        }
    }
    #region SearchKey비교 - 문자열 낭비를 줄이기 위해 필요
    private class KeyComparer : IEqualityComparer<UIEffectSound>
    {
        public static KeyComparer comparer = new KeyComparer();

        int IEqualityComparer<UIEffectSound>.GetHashCode(UIEffectSound obj)
        {
            return (int)obj;
        }

        bool IEqualityComparer<UIEffectSound>.Equals(UIEffectSound x, UIEffectSound y)
        {
            return (x == y);
        }
    }

    #endregion
}
