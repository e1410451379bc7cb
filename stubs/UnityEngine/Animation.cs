// Stand-in for the Unity engine's animation, audio, video and sprite-atlas types: state is kept
// (parameters, the playing state, clip lengths), nothing is played or drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Motion : Object { }
    public class AnimationClip : Motion
    {
        public float length { get; set; } = 1f;
        public float frameRate { get; set; } = 30f;
        public bool legacy { get; set; }
        public WrapMode wrapMode { get; set; }
        public AnimationEvent[] events { get; set; } = new AnimationEvent[0];
        public void AddEvent(AnimationEvent e) { events = events.Concat(new[] { e }).ToArray(); }
        public void SampleAnimation(GameObject go, float time) { }
    }
    public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

    public class AnimationEvent
    {
        public string functionName { get; set; }
        public float time { get; set; }
        public int intParameter { get; set; }
        public float floatParameter { get; set; }
        public string stringParameter { get; set; }
        public Object objectReferenceParameter { get; set; }
        public AnimatorStateInfo animatorStateInfo { get; set; }
    }

    public class RuntimeAnimatorController : Object
    {
        public virtual AnimationClip[] animationClips => new AnimationClip[0];
        internal AnimatorGraph graph;
        internal virtual AnimatorGraph Graph => graph;
    }

    // A controller's state graph, read from a text file beside its asset path (Resources/<path>.txt):
    //   start STATE                       the state entered first
    //   triggers NAME...                  parameters consumed by the transition they fire
    //   length STATE SECONDS              a state's clip length (default 1 s)
    //   behaviour PATH CLASS              a StateMachineBehaviour on a state or sub-machine path
    //   FROM COND... -> TO                FROM: a state, a sub-machine path, or * (any state, itself too);
    //                                     COND: name, !name, name=N, name!=N, name>N, name<N, end
    // States are full dotted paths; their hash is the hash of that path.
    internal class AnimatorGraph
    {
        internal class Transition { public string from, to; public string[] conds; }
        public string start;
        public readonly HashSet<string> triggers = new HashSet<string>();
        public readonly Dictionary<string, float> lengths = new Dictionary<string, float>();
        public readonly List<(string path, Type type)> behaviours = new List<(string, Type)>();
        public readonly List<Transition> transitions = new List<Transition>();
        public readonly HashSet<string> states = new HashSet<string>();

        public static AnimatorGraph Load(string file)
        {
            if (!System.IO.File.Exists(file)) return null;
            var g = new AnimatorGraph();
            foreach (string raw in System.IO.File.ReadAllLines(file))
            {
                string[] w = raw.Split('#')[0].Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                if (w.Length == 0) continue;
                if (w[0] == "start") g.states.Add(g.start = w[1]);
                else if (w[0] == "triggers") g.triggers.UnionWith(w.Skip(1));
                else if (w[0] == "length") g.lengths[w[1]] = float.Parse(w[2], System.Globalization.CultureInfo.InvariantCulture);
                else if (w[0] == "behaviour") g.behaviours.Add((w[1], FindType(w[2]) ?? throw new Exception("no behaviour class " + w[2])));
                else
                {
                    int arrow = Array.IndexOf(w, "->");
                    g.transitions.Add(new Transition { from = w[0], to = w[arrow + 1], conds = w.Skip(1).Take(arrow - 1).ToArray() });
                    g.states.Add(w[arrow + 1]);
                }
            }
            return g;
        }
        static Type FindType(string name) => AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(name)).FirstOrDefault(t => t != null);
        public static bool Under(string state, string path) => state == path || state.StartsWith(path + ".");
        public float Length(string state) => lengths.TryGetValue(state, out float l) ? l : 1f;
    }
    public class AnimatorOverrideController : RuntimeAnimatorController
    {
        readonly Dictionary<string, AnimationClip> overrides = new Dictionary<string, AnimationClip>();
        public AnimatorOverrideController() { }
        public AnimatorOverrideController(RuntimeAnimatorController controller) { runtimeAnimatorController = controller; }
        public RuntimeAnimatorController runtimeAnimatorController { get; set; }
        public AnimationClip this[string name] { get => overrides.TryGetValue(name, out AnimationClip c) ? c : null; set => overrides[name] = value; }
        public AnimationClip this[AnimationClip clip] { get => clip == null ? null : this[clip.name]; set { if (clip != null) this[clip.name] = value; } }
        public int overridesCount => overrides.Count;
        public override AnimationClip[] animationClips => overrides.Values.ToArray();
        internal override AnimatorGraph Graph => runtimeAnimatorController?.Graph;
        public void GetOverrides(List<KeyValuePair<AnimationClip, AnimationClip>> list) { list.Clear(); foreach (var kv in overrides) list.Add(new KeyValuePair<AnimationClip, AnimationClip>(new AnimationClip { name = kv.Key }, kv.Value)); }
        public void ApplyOverrides(IList<KeyValuePair<AnimationClip, AnimationClip>> list) { foreach (var kv in list) if (kv.Key != null) overrides[kv.Key.name] = kv.Value; }
    }
    public class Avatar : Object { }

    public struct AnimatorStateInfo
    {
        internal int hash;
        internal float norm, len;
        internal string stateName;
        public int fullPathHash => hash;
        /// <summary>
        /// shortNameHash and nameHash give the same hash as fullPathHash here, unlike Unity, where
        /// shortNameHash is the hash of the state's name without its layer or sub-machine path.
        /// </summary>
        public int shortNameHash => hash;
        public int nameHash => hash;
        public int tagHash => 0;
        public float normalizedTime => norm;
        public float length => len;
        public float speed => 1f;
        public float speedMultiplier => 1f;
        public bool loop => false;
        public bool IsName(string name) => stateName != null && (stateName == name || stateName.EndsWith("." + name) || Animator.StringToHash(name) == hash);
        /// <summary>
        /// IsTag is always false in this stub, unlike Unity, which compares the tag set on the
        /// state.
        /// </summary>
        public bool IsTag(string tag) => false;
    }
    public struct AnimatorClipInfo { public AnimationClip clip; public float weight; }
    public struct AnimatorTransitionInfo { public bool anyState; public float normalizedTime; public int nameHash; }
    public enum AnimatorCullingMode { AlwaysAnimate, CullUpdateTransforms, CullCompletely }
    public enum AnimatorUpdateMode { Normal, AnimatePhysics, UnscaledTime }
    public enum AnimatorControllerParameterType { Float = 1, Int = 3, Bool = 4, Trigger = 9 }
    public class AnimatorControllerParameter { public string name; public AnimatorControllerParameterType type; public int nameHash => Animator.StringToHash(name); }

    // Keeps parameters and the state last played; a state plays for one second of normalized time.
    public class Animator : Behaviour
    {
        readonly Dictionary<int, float> floats = new Dictionary<int, float>();
        readonly Dictionary<int, int> ints = new Dictionary<int, int>();
        readonly Dictionary<int, bool> bools = new Dictionary<int, bool>();
        readonly Dictionary<int, float> layerWeights = new Dictionary<int, float>();
        string stateName = "";
        float stateStart;

        public RuntimeAnimatorController runtimeAnimatorController { get; set; }
        public Avatar avatar { get; set; }
        public float speed { get; set; } = 1f;
        public bool applyRootMotion { get; set; }
        public AnimatorCullingMode cullingMode { get; set; }
        public AnimatorUpdateMode updateMode { get; set; }
        public bool isInitialized => true;
        public bool hasBoundPlayables => false;
        public int layerCount => 1;
        /// <summary>
        /// parameters is always empty and parameterCount 0, even after SetFloat or SetBool, unlike
        /// Unity, which lists the controller's parameters.
        /// </summary>
        public AnimatorControllerParameter[] parameters => new AnimatorControllerParameter[0];
        public int parameterCount => 0;
        public Vector3 deltaPosition => Vector3.zero;
        // No root motion is played: the root stays where the transform is.
        public Vector3 rootPosition => transform.position;
        public Quaternion rootRotation => transform.rotation;
        // The body (centre of mass) is moved by IK code; until then it is where the transform is.
        Vector3? bodyPos; Quaternion? bodyRot;
        public Vector3 bodyPosition { get => bodyPos ?? transform.position; set => bodyPos = value; }
        public Quaternion bodyRotation { get => bodyRot ?? transform.rotation; set => bodyRot = value; }
        public Quaternion deltaRotation => Quaternion.identity;
        public bool keepAnimatorControllerStateOnDisable { get; set; }

        public static int StringToHash(string name)
        {
            unchecked
            {
                int h = (int)2166136261;
                foreach (char c in name ?? "") h = (h ^ c) * 16777619;
                return h;
            }
        }

        public void SetFloat(string name, float v) => floats[StringToHash(name)] = v;
        public void SetFloat(int id, float v) => floats[id] = v;
        /// <summary>
        /// The damp time is ignored here: the value is set at once, unlike Unity, which moves it
        /// toward the target over dampTime.
        /// </summary>
        public void SetFloat(string name, float v, float dampTime, float deltaTime) => SetFloat(name, v);
        public void SetFloat(int id, float v, float dampTime, float deltaTime) => SetFloat(id, v);
        public float GetFloat(string name) => GetFloat(StringToHash(name));
        public float GetFloat(int id) => floats.TryGetValue(id, out float v) ? v : 0f;
        public void SetInteger(string name, int v) => ints[StringToHash(name)] = v;
        public void SetInteger(int id, int v) => ints[id] = v;
        public int GetInteger(string name) => GetInteger(StringToHash(name));
        public int GetInteger(int id) => ints.TryGetValue(id, out int v) ? v : 0;
        public void SetBool(string name, bool v) => bools[StringToHash(name)] = v;
        public void SetBool(int id, bool v) => bools[id] = v;
        public bool GetBool(string name) => GetBool(StringToHash(name));
        public bool GetBool(int id) => bools.TryGetValue(id, out bool v) && v;
        public void SetTrigger(string name) => bools[StringToHash(name)] = true;
        public void SetTrigger(int id) => bools[id] = true;
        public void ResetTrigger(string name) => bools[StringToHash(name)] = false;
        public void ResetTrigger(int id) => bools[id] = false;
        public void SetLayerWeight(int layer, float w) => layerWeights[layer] = w;
        public float GetLayerWeight(int layer) => layerWeights.TryGetValue(layer, out float w) ? w : (layer == 0 ? 1f : 0f);
        /// <summary>
        /// Every layer name gives 0 in this stub, unlike Unity, which gives -1 for a name that no
        /// layer has.
        /// </summary>
        public int GetLayerIndex(string name) => 0;
        public string GetLayerName(int layer) => "Base Layer";

        public void Play(string state) => Play(state, -1, 0f);
        public void Play(string state, int layer) => Play(state, layer, 0f);
        /// <summary>
        /// The state changes during the call, so GetCurrentAnimatorStateInfo reports it at once,
        /// unlike Unity, where a Play takes effect on the next update.
        /// </summary>
        public void Play(string state, int layer, float normalizedTime) { if (Bound() != null) { Enter(Resolve(state ?? ""), false); elapsed = normalizedTime * bound.Length(stateName); } else { stateName = state ?? ""; stateStart = Time.time - normalizedTime; } }
        public void Play(int hash) => Play(hash, -1, 0f);
        public void Play(int hash, int layer) => Play(hash, layer, 0f);
        public void Play(int hash, int layer, float normalizedTime) { string known = Bound()?.states.FirstOrDefault(x => StringToHash(x) == hash); if (known != null) Play(known, layer, normalizedTime); else { stateName = "#" + hash; stateStart = Time.time - normalizedTime; } }
        public void PlayInFixedTime(string state, int layer = -1, float fixedTime = 0f) => Play(state, layer, fixedTime);
        /// <summary>
        /// The fade duration is ignored: CrossFade switches at once, and IsInTransition never
        /// reports true, unlike Unity, which blends the two states over the duration.
        /// </summary>
        public void CrossFade(string state, float duration) => Play(state);
        public void CrossFade(string state, float duration, int layer) => Play(state, layer);
        public void CrossFade(string state, float duration, int layer, float normalizedTime) => Play(state, layer, normalizedTime);
        public void CrossFade(int hash, float duration, int layer = -1, float normalizedTime = 0f) => Play(hash, layer, normalizedTime);
        public void CrossFadeInFixedTime(string state, float duration, int layer = -1, float fixedTime = 0f) => Play(state, layer, fixedTime);
        public void CrossFadeInFixedTime(int hash, float duration, int layer = -1, float fixedTime = 0f) => Play(hash, layer, fixedTime);
        public void Rebind() { }
        public void Update(float deltaTime) { }
        public void StopPlayback() { }
        /// <summary>
        /// HasState is true for any hash here, unlike Unity, which is false for a state that is not
        /// in the layer.
        /// </summary>
        public bool HasState(int layer, int hash) => true;
        public bool IsInTransition(int layer) => false;
        public void MatchTarget(Vector3 p, Quaternion r, AvatarTarget t, MatchTargetWeightMask m, float start, float end) { }
        /// <summary>
        /// No bone is ever found in this stub, unlike Unity, which returns the bone's transform on
        /// a humanoid model.
        /// </summary>
        public Transform GetBoneTransform(HumanBodyBones bone) => null;

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer)
        {
            if (Bound() != null) return Info();
            int hash = stateName.StartsWith("#") && int.TryParse(stateName.Substring(1), out int h) ? h : StringToHash(stateName);
            return new AnimatorStateInfo { hash = hash, stateName = stateName, len = 1f, norm = (Time.time - stateStart) * speed };
        }
        AnimatorStateInfo Info() => new AnimatorStateInfo { hash = StringToHash(stateName), stateName = stateName, len = bound.Length(stateName), norm = elapsed / bound.Length(stateName) };
        public AnimatorStateInfo GetNextAnimatorStateInfo(int layer) => default;
        public AnimatorTransitionInfo GetAnimatorTransitionInfo(int layer) => default;
        public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layer) => new[] { new AnimatorClipInfo { clip = new AnimationClip { name = stateName }, weight = 1f } };
        public AnimatorClipInfo[] GetNextAnimatorClipInfo(int layer) => new AnimatorClipInfo[0];
        public T GetBehaviour<T>() where T : StateMachineBehaviour => GetBehaviours<T>().FirstOrDefault();
        public T[] GetBehaviours<T>() where T : StateMachineBehaviour { Bound(); return behaviours.Select(b => b.b).OfType<T>().ToArray(); }

        // The graph of the controller (see AnimatorGraph): behaviours are made once per animator,
        // the start state is entered, and each frame the state plays on and the first transition
        // whose conditions hold is taken.
        AnimatorGraph bound;
        RuntimeAnimatorController boundCtrl;
        readonly List<(string path, StateMachineBehaviour b)> behaviours = new List<(string, StateMachineBehaviour)>();
        float elapsed;
        AnimatorGraph Bound()
        {
            if (boundCtrl == runtimeAnimatorController) return bound;
            boundCtrl = runtimeAnimatorController;
            AnimatorGraph g = boundCtrl?.Graph;
            if (g != bound)
            {
                behaviours.Clear();
                bound = g;
                if (g != null)
                {
                    foreach (var (path, type) in g.behaviours) behaviours.Add((path, (StateMachineBehaviour)ScriptableObject.CreateInstance(type)));
                    stateName = "";   // the start state is entered on the first update
                    elapsed = 0f;
                }
            }
            return bound;
        }
        string Resolve(string state)
        {
            if (state.StartsWith("Base Layer.")) state = state.Substring(11);
            return bound.states.Contains(state) ? state : bound.states.FirstOrDefault(x => x.EndsWith("." + state)) ?? state;
        }
        void Enter(string next, bool viaTransition)
        {
            // As the engine does, the next state is entered before the last one is left.
            string prev = stateName;
            AnimatorStateInfo last = Info();
            if (viaTransition)
                foreach (var (path, b) in behaviours.ToArray())
                    if (AnimatorGraph.Under(prev, path) && !AnimatorGraph.Under(next, path)) b.OnStateMachineExit(this, StringToHash(path));
            stateName = next;
            elapsed = 0f;
            if (viaTransition)
                foreach (var (path, b) in behaviours.ToArray())
                    if (AnimatorGraph.Under(next, path) && !AnimatorGraph.Under(prev, path)) b.OnStateMachineEnter(this, StringToHash(path));
            AnimatorStateInfo info = Info();
            foreach (var (path, b) in behaviours.ToArray())
                if (AnimatorGraph.Under(next, path)) b.OnStateEnter(this, info, 0);
            foreach (var (path, b) in behaviours.ToArray())
                if (AnimatorGraph.Under(prev, path)) b.OnStateExit(this, last, 0);
        }
        internal void Tick(float dt)
        {
            if (Bound() == null || speed == 0f) return;
            if (stateName == "" && bound.start != null) { Enter(bound.start, true); return; }
            elapsed += dt * speed;
            AnimatorStateInfo info = Info();
            foreach (var (path, b) in behaviours.ToArray())
                if (AnimatorGraph.Under(stateName, path)) b.OnStateUpdate(this, info, 0);
            foreach (AnimatorGraph.Transition t in bound.transitions)
                if ((t.from == "*" || AnimatorGraph.Under(stateName, t.from)) && t.conds.All(Holds))
                {
                    foreach (string c in t.conds) if (bound.triggers.Contains(c)) ResetTrigger(c);
                    Enter(t.to, true);
                    return;
                }
        }
        bool Holds(string cond)
        {
            if (cond == "end") return elapsed >= bound.Length(stateName);
            if (cond.StartsWith("!")) return !GetBool(cond.Substring(1));
            int at = cond.IndexOfAny(new[] { '=', '>', '<' });
            if (at < 0) return GetBool(cond);
            bool not = cond[at - 1] == '!';
            string name = cond.Substring(0, not ? at - 1 : at);
            float want = float.Parse(cond.Substring(at + 1), System.Globalization.CultureInfo.InvariantCulture);
            int id = StringToHash(name);
            float v = ints.TryGetValue(id, out int i) ? i : GetFloat(id);
            return cond[at] == '>' ? v > want : cond[at] == '<' ? v < want : (v == want) != not;
        }
    }
    public enum AvatarTarget { Root, Body, LeftFoot, RightFoot, LeftHand, RightHand }
    public enum HumanBodyBones { Hips = 0, Head = 10, LeftHand = 17, RightHand = 18 }
    public struct MatchTargetWeightMask { public MatchTargetWeightMask(Vector3 p, float r) { } }

    public abstract class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateMove(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateIK(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateMachineEnter(Animator animator, int stateMachinePathHash) { }
        public virtual void OnStateMachineExit(Animator animator, int stateMachinePathHash) { }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject => (T)Activator.CreateInstance(typeof(T), true);
        public static ScriptableObject CreateInstance(Type t) => (ScriptableObject)Activator.CreateInstance(t, true);
    }

    public class AnimationState : TrackedReference
    {
        public string name { get; set; }
        public AnimationClip clip { get; set; }
        public float time { get; set; }
        public float normalizedTime { get; set; }
        public float speed { get; set; } = 1f;
        public float length => clip != null ? clip.length : 1f;
        public float weight { get; set; }
        public bool enabled { get; set; }
        public WrapMode wrapMode { get; set; }
        public int layer { get; set; }
    }
    public class TrackedReference { }

    // The legacy Animation component: clips by name, the one playing, and its state; a clip that does not loop ends after its length.
    public class Animation : Behaviour, IEnumerable
    {
        readonly List<AnimationState> states = new List<AnimationState>();
        AnimationState playing;
        float startedAt;
        public AnimationClip clip { get; set; }
        public bool playAutomatically { get; set; } = true;
        public WrapMode wrapMode { get; set; }
        public bool isPlaying => playing != null && (Loops(playing) || Time.time - startedAt < playing.length);
        // A state's wrap mode, else its clip's, else the component's.
        bool Loops(AnimationState s)
        {
            WrapMode w = s.wrapMode != WrapMode.Default ? s.wrapMode : s.clip != null && s.clip.wrapMode != WrapMode.Default ? s.clip.wrapMode : wrapMode;
            return w == WrapMode.Loop || w == WrapMode.PingPong || w == WrapMode.ClampForever;
        }
        /// <summary>
        /// An unknown name adds a new state with an empty clip here, unlike Unity, whose indexer
        /// gives null for a clip the component does not have.
        /// </summary>
        public AnimationState this[string name] { get { AnimationState s = states.FirstOrDefault(x => x.name == name); if (s == null) { s = new AnimationState { name = name, clip = new AnimationClip { name = name } }; states.Add(s); } return s; } }
        public void AddClip(AnimationClip c, string name) { this[name].clip = c; }
        public void RemoveClip(string name) => states.RemoveAll(s => s.name == name);
        public int GetClipCount() => states.Count;
        public AnimationClip GetClip(string name) => states.FirstOrDefault(s => s.name == name)?.clip;
        public bool Play() { playing = clip != null ? this[clip.name] : states.FirstOrDefault(); startedAt = Time.time; return playing != null; }
        /// <summary>
        /// Returns true even for a name with no clip, unlike Unity, which returns false when it
        /// cannot play.
        /// </summary>
        public bool Play(string name) { playing = this[name]; startedAt = Time.time; return true; }
        public bool Play(PlayMode mode) => Play();
        public bool Play(string name, PlayMode mode) => Play(name);
        public void CrossFade(string name) => Play(name);
        public void CrossFade(string name, float fade) => Play(name);
        public void CrossFade(string name, float fade, PlayMode mode) => Play(name);
        /// <summary>
        /// The clip starts at once, replacing the one playing, unlike Unity, which queues it to
        /// start after the current one ends.
        /// </summary>
        public AnimationState PlayQueued(string name) { Play(name); return playing; }
        public AnimationState CrossFadeQueued(string name) { Play(name); return playing; }
        public void Stop() => playing = null;
        public void Stop(string name) { if (playing?.name == name) playing = null; }
        public void Rewind() { }
        public void Rewind(string name) { }
        public void Sample() { }
        public bool IsPlaying(string name) => isPlaying && playing.name == name;
        public void Blend(string name, float target = 1f, float fade = 0.3f) { }
        public IEnumerator GetEnumerator() => states.GetEnumerator();
    }
    public enum PlayMode { StopSameLayer = 0, StopAll = 4 }

    public class AudioClip : Object
    {
        public float length { get; set; } = 1f;
        public int samples => (int)(length * frequency);
        public int frequency { get; set; } = 44100;
        public int channels { get; set; } = 2;
        public AudioDataLoadState loadState => AudioDataLoadState.Loaded;
        public bool LoadAudioData() => true;
        public bool UnloadAudioData() => true;
    }
    public enum AudioDataLoadState { Unloaded, Loading, Loaded, Failed }
    public enum AudioRolloffMode { Logarithmic, Linear, Custom }

    // Plays nothing; keeps what is playing for as long as the clip lasts.
    public class AudioSource : Behaviour
    {
        float startedAt = -1f;
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }
        public bool mute { get; set; }
        public bool playOnAwake { get; set; } = true;
        public float time { get => startedAt < 0 ? 0f : Time.time - startedAt; set => startedAt = Time.time - value; }
        public int timeSamples { get; set; }
        public float spatialBlend { get; set; }
        public int priority { get; set; }
        public float minDistance { get; set; }
        public float maxDistance { get; set; }
        public AudioRolloffMode rolloffMode { get; set; }
        public bool ignoreListenerPause { get; set; }
        public Audio.AudioMixerGroup outputAudioMixerGroup { get; set; }
        public bool isPlaying => startedAt >= 0f && (loop || clip == null || Time.time - startedAt < clip.length);
        public void Play() => startedAt = Time.time;
        /// <summary>
        /// The delay is ignored and playing starts now, unlike Unity, which starts after that many
        /// samples.
        /// </summary>
        public void Play(ulong delay) => startedAt = Time.time;
        public void PlayDelayed(float delay) => startedAt = Time.time + delay;
        public void PlayOneShot(AudioClip c) { }
        public void PlayOneShot(AudioClip c, float volumeScale) { }
        public void Stop() => startedAt = -1f;
        /// <summary>
        /// Pause forgets the position, so UnPause restarts time from zero, unlike Unity, which
        /// resumes where the clip was paused.
        /// </summary>
        public void Pause() => startedAt = -1f;
        public void UnPause() => startedAt = Time.time;
        public static void PlayClipAtPoint(AudioClip c, Vector3 p) { }
        public static void PlayClipAtPoint(AudioClip c, Vector3 p, float volume) { }
    }
    public class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1f;
        public static bool pause { get; set; }
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        readonly Dictionary<string, float> values = new Dictionary<string, float>();
        /// <summary>
        /// Any name is accepted and true returned here, unlike Unity, which returns false for a
        /// parameter the mixer does not expose.
        /// </summary>
        public bool SetFloat(string name, float v) { values[name] = v; return true; }
        public bool GetFloat(string name, out float v) => values.TryGetValue(name, out v);
        /// <summary>
        /// One new group named by the path comes back for any path, unlike Unity, which returns
        /// only the mixer's groups that match it and can return none.
        /// </summary>
        public AudioMixerGroup[] FindMatchingGroups(string path) => new[] { new AudioMixerGroup { name = path } };
    }
    public class AudioMixerGroup : Object { public AudioMixer audioMixer { get; set; } }
}

namespace UnityEngine.Video
{
    public class VideoClip : Object
    {
        public double length { get; set; } = 1.0;
        public ulong frameCount { get; set; } = 30;
        public double frameRate { get; set; } = 30;
    }
    public enum VideoRenderMode { CameraFarPlane, CameraNearPlane, RenderTexture, MaterialOverride, APIOnly }
    public enum VideoSource { VideoClip, Url }
    public enum VideoAudioOutputMode { None, AudioSource, Direct }

    // Shows nothing: a clip "plays" for its length in game time, then raises loopPointReached.
    public class VideoPlayer : Behaviour
    {
        public delegate void EventHandler(VideoPlayer source);
        public delegate void ErrorEventHandler(VideoPlayer source, string message);
        public event EventHandler loopPointReached;
        public event EventHandler prepareCompleted;
        public event EventHandler started;
        public event ErrorEventHandler errorReceived;
        readonly Dictionary<ushort, float> volumes = new Dictionary<ushort, float>();
        Coroutine running;

        public VideoClip clip { get; set; }
        public string url { get; set; }
        public VideoSource source { get; set; }
        public RenderTexture targetTexture { get; set; }
        public Camera targetCamera { get; set; }
        public VideoRenderMode renderMode { get; set; }
        public VideoAudioOutputMode audioOutputMode { get; set; }
        public bool isLooping { get; set; }
        public bool playOnAwake { get; set; }
        public bool waitForFirstFrame { get; set; }
        public bool skipOnDrop { get; set; }
        public bool isPlaying { get; private set; }
        public bool isPrepared { get; private set; }
        public bool isPaused => !isPlaying;
        public double time { get; set; }
        public long frame { get; set; }
        public ulong frameCount => clip?.frameCount ?? 0;
        public float playbackSpeed { get; set; } = 1f;
        public Texture texture => targetTexture;
        public double length => clip?.length ?? 0.0;
        public void SetDirectAudioVolume(ushort track, float volume) => volumes[track] = volume;
        public float GetDirectAudioVolume(ushort track) => volumes.TryGetValue(track, out float v) ? v : 1f;
        public void SetDirectAudioMute(ushort track, bool mute) { }
        public void SetTargetAudioSource(ushort track, AudioSource source) { }
        /// <summary>
        /// Preparation finishes during the call and prepareCompleted is raised before Prepare
        /// returns, unlike Unity, which prepares asynchronously and raises it later.
        /// </summary>
        public void Prepare() { isPrepared = true; prepareCompleted?.Invoke(this); }
        public void Play()
        {
            if (!isPrepared) Prepare();
            isPlaying = true;
            started?.Invoke(this);
            if (running != null) StopCoroutine(running);
            running = gameObject.activeInHierarchy ? StartCoroutine(PlayToEnd()) : null;
        }
        System.Collections.IEnumerator PlayToEnd()
        {
            time = 0;
            while (time < length) { yield return null; time += Time.deltaTime * playbackSpeed; }
            running = null;
            if (!isLooping) isPlaying = false;
            loopPointReached?.Invoke(this);
        }
        public void Pause() => isPlaying = false;
        public void Stop() { isPlaying = false; time = 0; if (running != null) { StopCoroutine(running); running = null; } }
        // A component that runs a coroutine needs a MonoBehaviour's machinery.
        Coroutine StartCoroutine(System.Collections.IEnumerator e) => Runner.StartCoroutine(e);
        void StopCoroutine(Coroutine c) => Runner.StopCoroutine(c);
        MonoBehaviour Runner => GetComponent<VideoRunner>() ?? gameObject.AddComponent<VideoRunner>();
    }
    class VideoRunner : MonoBehaviour { }
}

namespace UnityEngine.U2D
{
    // Sprites are asked for by name and come back as blank sprites of that name.
    public class SpriteAtlas : Object
    {
        public int spriteCount => 0;
        /// <summary>
        /// Any non-empty name gives a new blank sprite here, unlike Unity, which gives null for a
        /// name the atlas does not hold.
        /// </summary>
        public Sprite GetSprite(string name) => string.IsNullOrEmpty(name) ? null : new Sprite { name = name };
        public int GetSprites(Sprite[] sprites) => 0;
        public bool CanBindTo(Sprite sprite) => true;
    }
    public static class SpriteAtlasManager
    {
        /// <summary>
        /// Handlers are dropped and the event is never raised in this stub, unlike Unity, which
        /// raises it when a late-binding atlas is needed.
        /// </summary>
        public static event Action<string, Action<SpriteAtlas>> atlasRequested { add { } remove { } }
    }
}
