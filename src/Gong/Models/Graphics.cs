using System.Collections.Generic;
using UnityEngine;

namespace Gong.Models
{
    /// <summary>
    /// The stadium's lighting: time of day, weather, sky and sun-cast shadows. EnvSetter components
    /// in the stadium register while enabled; Change hands each of them a half-inning's
    /// environment. Tables hold a day and a night value per key and give the blend between them.
    /// The stand-in engine draws nothing, so sky and shadow values are only kept.
    /// </summary>
    public static partial class Graphics
    {
        public static vp_period period { get; private set; }
        public static vp_weather weather { get; set; }
        private static readonly List<EnvSetter> setters = new List<EnvSetter>();

        public abstract class EnvSetter : MonoBehaviour
        {
            protected virtual void OnEnable() { setters.Add(this); }
            protected virtual void OnDisable() { setters.Remove(this); }
            protected virtual void Update() { Changing(Time.deltaTime); }

            public abstract void Setting(int key);
            public abstract void Setting(int key, float lerp, float changeTime);
            public abstract void Changing(float deltaTime);
        }

        /// <summary>
        /// index counts half-innings from 0, the top of the first. A lerp below 0 takes that
        /// half-inning's day-to-night blend from the stadium table. It is night from the table's
        /// day-to-night inning on, evening before it once any blend has begun. The change runs over
        /// the table's blend time unless force applies it at once.
        /// </summary>
        public static void Change(int index, float lerp, bool force)
        {
            int last = StadiumConfigType.Blend_Bottom_9 - StadiumConfigType.Blend_Top_1;
            if (lerp < 0f)
                lerp = StadiumConfigTBL.GetData(StadiumConfigType.Blend_Top_1 + Mathf.Clamp(index, 0, last));

            int inning = index / 2 + 1;
            if (inning >= StadiumConfigTBL.GetData(StadiumConfigType.Day2NightInning))
                period = vp_period.Night;
            else
                period = lerp > 0f ? vp_period.Evening : vp_period.Day;

            float changeTime = force ? 0f : StadiumConfigTBL.GetData(StadiumConfigType.BlendSpeed);
            foreach (EnvSetter setter in setters.ToArray())
                setter.Setting(index, lerp, changeTime);
        }

        public struct ShadowData
        {
            public Color color;
            public float strength;

            public static ShadowData Lerp(ShadowData a, ShadowData b, float t)
            {
                return new ShadowData { color = Color.Lerp(a.color, b.color, t), strength = Mathf.Lerp(a.strength, b.strength, t) };
            }
        }

        /// <summary>Per key a day and a night value; a key without its own entry uses the nearest lower one.</summary>
        public class Table<T>
        {
            public List<int> keys = new List<int>();
            public List<T> day = new List<T>();
            public List<T> night = new List<T>();

            protected int Find(int key)
            {
                int found = -1;
                for (int i = 0; i < keys.Count; ++i)
                    if (keys[i] <= key && (found < 0 || keys[i] > keys[found]))
                        found = i;
                return found;
            }
        }

        public class ShadowTable : Table<ShadowData>
        {
            public void Bring(int key, float lerp, ref ShadowData data)
            {
                int i = Find(key);
                if (i >= 0)
                    data = ShadowData.Lerp(day[i], night[i], lerp);
            }
        }

        /// <summary>A sun-cast shadow mesh: it fades to the shared table values, and can be hidden.</summary>
        public class ShadowObject
        {
            public static ShadowData tblData;

            private GameObject obj;
            private Material material;
            private ShadowData from, to, current;
            private float time, duration;

            public ShadowObject(GameObject obj, bool cloneMtrl)
            {
                this.obj = obj;
                Renderer renderer = obj != null ? obj.GetComponent<Renderer>() : null;
                if (renderer != null)
                    material = cloneMtrl ? (renderer.material = Object.Instantiate(renderer.material)) : renderer.material;
            }

            public void SetShadow(float changeTime)
            {
                from = current;
                to = tblData;
                time = 0f;
                duration = changeTime;
                if (changeTime <= 0f)
                    Apply(to);
            }

            public void Refresh(float deltaTime)
            {
                if (time >= duration)
                    return;
                time += deltaTime;
                Apply(ShadowData.Lerp(from, to, time / duration));
            }

            public void SetActive(bool value, float chgTime)
            {
                if (obj != null)
                    obj.SetActive(value);
            }

            private void Apply(ShadowData data)
            {
                current = data;
                if (material != null)
                    material.color = data.color;
            }
        }

        public class SkyBox
        {
            public Texture cubeMap;
            public Color tint = Color.white;
            public float exposure = 1f;

            private static SkyBox sky = new SkyBox();
            private static Texture blendFrom;
            private static float blend;
            private static float rotation;

            public void CopyTo(SkyBox dst)
            {
                dst.cubeMap = cubeMap;
                dst.tint = tint;
                dst.exposure = exposure;
            }

            public static bool Get(SkyBox dst)
            {
                sky.CopyTo(dst);
                return true;
            }

            public static bool Set(SkyBox src)
            {
                src.CopyTo(sky);
                blendFrom = null;
                blend = 0f;
                return true;
            }

            /// <summary>Starts a cross-fade of two sky maps; false when there is nothing to fade.</summary>
            public static bool SetBlend(Texture to, Texture from)
            {
                if (to == null || from == null || to == from)
                    return false;
                sky.cubeMap = to;
                blendFrom = from;
                return true;
            }

            public static void SetBlend(SkyBox data, float lerp)
            {
                sky.tint = data.tint;
                sky.exposure = data.exposure;
                blend = lerp;
            }

            /// <summary>The sky turns a degree a second.</summary>
            public static void SetRotation(float deltaTime)
            {
                rotation = (rotation + deltaTime) % 360f;
            }

            public static SkyBox Lerp(SkyBox a, SkyBox b, float t)
            {
                return new SkyBox { cubeMap = t < 1f ? a.cubeMap : b.cubeMap, tint = Color.Lerp(a.tint, b.tint, t), exposure = Mathf.Lerp(a.exposure, b.exposure, t) };
            }
        }

        public class SkyBoxLerp
        {
            private SkyBox from = new SkyBox(), to = new SkyBox();
            private float time, duration;

            public bool isActive { get; private set; }
            public float lerp { get; private set; }

            public void Active(SkyBox from, SkyBox to, float changeTime)
            {
                from.CopyTo(this.from);
                to.CopyTo(this.to);
                time = 0f;
                duration = changeTime;
                lerp = 0f;
                isActive = true;
            }

            public void Update(float deltaTime, ref SkyBox data)
            {
                time += deltaTime;
                lerp = duration > 0f ? Mathf.Clamp01(time / duration) : 1f;
                data = SkyBox.Lerp(from, to, lerp);
                if (lerp >= 1f)
                    isActive = false;
            }
        }

        public class SkyBoxTable : Table<SkyBox>
        {
            public bool Apply(int key)
            {
                int i = Find(key);
                return i >= 0 && SkyBox.Set(day[i]);
            }

            public void Bring(int key, float lerp, ref SkyBox data)
            {
                int i = Find(key);
                if (i >= 0)
                    data = SkyBox.Lerp(day[i], night[i], lerp);
            }
        }
    }
}
