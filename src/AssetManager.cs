using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 리소스 로더. 에셋은 Resources 아래 "종류/번들/경로/이름"에서 읽는다.
/// 이 빌드에는 에셋 번들과 패치 서버가 없어, 패치 목록은 늘 비어 있다.
/// </summary>
public class AssetManager : Singleton<AssetManager>
{
    public Action<int, int, string, float> onDownLoading;
    public Action<Action, string> onDownLoadAgreementPopup;
    public Action<float> onCachedAssetLoading;

    /// <summary>선택 패치가 남아 있는지. 패치 목록이 비어 있으므로 false.</summary>
    public bool existOptionalPatch { get; private set; }

    static string MakePath(RESOURCE_TYPE type, params string[] parts)
    {
        List<string> list = new List<string> { type.ToString() };
        foreach (string part in parts)
            if (!string.IsNullOrEmpty(part)) list.Add(part);
        return string.Join("/", list);
    }

    public T LoadAssetRes<T>(RESOURCE_TYPE type, string bundleName, string assetName) where T : UnityEngine.Object
    {
        return LoadAssetRes<T>(type, bundleName, string.Empty, assetName);
    }

    public T LoadAssetRes<T>(RESOURCE_TYPE type, string bundleName, string path, string assetName) where T : UnityEngine.Object
    {
        if (string.IsNullOrEmpty(assetName)) return null;
        return Resources.Load<T>(MakePath(type, bundleName, path, assetName));
    }

    public T[] LoadAllAsset<T>(string path) where T : UnityEngine.Object
    {
        return Resources.LoadAll<T>(path);
    }

    public T ResourceLoad<T>(string path, string name) where T : UnityEngine.Object
    {
        return Resources.Load<T>(string.IsNullOrEmpty(path) ? name : path + "/" + name);
    }

    /// <summary>phase의 패치 목록을 받는다. 받을 것이 없으므로 곧바로 완료를 알린다.</summary>
    public void ExecutePatchList(PatchPhase phase, MonoBehaviour scene, Action onComplete)
    {
        existOptionalPatch = false;
        if (null != onComplete) onComplete();
    }

    /// <summary>받은 에셋을 캐시에 올린다. 올릴 것이 없으므로 진행률 1로 끝낸다.</summary>
    public void CachingPatchList(MonoBehaviour scene, Action onComplete)
    {
        if (null != onCachedAssetLoading) onCachedAssetLoading(1f);
        if (null != onComplete) onComplete();
    }
}
