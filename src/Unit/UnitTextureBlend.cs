/*
 * Cross-fades an Image between consecutive sprites of a list through a blend material. SetTexture
 * loads the current sprite as _MainTex and the next as _SubTex. Update raises a 0–1 blend value
 * each frame, passes it to _VarCont1, and when a step finishes moves to the next index, stopping
 * on reaching finishIndex. Init, called from Start, must have assigned the material before Update
 * animates. The material is static, so every instance shares one set of textures and one blend
 * value.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

namespace Unit
{
    public class UnitTextureBlend : UIBase
    {
        /// <summary>
        /// Progress of the running cross-fade: whether it plays, its speed, the blend amount, the
        /// current index and the index to stop at.
        /// </summary>
        public struct Setting
        {
            public bool isPlaying;
            public float timeScale;
            public float blendValue;
            /// <summary> 현재 보여지고 있는 Sprites의 Index </summary>
            public int index;
            /// <summary>
            /// Playback stops when the index, after advancing, equals this value.
            /// </summary>
            public int finishIndex;

            public bool Blending()
            {
                // Each call adds fixedDeltaTime*timeScale; with 0.02 and a scale of 1, 50 calls
                // finish one step.
                blendValue += Time.fixedDeltaTime * timeScale;
                Mathf.Clamp(blendValue, 0f, 1.0f);

                // On reaching 1 the value resets to 0, and false tells Update the step is done.
                if (1f <= blendValue)
                {
                    blendValue = 0.0f;
                    return false;
                }

                return true;
            }
        }

        [SerializeField] private Image target;
        [SerializeField] private List<Sprite> sprites;

        protected Setting setting = new Setting();
        /// <summary>
        /// Static and created once, so all instances draw with the same material and overwrite each
        /// other's textures and blend value.
        /// </summary>
        protected static Material targetMtrl;

        protected bool isInit = false;

        void Start()
        {
            Init();
        }

        public override void Init()
        {
            // Makes calls from Start and from outside run the setup only once.
            if (isInit) return;

            base.Init();

            // Without a target, isInit stays false, so Update never animates and a later Init can
            // retry.
            if (null == target) return;

            if (null == targetMtrl)
            {
                targetMtrl = new Material(Shader.Find("Gong Shader/UIFX/Blend_Comp"));
                if (null == targetMtrl) return;
            }

            target.material = targetMtrl;

            isInit = true;
        }

        void Update()
        {
            // Nothing happens before setup or while stopped.
            if (false == isInit || false == setting.isPlaying) return;
            if (setting.Blending())
            {
                if (null != targetMtrl)
                    targetMtrl.SetFloat("_VarCont1", setting.blendValue);
            }
            else
            {
                // Advances with wrap-around. With three sprites, PlayTo(0, 2) blends 0 to 1, moves
                // to 1 and loads 1 to 2, then reaches 2 and stops.
                setting.index = NextIndex(setting.index);
                if (setting.index != setting.finishIndex)
                {
                    setting.isPlaying = true;
                    SetTexture(setting.index);
                }
                else
                {
                    setting.isPlaying = false;
                }
            }
        }


        /// <summary> Inspector를 통해서 추가하지 않을 경우 사용 </summary>
        public void AddSprite(string atlasName, string spriteName)
        {
            // Loads the atlas as a UI resource through AssetManager, then takes the sprite by name
            // from it.
            var atlas = Singleton<AssetManager>.Inst.LoadAssetRes<UnityEngine.U2D.SpriteAtlas>(RESOURCE_TYPE.UI, string.Empty, atlasName);
            AddSprite(atlas, spriteName);
        }

        /// <summary> Inspector를 통해서 추가하지 않을 경우 사용 </summary>
        public void AddSprite(UnityEngine.U2D.SpriteAtlas atlas, string spriteName)
        {
            AddSprite(atlas.GetSprite(spriteName));
        }

        /// <summary> Inspector를 통해서 추가하지 않을 경우 사용 </summary>
        public void AddSprite(Sprite sprite)
        {
            // Creates the list on first use when the inspector assigned none.
            if (null == sprites) sprites = new List<Sprite>();
            sprites.Add(sprite);
        }

        public void Play(float timeScale = 1.0f)
        {
            setting.isPlaying = true;
            setting.timeScale = timeScale;
            setting.blendValue = 0.0f;
            // Setting the finish one step ahead makes Play blend exactly one transition, e.g. from
            // index 2 of 3 it stops at 0.
            setting.finishIndex = NextIndex(setting.index);

            SetTexture(setting.index);
            // Skipped until Init has created the material; Update sets the value once initialised.
            if (null != targetMtrl)
                targetMtrl.SetFloat("_VarCont1", setting.blendValue);
        }

        public void PlayTo(int startIndex, int nextIndex, float timeScale = 1.0f)
        {
            setting.isPlaying = true;
            setting.timeScale = timeScale;
            setting.blendValue = 0.0f;
            setting.index = startIndex;
            setting.finishIndex = nextIndex;

            SetTexture(setting.index);
            if (null != targetMtrl)
                targetMtrl.SetFloat("_VarCont1", setting.blendValue);
        }

        public void SetTexture(int index)
        {
            int nextIndex = NextIndex(index);

            // With an index in range, NextIndex is always in range, so this mainly rejects an
            // index past the end; nothing is changed in that case.
            if (sprites.Count <= index || sprites.Count <= nextIndex) return;

            if (null != target)
            {
                target.sprite = sprites[index];
            }

            if (null != targetMtrl)
            {
                // The current sprite goes to _MainTex and the next to _SubTex; Update then drives
                // _VarCont1 between them.
                targetMtrl.SetTexture("_MainTex", sprites[index].texture);
                targetMtrl.SetTexture("_SubTex", sprites[nextIndex].texture);
            }
        }

        public void ChangeTexture(int index, Sprite sprite)
        {
            // A null list, an out-of-range index or a null sprite is ignored. The material is not
            // refreshed here, so the change appears on the next SetTexture.
            if (null != sprites && -1 < index && index < sprites.Count && null != sprite)
                sprites[index] = sprite;
        }

        private int NextIndex(int index)
        {
            // Wraps to 0 past the end; with three sprites 0→1, 1→2, 2→0, and with one sprite 0→0.
            int nextIndex = index + 1;
            if (sprites.Count <= nextIndex)
                nextIndex = 0;

            return nextIndex;
        }
    }
}
