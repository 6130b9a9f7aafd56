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

        /// <summary>Turns the euler angles to endValue over duration seconds (see RotateMode). The
        /// engine keeps world angles only (parents do not turn children), so local and world are the same.</summary>
        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            Vector3 start = endValue;
            Vector3 change = default(Vector3);
            return DOTween.Add(new Tweener(target, duration,
                () =>
                {
                    start = target.eulerAngles;
                    switch (mode)
                    {
                        case RotateMode.Fast:
                            change = new Vector3(ShortestTurn(start.x, endValue.x), ShortestTurn(start.y, endValue.y), ShortestTurn(start.z, endValue.z));
                            break;
                        case RotateMode.FastBeyond360:
                            change = endValue - start;
                            break;
                        default:
                            change = endValue;
                            break;
                    }
                },
                k =>
                {
                    if (k < 1f)
                        target.eulerAngles = start + change * k;
                    else if (mode == RotateMode.Fast || mode == RotateMode.FastBeyond360)
                        target.eulerAngles = endValue;
                    else
                        target.eulerAngles = start + change;
                }));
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
        /// scale tweens), first jumping them to their end if complete is true. Returns how many.</summary>
        public static int DOKill(this Component target, bool complete = false)
        {
            return DOTween.Kill(target, complete);
        }

        /// <summary>The turn from one angle to another the short way round, in -180..180.</summary>
        private static float ShortestTurn(float from, float to)
        {
            float turn = (to - from) % 360f;
            if (turn > 180f)
                turn -= 360f;
            else if (turn < -180f)
                turn += 360f;
            return turn;
        }
    }
}
