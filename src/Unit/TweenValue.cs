using UnityEngine;
using System;

namespace Unit
{
    public class TweenValue : MonoBehaviour
    {
        public float timeValue { get; private set; }   // 시간
        public float startValue { get; private set; }  // 시작 값
        public float endValue { get; private set; }    // 끝 값
        public float deltaValue { get; private set; }  // 진행률
        public bool isPlaying { get; private set; }    // 재생 중 여부

        // 값 최신화
        public System.Action<float> onPlaying { get; set; }
        // 보간 끝났을 때 값
        public System.Action<float> onFinish { get; set; }

        public void Update()
        {
            if (false == isPlaying) return;     // 재생 중이 아님

            // Unscaled delta time ignores the game's time scaling. timeValue is progress per
            // second: 0.5 for a 2-second tween.
            deltaValue += Time.unscaledDeltaTime * timeValue;  // 진행률 갱신
            // The clamp caps progress at 1, where endValue is used exactly, so the equality check
            // below can end the tween.
            deltaValue = Mathf.Min(deltaValue, 1.0f);                       // 진행률 최대 1.0

            float value = (deltaValue >= 1.0f) ? endValue : Mathf.Lerp(startValue, endValue, deltaValue);     // 선형 보간

            var isFinish = (value == endValue);

            // On the last frame only onFinish receives the value, not onPlaying. If start equals
            // end, this happens on the first Update.
            if(isFinish)
            {
                Stop();
                if (null != onFinish) onFinish(value);               // 끝난 시점 이벤트
            }
            else
            {
                if (null != onPlaying) onPlaying(value);                // 값 최신화 이벤트
            }
        }

        /// <summary>
        /// Also drops both callbacks, so a reused component keeps no old listeners.
        /// </summary>
        public void Reset()
        {
            timeValue = 0.0f;
            startValue = 0.0f;
            endValue = 0.0f;
            deltaValue = 0.0f;
            isPlaying = false;

            onPlaying = null;
            onFinish = null;
        }

        public void Play(float startValue, float endValue, float time = 1.0f)
        {
            // Stored as a rate: time 2 gives 0.5, so progress reaches 1 after 2 seconds.
            timeValue = 1.0f / time;
            this.startValue = startValue;
            this.endValue = endValue;
            deltaValue = 0.0f;
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }
}
