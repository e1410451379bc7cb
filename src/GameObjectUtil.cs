using System;
using UnityEngine;

/// <summary>게임 오브젝트 계층 도우미</summary>
public static class GameObjectUtil
{
    /// <summary>parent가 있으면 child를 그 밑에 붙인다(로컬 위치/크기 유지).</summary>
    public static void AttachObject(GameObject parent, GameObject child)
    {
        if (null == parent || null == child) return;
        child.transform.SetParent(parent.transform, false);
    }

    /// <summary>자식들(recursive면 자손 전부)에게 action을 부른다. root 자신은 빼고.</summary>
    public static void IterateChildren(GameObject root, Action<GameObject> action, bool recursive)
    {
        if (null == root) return;
        foreach (Transform child in root.transform)
        {
            action(child.gameObject);
            if (recursive) IterateChildren(child.gameObject, action, true);
        }
    }

    /// <summary>자손 가운데 이름이 name인 첫 오브젝트. 없으면 null.</summary>
    public static GameObject FindChildByName(GameObject root, string name)
    {
        if (null == root) return null;
        foreach (Transform child in root.transform)
        {
            if (child.name == name) return child.gameObject;
            GameObject found = FindChildByName(child.gameObject, name);
            if (null != found) return found;
        }
        return null;
    }

    public static T FindChildComponentByName<T>(Transform root, string name) where T : Component
    {
        GameObject go = FindChildByName(null != root ? root.gameObject : null, name);
        return null != go ? go.GetComponent<T>() : null;
    }

    /// <summary>root와 그 자손 가운데 첫 T (꺼진 것 포함)</summary>
    public static T FindChildInComponent<T>(Transform root) where T : Component
    {
        return null != root ? root.GetComponentInChildren<T>(true) : null;
    }

    /// <summary>자신과 부모들의 localScale을 곱한 크기</summary>
    public static Vector3 GetParentsScale(this Transform t)
    {
        Vector3 scale = Vector3.one;
        for (; null != t; t = t.parent) scale = Vector3.Scale(scale, t.localScale);
        return scale;
    }
}
