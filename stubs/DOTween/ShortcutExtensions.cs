// Stand-in for DOTween's ShortcutExtensions: the Transform tweens (move, rotate, scale) and DOKill that the scripts call.
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        /// <summary>Moves the world position to endValue over duration seconds.</summary>
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 start = endValue;
            return DOTween.Add(new Tweener(target, duration,
                () => start = target.position,
                k => target.position = k >= 1f ? endValue : Vector3.Lerp(start, endValue, k)));
        }

        /// <summary>Turns the euler angles from where they are to endValue as written, past 360 if need
        /// be (the scripts pass RotateMode.FastBeyond360 only). The engine keeps world angles only
        /// (parents do not turn children), so local and world are the same.</summary>
        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode)
        {
            Vector3 start = endValue;
            return DOTween.Add(new Tweener(target, duration,
                () => start = target.eulerAngles,
                k => target.eulerAngles = k >= 1f ? endValue : Vector3.Lerp(start, endValue, k)));
        }

        /// <summary>Scales uniformly: localScale goes to (endValue, endValue, endValue).</summary>
        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            Vector3 end = new Vector3(endValue, endValue, endValue);
            Vector3 start = end;
            return DOTween.Add(new Tweener(target, duration,
                () => start = target.localScale,
                k => target.localScale = k >= 1f ? end : Vector3.Lerp(start, end, k)));
        }

        /// <summary>Kills the tweens made on this very component (for a Transform: its move, rotate and
        /// scale tweens).</summary>
        public static void DOKill(this Component target)
        {
            DOTween.Kill(target);
        }
    }
}
