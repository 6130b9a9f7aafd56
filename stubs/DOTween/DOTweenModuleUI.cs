// Stand-in for DOTween's UI module (DOTweenModuleUI): the Image and Text fades and the Image colour tween that the scripts call.
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class DOTweenModuleUI
    {
        /// <summary>Fades the alpha of the colour to endValue; red, green and blue are left alone.</summary>
        public static Tweener DOFade(this Image target, float endValue, float duration)
        {
            return Fade(target, endValue, duration);
        }

        /// <summary>Fades the alpha of the colour to endValue; red, green and blue are left alone.</summary>
        public static Tweener DOFade(this Text target, float endValue, float duration)
        {
            return Fade(target, endValue, duration);
        }

        /// <summary>Changes the whole colour (alpha too) to endValue.</summary>
        public static Tweener DOColor(this Image target, Color endValue, float duration)
        {
            Color start = endValue;
            return DOTween.Add(new Tweener(target, duration,
                () => start = target.color,
                k => target.color = k >= 1f ? endValue : new Color(
                    Lerp(start.r, endValue.r, k), Lerp(start.g, endValue.g, k),
                    Lerp(start.b, endValue.b, k), Lerp(start.a, endValue.a, k))));
        }

        private static Tweener Fade(Graphic target, float endValue, float duration)
        {
            float start = endValue;
            return DOTween.Add(new Tweener(target, duration,
                () => start = target.color.a,
                k =>
                {
                    Color color = target.color;
                    color.a = k >= 1f ? endValue : Lerp(start, endValue, k);
                    target.color = color;
                }));
        }

        private static float Lerp(float from, float to, float k)
        {
            return from + (to - from) * k;
        }
    }
}
