/*
 * Plays a list of sprites on a UI Image as a frame-by-frame animation. Start and OnEnable begin
 * playback when isPlayOnAwake is set, and OnDisable stops playback and rewinds to startFrame.
 * Update steps frameIndex once the due time stored in mUpdate has passed, then UpdateSprite
 * schedules the next step and assigns the sprite. A negative framerate plays the frames backwards.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Unit
{
    public class SpriteAnimation : MonoBehaviour
    {
        //FPSを20くらいに設定してやればいい感じ
        
        //アニメーションの更新単位
        [SerializeField]
        public int framerate = 20;

        //Target
        [SerializeField]
        private Image target;

        //フレーム
        [SerializeField]
        private List<Sprite> frames;

        //起動時に再生
        [SerializeField]
        public bool isPlayOnAwake = true;

        //TimeScale無視
        [SerializeField]
        public bool isIgnorTimeScale = true;

        //ループ再生
        [SerializeField]
        public bool isLoop = true;

        //フレーム初期値
        [SerializeField]
        public int startFrame;

        //最終更新時刻

        private float mUpdate = 0;

        /// <summary>
        /// 再生状態
        /// </summary>
        public bool isPlaying { get; private set; } = false;

        /// <summary>
        /// 現在のフレーム番号
        /// </summary>
        public int frameIndex { get; private set; } = 0;

        /// <summary>
        /// 開始処理
        /// </summary>
        private void Start()
        {
            //初期化再生
            if (isPlayOnAwake)
            {
                // Reset clears isPlaying, so Play must come after it. The first Update step moves
                // to the neighbouring frame before any sprite is assigned, so startFrame itself is
                // not shown at the start.
                Reset();
                Play();
            }
        }

        /// <summary>
        /// 再生開始
        /// </summary>
        private void OnEnable()
        {
            if (isPlayOnAwake)
            {
                // On first enable OnEnable runs before Start, so Play can be reached twice; both
                // calls only set isPlaying.
                Play();
            }
        }

        /// <summary>
        /// 非アクティブ処理
        /// </summary>
        private void OnDisable()
        {
            //停止と初期化
            Stop();
            // Reset clears isPlaying even when target is null, a case where Stop returns early.
            Reset();
        }

        /// <summary>
        /// 更新処理
        /// </summary>
        private void Update()
        {
            //再生中以外は実施しない
            if (!isPlaying)
            {
                return;
            }

            //フレーム数が０以下で機能しなくする
            if (frames.Count <= 0) return;

            //更新時間確保
            var updateTime = isIgnorTimeScale ? RealTime.time : Time.time;

            //前更新
            if (mUpdate < updateTime)
            {
                //最終更新時刻再設定
                mUpdate = updateTime;

                //次フレーム再設定
                var next = framerate <= 0 ? frameIndex - 1 : frameIndex + 1;

                //ループ無か最終判定
                if (!isLoop)
                {
                    //最終
                    if (next < 0 || next >= frames.Count)
                    {
                        //停止
                        isPlaying = false;
                        // Without looping, playback stops at either end instead of wrapping, and
                        // frameIndex stays on the last frame shown.
                        return;
                    }
                }

                //フレームの再設定
                frameIndex = RepeatIndex(next, frames.Count);

                //Sprite更新
                UpdateSprite();
            }
        }

        /// <summary>
        /// Called only from Update after the frame count check, so frames is non-empty here.
        /// </summary>
        private void UpdateSprite()
        {
            //更新時刻の再設定
            var updateTime = isIgnorTimeScale ? RealTime.time : Time.time;
            if (framerate != 0)
            {
                // The next step is due one frame period later: with framerate 20 that is 0.05 s,
                // and Abs keeps the period positive for negative rates. With framerate 0, mUpdate
                // is not pushed forward, so a step happens on each frame where time has advanced.
                mUpdate = updateTime + Mathf.Abs(1f / framerate);
            }

            //targetへの適応
            if (target != null)
            {
                // frameIndex has already been wrapped by RepeatIndex, so it is in range.
                target.sprite = frames[frameIndex];
            }
        }

        /// <summary>
        /// 124 ⇒ 1 , -1 ⇒ 2
        /// </summary>
        /// <param name="val"></param>
        /// <param name="max"></param>
        /// <returns></returns>
        private int RepeatIndex(int val, int max)
        {
            //間違えると停止
            if (max < 1)
            {
                // Wraps val into 0 to max-1 by repeated adding or subtracting. For example, val 5
                // with max 4 gives 1, and val -1 with max 4 gives 3. A max below 1 gives 0.
                return 0;
            }

            //値補間
            while (val < 0) val += max;
            while (val >= max) val -= max;

            //返却
            return val;
        }

        /// <summary>
        /// 再生開始
        /// </summary>
        public void Play()
        {
            // Without a target, Play does nothing, so isPlaying stays false and Update never
            // animates.
            if (target == null) return;

            //再生
            isPlaying = true;
        }

        /// <summary>
        /// 停止
        /// </summary>
        public void Stop()
        {
            // Stop likewise ignores calls when target is null.
            if (target == null) return;

            //停止
            isPlaying = false;
        }

        /// <summary>
        /// 値をリセットする　※再生も停止
        /// </summary>
        public void Reset()
        {
            //初期化再生停止
            isPlaying = false;

            //最初から
            frameIndex = startFrame;
        }
    }
}
