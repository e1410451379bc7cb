/*
 * Wraps this component's own content in a RightSlideFrameRC created at Init from a UI prefab. The
 * frame is instantiated once, placed first under this object, and go_MainObject is moved into the
 * frame's item root, with both stretched to fill their parents. Open and Close are forwarded to
 * the frame. The frame's three events are relayed to this component's own events, so callers
 * subscribe here rather than on the frame.
 */
using System;

using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class RightSlideFrameUI : UIBase
{
    #region Object Variables
    //------------------------- Object Variables -------------------------//
    public GameObject go_MainObject = null;
    /// <summary>
    /// Set once by Load. If the prefab does not load it stays null, and Open and Close then do
    /// nothing.
    /// </summary>
    RightSlideFrameRC frameRC = null;


    public UnityEvent onOpenComplete = new UnityEvent();
    public UnityEvent onCloseComplete = new UnityEvent();
    public UnityEvent onClose = new UnityEvent();


    //=============================================================================

    #endregion // Object Variables

    #region Functions
    //------------------------- Functions -------------------------//

    public override void Init()
    {
        base.Init();

        Load();
    }

    void Load()
    {
        // Repeated Init calls reuse the frame already built.
        if (null != frameRC) { return; }

        GameObject prefab = Singleton<AssetManager>.Inst.LoadAssetRes<GameObject>(RESOURCE_TYPE.UI, "In_Common", "RightSlideFrameRC");

        if (null != prefab)
        {
            frameRC = GameObject.Instantiate(prefab).GetComponent<RightSlideFrameRC>();
            // The frame's Init creates its events, so it must run before the listeners are wired
            // below.
            frameRC.Init();

            frameRC.transform.SetParent(this.transform);
            // As the first sibling the frame draws behind this object's other children.
            frameRC.transform.SetAsFirstSibling();

            if (null != go_MainObject)
            {
                // Placing the content under the item root makes it move with the sliding frame.
                go_MainObject.transform.SetParent(frameRC.go_ItemRoot.transform);

                RectTransform rect = go_MainObject.GetComponent<RectTransform>();
                if (null != rect)
                {
                    // SetParent keeps world transforms by default, so scale and offsets are reset
                    // here. Zero offsets make the rect fill its new parent.
                    rect.localScale = Vector3.one;

                    rect.anchoredPosition = Vector3.zero;
                    rect.offsetMin = Vector2.zero;
                    rect.offsetMax = Vector2.zero;
                }
            }

            // The same stretch-to-fill reset is applied to the frame under this object.
            frameRC.rectTransform.localScale = Vector3.one;

            frameRC.rectTransform.anchoredPosition = Vector3.zero;
            frameRC.rectTransform.offsetMin = Vector2.zero;
            frameRC.rectTransform.offsetMax = Vector2.zero;

            // Clearing before adding keeps a single relay listener on each event.
            frameRC.onOpenComplete.RemoveAllListeners();
            frameRC.onOpenComplete.AddListener(OnOpenComplete);

            frameRC.onCloseComplete.RemoveAllListeners();
            frameRC.onCloseComplete.AddListener(OnCloseComplete);

            frameRC.onClose.RemoveAllListeners();
            frameRC.onClose.AddListener(OnClickClose);
        }
    }


    public void Open()
    {
        if (null == frameRC) { return; }

        frameRC.Open();
    }

    public void Close()
    {
        if (null == frameRC) { return; }

        frameRC.Close();
    }

    //=-
    void OnClickClose()
    {
        if (null != onClose)
        {
            onClose.Invoke();
        }
    }

    void OnOpenComplete()
    {
        if (null != onOpenComplete)
        {
            onOpenComplete.Invoke();
        }
    }

    void OnCloseComplete()
    {
        if(null != onCloseComplete)
        {
            onCloseComplete.Invoke();
        }
    }

    //=============================================================================

    #endregion // Functions
}
