// Stand-in for the Unity engine's object model: Object, GameObject, Component, Behaviour,
// MonoBehaviour and Transform, with a real hierarchy, activation, instancing and life-cycle.
// Nothing is drawn; the frame loop lives in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Imitates Unity's object model in memory: objects that compare equal to null once destroyed
    /// or detached, game objects that hold a Transform first and their other components after it,
    /// and a parent/child tree whose active state is cached against a shared hierarchy version.
    /// Each MonoBehaviour keeps its own coroutines and invokes, and Instantiate copies a whole tree
    /// by reflection. Registration, destruction, activation and frame callbacks are handed to
    /// Engine. HideFlags here has only three of Unity's named values.
    /// </summary>
    public enum HideFlags { None = 0, HideAndDontSave = 61, DontSave = 52 }

    public class Object
    {
        static int nextId = 1;
        readonly int id = nextId++;
        internal bool destroyed;
        string objName;

        public virtual string name { get => objName ?? GetType().Name; set => objName = value; }
        public HideFlags hideFlags { get; set; }
        public int GetInstanceID() => id;

        // The engine's "fake null": a destroyed object, or a component made with new (on no game object), compares equal to null.
        static bool Alive(Object o) => !ReferenceEquals(o, null) && !o.destroyed && !(o is Component c && ReferenceEquals(c.gameObjectRef, null));
        public static bool operator ==(Object a, Object b)
        {
            bool la = Alive(a), lb = Alive(b);
            if (!la || !lb) return !la && !lb;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => Alive(o);
        public override bool Equals(object o) => o is Object u ? this == u : (o == null && !Alive(this));
        public override int GetHashCode() => id;
        public override string ToString() => $"{name} ({GetType().Name})";

        public static void Destroy(Object obj) => Destroy(obj, 0f);
        public static void Destroy(Object obj, float t)
        {
            if (!Alive(obj)) return;
            if (t > 0f) Engine.DestroyLater(obj, t);
            else Engine.DestroyNow(obj);
        }
        public static void DestroyImmediate(Object obj) => Destroy(obj);
        public static void DestroyImmediate(Object obj, bool allowAssets) => Destroy(obj);
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null) go.transform.root.gameObject.keepOnLoad = true;
        }

        public static T Instantiate<T>(T original) where T : Object => (T)Instantiate((Object)original);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => Instantiate(original, parent, false);
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object
        {
            T c = Instantiate(original);
            GameObject go = c as GameObject ?? (c as Component)?.gameObject;
            go?.transform.SetParent(parent, worldPositionStays);
            return c;
        }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            T c = Instantiate(original);
            GameObject go = c as GameObject ?? (c as Component)?.gameObject;
            if (go != null) { go.transform.position = position; go.transform.rotation = rotation; }
            return c;
        }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            T c = Instantiate(original, parent);
            GameObject go = c as GameObject ?? (c as Component)?.gameObject;
            if (go != null) { go.transform.position = position; go.transform.rotation = rotation; }
            return c;
        }
        public static Object Instantiate(Object original)
        {
            if (!Alive(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            if (original is GameObject go) return Cloner.Clone(go);
            if (original is Component comp)
            {
                GameObject copy = Cloner.Clone(comp.gameObject);
                return copy.GetComponent(comp.GetType());
            }
            // Any other object is copied shallowly, so its lists and plain class fields stay
            // shared with the original, unlike Unity, which gives the copy its own serialized
            // data.
            Object o = (Object)original.MemberwiseClone();
            o.destroyed = false;
            o.objName = original.name + "(Clone)";
            return o;
        }

        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
        public static Object FindObjectOfType(Type t)
        {
            foreach (GameObject go in Engine.AllGameObjects())
                if (go.activeInHierarchy)
                {
                    if (t.IsInstanceOfType(go)) return go;
                    Component c = go.GetComponent(t);
                    if (c != null) return c;
                }
            return null;
        }
        /// <summary>
        /// With GameObject as T this gives an empty array, since only components are gathered,
        /// unlike Unity, which returns every active GameObject.
        /// </summary>
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            var list = new List<T>();
            foreach (GameObject go in Engine.AllGameObjects())
                if (go.activeInHierarchy) list.AddRange(go.GetComponents<T>());
            return list.ToArray();
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfFlag = true;
        internal bool keepOnLoad;
        // Made from a placeholder asset: components added to it get blank serialized references.
        internal bool placeholder;
        /// <summary>The root of a placeholder prefab (or its copy): its fields are filled as a prefab of its own.</summary>
        internal bool prefabRoot;
        // A prefab asset (from Resources or a bundle): never woken, never in the scene's lists.
        internal bool isAsset { get => asset; set { asset = value; Engine.HierarchyVersion++; Engine.ObjectsChanged(); } }
        bool asset;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, (Type[])null) { }
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            var t = new Transform();
            Attach(t);
            Engine.Register(this);
            if (components != null) foreach (Type c in components) AddComponent(c);
        }
        internal GameObject(string name, Transform t)
        {
            this.name = name;
            Attach(t);
            Engine.Register(this);
        }
        internal void Attach(Component c)
        {
            c.gameObjectRef = this;
            components.Add(c);
            Engine.ObjectsChanged();
        }

        public Transform transform => (Transform)components[0];
        public GameObject gameObject => this;
        /// <summary>
        /// Any string is accepted as a tag in this stub, while Unity throws for a tag that is not
        /// defined in the project's tag list.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }
        public bool isStatic { get; set; }
        public bool activeSelf => activeSelfFlag;
        // Kept until any object's activity, parent, asset mark or life changes (Engine.HierarchyVersion).
        int activeAt = -1;
        bool activeKept;
        public bool activeInHierarchy
        {
            get
            {
                if (activeAt != Engine.HierarchyVersion)
                {
                    activeKept = !destroyed && !isAsset && activeSelfFlag && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
                    activeAt = Engine.HierarchyVersion;
                }
                return activeKept;
            }
        }
        public bool CompareTag(string t) => tag == t;
        /// <summary>
        /// Always the default Scene, which is not a valid scene, unlike Unity, which gives the
        /// scene the object belongs to.
        /// </summary>
        public SceneManagement.Scene scene => default;

        public void SetActive(bool value)
        {
            if (activeSelfFlag == value) return;
            bool was = activeInHierarchy;
            activeSelfFlag = value;
            Engine.HierarchyVersion++;
            bool now = activeInHierarchy;
            if (was != now) Engine.ActivationChanged(this, now);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            if (type.IsAbstract) throw new ArgumentException("Cannot add an abstract component: " + type);
            if (typeof(RectTransform).IsAssignableFrom(type) && components[0] is Transform old && !(old is RectTransform))
            {
                var rt = new RectTransform();
                rt.CopyFrom(old);
                components[0] = rt;
                rt.gameObjectRef = this;
                return rt;
            }
            foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (Type req in new[] { rc.m_Type0, rc.m_Type1, rc.m_Type2 })
                    if (req != null && !req.IsAbstract && GetComponent(req) == null) AddComponent(req);
            var c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            if (placeholder) Placeholders.Fill(c, this);
            if (placeholder && prefabRoot && Placeholders.SavedHidden(type)) { activeSelfFlag = false; Engine.HierarchyVersion++; }
            Engine.ComponentAdded(c);
            return c;
        }

        // A placeholder stands for a prefab that had the game's own components (and a model's Animator, a UI object's RectTransform, a list item's Toggle, a list's layout group) wired on it: asked for one, it has it.
        public T GetComponent<T>() => (T)(object)(GetComponent(typeof(T)) ?? (placeholder && (typeof(MonoBehaviour).IsAssignableFrom(typeof(T)) && !typeof(T).IsAbstract
            && typeof(T).Assembly != typeof(GameObject).Assembly || typeof(T) == typeof(Animator) || typeof(T) == typeof(RectTransform) || typeof(T) == typeof(UI.Toggle) || typeof(UI.LayoutGroup).IsAssignableFrom(typeof(T)) && !typeof(T).IsAbstract) ? AddComponent(typeof(T)) : null));
        public Component GetComponent(Type type)
        {
            foreach (Component c in components) if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }
        public Component GetComponent(string type)
        {
            foreach (Component c in components) if (!c.destroyed && c.GetType().Name == type) return c;
            return null;
        }
        public bool TryGetComponent<T>(out T component) { component = GetComponent<T>(); return component != null; }
        public T[] GetComponents<T>() => components.Where(c => !c.destroyed && c is T).Cast<T>().ToArray();
        public void GetComponents<T>(List<T> results) { results.Clear(); results.AddRange(GetComponents<T>()); }
        public T GetComponentInChildren<T>() => GetComponentInChildren<T>(false);
        public T GetComponentInChildren<T>(bool includeInactive)
        {
            T[] all = GetComponentsInChildren<T>(includeInactive);
            return all.Length > 0 ? all[0] : default;
        }
        public Component GetComponentInChildren(Type t) => GetComponentsInChildren<Component>(false).FirstOrDefault(t.IsInstanceOfType);
        public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var list = new List<T>();
            Collect(transform, includeInactive, list);
            return list.ToArray();
        }
        public void GetComponentsInChildren<T>(bool includeInactive, List<T> results) { results.Clear(); Collect(transform, includeInactive, results); }
        public void GetComponentsInChildren<T>(List<T> results) => GetComponentsInChildren(false, results);
        static void Collect<T>(Transform t, bool includeInactive, List<T> list)
        {
            if (!includeInactive && !t.gameObject.activeInHierarchy) return;
            list.AddRange(t.gameObject.GetComponents<T>());
            foreach (Transform child in t.children.ToArray()) Collect(child, includeInactive, list);
        }
        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T c = t.gameObject.GetComponent<T>();
                if (c != null) return c;
            }
            return default;
        }
        /// <summary>
        /// includeInactive is ignored, so components on inactive ancestors are returned as well,
        /// while Unity leaves them out unless includeInactive is true.
        /// </summary>
        public T[] GetComponentsInParent<T>(bool includeInactive = false)
        {
            var list = new List<T>();
            for (Transform t = transform; t != null; t = t.parent) list.AddRange(t.gameObject.GetComponents<T>());
            return list.ToArray();
        }

        /// <summary>
        /// options is ignored, so no error is logged when no component has the method, unlike Unity
        /// under RequireReceiver.
        /// </summary>
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour mb)
                {
                    MethodInfo m = Engine.FindMethod(mb.GetType(), methodName);
                    if (m != null) m.Invoke(mb, m.GetParameters().Length == 0 ? null : new[] { value });
                }
        }
        public void SendMessage(string methodName, SendMessageOptions options) => SendMessage(methodName, null, options);
        public void BroadcastMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            foreach (Transform t in transform.children.ToArray()) t.gameObject.BroadcastMessage(methodName, value, options);
            SendMessage(methodName, value, options);
        }

        public static GameObject Find(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            if (name.Contains('/'))
            {
                string trimmed = name.TrimStart('/');
                string first = trimmed.Split('/')[0];
                foreach (GameObject root in Engine.AllGameObjects())
                    if (root.transform.parent == null && root.name == first && root.activeInHierarchy)
                    {
                        Transform t = trimmed.Length == first.Length ? root.transform : root.transform.Find(trimmed.Substring(first.Length + 1));
                        if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                    }
                return null;
            }
            return Engine.AllGameObjects().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }
        public static GameObject FindWithTag(string tag) => Engine.AllGameObjects().FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
        public static GameObject FindGameObjectWithTag(string tag) => FindWithTag(tag);
        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.AllGameObjects().Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
        /// <summary>
        /// Only an empty object named after the primitive type is made here, with none of the mesh,
        /// renderer and collider that Unity's primitives come with.
        /// </summary>
        public static GameObject CreatePrimitive(PrimitiveType type) => new GameObject(type.ToString());
    }

    public enum PrimitiveType { Sphere, Capsule, Cylinder, Cube, Plane, Quad }
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public class Component : Object
    {
        internal GameObject gameObjectRef;
        public GameObject gameObject => gameObjectRef;
        public Transform transform => gameObjectRef?.transform;
        public override string name { get => gameObjectRef != null ? gameObjectRef.name : base.name; set { if (gameObjectRef != null) gameObjectRef.name = value; else base.name = value; } }
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public bool CompareTag(string t) => gameObject.CompareTag(t);
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public Component GetComponent(Type type) => gameObject.GetComponent(type);
        public Component GetComponent(string type) => gameObject.GetComponent(type);
        public bool TryGetComponent<T>(out T component) => gameObject.TryGetComponent(out component);
        public T[] GetComponents<T>() => gameObject.GetComponents<T>();
        public void GetComponents<T>(List<T> results) => gameObject.GetComponents(results);
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
        public T GetComponentInChildren<T>(bool includeInactive) => gameObject.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
        public T[] GetComponentsInChildren<T>(bool includeInactive) => gameObject.GetComponentsInChildren<T>(includeInactive);
        public void GetComponentsInChildren<T>(bool includeInactive, List<T> results) => gameObject.GetComponentsInChildren(includeInactive, results);
        public void GetComponentsInChildren<T>(List<T> results) => gameObject.GetComponentsInChildren(results);
        public T GetComponentInParent<T>() => gameObject.GetComponentInParent<T>();
        public T[] GetComponentsInParent<T>(bool includeInactive = false) => gameObject.GetComponentsInParent<T>(includeInactive);
        public void SendMessage(string methodName, object value = null) => gameObject.SendMessage(methodName, value);
        public void BroadcastMessage(string methodName, object value = null) => gameObject.BroadcastMessage(methodName, value);
    }

    public class Behaviour : Component
    {
        bool enabledFlag = true;
        public bool enabled
        {
            get => enabledFlag;
            set
            {
                if (enabledFlag == value) return;
                enabledFlag = value;
                if (this is MonoBehaviour mb && gameObject != null && gameObject.activeInHierarchy) Engine.EnabledChanged(mb, value);
            }
        }
        public bool isActiveAndEnabled => enabledFlag && gameObject != null && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, enabledCalled;
        internal readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal readonly List<Engine.Invocation> invokes = new List<Engine.Invocation>();

        public bool useGUILayout { get; set; }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError($"Coroutine couldn't be started because the the game object '{name}' is inactive!");
                return null;
            }
            var co = new Coroutine(this, routine);
            coroutines.Add(co);
            co.Step();
            return co;
        }
        public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);
        public Coroutine StartCoroutine(string methodName, object value)
        {
            MethodInfo m = Engine.FindMethod(GetType(), methodName);
            var e = (IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value });
            Coroutine co = StartCoroutine(e);
            if (co != null) co.methodName = methodName;
            return co;
        }
        public void StopCoroutine(Coroutine routine) { if (routine != null) routine.Stop(); }
        public void StopCoroutine(IEnumerator routine) { foreach (Coroutine c in coroutines.ToArray()) if (c.root == routine) c.Stop(); }
        public void StopCoroutine(string methodName) { foreach (Coroutine c in coroutines.ToArray()) if (c.methodName == methodName) c.Stop(); }
        public void StopAllCoroutines() { foreach (Coroutine c in coroutines.ToArray()) c.Stop(); }

        public void Invoke(string methodName, float time) => invokes.Add(new Engine.Invocation(methodName, Time.time + time, -1f));
        public void InvokeRepeating(string methodName, float time, float repeatRate) => invokes.Add(new Engine.Invocation(methodName, Time.time + time, repeatRate));
        public void CancelInvoke() => invokes.Clear();
        public void CancelInvoke(string methodName) => invokes.RemoveAll(i => i.method == methodName);
        public bool IsInvoking() => invokes.Count > 0;
        public bool IsInvoking(string methodName) => invokes.Any(i => i.method == methodName);

        public static void print(object message) => Debug.Log(message);
    }

    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentRef;
        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;
        /// <summary>
        /// Never set by this stub when the transform moves, while Unity sets it to true on any
        /// change to the transform.
        /// </summary>
        public bool hasChanged { get; set; }

        internal void CopyFrom(Transform o)
        {
            localPosition = o.localPosition; localRotation = o.localRotation; localScale = o.localScale;
            parentRef = o.parentRef;
            if (parentRef != null) parentRef.children[parentRef.children.IndexOf(o)] = this;
            children.AddRange(o.children);
            foreach (Transform c in children) c.parentRef = this;
            Engine.HierarchyVersion++;
        }

        public Transform parent { get => parentRef; set => SetParent(value, true); }
        public Transform root { get { Transform t = this; while (t.parentRef != null) t = t.parentRef; return t; } }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();

        public void SetParent(Transform p) => SetParent(p, true);
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p == this) return;
            Vector3 wp = position; Quaternion wr = rotation; Vector3 ws = lossyScale;
            bool was = gameObject.activeInHierarchy;
            parentRef?.children.Remove(this);
            parentRef = p;
            Engine.HierarchyVersion++;
            p?.children.Add(this);
            if (worldPositionStays)
            {
                position = wp; rotation = wr;
                Vector3 ps = p == null ? Vector3.one : p.lossyScale;
                localScale = new Vector3(Div(ws.x, ps.x), Div(ws.y, ps.y), Div(ws.z, ps.z));
            }
            bool now = gameObject.activeInHierarchy;
            if (was != now) Engine.ActivationChanged(gameObject, now);
        }
        static float Div(float a, float b) => b == 0f ? a : a / b;

        public Vector3 position
        {
            get => parentRef == null ? localPosition : parentRef.TransformPoint(localPosition);
            set => localPosition = parentRef == null ? value : parentRef.InverseTransformPoint(value);
        }
        public Quaternion rotation
        {
            get => parentRef == null ? localRotation : parentRef.rotation * localRotation;
            set => localRotation = parentRef == null ? value : Quaternion.Inverse(parentRef.rotation) * value;
        }
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }
        public Vector3 lossyScale => parentRef == null ? localScale : Vector3.Scale(parentRef.lossyScale, localScale);
        public Vector3 forward { get => rotation * Vector3.forward; set => rotation = Quaternion.LookRotation(value); }
        public Vector3 right { get => rotation * Vector3.right; set => rotation = Quaternion.FromToRotation(Vector3.right, value); }
        public Vector3 up { get => rotation * Vector3.up; set => rotation = Quaternion.FromToRotation(Vector3.up, value); }

        public Vector3 TransformPoint(Vector3 p) => position + rotation * Vector3.Scale(lossyScale, p);
        public Vector3 TransformPoint(float x, float y, float z) => TransformPoint(new Vector3(x, y, z));
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 s = lossyScale, l = Quaternion.Inverse(rotation) * (p - position);
            return new Vector3(Div(l.x, s.x), Div(l.y, s.y), Div(l.z, s.z));
        }
        public Vector3 TransformDirection(Vector3 d) => rotation * d;
        public Vector3 InverseTransformDirection(Vector3 d) => Quaternion.Inverse(rotation) * d;
        public Vector3 TransformVector(Vector3 v) => rotation * Vector3.Scale(lossyScale, v);
        public Vector3 InverseTransformVector(Vector3 v) { Vector3 s = lossyScale, l = Quaternion.Inverse(rotation) * v; return new Vector3(Div(l.x, s.x), Div(l.y, s.y), Div(l.z, s.z)); }

        public void Translate(Vector3 t) => Translate(t, Space.Self);
        public void Translate(float x, float y, float z) => Translate(new Vector3(x, y, z));
        public void Translate(Vector3 t, Space relativeTo) => position += relativeTo == Space.World ? t : TransformDirection(t);
        public void Rotate(Vector3 euler) => Rotate(euler, Space.Self);
        public void Rotate(float x, float y, float z) => Rotate(new Vector3(x, y, z));
        public void Rotate(Vector3 euler, Space relativeTo)
        {
            Quaternion q = Quaternion.Euler(euler);
            if (relativeTo == Space.Self) localRotation = localRotation * q;
            else rotation = q * rotation;
        }
        public void Rotate(Vector3 axis, float angle) => localRotation = localRotation * Quaternion.AngleAxis(angle, axis);
        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Quaternion q = Quaternion.AngleAxis(angle, axis);
            position = point + q * (position - point);
            rotation = q * rotation;
        }
        public void LookAt(Transform target) => LookAt(target.position, Vector3.up);
        public void LookAt(Transform target, Vector3 worldUp) => LookAt(target.position, worldUp);
        public void LookAt(Vector3 worldPosition) => LookAt(worldPosition, Vector3.up);
        public void LookAt(Vector3 worldPosition, Vector3 worldUp)
        {
            Vector3 d = worldPosition - position;
            if (d.sqrMagnitude > 1e-10f) rotation = Quaternion.LookRotation(d, worldUp);
        }
        public void SetPositionAndRotation(Vector3 p, Quaternion r) { position = p; rotation = r; }

        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                if (part.Length == 0) continue;
                Transform c = t.children.FirstOrDefault(c => c.name == part);
                // A placeholder model has no parts: one looked up by name is made blank on demand.
                if (c == null && t.gameObject.placeholder && !t.gameObject.isAsset)
                    (c = new GameObject(part) { placeholder = true }.transform).SetParent(t, false);
                if ((t = c) == null) return null;
            }
            return t;
        }
        public Transform FindChild(string path) => Find(path);
        public bool IsChildOf(Transform p) { for (Transform t = this; t != null; t = t.parentRef) if (t == p) return true; return false; }
        public void DetachChildren() { foreach (Transform c in children.ToArray()) c.SetParent(null); }
        /// <summary>
        /// A root object always reports index 0 here, and SetSiblingIndex leaves roots in place,
        /// while Unity orders root objects within their scene.
        /// </summary>
        public int GetSiblingIndex() => parentRef == null ? 0 : parentRef.children.IndexOf(this);
        public void SetSiblingIndex(int index)
        {
            if (parentRef == null) return;
            parentRef.children.Remove(this);
            parentRef.children.Insert(Math.Max(0, Math.Min(index, parentRef.children.Count)), this);
        }
        public void SetAsFirstSibling() => SetSiblingIndex(0);
        public void SetAsLastSibling() => SetSiblingIndex(int.MaxValue);
    }

    public enum Space { World, Self }

    // Makes copies of a hierarchy: each component is copied field by field, and references to
    // objects inside the copied hierarchy point at their copies, as the engine's Instantiate does.
    static class Cloner
    {
        public static GameObject Clone(GameObject original)
        {
            var map = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(original, null, map);
            copy.name = original.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> kv in map.ToArray())
                if (kv.Value is Component c && !(c is Transform)) Remap(c, map);
            Engine.CloneCreated(copy);
            return copy;
        }

        static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
        {
            var t = (Transform)Activator.CreateInstance(src.transform.GetType(), true);
            CopyFields(src.transform, t, typeof(Transform));
            t.children.Clear();
            var go = new GameObject(src.name, t)
            {
                activeSelfFlag = src.activeSelfFlag, tag = src.tag, layer = src.layer, placeholder = src.placeholder, prefabRoot = src.prefabRoot || parent == null && src.placeholder,
            };
            map[src] = go; map[src.transform] = t;
            typeof(Transform).GetField("parentRef", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(t, parent);
            parent?.children.Add(t);
            Engine.HierarchyVersion++;
            foreach (Component c in src.components)
            {
                if (c is Transform || c.destroyed) continue;
                var n = (Component)CopyObject(c);
                go.Attach(n);
                map[c] = n;
            }
            foreach (Transform child in src.transform.children) CopyTree(child.gameObject, t, map);
            return go;
        }

        static object CopyObject(Component c)
        {
            var n = (Component)Activator.CreateInstance(c.GetType(), true);
            CopyFields(c, n, typeof(Object));
            if (n is MonoBehaviour mb)
            {
                mb.awoken = mb.started = mb.enabledCalled = false;
                mb.coroutines.Clear(); mb.invokes.Clear();
            }
            return n;
        }

        /// <summary>
        /// Every field is copied here, private unserialized ones included, except the skipped
        /// collections, whereas Unity's Instantiate carries over only serialized fields.
        /// </summary>
        static void CopyFields(object src, object dst, Type stopAt, int depth = 0)
        {
            for (Type t = src.GetType(); t != null && t != stopAt && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly && f.FieldType.IsGenericType && typeof(ICollection).IsAssignableFrom(f.FieldType)) continue;
                    if (f.Name == "coroutines" || f.Name == "invokes" || f.Name == "children") continue;
                    object v = f.GetValue(src);
                    // An event's listeners added at run time are not serialized: the copy's event is its own, with none.
                    if (v is Events.UnityEventBase && f.GetValue(dst) != null) continue;
                    // A serialized array or list is the copy's own, its elements mapped (Remap), a plain class
                    // element copied as a plain field is (a tab bar's tabs).
                    if (v is Array && IsSerialized(f) || IsSerializedList(f, v))
                    {
                        var l = v is Array a ? (IList)a.Clone() : (IList)Activator.CreateInstance(v.GetType(), v);
                        for (int i = 0; i < l.Count && depth < 10; i++) if (IsPlainValue(l[i])) l[i] = CopyPlain(l[i], depth);
                        v = l;
                    }
                    // A serialized plain class is the copy's own, as the engine's serializer makes it (depth as its limit).
                    else if (IsPlain(f, v) && depth < 10) v = CopyPlain(v, depth);
                    f.SetValue(dst, v);
                }
        }

        static bool IsSerialized(FieldInfo f) => f.IsPublic || f.IsDefined(typeof(SerializeField), true);

        static bool IsSerializedList(FieldInfo f, object v) => v != null && IsSerialized(f) && !f.IsNotSerialized && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>);

        static bool IsPlain(FieldInfo f, object v) => v != null && IsSerialized(f) && !f.IsNotSerialized && IsPlainValue(v);

        static bool IsPlainValue(object v) => v != null && v.GetType().IsSerializable && v.GetType().IsClass
            && !(v is Object) && !(v is string) && !(v is Array) && !(v is Delegate) && v.GetType().Namespace?.StartsWith("System") != true;

        static object CopyPlain(object v, int depth)
        {
            object o = MemberwiseCopy.Invoke(v, null);
            CopyFields(v, o, typeof(object), depth + 1);
            return o;
        }

        static readonly MethodInfo MemberwiseCopy = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

        static void Remap(object c, Dictionary<Object, Object> map, int depth = 0)
        {
            for (Type t = c.GetType(); t != null && t != typeof(Component) && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object v = f.GetValue(c);
                    if (v is Object o && !ReferenceEquals(o, null) && map.TryGetValue(o, out Object n)) f.SetValue(c, n);
                    else if (IsPlain(f, v) && depth < 10) Remap(v, map, depth + 1);
                    else if (v is IList list && typeof(Object).IsAssignableFrom(v is Array ? v.GetType().GetElementType() : IsSerializedList(f, v) ? v.GetType().GetGenericArguments()[0] : typeof(object)))
                    {
                        for (int i = 0; i < list.Count; i++)
                            if (list[i] is Object e && map.TryGetValue(e, out Object ne)) list[i] = ne;
                    }
                    else if ((IsSerializedList(f, v) || v is Array && IsSerialized(f)) && depth < 10)
                        foreach (object element in (IList)v) if (IsPlainValue(element)) Remap(element, map, depth + 1);
                }
        }
    }
}
