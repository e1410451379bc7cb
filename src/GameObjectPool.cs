/*
 * Copies waiting to be handed out sit in idle, and handed-out copies sit in used. AddChild moves a
 * copy from idle to used, and Delete moves it back, so each copy is in only one of the two.
 * AddChild runs Init itself, so a pool set up in the scene works without a separate Init call.
 * Without a prefab, no copies are ever made and AddChild returns null.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// prefab 사본을 미리 만들어 두고 꺼내 쓰는 풀. 꺼낸 사본은 parent 밑에 켜지고,
/// Delete/Remove로 돌려받으면 꺼져서 풀 오브젝트 밑으로 돌아온다. 모자라면 stepCount개씩 더 만든다.
/// </summary>
public class GameObjectPool : MonoBehaviour
{
    [SerializeField] GameObject prefab = null;
    /// <summary>
    /// Copies made by the first Init. Make turns 0 or less into 1.
    /// </summary>
    [SerializeField] int initCount = 5;
    /// <summary>
    /// Copies added when AddChild finds idle empty.
    /// </summary>
    [SerializeField] int stepCount = 1;

    readonly Stack<GameObject> idle = new Stack<GameObject>();
    readonly List<GameObject> used = new List<GameObject>();
    bool isInit = false;

    public static GameObjectPool MakeComponent(GameObject host, GameObject prefab, int initCount = 5, int stepCount = 1)
    {
        GameObjectPool pool = host.AddComponent<GameObjectPool>();
        pool.prefab = prefab;
        pool.initCount = initCount;
        pool.stepCount = stepCount;
        pool.Init();
        return pool;
    }

    public void Init()
    {
        if (isInit || null == prefab) return;
        isInit = true;
        Make(initCount);
    }

    void Make(int count)
    {
        // Because of Mathf.Max(1, count), even a count of 0 makes one copy, so the Pop in AddChild
        // never meets an empty stack.
        for (int i = 0; i < Mathf.Max(1, count); i++)
        {
            // New copies are made under the pool's own transform and switched off, the same place
            // Delete returns them to.
            GameObject go = Instantiate(prefab, transform);
            go.SetActive(false);
            idle.Push(go);
        }
    }

    public GameObject AddChild(GameObject parent)
    {
        Init();
        if (null == prefab) return null;
        if (0 == idle.Count) Make(stepCount);

        GameObject go = idle.Pop();
        // A null parent keeps the copy under the pool. Passing false keeps the copy's local
        // position and scale.
        go.transform.SetParent(null != parent ? parent.transform : transform, false);
        // The copy is ordered after the parent's existing children.
        go.transform.SetAsLastSibling();
        go.SetActive(true);
        used.Add(go);
        return go;
    }

    public T AddChild<T>(GameObject parent) where T : Component
    {
        GameObject go = AddChild(parent);
        // When the copy has no T, this returns null, but the copy stays in used.
        return null != go ? go.GetComponent<T>() : null;
    }

    public T AddChild<T>(Component parent) where T : Component
    {
        return AddChild<T>(null != parent ? parent.gameObject : null);
    }

    /// <summary>꺼낸 사본 하나를 풀에 돌려준다. 이 풀의 사본이 아니면 무시.</summary>
    public void Delete(GameObject go)
    {
        // Remove fails for a copy not from this pool or one already returned, so a second Delete
        // cannot push the same copy onto idle twice.
        if (null == go || !used.Remove(go)) return;
        go.SetActive(false);
        go.transform.SetParent(transform, false);
        idle.Push(go);
    }

    /// <summary>parent 밑에 있는 이 풀의 사본을 모두 돌려준다.</summary>
    public void Remove(GameObject parent)
    {
        if (null == parent) return;
        // FindAll builds a separate list first, because Delete removes entries from used during
        // the loop. Only direct children of parent match.
        foreach (GameObject go in used.FindAll(g => g.transform.parent == parent.transform))
            Delete(go);
    }
}
