// Stand-in for the DOTween tweening plug-in (namespace DG.Tweening), with what the game's files
// call: the DOxxx shortcuts move their value over the engine's frames (a hidden runner behaviour
// advances every tween by Time.deltaTime), with the plug-in's default out-quad easing; SetLoops
// (-1 = for ever, Restart or Yoyo), OnComplete and DOKill work as the callers use them. A tween
// whose target is destroyed dies quietly.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public enum LoopType { Restart, Yoyo }

    public delegate void TweenCallback();

    public class Tween
    {
        internal object target;
        internal float duration, elapsed;
        internal int loops = 1;
        internal LoopType loopType;
        internal Action<float> apply;
        internal TweenCallback onComplete;
        internal bool killed;

        public Tween SetLoops(int loops, LoopType loopType)
        {
            this.loops = loops;
            this.loopType = loopType;
            return this;
        }

        public Tween OnComplete(TweenCallback action)
        {
            onComplete = action;
            return this;
        }

        // Moves the tween on by dt seconds; true once it has ended.
        internal bool Advance(float dt)
        {
            if (target is UnityEngine.Object o && o == null) return true;
            elapsed += dt;
            bool finished = duration <= 0f || (loops >= 0 && elapsed >= duration * loops);
            int loop = finished ? Math.Max(loops, 1) - 1 : (int)(elapsed / duration);
            float t = finished ? 1f : elapsed / duration - loop;
            if (loopType == LoopType.Yoyo && loop % 2 == 1) t = 1f - t;
            apply(t * (2f - t));
            if (finished) onComplete?.Invoke();
            return finished;
        }

        internal void Complete()
        {
            apply(loopType == LoopType.Yoyo && loops > 0 && loops % 2 == 0 ? 0f : 1f);
            onComplete?.Invoke();
        }
    }

    // The hidden behaviour that runs the tweens each frame; it lives on one object kept across scenes.
    internal sealed class TweenRunner : MonoBehaviour
    {
        static TweenRunner runner;
        static readonly List<Tween> tweens = new List<Tween>();

        internal static Tween Add(object target, float duration, Action<float> apply)
        {
            if (runner == null)
            {
                var go = new GameObject("[DOTween]") { hideFlags = HideFlags.HideAndDontSave };
                DontDestroyOnLoad(go);
                runner = go.AddComponent<TweenRunner>();
            }
            var tween = new Tween { target = target, duration = duration, apply = apply };
            tweens.Add(tween);
            return tween;
        }

        internal static int Kill(object target, bool complete)
        {
            int n = 0;
            foreach (Tween t in tweens.ToArray())
            {
                if (t.killed || !ReferenceEquals(t.target, target)) continue;
                t.killed = true;
                tweens.Remove(t);
                n++;
                if (complete) t.Complete();
            }
            return n;
        }

        void Update()
        {
            foreach (Tween t in tweens.ToArray())
                if (!t.killed && t.Advance(Time.deltaTime))
                {
                    t.killed = true;
                    tweens.Remove(t);
                }
        }
    }
}
