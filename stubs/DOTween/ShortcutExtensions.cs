// Stand-in for the DOTween tweening plug-in (namespace DG.Tweening): the DOxxx shortcut extension
// methods that the game's files call. Each takes its start value when it is made and runs toward
// endValue through TweenRunner.
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static Tween DOScale(this Transform target, Vector3 endValue, float duration)
        {
            // The start scale is read here, when the tween is made, while DOTween reads it when
            // the tween first runs, so a scale set before the next frame is overwritten here.
            Vector3 from = target.localScale;
            return TweenRunner.Add(target, duration, t => target.localScale = Vector3.LerpUnclamped(from, endValue, t));
        }

        public static Tween DORotate(this Transform target, Vector3 endValue, float duration)
        {
            Quaternion from = target.rotation, to = Quaternion.Euler(endValue);
            return TweenRunner.Add(target, duration, t => target.rotation = Quaternion.SlerpUnclamped(from, to, t));
        }

        public static Tween DOAnchorPos(this RectTransform target, Vector2 endValue, float duration, bool snapping = false)
        {
            Vector2 from = target.anchoredPosition;
            return TweenRunner.Add(target, duration, t =>
            {
                Vector2 v = from + (endValue - from) * t;
                target.anchoredPosition = snapping ? new Vector2(Mathf.Round(v.x), Mathf.Round(v.y)) : v;
            });
        }

        public static Tween DOAnchorPosY(this RectTransform target, float endValue, float duration, bool snapping = false)
        {
            float from = target.anchoredPosition.y;
            return TweenRunner.Add(target, duration, t =>
            {
                float y = Mathf.LerpUnclamped(from, endValue, t);
                target.anchoredPosition = new Vector2(target.anchoredPosition.x, snapping ? Mathf.Round(y) : y);
            });
        }

        public static Tween DOSizeDelta(this RectTransform target, Vector2 endValue, float duration, bool snapping = false)
        {
            Vector2 from = target.sizeDelta;
            return TweenRunner.Add(target, duration, t =>
            {
                Vector2 v = from + (endValue - from) * t;
                target.sizeDelta = snapping ? new Vector2(Mathf.Round(v.x), Mathf.Round(v.y)) : v;
            });
        }

        public static Tween DOColor(this Graphic target, Color endValue, float duration)
        {
            Color from = target.color;
            return TweenRunner.Add(target, duration, t => target.color = from + (endValue - from) * t);
        }

        public static Tween DOFade(this CanvasGroup target, float endValue, float duration)
        {
            float from = target.alpha;
            return TweenRunner.Add(target, duration, t => target.alpha = Mathf.LerpUnclamped(from, endValue, t));
        }

        /// <summary>Kills the tweens of this target (completing them first when asked); returns how many.</summary>
        public static int DOKill(this Component target, bool complete = false) => TweenRunner.Kill(target, complete);
    }
}
