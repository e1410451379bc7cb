// Stand-in for the Unity engine's asset and rendering types (textures, sprites, materials,
// cameras, canvases, renderers, animation and audio): they keep their state and draw or play nothing.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        readonly byte[] data;
        public TextAsset() : this(new byte[0]) { }
        public TextAsset(string text) : this(Encoding.UTF8.GetBytes(text ?? "")) { }
        internal TextAsset(byte[] data) { this.data = data; }
        public string text => Encoding.UTF8.GetString(data);
        public byte[] bytes => data;
        public override string ToString() => text;
    }

    public class Texture : Object
    {
        public virtual int width { get; set; } = 4;
        public virtual int height { get; set; } = 4;
        public FilterMode filterMode { get; set; }
        public TextureWrapMode wrapMode { get; set; }
    }
    public enum FilterMode { Point, Bilinear, Trilinear }
    public enum TextureWrapMode { Repeat, Clamp }
    public enum TextureFormat { RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }
    public enum RenderTextureFormat { ARGB32 = 0, Depth = 1, Default = 7 }

    public class Texture2D : Texture
    {
        Color[] pixels;
        public Texture2D() : this(4, 4) { }
        public Texture2D(int width, int height) { this.width = width; this.height = height; pixels = new Color[width * height]; }
        public Texture2D(int width, int height, TextureFormat format, bool mipChain) : this(width, height) { }
        /// <summary>
        /// Gives a new texture on each read whose pixels are all default (zero) colours, unlike
        /// Unity, whose white texture reads back white.
        /// </summary>
        public static Texture2D whiteTexture => new Texture2D(4, 4);
        public static Texture2D blackTexture => new Texture2D(4, 4);
        /// <summary>
        /// Always clamps out-of-range coordinates and ignores wrapMode, unlike Unity, which clamps
        /// or repeats according to the texture's wrap mode.
        /// </summary>
        public Color GetPixel(int x, int y) => pixels[Math.Clamp(y, 0, height - 1) * width + Math.Clamp(x, 0, width - 1)];
        public void SetPixel(int x, int y, Color c) { if (x >= 0 && y >= 0 && x < width && y < height) pixels[y * width + x] = c; }
        public Color[] GetPixels() => (Color[])pixels.Clone();
        public void SetPixels(Color[] c) { pixels = (Color[])c.Clone(); }
        public void Apply() { }
        /// <summary>
        /// Decodes nothing and leaves size and pixels as they were, giving true for any non-empty
        /// array, unlike Unity, which decodes PNG or JPG data, resizes the texture and gives false
        /// on bad data.
        /// </summary>
        public bool LoadImage(byte[] data) => data != null && data.Length > 0;
        /// <summary>
        /// Gives an empty array, unlike Unity, which returns the pixels encoded as PNG.
        /// </summary>
        public byte[] EncodeToPNG() => new byte[0];
        /// <summary>
        /// Leaves the pixels untouched, unlike Unity, which copies them from the active render
        /// target.
        /// </summary>
        public void ReadPixels(Rect source, int destX, int destY) { }
        public void Resize(int w, int h) { width = w; height = h; pixels = new Color[w * h]; }
    }

    public class RenderTexture : Texture
    {
        public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; this.depth = depth; }
        public RenderTexture(int width, int height, int depth, RenderTextureFormat format) : this(width, height, depth) { }
        public int depth { get; set; }
        public static RenderTexture active { get; set; }
        public bool Create() => true;
        public void Release() { }
        public bool IsCreated() => true;
        public static RenderTexture GetTemporary(int w, int h, int depth = 0) => new RenderTexture(w, h, depth);
        public static void ReleaseTemporary(RenderTexture t) { }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; internal set; } = new Texture2D();
        public Rect rect { get; internal set; } = new Rect(0, 0, 4, 4);
        public Rect textureRect => rect;
        public Vector2 pivot { get; internal set; }
        public Bounds bounds => new Bounds(Vector3.zero, new Vector3(rect.width, rect.height, 0));
        public Vector4 border { get; internal set; }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { texture = texture, rect = rect, pivot = pivot };
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit) => Create(texture, rect, pivot);
    }

    public class Font : Object { }

    public class Shader : Object
    {
        /// <summary>
        /// Gives a new shader for any name, unlike Unity, which returns null when no shader of that
        /// name exists.
        /// </summary>
        public static Shader Find(string name) => new Shader { name = name };
        public static int PropertyToID(string name) => name.GetHashCode();
        public static void SetGlobalFloat(string name, float value) { }
        public static void SetGlobalColor(string name, Color value) { }
        public static void SetGlobalVector(string name, Vector4 value) { }
        public static void SetGlobalTexture(string name, Texture value) { }
        public int renderQueue { get; set; }
    }

    // A material keeps the values set on it, so that what is read back is what was written.
    public class Material : Object
    {
        readonly Dictionary<string, object> props = new Dictionary<string, object>();
        public Material() { }
        public Material(Shader shader) { this.shader = shader; }
        public Material(Material source) { shader = source?.shader; if (source != null) foreach (var kv in source.props) props[kv.Key] = kv.Value; }
        public Shader shader { get; set; }
        public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
        public Texture mainTexture { get => GetTexture("_MainTex"); set => SetTexture("_MainTex", value); }
        public Vector2 mainTextureOffset { get; set; }
        public Vector2 mainTextureScale { get; set; } = Vector2.one;
        public int renderQueue { get; set; }
        public string[] shaderKeywords { get; set; } = new string[0];
        /// <summary>
        /// True only for names set on this material, unlike Unity, which reports the shader's
        /// properties.
        /// </summary>
        public bool HasProperty(string name) => props.ContainsKey(name);
        /// <summary>
        /// Always true, whatever the id.
        /// </summary>
        public bool HasProperty(int id) => true;
        public void SetFloat(string name, float v) => props[name] = v;
        /// <summary>
        /// Stored under the id's digits as a key, so reading the same property back by name gives
        /// the default, unlike Unity, where an id and its name address one property.
        /// </summary>
        public void SetFloat(int id, float v) => props[id.ToString()] = v;
        public float GetFloat(string name) => props.TryGetValue(name, out object v) && v is float f ? f : 0f;
        public void SetInt(string name, int v) => props[name] = v;
        public int GetInt(string name) => props.TryGetValue(name, out object v) && v is int i ? i : 0;
        public void SetColor(string name, Color v) => props[name] = v;
        public void SetColor(int id, Color v) => props[id.ToString()] = v;
        public Color GetColor(string name) => props.TryGetValue(name, out object v) && v is Color c ? c : Color.white;
        public void SetVector(string name, Vector4 v) => props[name] = v;
        public Vector4 GetVector(string name) => props.TryGetValue(name, out object v) && v is Vector4 c ? c : Vector4.zero;
        public void SetTexture(string name, Texture v) => props[name] = v;
        public Texture GetTexture(string name) => props.TryGetValue(name, out object v) ? v as Texture : null;
        public void SetTextureOffset(string name, Vector2 v) => props[name + "_ST_offset"] = v;
        public void EnableKeyword(string k) { }
        public void DisableKeyword(string k) { }
        /// <summary>
        /// Keywords are not tracked: this is always false, even after EnableKeyword.
        /// </summary>
        public bool IsKeywordEnabled(string k) => false;
        public void CopyPropertiesFromMaterial(Material m) { foreach (var kv in m.props) props[kv.Key] = kv.Value; }
    }

    public class Mesh : Object
    {
        public Vector3[] vertices { get; set; } = new Vector3[0];
        public Bounds bounds { get; set; }
    }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        public Material material { get; set; } = new Material();
        /// <summary>
        /// Returns the very same instance as material, unlike Unity, where reading material makes a
        /// per-renderer copy of the shared one.
        /// </summary>
        public Material sharedMaterial { get => material; set => material = value; }
        /// <summary>
        /// Kept apart from material, unlike Unity, where material is the first entry of materials.
        /// </summary>
        public Material[] materials { get; set; } = new Material[] { new Material() };
        public Material[] sharedMaterials { get => materials; set => materials = value; }
        /// <summary>
        /// Follows enabled alone, unlike Unity, which reports whether any camera sees the renderer.
        /// </summary>
        public bool isVisible => enabled;
        public Bounds bounds => new Bounds(transform.position, Vector3.one);
        public int sortingOrder { get; set; }
        public string sortingLayerName { get; set; }
        public bool receiveShadows { get; set; }
        public Rendering.ShadowCastingMode shadowCastingMode { get; set; }
    }
    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { public Mesh sharedMesh { get; set; } = new Mesh(); public Transform[] bones { get; set; } = new Transform[0]; }
    public class SpriteRenderer : Renderer { public Sprite sprite { get; set; } public Color color { get; set; } = Color.white; public bool flipX { get; set; } }
    public class LineRenderer : Renderer
    {
        readonly List<Vector3> points = new List<Vector3>();
        public int positionCount { get => points.Count; set { while (points.Count < value) points.Add(Vector3.zero); if (points.Count > value) points.RemoveRange(value, points.Count - value); } }
        public void SetPosition(int i, Vector3 p) => points[i] = p;
        public Vector3 GetPosition(int i) => points[i];
        public float startWidth { get; set; }
        public float endWidth { get; set; }
        public Color startColor { get; set; }
        public Color endColor { get; set; }
        public bool useWorldSpace { get; set; }
    }
    public class TrailRenderer : Renderer { public float time { get; set; } public void Clear() { } public bool emitting { get; set; } }
    public class MeshFilter : Component { public Mesh mesh { get; set; } = new Mesh(); public Mesh sharedMesh { get => mesh; set => mesh = value; } }

    public enum CameraClearFlags { Skybox = 1, Color = 2, SolidColor = 2, Depth = 3, Nothing = 4 }

    public class Camera : Behaviour
    {
        static Camera mainCam;
        public static Camera main
        {
            get
            {
                if (mainCam != null && mainCam.gameObject.activeInHierarchy) return mainCam;
                // Checks neither that the object is active nor that the camera is enabled, unlike
                // Unity, which returns the first enabled camera tagged MainCamera.
                foreach (GameObject go in Engine.AllGameObjects())
                    if (go.tag == "MainCamera" && go.GetComponent<Camera>() is Camera c) return c;
                return null;
            }
        }
        public static Camera current => main;
        public static Camera[] allCameras => Object.FindObjectsOfType<Camera>();
        public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
        public Color backgroundColor { get; set; }
        public float fieldOfView { get; set; } = 60f;
        public float nearClipPlane { get; set; } = 0.3f;
        public float farClipPlane { get; set; } = 1000f;
        public float depth { get; set; }
        public int cullingMask { get; set; } = -1;
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5f;
        public float aspect { get; set; } = 16f / 9f;
        public Rect rect { get; set; } = new Rect(0, 0, 1, 1);
        public RenderTexture targetTexture { get; set; }
        public int pixelWidth => Screen.width;
        public int pixelHeight => Screen.height;
        public bool allowHDR { get; set; }
        public bool allowMSAA { get; set; }
        public DepthTextureMode depthTextureMode { get; set; }
        public void Render() { }
        /// <summary>
        /// Always a perspective projection over the whole screen, ignoring orthographic, rect,
        /// aspect and targetTexture, unlike Unity. Example: 60° field of view at 1280x720 gives f =
        /// 360 / tan 30° ≈ 623.5, so a point 1 right and 10 ahead maps to x ≈ 640 + 62.4.
        /// </summary>
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 l = transform.InverseTransformPoint(p);
            float z = Math.Max(l.z, 1e-4f), f = Screen.height / 2f / Mathf.Tan(fieldOfView * Mathf.Deg2Rad / 2f);
            return new Vector3(Screen.width / 2f + l.x / z * f, Screen.height / 2f + l.y / z * f, l.z);
        }
        public Vector3 WorldToViewportPoint(Vector3 p) { Vector3 s = WorldToScreenPoint(p); return new Vector3(s.x / Screen.width, s.y / Screen.height, s.z); }
        public Vector3 ScreenToWorldPoint(Vector3 s)
        {
            float f = Screen.height / 2f / Mathf.Tan(fieldOfView * Mathf.Deg2Rad / 2f);
            return transform.TransformPoint(new Vector3((s.x - Screen.width / 2f) / f * s.z, (s.y - Screen.height / 2f) / f * s.z, s.z));
        }
        public Vector3 ViewportToWorldPoint(Vector3 v) => ScreenToWorldPoint(new Vector3(v.x * Screen.width, v.y * Screen.height, v.z));
        public Vector3 ScreenToViewportPoint(Vector3 s) => new Vector3(s.x / Screen.width, s.y / Screen.height, s.z);
        public Ray ScreenPointToRay(Vector3 s) { Vector3 p = ScreenToWorldPoint(new Vector3(s.x, s.y, 1f)); return new Ray(transform.position, p - transform.position); }
        public Ray ViewportPointToRay(Vector3 v) => ScreenPointToRay(new Vector3(v.x * Screen.width, v.y * Screen.height, 0));
    }
    [Flags] public enum DepthTextureMode { None = 0, Depth = 1, DepthNormals = 2 }

    public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }
    public class Canvas : Behaviour
    {
        public RenderMode renderMode { get; set; }
        public Camera worldCamera { get; set; }
        public int sortingOrder { get; set; }
        public bool overrideSorting { get; set; }
        public float planeDistance { get; set; } = 100f;
        public string sortingLayerName { get; set; }
        public int sortingLayerID { get; set; }
        public float scaleFactor { get; set; } = 1f;
        public bool pixelPerfect { get; set; }
        public Canvas rootCanvas { get { Canvas c = this; for (Transform t = transform.parent; t != null; t = t.parent) if (t.GetComponent<Canvas>() is Canvas p) c = p; return c; } }
        public static void ForceUpdateCanvases() { }
    }
    public class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1f;
        public bool interactable { get; set; } = true;
        public bool blocksRaycasts { get; set; } = true;
        public bool ignoreParentGroups { get; set; }
    }
    public class CanvasRenderer : Component
    {
        public void SetAlpha(float a) { alpha = a; }
        public float GetAlpha() => alpha;
        float alpha = 1f;
        public void SetColor(Color c) { }
        public bool cull { get; set; }
    }

    public static class Screen
    {
        public static int width { get; set; } = 1280;
        public static int height { get; set; } = 720;
        /// <summary>
        /// A fixed value, unlike Unity, which reports the device's DPI.
        /// </summary>
        public static float dpi => 96f;
        public static int sleepTimeout { get; set; }
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;
        public static bool autorotateToPortrait { get; set; }
        public static bool autorotateToPortraitUpsideDown { get; set; }
        public static bool autorotateToLandscapeLeft { get; set; }
        public static bool autorotateToLandscapeRight { get; set; }
        public static Resolution currentResolution => new Resolution { width = width, height = height };
        public static bool fullScreen { get; set; }
        public static Rect safeArea => new Rect(0, 0, width, height);
        /// <summary>A size of 0 keeps the screen's own.</summary>
        public static void SetResolution(int w, int h, bool full)
        {
            if (w > 0 && h > 0) { width = w; height = h; }
            fullScreen = full;
        }
    }
    public struct Resolution { public int width, height, refreshRate; }
    public enum ScreenOrientation { Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, LandscapeRight = 4, AutoRotation = 5, Landscape = 3 }
    public static class SleepTimeout { public const int NeverSleep = -1; public const int SystemSetting = -2; }

    public static class QualitySettings
    {
        public static float shadowDistance { get; set; }
        public static int antiAliasing { get; set; }
        public static int vSyncCount { get; set; }
        static int level;
        public static int GetQualityLevel() => level;
        public static void SetQualityLevel(int index) => level = index;
        public static void SetQualityLevel(int index, bool applyExpensiveChanges) => level = index;
    }

    public static class SystemInfo
    {
        /// <summary>
        /// The machine name, unlike Unity's generated device identifier.
        /// </summary>
        public static string deviceUniqueIdentifier => Environment.MachineName;
        public static string deviceModel => "Stand-in";
        public static string deviceName => Environment.MachineName;
        public static string operatingSystem => Environment.OSVersion.ToString();
        public static int systemMemorySize => 4096;
        public static int graphicsMemorySize => 1024;
        public static int processorCount => Environment.ProcessorCount;
        public static string graphicsDeviceName => "none";
        public static bool supportsVibration => false;
    }

    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask m) => m.value;
        public static implicit operator LayerMask(int v) => new LayerMask { value = v };
        // Unity's built-in layers, then the project's own (its settings' names, which GameObjectLayer gives, from 8 on).
        static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "_3D", "UI", "Floor", "Shadow", "InvCollision", "VisCollision", "UI_Main", "UI_3D", "Floor_Mound" };
        public static int NameToLayer(string name) => Array.IndexOf(names, name);
        public static string LayerToName(int layer) => layer >= 0 && layer < names.Length ? names[layer] : "";
        public static int GetMask(params string[] layerNames) { int m = 0; foreach (string n in layerNames) { int l = NameToLayer(n); if (l >= 0) m |= 1 << l; } return m; }
    }

    public class Light : Behaviour { public Color color { get; set; } = Color.white; public float intensity { get; set; } = 1f; public LightShadows shadows { get; set; } public float shadowStrength { get; set; } }
    public enum LightShadows { None, Hard, Soft }
    public class Projector : Behaviour { public float orthographicSize { get; set; } = 10f; }
    public static class Graphics { public static Rendering.GraphicsTier activeTier { get; set; } = Rendering.GraphicsTier.Tier3; }
    // Immediate-mode debug drawing: nothing is drawn.
    public static class GUI { public static void Label(Rect position, string text) { } }
    public class Collider : Component { public bool enabled { get; set; } = true; public bool isTrigger { get; set; } public Bounds bounds => new Bounds(transform.position, Vector3.one); }
    public class BoxCollider : Collider
    {
        public Vector3 size { get; set; } = Vector3.one; public Vector3 center { get; set; }
        internal static readonly List<BoxCollider> all = new List<BoxCollider>();
        public BoxCollider() { all.Add(this); }

        /// <summary> Where a ray (a unit direction) from outside the box enters it, the box grown by radius (a sphere's sweep, near enough): the distance and the face's normal. </summary>
        internal bool Enter(Vector3 origin, Vector3 dir, float radius, out float dist, out Vector3 normal)
        {
            Quaternion inv = Quaternion.Inverse(transform.rotation);
            Vector3 o = inv * (origin - transform.TransformPoint(center)), d = inv * dir, e = size * 0.5f + Vector3.one * radius;
            float near = float.NegativeInfinity, far = float.PositiveInfinity;
            int axis = 0;
            for (int i = 0; i < 3; i++)
            {
                if (Mathf.Abs(d[i]) < 1e-9f) { if (Mathf.Abs(o[i]) > e[i]) far = -1f; continue; }
                float t1 = (-e[i] - o[i]) / d[i], t2 = (e[i] - o[i]) / d[i];
                if (t1 > t2) (t1, t2) = (t2, t1);
                if (t1 > near) { near = t1; axis = i; }
                far = Mathf.Min(far, t2);
            }
            Vector3 n = Vector3.zero;
            n[axis] = d[axis] > 0f ? -1f : 1f;
            normal = transform.rotation * n;
            dist = near;
            return near >= 0f && near <= far;
        }
    }
    public class SphereCollider : Collider { public float radius { get; set; } = 0.5f; public Vector3 center { get; set; } }
    public class CapsuleCollider : Collider { public float radius { get; set; } = 0.5f; public float height { get; set; } = 2f; }
    public class MeshCollider : Collider { }
    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        public Vector3 angularVelocity { get; set; }
        public bool isKinematic { get; set; }
        public bool useGravity { get; set; } = true;
        public float mass { get; set; } = 1f;
        /// <summary>
        /// Changes velocity at once, unlike Unity, which applies forces at the next physics step;
        /// nothing here moves the body by its velocity.
        /// </summary>
        public void AddForce(Vector3 f) { velocity += f / mass * Time.fixedDeltaTime; }
        /// <summary>
        /// Mass is ignored in every mode, so Force acts as Acceleration and Impulse as
        /// VelocityChange, unlike Unity, which divides Force and Impulse by mass.
        /// </summary>
        public void AddForce(Vector3 f, ForceMode mode) { velocity += mode == ForceMode.Impulse || mode == ForceMode.VelocityChange ? f : f * Time.fixedDeltaTime; }
        /// <summary>
        /// Moves the transform at once, unlike Unity, which moves the body during the next physics
        /// step.
        /// </summary>
        public void MovePosition(Vector3 p) { transform.position = p; }
        public void Sleep() { velocity = Vector3.zero; }
    }
    public enum ForceMode { Force = 0, Acceleration = 5, Impulse = 1, VelocityChange = 2 }
    public struct RaycastHit
    {
        public Vector3 point, normal; public float distance; public Collider collider;
        public Transform transform => collider?.transform;
    }
    public static class Physics
    {
        public static Vector3 gravity { get; set; } = new Vector3(0, -9.81f, 0);
        public const int DefaultRaycastLayers = ~(1 << 2);
        // Rays hit the box colliders of the active game objects on the layers asked (no other shape is simulated).
        public static bool Raycast(Ray ray, out RaycastHit hit) => Cast(ray.origin, 0f, ray.direction, out hit, float.PositiveInfinity, DefaultRaycastLayers);
        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance) => Cast(ray.origin, 0f, ray.direction, out hit, maxDistance, DefaultRaycastLayers);
        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance, int layerMask) => Cast(ray.origin, 0f, ray.direction, out hit, maxDistance, layerMask);
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance) => Cast(origin, 0f, direction, out hit, maxDistance, DefaultRaycastLayers);
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance, int layerMask) => Cast(origin, 0f, direction, out hit, maxDistance, layerMask);
        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance) => Cast(origin, 0f, direction, out _, maxDistance, DefaultRaycastLayers);
        public static bool SphereCast(Ray ray, float radius, out RaycastHit hit, float maxDistance, int layerMask) => Cast(ray.origin, radius, ray.direction, out hit, maxDistance, layerMask);
        public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hit, float maxDistance, int layerMask) => Cast(origin, radius, direction, out hit, maxDistance, layerMask);
        public static RaycastHit[] RaycastAll(Ray ray) => RaycastAll(ray, float.PositiveInfinity, DefaultRaycastLayers);
        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance, int layerMask) => Hits(ray.origin, 0f, ray.direction, maxDistance, layerMask).ToArray();

        // Every box collider of an active game object on the layers asked that the ray (or the sphere) meets within maxDistance.
        static IEnumerable<RaycastHit> Hits(Vector3 origin, float radius, Vector3 direction, float maxDistance, int layerMask)
        {
            Vector3 dir = direction.normalized;
            BoxCollider.all.RemoveAll(c => c == null);
            foreach (BoxCollider c in BoxCollider.all)
                if (c.enabled && c.gameObject.activeInHierarchy && (layerMask & (1 << c.gameObject.layer)) != 0 && c.Enter(origin, dir, radius, out float d, out Vector3 n) && d <= maxDistance)
                    yield return new RaycastHit { point = origin + dir * d, normal = n, distance = d, collider = c };
        }

        // The nearest of the hits (the last of those as near).
        static bool Cast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hit, float maxDistance, int layerMask)
        {
            hit = default;
            bool found = false;
            foreach (RaycastHit h in Hits(origin, radius, direction, maxDistance, layerMask))
                if (!found || h.distance <= hit.distance)
                {
                    hit = h;
                    found = true;
                }
            return found;
        }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public bool isStopped => !isPlaying;
        public bool isEmitting => isPlaying;
        public void Play() { isPlaying = true; }
        public void Play(bool withChildren) { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        public void Stop(bool withChildren) { isPlaying = false; }
        public void Clear() { }
        public void Clear(bool withChildren) { }
        public void Pause() { isPlaying = false; }
        public void Simulate(float t) { }
        /// <summary>
        /// False as soon as Stop is called, unlike Unity, which stays true while emitted particles
        /// still live.
        /// </summary>
        public bool IsAlive() => isPlaying;
        public bool IsAlive(bool withChildren) => isPlaying;
        /// <summary>
        /// A new module each read, and its setters write only to that copy, so values set through
        /// it are lost, unlike Unity, whose module writes through to the system; duration is fixed
        /// at 1.
        /// </summary>
        public MainModule main => new MainModule(this);
        public float time { get; set; }
        public struct MainModule
        {
            readonly ParticleSystem ps;
            internal MainModule(ParticleSystem ps) { this.ps = ps; }
            public float duration => 1f;
            public bool loop { get; set; }
            public float simulationSpeed { get; set; }
            public MinMaxGradient startColor { get; set; }
            public MinMaxCurve startSize { get; set; }
            public MinMaxCurve startLifetime { get; set; }
            public float startDelayMultiplier { get; set; }
        }
        public struct MinMaxGradient { public Color color; public MinMaxGradient(Color c) { color = c; } public static implicit operator MinMaxGradient(Color c) => new MinMaxGradient(c); }
        public struct MinMaxCurve { public float constant; public MinMaxCurve(float c) { constant = c; } public static implicit operator MinMaxCurve(float c) => new MinMaxCurve(c); }
    }
    public class ParticleSystemRenderer : Renderer { }

    public class AnimationCurve
    {
        public Keyframe[] keys { get; set; }
        public AnimationCurve(params Keyframe[] keys) { this.keys = keys ?? new Keyframe[0]; }
        public int length => keys.Length;
        public Keyframe this[int i] => keys[i];
        public float Evaluate(float time)
        {
            if (keys.Length == 0) return 0f;
            if (time <= keys[0].time) return keys[0].value;
            for (int i = 1; i < keys.Length; i++)
                if (time <= keys[i].time)
                {
                    Keyframe a = keys[i - 1], b = keys[i];
                    float dt = b.time - a.time, t = dt > 0 ? (time - a.time) / dt : 0f;
                    float t2 = t * t, t3 = t2 * t;
                    return (2 * t3 - 3 * t2 + 1) * a.value + (t3 - 2 * t2 + t) * dt * a.outTangent + (-2 * t3 + 3 * t2) * b.value + (t3 - t2) * dt * b.inTangent;
                }
            return keys[keys.Length - 1].value;
        }
        public static AnimationCurve Linear(float t0, float v0, float t1, float v1)
        {
            float s = t1 != t0 ? (v1 - v0) / (t1 - t0) : 0f;
            return new AnimationCurve(new Keyframe(t0, v0, 0, s), new Keyframe(t1, v1, s, 0));
        }
        public static AnimationCurve EaseInOut(float t0, float v0, float t1, float v1) => new AnimationCurve(new Keyframe(t0, v0), new Keyframe(t1, v1));
        public int AddKey(float time, float value) { var l = new List<Keyframe>(keys) { new Keyframe(time, value) }; l.Sort((x, y) => x.time.CompareTo(y.time)); keys = l.ToArray(); return l.FindIndex(k => k.time == time); }
    }
    public struct Keyframe
    {
        public float time, value, inTangent, outTangent;
        public Keyframe(float time, float value) { this.time = time; this.value = value; inTangent = outTangent = 0; }
        public Keyframe(float time, float value, float inTangent, float outTangent) { this.time = time; this.value = value; this.inTangent = inTangent; this.outTangent = outTangent; }
    }
    public class Gradient
    {
        /// <summary>
        /// Always white, whatever the gradient or t.
        /// </summary>
        public Color Evaluate(float t) => Color.white;
    }

    public static class Gizmos
    {
        public static Color color { get; set; }
        public static void DrawLine(Vector3 a, Vector3 b) { }
        public static void DrawSphere(Vector3 c, float r) { }
        public static void DrawWireSphere(Vector3 c, float r) { }
        public static void DrawCube(Vector3 c, Vector3 s) { }
        public static void DrawWireCube(Vector3 c, Vector3 s) { }
    }

    public static class Handheld { public static void Vibrate() { } }

    public enum KeyCode { None = 0, Backspace = 8, Return = 13, Escape = 27, Space = 32, A = 97, D = 100, S = 115, W = 119, UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276, F1 = 282, F5 = 286 }
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public struct Touch { public int fingerId; public Vector2 position; public Vector2 deltaPosition; public TouchPhase phase; public int tapCount; }
    // No device: nothing is pressed unless the host feeds a click through the UI.
    public static class Input
    {
        public static Vector3 mousePosition { get; set; }
        public static int touchCount => 0;
        public static bool multiTouchEnabled { get; set; }
        public static bool anyKeyDown => false;
        public static Touch GetTouch(int index) => default;
        public static bool GetMouseButton(int b) => false;
        public static bool GetMouseButtonDown(int b) => false;
        public static bool GetMouseButtonUp(int b) => false;
        public static bool GetKey(KeyCode k) => false;
        public static bool GetKeyDown(KeyCode k) => false;
        public static bool GetKeyUp(KeyCode k) => false;
        public static float GetAxis(string name) => 0f;
    }
}

namespace UnityEngine.Rendering
{
    public enum ShadowCastingMode { Off, On, TwoSided, ShadowsOnly }
    public enum BlendMode { Zero = 0, One = 1, SrcAlpha = 5, OneMinusSrcAlpha = 10 }
    public enum CompareFunction { Disabled, Never, Less, Equal, LessEqual, Greater, NotEqual, GreaterEqual, Always }
    public enum GraphicsTier { Tier1 = 0, Tier2 = 1, Tier3 = 2 }
}
