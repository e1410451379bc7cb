/*
 * Drives scene shadows and the skybox from keyed tables. The shadow setter copies a table entry
 * into the static data shared by every ShadowObject, then notifies each registered object and
 * refreshes them every Changing call. Registration is static, so it is independent of setter
 * instances. The skybox setter either applies an entry at once or, given a change time, blends
 * from the current skybox toward it across later Changing calls.
 */
using UnityEngine;
using UnityEngine.Rendering;
using System.Collections.Generic;

namespace Gong.Models
{
    #region GRAPHICS

    public class Graphics_ShadowSetter : Graphics.EnvSetter {
        public Graphics.ShadowTable table = new Graphics.ShadowTable();
        /// <summary>
        /// Shared by all setters. Null entries are skipped in the loops below rather than removed.
        /// </summary>
        private static List<Graphics.ShadowObject> objList = new List<Graphics.ShadowObject>(256);

        public static void Register(Graphics.ShadowObject obj) {
            objList.Add(obj);
        }

        public static void Remove(Graphics.ShadowObject obj) {
            objList.Remove(obj);
        }

        /// <summary>
        /// Destroying any one setter empties the shared list for all of them.
        /// </summary>
        private void OnDestroy() { objList.Clear(); }

        public override void Setting(int key) {
            Setting(key, 0f, 0f);
        }

        public override void Setting(int key, float lerp, float changeTime) {
            // The shared data is filled before the objects are notified.
            table.Bring(key, lerp, ref Graphics.ShadowObject.tblData);

            foreach (Graphics.ShadowObject obj in objList) {
                if (obj != null)
                    obj.SetShadow(changeTime);
            }
        }

        public override void Changing(float deltaTime) {
            foreach (Graphics.ShadowObject obj in objList) {
                if (obj != null)
                    obj.Refresh(deltaTime);
            }
        }
    }

    public class Graphics_SkyBoxSetter : Graphics.EnvSetter {
        public Graphics.SkyBoxTable table = new Graphics.SkyBoxTable();
        bool cubeBlend;
        Graphics.SkyBox setData = new Graphics.SkyBox();
        Graphics.SkyBox getData = new Graphics.SkyBox();
        Graphics.SkyBox tmpData = new Graphics.SkyBox();
        Graphics.SkyBoxLerp dataLerp = new Graphics.SkyBoxLerp();

        public override void Setting(int key) {
            if (table.Apply(key))
                return;

            Log.Warning("[M.GRPC]", "SkyBox setting failed! name({0}), key({1})", name, key.ToString("X8"));
        }

        public override void Setting(int key, float lerp, float changeTime) {

            // The table applies directly only when both values are non-positive. For example, lerp
            // 0.5 with time 0 goes through Bring and Set instead.
            if (lerp <= 0f && changeTime <= 0f)
                Setting(key);

            else {
                table.Bring(key, lerp, ref setData);

                if (0f < changeTime) {

                    // Captures the current skybox as the blend's starting point. If that fails,
                    // nothing changes.
                    if (Graphics.SkyBox.Get(getData) == false) {
                        Log.Warning("[M.GRPC]", "SkyBox setting failed! name({0}), key({1}), lerp({2}), time({3})", name, key.ToString("X8"), lerp, changeTime);
                        return;
                    }

                    dataLerp.Active(getData, setData, changeTime);
                    // The result decides below whether the cube map blends by the lerp factor or
                    // stays at 0.
                    cubeBlend = Graphics.SkyBox.SetBlend(setData.cubeMap, getData.cubeMap);
                }
                else if (Graphics.SkyBox.Set(setData) == false) {
                    Log.Warning("[M.GRPC]", "SkyBox setting failed! name({0}), key({1}), lerp({2})", name, key.ToString("X8"), lerp);
                }
            }
        }

        public override void Changing(float deltaTime) {

            // progressive setting
            if (dataLerp.isActive) {
                dataLerp.Update(deltaTime, ref tmpData);
                Graphics.SkyBox.SetBlend(tmpData, cubeBlend ? dataLerp.lerp : 0f);
            }

            // Rotation advances on every call, whether or not a blend is active.
            Graphics.SkyBox.SetRotation(deltaTime);
        }
    }
    #endregion
}
