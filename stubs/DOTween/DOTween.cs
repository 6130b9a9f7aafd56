// Stand-in for DOTween's DOTween class: makes Sequences and steps every playing tween once a frame from the engine's Tick.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>
    /// A tween made during a frame reads its start value at the end of that frame (after the tweens
    /// already playing have stepped) and moves from the next frame on, by Time.deltaTime each frame,
    /// so it reaches its end value exactly when its duration has passed. Tweens whose target is
    /// destroyed are dropped without a word. Engine.Resetting drops every tween.
    /// </summary>
    public static class DOTween
    {
        private static readonly List<Tween> playing = new List<Tween>();
        private static readonly List<Tween> fresh = new List<Tween>();
        private static bool hooked;

        public static Sequence Sequence()
        {
            return Add(new Sequence());
        }

        internal static T Add<T>(T tween) where T : Tween
        {
            fresh.Add(tween);
            if (!hooked)
            {
                hooked = true;
                Engine.Tick += OnTick;
                Engine.Resetting += OnResetting;
            }
            return tween;
        }

        /// <summary>Moves a tween into a sequence: it stops playing on its own.</summary>
        internal static void Nest(Sequence sequence, Tween tween)
        {
            if (tween == null || tween == sequence || tween.killed || tween.nested)
                return;
            tween.nested = true;
            fresh.Remove(tween);
            playing.Remove(tween);
            sequence.Add(tween);
        }

        /// <summary>Kills the playing tweens (not those inside a sequence) whose target is this object;
        /// the next frame step drops them.</summary>
        internal static void Kill(UnityEngine.Object target)
        {
            foreach (Tween tween in playing)
                if (ReferenceEquals(tween.target, target))
                    tween.killed = true;
            foreach (Tween tween in fresh)
                if (ReferenceEquals(tween.target, target))
                    tween.killed = true;
        }

        private static void OnTick()
        {
            double dt = Time.deltaTime;
            if (playing.Count > 0)
            {
                foreach (Tween tween in playing.ToArray())
                {
                    if (tween.killed)
                        continue;
                    if (tween.TargetGone || tween.Advance(dt) >= 0)
                        tween.killed = true;
                }
            }
            if (fresh.Count > 0)
            {
                Tween[] started = fresh.ToArray();
                fresh.Clear();
                foreach (Tween tween in started)
                {
                    if (tween.killed || tween.nested)
                        continue;
                    if (tween.TargetGone)
                    {
                        tween.killed = true;
                        continue;
                    }
                    tween.Begin();
                    playing.Add(tween);
                }
            }
            playing.RemoveAll(IsKilled);
        }

        private static bool IsKilled(Tween tween)
        {
            return tween.killed;
        }

        private static void OnResetting()
        {
            foreach (Tween tween in playing)
                tween.killed = true;
            foreach (Tween tween in fresh)
                tween.killed = true;
            playing.Clear();
            fresh.Clear();
            if (hooked)
            {
                hooked = false;
                Engine.Tick -= OnTick;
                Engine.Resetting -= OnResetting;
            }
        }
    }
}
