/*
 * Places an indicator object next to a scene object found by a path of names. Start parks ui far
 * from its parent's origin and runs Attach as a coroutine. After a delay, Attach turns path into a
 * Transform, moves ui to that Transform's position plus offset, and hands ui back under this
 * object. If any step of the path fails, ui stays parked.
 */
using Manage;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class GuideAttachUI : UIBase
{
    [SerializeField]
    GameObject ui;
    [SerializeField]
    Vector2 offset;
    [SerializeField]
    string[] path;
    [SerializeField]
    float attachIntervalTime = 0.4f;

    // ------------------------------------------------------------------------
    // Unity-Function
    // ------------------------------------------------------------------------
    void Start()
    {
        // Parks ui far from its parent's origin until Attach has placed it, and it stays here if
        // the path cannot be resolved.
        ui.transform.localPosition = new Vector2(0f, 9999f);
        // Attach is an iterator, so it only runs when driven as a coroutine; calling it directly
        // would do nothing.
        StartCoroutine(Attach());
    }

    // ------------------------------------------------------------------------
    // public.
    // ------------------------------------------------------------------------
    // 지시기 붙이기.
    public IEnumerator Attach()
    {
        // Waits attachIntervalTime seconds (0.4 by default) before searching, so targets created
        // in that time can be found.
        yield return new WaitForSeconds(attachIntervalTime);
        Transform root = null;
        // The first entry is searched scene-wide with GameObject.Find, which returns only active
        // objects. Each later entry must be a direct child of the previous match. An empty path
        // leaves root null, so nothing is attached.
        foreach (string name in path)
        {
            if (null == root)
            {
                GameObject rootObject = GameObject.Find(name);
                if (null == rootObject)
                    yield break;
                root = rootObject.transform;
            }
            else
            {
                Transform child;
                if (GetChild(root, name, out child))
                {
                    root = child;
                }
                else
                {
                    root = null;
                    break;
                }
            }
        }

        if (null != root)
        {
            // Setting parent keeps the world position, so this parent swap leaves ui at root's
            // position plus offset in root's space, while ui stays under this object.
            ui.transform.parent = root;
            ui.transform.localPosition = offset;
            ui.transform.parent = transform;
        }
    }

    // ------------------------------------------------------------------------
    // private.
    // ------------------------------------------------------------------------
    bool GetChild(Transform root, string name, out Transform child)
    {
        child = null;
        for (int i = 0; i < root.childCount; ++i)
        {
            Transform curChild = root.GetChild(i);
            if (curChild.name == name)
            {
                child = curChild;
                return true;
            }
        }
        return false;
    }
}
