// Stand-in for Unity's UI system (UnityEngine.UI, UnityEngine.EventSystems, UnityEngine.Events):
// the controls keep their state and raise their events when the host clicks or types; nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.EventSystems;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
    public delegate void UnityAction<T0, T1, T2>(T0 arg0, T1 arg1, T2 arg2);

    public abstract class UnityEventBase
    {
        public void RemoveAllListeners() => Clear();
        protected abstract void Clear();
        public abstract int GetPersistentEventCount();
        /// <summary>
        /// Does nothing in this stub. In Unity it switches the persistent listener at that index on
        /// or off.
        /// </summary>
        public void SetPersistentListenerState(int index, UnityEventCallState state) { }
    }
    public enum UnityEventCallState { Off, EditorAndRuntime, RuntimeOnly }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        readonly List<UnityAction> calls = new List<UnityAction>();
        public void AddListener(UnityAction call) => calls.Add(call);
        public void RemoveListener(UnityAction call) => calls.Remove(call);
        protected override void Clear() => calls.Clear();
        /// <summary>
        /// No inspector-set listeners exist here, so this is always 0. Unity returns the number of
        /// listeners assigned in the editor.
        /// </summary>
        public override int GetPersistentEventCount() => 0;
        public void Invoke() { foreach (UnityAction c in calls.ToArray()) c(); }
    }
    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) => calls.Add(call);
        public void RemoveListener(UnityAction<T0> call) => calls.Remove(call);
        protected override void Clear() => calls.Clear();
        public override int GetPersistentEventCount() => 0;
        public void Invoke(T0 a) { foreach (var c in calls.ToArray()) c(a); }
    }
    [Serializable]
    public class UnityEvent<T0, T1> : UnityEventBase
    {
        readonly List<UnityAction<T0, T1>> calls = new List<UnityAction<T0, T1>>();
        public void AddListener(UnityAction<T0, T1> call) => calls.Add(call);
        public void RemoveListener(UnityAction<T0, T1> call) => calls.Remove(call);
        protected override void Clear() => calls.Clear();
        public override int GetPersistentEventCount() => 0;
        public void Invoke(T0 a, T1 b) { foreach (var c in calls.ToArray()) c(a, b); }
    }
}

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
    public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }
    public interface IDropHandler : IEventSystemHandler { void OnDrop(PointerEventData eventData); }
    public interface IInitializePotentialDragHandler : IEventSystemHandler { void OnInitializePotentialDrag(PointerEventData eventData); }
    public interface IScrollHandler : IEventSystemHandler { void OnScroll(PointerEventData eventData); }
    public interface ISelectHandler : IEventSystemHandler { void OnSelect(BaseEventData eventData); }
    public interface IDeselectHandler : IEventSystemHandler { void OnDeselect(BaseEventData eventData); }
    public interface ISubmitHandler : IEventSystemHandler { void OnSubmit(BaseEventData eventData); }
    public interface ICancelHandler : IEventSystemHandler { void OnCancel(BaseEventData eventData); }
    public interface IUpdateSelectedHandler : IEventSystemHandler { void OnUpdateSelected(BaseEventData eventData); }
    public interface IMoveHandler : IEventSystemHandler { void OnMove(AxisEventData eventData); }

    public class AbstractEventData { public bool used { get; private set; } public void Use() => used = true; public void Reset() => used = false; }
    public class BaseEventData : AbstractEventData
    {
        /// <summary>
        /// The event system argument is ignored, so currentInputModule stays null. In Unity it
        /// gives the event system's current input module.
        /// </summary>
        public BaseEventData(EventSystem eventSystem) { currentInputModule = null; }
        public BaseInputModule currentInputModule { get; }
        public GameObject selectedObject { get; set; }
    }
    public class AxisEventData : BaseEventData { public AxisEventData(EventSystem es) : base(es) { } public Vector2 moveVector { get; set; } }
    public enum MoveDirection { Left, Up, Right, Down, None }

    public class PointerEventData : BaseEventData
    {
        public enum InputButton { Left, Right, Middle }
        public enum FramePressState { Pressed, Released, PressedAndReleased, NotChanged }
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
        public Vector2 position { get; set; }
        public Vector2 delta { get; set; }
        public Vector2 pressPosition { get; set; }
        public Vector2 scrollDelta { get; set; }
        public int pointerId { get; set; }
        public int clickCount { get; set; } = 1;
        public float clickTime { get; set; }
        public bool dragging { get; set; }
        public bool eligibleForClick { get; set; }
        public bool useDragThreshold { get; set; }
        public InputButton button { get; set; }
        public GameObject pointerPress { get; set; }
        public GameObject rawPointerPress { get; set; }
        public GameObject pointerDrag { get; set; }
        public GameObject pointerEnter { get; set; }
        public GameObject lastPress { get; }
        public RaycastResult pointerCurrentRaycast { get; set; }
        public RaycastResult pointerPressRaycast { get; set; }
        /// <summary>
        /// Always null here. In Unity these give the camera of the press or enter raycast.
        /// </summary>
        public Camera pressEventCamera => null;
        public Camera enterEventCamera => null;
        public bool IsPointerMoving() => delta.sqrMagnitude > 0f;
    }
    public struct RaycastResult
    {
        public GameObject gameObject { get; set; }
        public float distance; public int depth; public Vector3 worldPosition; public Vector2 screenPosition;
        public bool isValid => gameObject != null;
    }

    public class UIBehaviour : MonoBehaviour
    {
        public virtual bool IsActive() => isActiveAndEnabled;
        public bool IsDestroyed() => this == null;
    }

    public class EventSystem : UIBehaviour
    {
        public static EventSystem current { get; set; }
        public GameObject currentSelectedGameObject { get; private set; }
        public GameObject firstSelectedGameObject { get; set; }
        public bool sendNavigationEvents { get; set; } = true;
        public int pixelDragThreshold { get; set; } = 10;
        public bool alreadySelecting => false;
        public BaseInputModule currentInputModule => GetComponent<BaseInputModule>();
        void OnEnable() { if (current == null) current = this; }
        void OnDisable() { if (current == this) current = null; }
        /// <summary>
        /// Only stores the object, so neither the old nor the new selection hears of the change.
        /// Unity sends OnDeselect to the old one and OnSelect to the new one.
        /// </summary>
        public void SetSelectedGameObject(GameObject go) => currentSelectedGameObject = go;
        public void SetSelectedGameObject(GameObject go, BaseEventData data) => currentSelectedGameObject = go;
        /// <summary>
        /// Always false here. Unity answers from the input module's last raycast for that pointer.
        /// </summary>
        public bool IsPointerOverGameObject() => false;
        public bool IsPointerOverGameObject(int pointerId) => false;
        /// <summary>
        /// Clears the list and adds no hits. Unity fills it with every raycaster's results, sorted
        /// front to back.
        /// </summary>
        public void RaycastAll(PointerEventData data, List<RaycastResult> results) => results.Clear();
    }
    public abstract class BaseInputModule : UIBehaviour { }
    public class PointerInputModule : BaseInputModule { }
    public class StandaloneInputModule : PointerInputModule { }
    public abstract class BaseRaycaster : UIBehaviour { }
    public class PhysicsRaycaster : BaseRaycaster { }

    public enum EventTriggerType { PointerEnter, PointerExit, PointerDown, PointerUp, PointerClick, Drag, Drop, Scroll, UpdateSelected, Select, Deselect, Move, InitializePotentialDrag, BeginDrag, EndDrag, Submit, Cancel }

    /// <summary>
    /// Only the pointer, drag and drop handlers are implemented here. So entries for Scroll,
    /// Select, Deselect, Move, UpdateSelected, InitializePotentialDrag, Submit or Cancel never
    /// fire, though Unity's EventTrigger handles them all.
    /// </summary>
    public class EventTrigger : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerDownHandler, IPointerUpHandler, IPointerClickHandler, IBeginDragHandler, IDragHandler, IEndDragHandler, IDropHandler
    {
        [Serializable] public class TriggerEvent : UnityEvent<BaseEventData> { }
        [Serializable] public class Entry { public EventTriggerType eventID = EventTriggerType.PointerClick; public TriggerEvent callback = new TriggerEvent(); }
        List<Entry> entries;
        public List<Entry> triggers { get => entries ??= new List<Entry>(); set => entries = value; }
        [Obsolete] public List<Entry> delegates { get => triggers; set => triggers = value; }
        void Execute(EventTriggerType id, BaseEventData data) { foreach (Entry e in triggers.ToArray()) if (e.eventID == id) e.callback?.Invoke(data); }
        public virtual void OnPointerEnter(PointerEventData d) => Execute(EventTriggerType.PointerEnter, d);
        public virtual void OnPointerExit(PointerEventData d) => Execute(EventTriggerType.PointerExit, d);
        public virtual void OnPointerDown(PointerEventData d) => Execute(EventTriggerType.PointerDown, d);
        public virtual void OnPointerUp(PointerEventData d) => Execute(EventTriggerType.PointerUp, d);
        public virtual void OnPointerClick(PointerEventData d) => Execute(EventTriggerType.PointerClick, d);
        public virtual void OnBeginDrag(PointerEventData d) => Execute(EventTriggerType.BeginDrag, d);
        public virtual void OnDrag(PointerEventData d) => Execute(EventTriggerType.Drag, d);
        public virtual void OnEndDrag(PointerEventData d) => Execute(EventTriggerType.EndDrag, d);
        public virtual void OnDrop(PointerEventData d) => Execute(EventTriggerType.Drop, d);
    }

    public static class ExecuteEvents
    {
        public delegate void EventFunction<T1>(T1 handler, BaseEventData eventData);
        public static EventFunction<IPointerClickHandler> pointerClickHandler => (h, d) => h.OnPointerClick((PointerEventData)d);
        public static EventFunction<IPointerDownHandler> pointerDownHandler => (h, d) => h.OnPointerDown((PointerEventData)d);
        public static EventFunction<IPointerUpHandler> pointerUpHandler => (h, d) => h.OnPointerUp((PointerEventData)d);
        public static EventFunction<IBeginDragHandler> beginDragHandler => (h, d) => h.OnBeginDrag((PointerEventData)d);
        public static EventFunction<IDragHandler> dragHandler => (h, d) => h.OnDrag((PointerEventData)d);
        public static EventFunction<IEndDragHandler> endDragHandler => (h, d) => h.OnEndDrag((PointerEventData)d);
        public static EventFunction<IScrollHandler> scrollHandler => (h, d) => h.OnScroll((PointerEventData)d);
        public static EventFunction<IInitializePotentialDragHandler> initializePotentialDrag => (h, d) => h.OnInitializePotentialDrag((PointerEventData)d);
        /// <summary>
        /// Calls every component of type T, including disabled ones, and lets a handler's exception
        /// propagate. Unity skips behaviours that are not active and enabled, and logs handler
        /// exceptions instead of rethrowing them.
        /// </summary>
        public static bool Execute<T>(GameObject target, BaseEventData data, EventFunction<T> functor) where T : IEventSystemHandler
        {
            if (target == null) return false;
            T[] hs = target.GetComponents<T>();
            foreach (T h in hs) functor(h, data);
            return hs.Length > 0;
        }
        public static GameObject ExecuteHierarchy<T>(GameObject root, BaseEventData data, EventFunction<T> functor) where T : IEventSystemHandler
        {
            for (Transform t = root?.transform; t != null; t = t.parent) if (Execute(t.gameObject, data, functor)) return t.gameObject;
            return null;
        }
        public static GameObject GetEventHandler<T>(GameObject root) where T : IEventSystemHandler
        {
            // Any component of type T counts here, even a disabled one. Unity accepts only one
            // that is active and enabled.
            for (Transform t = root?.transform; t != null; t = t.parent) if (t.GetComponent<T>() != null) return t.gameObject;
            return null;
        }
    }
}

namespace UnityEngine
{
    public sealed class RectTransform : Transform
    {
        public enum Edge { Left, Right, Top, Bottom }
        public enum Axis { Horizontal, Vertical }
        public Vector2 anchorMin { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMax { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 pivot { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 sizeDelta { get; set; } = new Vector2(100, 100);
        /// <summary>
        /// Here this is just the local position. In Unity it is measured from the anchor reference
        /// point, so the two agree only when that point coincides with the parent's pivot.
        /// </summary>
        public Vector2 anchoredPosition { get => localPosition; set => localPosition = new Vector3(value.x, value.y, localPosition.z); }
        public Vector3 anchoredPosition3D { get => localPosition; set => localPosition = value; }
        public Vector2 offsetMin { get => anchoredPosition - Vector2.Scale(sizeDelta, pivot); set { Vector2 d = value - offsetMin; sizeDelta -= d; anchoredPosition += Vector2.Scale(d, Vector2.one - pivot); } }
        public Vector2 offsetMax { get => anchoredPosition + Vector2.Scale(sizeDelta, Vector2.one - pivot); set { Vector2 d = value - offsetMax; sizeDelta += d; anchoredPosition += Vector2.Scale(d, pivot); } }
        /// <summary>
        /// Built from sizeDelta and pivot alone. Unity also adds the parent's size times the anchor
        /// spread, so stretched rects differ. Example: sizeDelta (100, 100) with pivot (0.5, 0.5)
        /// gives a rect at (-50, -50), 100 by 100.
        /// </summary>
        public Rect rect => new Rect(-pivot.x * sizeDelta.x, -pivot.y * sizeDelta.y, sizeDelta.x, sizeDelta.y);
        /// <summary>
        /// Writes the size straight into sizeDelta. Unity first subtracts the parent's span between
        /// the anchors, so the two match only when the anchors on that axis coincide.
        /// </summary>
        public void SetSizeWithCurrentAnchors(Axis axis, float size) { Vector2 s = sizeDelta; s[(int)axis] = size; sizeDelta = s; }
        /// <summary>
        /// The inset is ignored and the anchors are untouched, so only the size on that edge's axis
        /// changes. Unity moves the anchors to the edge and places the rect the inset away from it.
        /// </summary>
        public void SetInsetAndSizeFromParentEdge(Edge edge, float inset, float size) => SetSizeWithCurrentAnchors(edge == Edge.Left || edge == Edge.Right ? Axis.Horizontal : Axis.Vertical, size);
        public void GetWorldCorners(Vector3[] corners)
        {
            Rect r = rect;
            corners[0] = TransformPoint(new Vector3(r.xMin, r.yMin)); corners[1] = TransformPoint(new Vector3(r.xMin, r.yMax));
            corners[2] = TransformPoint(new Vector3(r.xMax, r.yMax)); corners[3] = TransformPoint(new Vector3(r.xMax, r.yMin));
        }
        public void GetLocalCorners(Vector3[] corners)
        {
            Rect r = rect;
            corners[0] = new Vector3(r.xMin, r.yMin); corners[1] = new Vector3(r.xMin, r.yMax); corners[2] = new Vector3(r.xMax, r.yMax); corners[3] = new Vector3(r.xMax, r.yMin);
        }
        public void ForceUpdateRectTransforms() { }
    }

    public static class RectTransformUtility
    {
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            // Treats the screen point as a world point, ignores the camera and always returns
            // true. Unity casts a ray through the camera onto the rectangle's plane and returns
            // false when the ray misses.
            localPoint = rect.InverseTransformPoint(screenPoint);
            return true;
        }
        /// <summary>
        /// Copies the screen point as the world point, ignoring both the rectangle and the camera.
        /// </summary>
        public static bool ScreenPointToWorldPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector3 worldPoint) { worldPoint = screenPoint; return true; }
        public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint) => rect.rect.Contains(rect.InverseTransformPoint(screenPoint));
        public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint, Camera cam) => RectangleContainsScreenPoint(rect, screenPoint);
        public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint) => cam == null ? (Vector2)worldPoint : (Vector2)cam.WorldToScreenPoint(worldPoint);
    }
}

namespace UnityEngine.UI
{
    public class Graphic : UIBehaviour
    {
        [SerializeField] Color m_Color = Color.white;
        public virtual Color color { get => m_Color; set => m_Color = value; }
        public virtual Material material { get; set; }
        public Material materialForRendering => material;
        public virtual Material defaultMaterial => null;
        public bool raycastTarget { get; set; } = true;
        public RectTransform rectTransform => transform as RectTransform ?? gameObject.AddComponent<RectTransform>();
        public Canvas canvas => GetComponentInParent<Canvas>();
        public CanvasRenderer canvasRenderer => GetComponent<CanvasRenderer>() ?? gameObject.AddComponent<CanvasRenderer>();
        public virtual Texture mainTexture => null;
        public int depth => 0;
        public virtual void SetAllDirty() { }
        public virtual void SetVerticesDirty() { }
        public virtual void SetMaterialDirty() { }
        public virtual void SetLayoutDirty() { }
        public virtual void SetNativeSize() { }
        /// <summary>
        /// Sets the alpha of the graphic's own color at once and ignores the duration. Unity tweens
        /// the CanvasRenderer's color over the duration and leaves the color property as it was.
        /// </summary>
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) { Color c = color; c.a = alpha; color = c; }
        /// <summary>
        /// Likewise replaces the color at once, ignoring duration and useAlpha.
        /// </summary>
        public void CrossFadeColor(Color target, float duration, bool ignoreTimeScale, bool useAlpha) => color = target;
        public virtual void Rebuild(CanvasUpdate update) { }
        protected virtual void OnPopulateMesh(VertexHelper vh) { }
        protected virtual void OnEnable() { }
        protected virtual void OnDisable() { }
        protected virtual void Awake() { }
        protected virtual void Start() { }
        protected virtual void OnDestroy() { }
        protected virtual void OnValidate() { }
        protected virtual void OnRectTransformDimensionsChange() { }
        protected virtual void OnDidApplyAnimationProperties() { }
        protected virtual void UpdateMaterial() { }
        protected virtual void UpdateGeometry() { }
    }
    public enum CanvasUpdate { Prelayout, Layout, PostLayout, PreRender, LatePreRender }
    public class VertexHelper
    {
        public int currentVertCount { get; private set; }
        public void Clear() => currentVertCount = 0;
        /// <summary>
        /// Only counts vertices. Positions, colors and triangles are not stored, so a mesh built
        /// here has no content.
        /// </summary>
        public void AddVert(Vector3 p, Color32 c, Vector2 uv) => currentVertCount++;
        public void AddVert(UIVertex v) => currentVertCount++;
        public void AddTriangle(int a, int b, int c) { }
        public void AddUIVertexQuad(UIVertex[] verts) => currentVertCount += 4;
        public void PopulateUIVertex(ref UIVertex v, int i) { }
        public void SetUIVertex(UIVertex v, int i) { }
        public void GetUIVertexStream(List<UIVertex> stream) { }
        public void AddUIVertexTriangleStream(List<UIVertex> stream) { }
    }
    public struct UIVertex { public Vector3 position; public Vector3 normal; public Color32 color; public Vector2 uv0, uv1; public static UIVertex simpleVert => new UIVertex { color = Color.white }; }

    public interface IMaskable { void RecalculateMasking(); }
    public interface IClippable { void RecalculateClipping(); }
    public interface IMaterialModifier { Material GetModifiedMaterial(Material baseMaterial); }
    public interface IMeshModifier { void ModifyMesh(VertexHelper verts); }
    public interface ILayoutElement { float minWidth { get; } float preferredWidth { get; } float flexibleWidth { get; } float minHeight { get; } float preferredHeight { get; } float flexibleHeight { get; } int layoutPriority { get; } void CalculateLayoutInputHorizontal(); void CalculateLayoutInputVertical(); }
    public interface ILayoutController { void SetLayoutHorizontal(); void SetLayoutVertical(); }
    public interface ILayoutGroup : ILayoutController { }
    public interface ILayoutSelfController : ILayoutController { }
    public interface ICanvasElement { void Rebuild(CanvasUpdate executing); Transform transform { get; } }

    public class MaskableGraphic : Graphic, IMaskable, IClippable, IMaterialModifier
    {
        public bool maskable { get; set; } = true;
        public bool isMaskingGraphic { get; set; }
        public virtual void RecalculateMasking() { }
        public virtual void RecalculateClipping() { }
        public virtual Material GetModifiedMaterial(Material baseMaterial) => baseMaterial;
        public virtual void SetClipRect(Rect clipRect, bool validRect) { }
    }

    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
    public enum HorizontalWrapMode { Wrap, Overflow }
    public enum VerticalWrapMode { Truncate, Overflow }

    public class Text : MaskableGraphic, ILayoutElement
    {
        [SerializeField] protected string m_Text = "";
        public virtual string text { get => m_Text; set => m_Text = value ?? ""; }
        public Font font { get; set; }
        public int fontSize { get; set; } = 14;
        public FontStyle fontStyle { get; set; }
        public TextAnchor alignment { get; set; }
        public bool supportRichText { get; set; } = true;
        public bool resizeTextForBestFit { get; set; }
        public int resizeTextMinSize { get; set; }
        public int resizeTextMaxSize { get; set; }
        public float lineSpacing { get; set; } = 1f;
        public HorizontalWrapMode horizontalOverflow { get; set; }
        public VerticalWrapMode verticalOverflow { get; set; }
        public bool alignByGeometry { get; set; }
        /// <summary>
        /// A fresh generator is created on each read, holding the current text.
        /// </summary>
        public TextGenerator cachedTextGenerator => new TextGenerator(text);
        public TextGenerator cachedTextGeneratorForLayout => cachedTextGenerator;
        /// <summary>
        /// A rough estimate from the character count, not the font's glyph metrics. 10 characters
        /// at size 14 give 10 * 14 * 0.6 = 84 wide; text with two newlines at size 14 gives 14 *
        /// 1.2 * 3 = 50.4 high.
        /// </summary>
        public virtual float preferredWidth => text.Length * fontSize * 0.6f;
        public virtual float preferredHeight => fontSize * 1.2f * (1 + text.Count(c => c == '\n'));
        public virtual float minWidth => 0;
        public virtual float flexibleWidth => -1;
        public virtual float minHeight => 0;
        public virtual float flexibleHeight => -1;
        public virtual int layoutPriority => 0;
        public float pixelsPerUnit => 1f;
        public virtual void CalculateLayoutInputHorizontal() { }
        public virtual void CalculateLayoutInputVertical() { }
        public TextGenerationSettings GetGenerationSettings(Vector2 extents) => new TextGenerationSettings();
    }
    public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }
    public class TextGenerator
    {
        readonly string text;
        public TextGenerator() { text = ""; }
        internal TextGenerator(string text) { this.text = text ?? ""; }
        /// <summary>
        /// Counts explicit newlines only; no word wrapping is applied as in Unity's generated
        /// layout.
        /// </summary>
        public int lineCount => 1 + text.Count(c => c == '\n');
        public int characterCount => text.Length;
        public int characterCountVisible => text.Length;
        /// <summary>
        /// The settings are ignored: width is 8 per character, and height is always 16.
        /// </summary>
        public float GetPreferredWidth(string s, TextGenerationSettings settings) => (s ?? "").Length * 8f;
        public float GetPreferredHeight(string s, TextGenerationSettings settings) => 16f;
    }
    public class TextGenerationSettings { }

    public class Image : MaskableGraphic, ILayoutElement
    {
        public enum Type { Simple, Sliced, Tiled, Filled }
        public enum FillMethod { Horizontal, Vertical, Radial90, Radial180, Radial360 }
        public enum OriginHorizontal { Left, Right }
        public enum OriginVertical { Bottom, Top }
        public enum Origin360 { Bottom, Right, Top, Left }
        public enum Origin90 { BottomLeft, TopLeft, TopRight, BottomRight }
        public enum Origin180 { Bottom, Left, Top, Right }
        [SerializeField] Sprite m_Sprite;
        public Sprite sprite { get => m_Sprite; set => m_Sprite = value; }
        /// <summary>
        /// Writes through to sprite, so setting an override replaces the sprite itself. In Unity
        /// the override is a separate field, shown in place of sprite while set, and sprite is left
        /// unchanged.
        /// </summary>
        public Sprite overrideSprite { get => sprite; set => sprite = value; }
        public Type type { get; set; }
        public FillMethod fillMethod { get; set; }
        public float fillAmount { get => fill; set => fill = Mathf.Clamp01(value); }
        float fill = 1f;
        public bool fillCenter { get; set; } = true;
        public bool fillClockwise { get; set; } = true;
        public int fillOrigin { get; set; }
        public bool preserveAspect { get; set; }
        public float alphaHitTestMinimumThreshold { get; set; }
        public float pixelsPerUnitMultiplier { get; set; } = 1f;
        public bool useSpriteMesh { get; set; }
        public override Texture mainTexture => sprite?.texture;
        public virtual float preferredWidth => sprite != null ? sprite.rect.width : 0;
        public virtual float preferredHeight => sprite != null ? sprite.rect.height : 0;
        public virtual float minWidth => 0;
        public virtual float flexibleWidth => -1;
        public virtual float minHeight => 0;
        public virtual float flexibleHeight => -1;
        public virtual int layoutPriority => 0;
        public virtual void CalculateLayoutInputHorizontal() { }
        public virtual void CalculateLayoutInputVertical() { }
    }
    public class RawImage : MaskableGraphic
    {
        public Texture texture { get; set; }
        public Rect uvRect { get; set; } = new Rect(0, 0, 1, 1);
        public override Texture mainTexture => texture;
    }

    public class Mask : UIBehaviour { public bool showMaskGraphic { get; set; } = true; public Graphic graphic => GetComponent<Graphic>(); }
    public class RectMask2D : UIBehaviour { public Vector4 padding { get; set; } public Vector2Int softness { get; set; } }
    public class BaseMeshEffect : UIBehaviour, IMeshModifier
    {
        protected Graphic graphic => GetComponent<Graphic>();
        public virtual void ModifyMesh(Mesh mesh) { }
        public virtual void ModifyMesh(VertexHelper vh) { }
        protected virtual void OnEnable() { }
        protected virtual void OnDisable() { }
    }
    public class Shadow : BaseMeshEffect { public Color effectColor { get; set; } = new Color(0, 0, 0, 0.5f); public Vector2 effectDistance { get; set; } = new Vector2(1, -1); public bool useGraphicAlpha { get; set; } = true; }
    public class Outline : Shadow { }
    public class PositionAsUV1 : BaseMeshEffect { }

    [Serializable]
    public struct Navigation
    {
        public enum Mode { None = 0, Horizontal = 1, Vertical = 2, Automatic = 3, Explicit = 4 }
        public Mode mode { get; set; }
        public static Navigation defaultNavigation => new Navigation { mode = Mode.Automatic };
    }
    [Serializable]
    public struct ColorBlock
    {
        public Color normalColor { get; set; }
        public Color highlightedColor { get; set; }
        public Color pressedColor { get; set; }
        public Color selectedColor { get; set; }
        public Color disabledColor { get; set; }
        public float colorMultiplier { get; set; }
        public float fadeDuration { get; set; }
        public static ColorBlock defaultColorBlock => new ColorBlock { normalColor = Color.white, highlightedColor = Color.white, pressedColor = Color.gray, selectedColor = Color.white, disabledColor = Color.gray, colorMultiplier = 1, fadeDuration = 0.1f };
    }
    [Serializable]
    public class SpriteState
    {
        public Sprite highlightedSprite { get; set; }
        public Sprite pressedSprite { get; set; }
        public Sprite selectedSprite { get; set; }
        public Sprite disabledSprite { get; set; }
    }
    public class AnimationTriggers { public string normalTrigger { get; set; } = "Normal"; public string pressedTrigger { get; set; } = "Pressed"; public string disabledTrigger { get; set; } = "Disabled"; public string highlightedTrigger { get; set; } = "Highlighted"; }

    public class Selectable : UIBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler, ISelectHandler, IDeselectHandler
    {
        public enum Transition { None, ColorTint, SpriteSwap, Animation }
        protected enum SelectionState { Normal, Highlighted, Pressed, Selected, Disabled }
        [SerializeField] bool m_Interactable = true;
        [SerializeField] Graphic m_TargetGraphic;
        /// <summary>
        /// Returns a new empty list on each read. Unity lists every active Selectable.
        /// </summary>
        public static List<Selectable> allSelectablesArray => new List<Selectable>();
        public bool interactable { get => m_Interactable; set { if (m_Interactable != value) { m_Interactable = value; OnInteractableChanged(); } } }
        internal virtual void OnInteractableChanged() { }
        public Graphic targetGraphic { get => m_TargetGraphic; set => m_TargetGraphic = value; }
        public Image image { get => targetGraphic as Image; set => targetGraphic = value; }
        public Transition transition { get; set; } = Transition.ColorTint;
        public ColorBlock colors { get; set; } = ColorBlock.defaultColorBlock;
        public SpriteState spriteState { get; set; } = new SpriteState();
        public AnimationTriggers animationTriggers { get; set; } = new AnimationTriggers();
        public Navigation navigation { get; set; } = Navigation.defaultNavigation;
        public Animator animator => GetComponent<Animator>();
        /// <summary>
        /// Only ever Normal or Disabled, never Highlighted, Pressed or Selected. DoStateTransition
        /// is never called, so no color, sprite or animation transition runs.
        /// </summary>
        protected SelectionState currentSelectionState => interactable ? SelectionState.Normal : SelectionState.Disabled;
        /// <summary>
        /// Checks only the nearest CanvasGroup above. Unity walks up through every group, stopping
        /// at one with ignoreParentGroups, and needs all of them to be interactable.
        /// </summary>
        public virtual bool IsInteractable() => m_Interactable && (GetComponentInParent<CanvasGroup>()?.interactable ?? true);
        public virtual void Select() => EventSystem.current?.SetSelectedGameObject(gameObject);
        /// <summary>
        /// Empty here. Unity's OnPointerDown selects the object through the event system when it is
        /// interactable and its navigation mode is not None.
        /// </summary>
        public virtual void OnPointerDown(PointerEventData eventData) { }
        public virtual void OnPointerUp(PointerEventData eventData) { }
        public virtual void OnPointerEnter(PointerEventData eventData) { }
        public virtual void OnPointerExit(PointerEventData eventData) { }
        public virtual void OnSelect(BaseEventData eventData) { }
        public virtual void OnDeselect(BaseEventData eventData) { }
        protected virtual void DoStateTransition(SelectionState state, bool instant) { }
        protected virtual void Awake() { }
        protected virtual void Start() { }
        protected virtual void OnEnable() { }
        protected virtual void OnDisable() { }
        protected virtual void OnDestroy() { }
        protected virtual void OnValidate() { }
        protected virtual void OnRectTransformDimensionsChange() { }
        protected bool IsPressed() => false;
    }

    public class Button : Selectable, IPointerClickHandler, ISubmitHandler
    {
        [Serializable] public class ButtonClickedEvent : UnityEvent { }
        [SerializeField] ButtonClickedEvent m_OnClick = new ButtonClickedEvent();
        public ButtonClickedEvent onClick { get => m_OnClick; set => m_OnClick = value; }
        /// <summary>
        /// The pointer button is not checked, so any button clicks. Unity invokes onClick only for
        /// the left button.
        /// </summary>
        public virtual void OnPointerClick(PointerEventData eventData) { if (IsActive() && IsInteractable()) m_OnClick.Invoke(); }
        public virtual void OnSubmit(BaseEventData eventData) { if (IsActive() && IsInteractable()) m_OnClick.Invoke(); }
    }

    public class Toggle : Selectable, IPointerClickHandler, ISubmitHandler
    {
        public enum ToggleTransition { None, Fade }
        [Serializable] public class ToggleEvent : UnityEvent<bool> { }
        [SerializeField] ToggleGroup m_Group;
        [SerializeField] bool m_IsOn;
        public ToggleTransition toggleTransition { get; set; } = ToggleTransition.Fade;
        public Graphic graphic;
        public ToggleEvent onValueChanged = new ToggleEvent();
        public ToggleGroup group
        {
            get => m_Group;
            set { m_Group?.UnregisterToggle(this); m_Group = value; if (value != null) { value.RegisterToggle(this); if (m_IsOn) value.NotifyToggleOn(this); } }
        }
        public bool isOn { get => m_IsOn; set => Set(value, true); }
        public void SetIsOnWithoutNotify(bool value) => Set(value, false);
        void Set(bool value, bool notify)
        {
            if (m_IsOn == value) return;
            m_IsOn = value;
            if (m_Group != null && isActiveAndEnabled)
            {
                if (m_IsOn || (!m_Group.AnyTogglesOn() && !m_Group.allowSwitchOff)) { m_IsOn = true; m_Group.NotifyToggleOn(this, notify); }
            }
            // The alpha jumps at once. Unity fades it with CrossFadeAlpha when toggleTransition is
            // Fade.
            if (graphic != null) graphic.canvasRenderer.SetAlpha(m_IsOn ? 1f : 0f);
            if (notify) onValueChanged.Invoke(m_IsOn);
        }
        protected override void OnEnable() { if (m_Group != null) m_Group.RegisterToggle(this); }
        protected override void OnDisable() { m_Group?.UnregisterToggle(this); }
        /// <summary>
        /// Any pointer button toggles here. Unity reacts only to the left button.
        /// </summary>
        public virtual void OnPointerClick(PointerEventData eventData) { if (IsActive() && IsInteractable()) isOn = !isOn; }
        public virtual void OnSubmit(BaseEventData eventData) { if (IsActive() && IsInteractable()) isOn = !isOn; }
    }

    public class ToggleGroup : UIBehaviour
    {
        [SerializeField] bool m_AllowSwitchOff;
        readonly List<Toggle> toggles = new List<Toggle>();
        public bool allowSwitchOff { get => m_AllowSwitchOff; set => m_AllowSwitchOff = value; }
        public void RegisterToggle(Toggle t) { if (!toggles.Contains(t)) toggles.Add(t); }
        public void UnregisterToggle(Toggle t) => toggles.Remove(t);
        public void NotifyToggleOn(Toggle t) => NotifyToggleOn(t, true);
        /// <summary>
        /// Any toggle is accepted, and every other registered toggle is switched off. Unity first
        /// checks that the toggle belongs to this group and throws ArgumentException if it does
        /// not.
        /// </summary>
        public void NotifyToggleOn(Toggle t, bool sendCallback)
        {
            foreach (Toggle o in toggles.ToArray())
                if (o != t)
                {
                    if (sendCallback) o.isOn = false; else o.SetIsOnWithoutNotify(false);
                }
        }
        public bool AnyTogglesOn() => toggles.Any(t => t.isOn);
        public IEnumerable<Toggle> ActiveToggles() => toggles.Where(t => t.isOn);
        public Toggle GetFirstActiveToggle() => ActiveToggles().FirstOrDefault();
        public void SetAllTogglesOff() => SetAllTogglesOff(true);
        public void SetAllTogglesOff(bool sendCallback)
        {
            bool old = m_AllowSwitchOff; m_AllowSwitchOff = true;
            foreach (Toggle t in toggles.ToArray()) if (sendCallback) t.isOn = false; else t.SetIsOnWithoutNotify(false);
            m_AllowSwitchOff = old;
        }
    }

    public class Slider : Selectable, IDragHandler, IInitializePotentialDragHandler
    {
        public enum Direction { LeftToRight, RightToLeft, BottomToTop, TopToBottom }
        [Serializable] public class SliderEvent : UnityEvent<float> { }
        [SerializeField] float m_MinValue;
        [SerializeField] float m_MaxValue = 1f;
        [SerializeField] bool m_WholeNumbers;
        [SerializeField] float m_Value;
        public RectTransform fillRect { get; set; }
        public RectTransform handleRect { get; set; }
        public Direction direction { get; set; }
        public SliderEvent onValueChanged = new SliderEvent();
        public float minValue { get => m_MinValue; set { m_MinValue = value; Set(m_Value, false); } }
        public float maxValue { get => m_MaxValue; set { m_MaxValue = value; Set(m_Value, false); } }
        public bool wholeNumbers { get => m_WholeNumbers; set { m_WholeNumbers = value; Set(m_Value, false); } }
        public virtual float value { get => m_WholeNumbers ? Mathf.Round(m_Value) : m_Value; set => Set(value, true); }
        public float normalizedValue { get => Mathf.Approximately(minValue, maxValue) ? 0 : Mathf.InverseLerp(minValue, maxValue, value); set => this.value = Mathf.Lerp(minValue, maxValue, value); }
        public void SetValueWithoutNotify(float v) => Set(v, false);
        protected virtual void Set(float input, bool sendCallback)
        {
            float v = Mathf.Clamp(input, m_MinValue, m_MaxValue);
            if (m_WholeNumbers) v = Mathf.Round(v);
            if (m_Value == v) return;
            m_Value = v;
            if (sendCallback) onValueChanged.Invoke(v);
        }
        /// <summary>
        /// Empty here. Unity moves the value to follow the pointer along the slider's direction.
        /// </summary>
        public virtual void OnDrag(PointerEventData eventData) { }
        public virtual void OnInitializePotentialDrag(PointerEventData eventData) { }
    }

    public class Scrollbar : Selectable
    {
        public enum Direction { LeftToRight, RightToLeft, BottomToTop, TopToBottom }
        [Serializable] public class ScrollEvent : UnityEvent<float> { }
        float v;
        /// <summary>
        /// numberOfSteps is ignored. When numberOfSteps exceeds 1, Unity reports the value rounded
        /// to that many evenly spaced positions between 0 and 1: 0.3 with 5 steps reads as
        /// round(0.3 * 4) / 4 = 0.25.
        /// </summary>
        public float value { get => v; set { float n = Mathf.Clamp01(value); if (n != v) { v = n; onValueChanged.Invoke(n); } } }
        /// <summary>
        /// Not clamped here. Unity keeps size within 0 to 1.
        /// </summary>
        public float size { get; set; } = 0.2f;
        public int numberOfSteps { get; set; }
        public Direction direction { get; set; }
        public RectTransform handleRect { get; set; }
        public ScrollEvent onValueChanged { get; set; } = new ScrollEvent();
        public void SetValueWithoutNotify(float n) => v = Mathf.Clamp01(n);
    }

    public class Dropdown : Selectable, IPointerClickHandler
    {
        [Serializable] public class OptionData
        {
            public OptionData() { }
            public OptionData(string text) { this.text = text; }
            public OptionData(Sprite image) { this.image = image; }
            public OptionData(string text, Sprite image) { this.text = text; this.image = image; }
            public string text { get; set; }
            public Sprite image { get; set; }
        }
        [Serializable] public class OptionDataList { public List<OptionData> options { get; set; } = new List<OptionData>(); }
        [Serializable] public class DropdownEvent : UnityEvent<int> { }
        [SerializeField] Text m_CaptionText;
        [SerializeField] Image m_CaptionImage;
        [SerializeField] int m_Value;
        List<OptionData> opts = new List<OptionData>();
        public RectTransform template { get; set; }
        public Text captionText { get => m_CaptionText; set { m_CaptionText = value; RefreshShownValue(); } }
        public Image captionImage { get => m_CaptionImage; set => m_CaptionImage = value; }
        public Text itemText { get; set; }
        public Image itemImage { get; set; }
        public List<OptionData> options { get => opts; set { opts = value ?? new List<OptionData>(); RefreshShownValue(); } }
        public DropdownEvent onValueChanged { get; set; } = new DropdownEvent();
        public float alphaFadeSpeed { get; set; }
        public int value { get => m_Value; set => Set(value, true); }
        public void SetValueWithoutNotify(int input) => Set(input, false);
        void Set(int input, bool notify)
        {
            int v = opts.Count == 0 ? 0 : Mathf.Clamp(input, 0, opts.Count - 1);
            if (v == m_Value && opts.Count > 0) { RefreshShownValue(); return; }
            m_Value = v;
            RefreshShownValue();
            if (notify) onValueChanged.Invoke(m_Value);
        }
        public void RefreshShownValue()
        {
            OptionData d = m_Value >= 0 && m_Value < opts.Count ? opts[m_Value] : null;
            if (m_CaptionText != null) m_CaptionText.text = d?.text ?? "";
            if (m_CaptionImage != null) m_CaptionImage.sprite = d?.image;
        }
        public void AddOptions(List<OptionData> list) { opts.AddRange(list); RefreshShownValue(); }
        public void AddOptions(List<string> list) { opts.AddRange(list.Select(s => new OptionData(s))); RefreshShownValue(); }
        public void AddOptions(List<Sprite> list) { opts.AddRange(list.Select(s => new OptionData(s))); RefreshShownValue(); }
        public void ClearOptions() { opts.Clear(); RefreshShownValue(); }      // the value stays (as the engine's): setting it again raises nothing
        public bool IsExpanded { get; private set; }
        /// <summary>
        /// Only flips IsExpanded. No list is built from the template and no blocker is made, both
        /// of which Unity creates on Show.
        /// </summary>
        public void Show() => IsExpanded = true;
        public void Hide() => IsExpanded = false;
        public virtual void OnPointerClick(PointerEventData eventData) => Show();
        protected virtual GameObject CreateDropdownList(GameObject template) => Instantiate(template);
        protected virtual void DestroyDropdownList(GameObject dropdownList) => Destroy(dropdownList);
        protected virtual GameObject CreateBlocker(Canvas rootCanvas) => new GameObject("Blocker");
        protected virtual void DestroyBlocker(GameObject blocker) => Destroy(blocker);
    }

    public class InputField : Selectable, IPointerClickHandler, ISubmitHandler
    {
        public enum ContentType { Standard, Autocorrected, IntegerNumber, DecimalNumber, Alphanumeric, Name, EmailAddress, Password, Pin, Custom }
        public enum InputType { Standard, AutoCorrect, Password }
        public enum CharacterValidation { None, Integer, Decimal, Alphanumeric, Name, EmailAddress }
        public enum LineType { SingleLine, MultiLineSubmit, MultiLineNewline }
        public delegate char OnValidateInput(string text, int charIndex, char addedChar);
        [Serializable] public class SubmitEvent : UnityEvent<string> { }
        [Serializable] public class OnChangeEvent : UnityEvent<string> { }
        [SerializeField] protected Text m_TextComponent;
        [SerializeField] protected Graphic m_Placeholder;
        [SerializeField] protected string m_Text = "";
        [SerializeField] int m_CharacterLimit;
        public Text textComponent { get => m_TextComponent; set => m_TextComponent = value; }
        public Graphic placeholder { get => m_Placeholder; set => m_Placeholder = value; }
        public int characterLimit { get => m_CharacterLimit; set => m_CharacterLimit = value; }
        /// <summary>
        /// Only stores the value. In Unity, setting it also sets lineType, inputType, keyboardType
        /// and characterValidation to match.
        /// </summary>
        public ContentType contentType { get; set; }
        public InputType inputType { get; set; }
        public LineType lineType { get; set; }
        public CharacterValidation characterValidation { get; set; }
        public TouchScreenKeyboardType keyboardType { get; set; }
        public bool readOnly { get; set; }
        public bool isFocused { get; private set; }
        public bool shouldHideMobileInput { get; set; }
        public bool multiLine => lineType != LineType.SingleLine;
        public int caretPosition { get; set; }
        public int selectionAnchorPosition { get; set; }
        public int selectionFocusPosition { get; set; }
        public char asteriskChar { get; set; } = '*';
        public Color caretColor { get; set; }
        public Color selectionColor { get; set; }
        public SubmitEvent onEndEdit { get; set; } = new SubmitEvent();
        public SubmitEvent onSubmit { get; set; } = new SubmitEvent();
        public OnChangeEvent onValueChanged { get; set; } = new OnChangeEvent();
        [Obsolete] public OnChangeEvent onValueChange { get => onValueChanged; set => onValueChanged = value; }
        public OnValidateInput onValidateInput { get; set; }
        public string text { get => m_Text; set => SetText(value, true); }
        public void SetTextWithoutNotify(string v) => SetText(v, false);
        void SetText(string value, bool notify)
        {
            string v = value ?? "";
            if (m_CharacterLimit > 0 && v.Length > m_CharacterLimit) v = v.Substring(0, m_CharacterLimit);
            if (v == m_Text) return;
            m_Text = v;
            if (m_TextComponent != null) m_TextComponent.text = contentType == ContentType.Password ? new string(asteriskChar, v.Length) : v;
            if (notify) onValueChanged.Invoke(m_Text);
        }
        /// <summary>Types text as a person would: each character goes through validation, then the edit ends.</summary>
        public void Type(string input)
        {
            string v = "";
            foreach (char ch in input ?? "")
            {
                // characterValidation and contentType are not applied here, whereas Unity falls
                // back to its built-in validation when onValidateInput is null. onValueChanged is
                // raised once for the whole string, where Unity raises it for each typed
                // character.
                char c = onValidateInput != null ? onValidateInput(v, v.Length, ch) : ch;
                if (c != '\0') v += c;
            }
            text = v;
            onEndEdit.Invoke(m_Text);
        }
        public void ActivateInputField() => isFocused = true;
        public void DeactivateInputField() => isFocused = false;
        public void ForceLabelUpdate() { }
        /// <summary>
        /// shift is ignored. In Unity it extends the selection instead of collapsing it at the
        /// caret.
        /// </summary>
        public void MoveTextEnd(bool shift) => caretPosition = m_Text.Length;
        public void MoveTextStart(bool shift) => caretPosition = 0;
        public virtual void OnPointerClick(PointerEventData eventData) => ActivateInputField();
        public virtual void OnSubmit(BaseEventData eventData) => onSubmit.Invoke(m_Text);
    }
    public enum TouchScreenKeyboardType { Default, ASCIICapable, NumbersAndPunctuation, URL, NumberPad, PhonePad, NamePhonePad, EmailAddress }

    public class ScrollRect : UIBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler, IInitializePotentialDragHandler, IScrollHandler
    {
        public enum MovementType { Unrestricted, Elastic, Clamped }
        public enum ScrollbarVisibility { Permanent, AutoHide, AutoHideAndExpandViewport }
        [Serializable] public class ScrollRectEvent : UnityEvent<Vector2> { }
        [SerializeField] RectTransform m_Content;
        [SerializeField] RectTransform m_Viewport;
        Vector2 normalized = new Vector2(0, 1);
        public RectTransform content { get => m_Content; set => m_Content = value; }
        public RectTransform viewport { get => m_Viewport; set => m_Viewport = value; }
        public bool horizontal { get; set; } = true;
        public bool vertical { get; set; } = true;
        public MovementType movementType { get; set; } = MovementType.Elastic;
        public float elasticity { get; set; } = 0.1f;
        public bool inertia { get; set; } = true;
        public float decelerationRate { get; set; } = 0.135f;
        public float scrollSensitivity { get; set; } = 1f;
        public Scrollbar horizontalScrollbar { get; set; }
        public Scrollbar verticalScrollbar { get; set; }
        public ScrollbarVisibility horizontalScrollbarVisibility { get; set; }
        public ScrollbarVisibility verticalScrollbarVisibility { get; set; }
        public Vector2 velocity { get; set; }
        public ScrollRectEvent onValueChanged { get; set; } = new ScrollRectEvent();
        /// <summary>
        /// A stored pair that neither reads nor moves the content. Unity derives it from the
        /// content's bounds within the viewport, and setting it moves the content.
        /// </summary>
        public Vector2 normalizedPosition { get => normalized; set { if (normalized != value) { normalized = value; onValueChanged.Invoke(value); } } }
        public float horizontalNormalizedPosition { get => normalized.x; set => normalizedPosition = new Vector2(value, normalized.y); }
        public float verticalNormalizedPosition { get => normalized.y; set => normalizedPosition = new Vector2(normalized.x, value); }
        protected RectTransform viewRect => m_Viewport ?? transform as RectTransform;
        public void StopMovement() => velocity = Vector2.zero;
        public virtual void OnBeginDrag(PointerEventData eventData) { }
        public virtual void OnDrag(PointerEventData eventData) { }
        public virtual void OnEndDrag(PointerEventData eventData) { }
        public virtual void OnInitializePotentialDrag(PointerEventData eventData) { }
        public virtual void OnScroll(PointerEventData data) { }
        public virtual void Rebuild(CanvasUpdate executing) { }
        protected virtual void LateUpdate() { }
        protected virtual void OnEnable() { }
        protected virtual void OnDisable() { }
        protected virtual void SetContentAnchoredPosition(Vector2 position) { if (m_Content != null) m_Content.anchoredPosition = position; }
    }

    public class GraphicRaycaster : BaseRaycaster
    {
        public bool ignoreReversedGraphics { get; set; } = true;
        /// <summary>
        /// Adds no results. Unity appends every raycast-target graphic under the pointer.
        /// </summary>
        public void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList) { }
    }

    public class CanvasScaler : UIBehaviour
    {
        public enum ScaleMode { ConstantPixelSize, ScaleWithScreenSize, ConstantPhysicalSize }
        public enum ScreenMatchMode { MatchWidthOrHeight, Expand, Shrink }
        public ScaleMode uiScaleMode { get; set; }
        public ScreenMatchMode screenMatchMode { get; set; }
        public Vector2 referenceResolution { get; set; } = new Vector2(1280, 720);
        public float matchWidthOrHeight { get; set; }
        public float scaleFactor { get; set; } = 1f;
    }

    public class LayoutElement : UIBehaviour, ILayoutElement
    {
        public bool ignoreLayout { get; set; }
        public virtual float minWidth { get; set; } = -1;
        public virtual float minHeight { get; set; } = -1;
        public virtual float preferredWidth { get; set; } = -1;
        public virtual float preferredHeight { get; set; } = -1;
        public virtual float flexibleWidth { get; set; } = -1;
        public virtual float flexibleHeight { get; set; } = -1;
        public virtual int layoutPriority { get; set; } = 1;
        public virtual void CalculateLayoutInputHorizontal() { }
        public virtual void CalculateLayoutInputVertical() { }
    }
    public abstract class LayoutGroup : UIBehaviour, ILayoutElement, ILayoutGroup
    {
        public RectOffset padding { get; set; } = new RectOffset();
        public TextAnchor childAlignment { get; set; }
        protected RectTransform rectTransform => transform as RectTransform;
        public virtual float minWidth => 0; public virtual float preferredWidth => 0; public virtual float flexibleWidth => 0;
        public virtual float minHeight => 0; public virtual float preferredHeight => 0; public virtual float flexibleHeight => 0;
        public virtual int layoutPriority => 0;
        public virtual void CalculateLayoutInputHorizontal() { }
        public virtual void CalculateLayoutInputVertical() { }
        public virtual void SetLayoutHorizontal() { }
        public virtual void SetLayoutVertical() { }
    }
    public abstract class HorizontalOrVerticalLayoutGroup : LayoutGroup
    {
        public float spacing { get; set; }
        public bool childForceExpandWidth { get; set; } = true;
        public bool childForceExpandHeight { get; set; } = true;
        public bool childControlWidth { get; set; } = true;
        public bool childControlHeight { get; set; } = true;
        public bool childScaleWidth { get; set; }
        public bool childScaleHeight { get; set; }
        public bool reverseArrangement { get; set; }
    }
    public class HorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup { }
    public class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup { }
    public class GridLayoutGroup : LayoutGroup
    {
        public enum Corner { UpperLeft, UpperRight, LowerLeft, LowerRight }
        public enum Axis { Horizontal, Vertical }
        public enum Constraint { Flexible, FixedColumnCount, FixedRowCount }
        public Vector2 cellSize { get; set; } = new Vector2(100, 100);
        public Vector2 spacing { get; set; }
        public Corner startCorner { get; set; }
        public Axis startAxis { get; set; }
        public Constraint constraint { get; set; }
        public int constraintCount { get; set; } = 2;
    }
    public class ContentSizeFitter : UIBehaviour, ILayoutSelfController
    {
        public enum FitMode { Unconstrained, MinSize, PreferredSize }
        public FitMode horizontalFit { get; set; }
        public FitMode verticalFit { get; set; }
        public virtual void SetLayoutHorizontal() { }
        public virtual void SetLayoutVertical() { }
    }
    public class AspectRatioFitter : UIBehaviour
    {
        public enum AspectMode { None, WidthControlsHeight, HeightControlsWidth, FitInParent, EnvelopeParent }
        public AspectMode aspectMode { get; set; }
        public float aspectRatio { get; set; } = 1f;
    }
    public static class LayoutRebuilder
    {
        public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot) { }
        public static void MarkLayoutForRebuild(RectTransform rect) { }
    }
    public static class LayoutUtility
    {
        /// <summary>
        /// Uses only the first ILayoutElement and falls back to sizeDelta, so a default
        /// LayoutElement yields -1 here. Unity takes the highest-priority non-negative value across
        /// all elements, at least minWidth, and falls back to 0.
        /// </summary>
        public static float GetPreferredWidth(RectTransform rect) => rect.GetComponent<ILayoutElement>()?.preferredWidth ?? rect.sizeDelta.x;
        public static float GetPreferredHeight(RectTransform rect) => rect.GetComponent<ILayoutElement>()?.preferredHeight ?? rect.sizeDelta.y;
        public static float GetPreferredSize(RectTransform rect, int axis) => axis == 0 ? GetPreferredWidth(rect) : GetPreferredHeight(rect);
    }
    [Serializable]
    public class RectOffset
    {
        public RectOffset() { }
        public RectOffset(int left, int right, int top, int bottom) { this.left = left; this.right = right; this.top = top; this.bottom = bottom; }
        public int left { get; set; }
        public int right { get; set; }
        public int top { get; set; }
        public int bottom { get; set; }
        public int horizontal => left + right;
        public int vertical => top + bottom;
    }
    public static class CanvasUpdateRegistry
    {
        public static void RegisterCanvasElementForLayoutRebuild(ICanvasElement element) { }
        public static bool IsRebuildingLayout() => false;
    }
}
